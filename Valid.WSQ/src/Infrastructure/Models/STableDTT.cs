/*
 * Holds the lofilt and hifilt float arrays with their byte sizes losz and hisz and the characters
 * lodef and hidef.
 */
using System.Runtime.InteropServices;

namespace Valid.WSQ.Infrastructure.Models
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct STableDTT
    {
        public float[] lofilt;
        public float[] hifilt;
        public byte losz;
        public byte hisz;
        public char lodef;
        public char hidef;
    }
}
