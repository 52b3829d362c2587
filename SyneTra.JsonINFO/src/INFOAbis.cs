/*
 * Holds one ABIS exchange: provider, stream type and requested function (1:1 match, BMP or WSQ
 * conversion, NFIQ), with the image byte arrays sent in and the converted bytes, score or NFIQ
 * value returned.
 */
using System;

namespace SyneTra.JsonINFO
{
    [Serializable]
    public class INFOAbis
    {
        public String ErrorDescription { get; set; }
        public INFOEnum.ABIS_PROVIDER ABISProvider { get; set; }
        public INFOEnum.ABIS_STREAM_TYPE StreamType { get; set; }
        public INFOEnum.ABIS_REQUEST_FUNCTION RequestFunction { get; set; }
        public Byte[] WsqImage1 { get; set; }
        public Byte[] WsqImage2 { get; set; }
        public Byte[] BmpImage1 { get; set; }
        public Byte[] ResultConverion { get; set; }
        public Int32 ScoreMatch1X1 { get; set; }

        public Int32 NFIQ { get; set; }
    }
}
