/*
 * Professional counterpart of FinalizarCandidato, without Renach. Its flag is spelled isMath in
 * lower case, so the two types do not share that member name exactly.
 */
using APIValidacao.INFO;
using System.Collections.Generic;

namespace APIValidacaoINFO
{
    public class FinalizarProfissonal
    {
        public string CPF { get; set; }
        public List<DigitalINFO> ListaDigitais { get; set; }
        public FotoCaptura FotoCaptura { get; set; }
        public bool isMath { get; set; }
        public int QtdTentativas { get; set; }
        public int TipoValidacao { get; set; }
        public int? IdDedoMath { get; set; }
    }
}
