/*
 * Holds a tabdef byte with huffbits and huffvalues arrays, the shape WriteHuffmanTable takes.
 */
using System.Runtime.InteropServices;

namespace Valid.WSQ.Infrastructure.Models
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct STableDHT
    {
        public byte tabdef;
        public byte[] huffbits;
        public byte[] huffvalues;
    }
}
