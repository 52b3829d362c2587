/*
 * Answer to a record lookup. Foto is text, and DataColeta stays DateTime.MinValue when unset
 * because the property is not nullable.
 */
using System;

namespace APIValidacao.INFO
{
    public class ConsultaRetornoINFO
    {
        public int Codigo { get; set; }
        public string Mensagem { get; set; }
        public DateTime DataColeta { get; set; }
        public string Nome { get; set; }
        public string Renach { get; set; }
        public string CPF { get; set; }
        public string Foto { get; set; }
    }
}
