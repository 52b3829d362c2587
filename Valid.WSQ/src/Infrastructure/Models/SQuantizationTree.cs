/*
 * Holds 16-bit x, y, lenx and leny in declared order.
 */
using System.Runtime.InteropServices;

namespace Valid.WSQ.Infrastructure.Models
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SQuantizationTree
    {
        public short x;
        public short y;
        public short lenx;
        public short leny;
    }
}
