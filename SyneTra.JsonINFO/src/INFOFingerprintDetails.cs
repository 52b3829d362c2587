/*
 * Describes one finger: an absence flag with anomaly text, the finger number as a plain Int32, WSQ
 * and JPEG image bytes, pixel height and width, and an NFIQ value.
 */
using System;

namespace SyneTra.JsonINFO
{
    [Serializable]
    public class INFOFingerprintDetails
    {
        public Boolean isFingerAbsent { get; set; }
        public Int32 IdFinger { get; set; }
        public String DescricaoAnomalia { get; set; }
        public Byte[] ImageWsq { get; set; }
        public Byte[] ImageJpeg { get; set; }
        public Int32 ImageHeight { get; set; }
        public Int32 ImageWidth { get; set; }

        public Int32 NFIQ { get; set; }
    }
}
