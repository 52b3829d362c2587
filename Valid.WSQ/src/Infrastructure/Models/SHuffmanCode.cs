/*
 * Holds a 16-bit size and a 32-bit code, in sequential layout.
 */
using System.Runtime.InteropServices;

namespace Valid.WSQ.Infrastructure.Models
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SHuffmanCode
    {
        public short size;
        public uint code;
    }
}
