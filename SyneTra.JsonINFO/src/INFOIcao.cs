/*
 * Carries one photo-compliance exchange: provider, requested step, image bytes, a path string, and
 * a camera frame, held as bytes like the other images so that it travels in JSON as base64.
 */
using System;

namespace SyneTra.JsonINFO
{    
    public class INFOIcao
    {
        public String ErrorDescription { get; set; }
        public INFOEnum.FORNECEDOR_ICAO Fornecedor { get; set; }
        public Byte[] ImagemICAO { get; set; }
        public INFOEnum.ICAO_REQUEST_FUNCTION RequestFunction { get; set; }
        public Byte[] ImagemCamera { get; set; }
        public String CaminhoImagemFormatada { get; set; }
    }
}
