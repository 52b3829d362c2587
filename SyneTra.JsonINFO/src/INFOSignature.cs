/*
 * Carries one signature-pad exchange: stream state, captured JPEG bytes, and image height and
 * width, whose lowercase names become the JSON keys.
 */
using System;

namespace SyneTra.JsonINFO
{
    [Serializable]
    public class INFOSignature
    {
        public String ErrorDescription { get; set; }
        public INFOEnum.SIGNATURE_STREAM_TYPE StreamType { get; set; }
        public Byte[] JpgImage { get; set; }
        public Int32 signatureHeight { get; set; }
        public Int32 signatureWidth { get; set; }
    }
}
