/*
 * Holds 32-bit x, y, lenx and leny, plus inv_rw and inv_cl.
 */
using System.Runtime.InteropServices;

namespace Valid.WSQ.Infrastructure.Models
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SWaveletTree
    {
        public int x;
        public int y;
        public int lenx;
        public int leny;
        public int inv_rw;
        public int inv_cl;
    }
}
