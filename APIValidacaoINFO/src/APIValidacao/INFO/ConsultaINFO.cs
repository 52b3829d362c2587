/*
 * Lookup request keyed by person type, Renach, CPF, stage, machine and post. ConsultaEntrada holds
 * a ConsultaRetornoINFO answer. TipoEtapa is an int here but text in ConsultarRegistroINFO.
 */
using APIValidacaoINFO;

namespace APIValidacao.INFO
{
    public class ConsultaINFO
    {
        public int TipoPessoa { get; set; }
        public string Renach { get; set; }
        public string CPF { get; set; }
        public int TipoEtapa { get; set; }
        public string IdMaquina { get; set; }
        public string CodPosto { get; set; }
        public ConsultaRetornoINFO ConsultaEntrada { get; set; }
    }
}
