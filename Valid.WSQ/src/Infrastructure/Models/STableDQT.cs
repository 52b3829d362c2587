/*
 * Holds bin_center, the q_bin and z_bin float arrays, and a dqt_def character.
 */
using System.Runtime.InteropServices;

namespace Valid.WSQ.Infrastructure.Models
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct STableDQT
    {
        public float bin_center;
        public float[] q_bin;
        public float[] z_bin;
        public char dqt_def;
    }
}
