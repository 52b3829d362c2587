/*
 * Holds q, cr and r plus four inline 64-float arrays; WSQWriter encodes qbss and qzbs into its
 * quantization segment.
 */
namespace Valid.WSQ.Infrastructure.Models
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct SQuantization
    {
        public float q;
        public float cr;
        public float r;
        public fixed float qbss_t[64];
        public fixed float qbss[64];
        public fixed float qzbs[64];
        public fixed float var[64];
    }
}
