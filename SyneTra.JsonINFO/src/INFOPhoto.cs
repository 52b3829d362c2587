/*
 * Carries one face-photo exchange: stream state, captured JPEG and ICAO image bytes with their
 * size, camera property and command id/value pairs, and whether ICAO checking is required, in
 * which mode and by which provider.
 */
using System;

namespace SyneTra.JsonINFO
{
    [Serializable]
    public class INFOPhoto
    {
        public String ErrorDescription { get; set; }
        public INFOEnum.PHOTO_STREAM_TYPE StreamType { get; set; }
        public Byte[] JpgImage { get; set; }
        public Byte[] ImagemICAO { get; set; }
        public Int32 PhotoHeight { get; set; }
        public Int32 PhotoWidth { get; set; }
        public Int32 PropertyId { get; set; }
        public Int32 PropertyValue { get; set; }
        public Int32 CommandId { get; set; }
        public Int32 CommandValue { get; set; }
        public Boolean isICAORequired { get; set; }
        public INFOEnum.MODE_ICAO IcaoType { get; set; }
        public INFOEnum.FORNECEDOR_ICAO FornecedorICAO { get; set; }
    }
}
