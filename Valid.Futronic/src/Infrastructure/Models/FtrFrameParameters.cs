/*
 * Mirrors the parameter block that ftrScanIsFingerPresent and ftrScanGetFrame fill; CaptureFinger
 * receives it but reads none of its fields.
 */
using System.Runtime.InteropServices;

namespace Valid.Futronic.Infrastructure.Models
{
    public struct FtrFrameParameters
    {
        public int nContrastOnDose2;
        public int nContrastOnDose4;
        public int nDose;
        public int nBrightnessOnDose1;
        public int nBrightnessOnDose2;
        public int nBrightnessOnDose3;
        public int nBrightnessOnDose4;
        public FtrReplicaParameters FakeReplicaParams;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
        public byte[] Reserved;
    }
}
