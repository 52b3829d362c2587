/*
 * Candidate part of the final submission. It carries the identifiers, captured fingerprints and
 * photo, the IsMath flag, the attempt count, an int validation type and a nullable IdDedoMath.
 */
using APIValidacao.INFO;
using System.Collections.Generic;


namespace APIValidacaoINFO
{
    public class FinalizarCandidato
    {
        public string Renach { get; set; }
        public string CPF { get; set; }
        public List<DigitalINFO> ListaDigitais { get; set; }
        public FotoCaptura FotoCaptura { get; set; }
        public bool IsMath { get; set; }
        public int QtdTentativas { get; set; }
        public int TipoValidacao { get; set; }
        public int? IdDedoMath { get; set; }
    }
}
