/*
 * Carries a whole record lookup in one object. It holds the request keys (person type, state,
 * Renach, CPF, stage, machine, post) together with the returned code, message, collection date,
 * name, Foto text and nullable Tutela.
 */
using APIValidacao.INFO;
using System;

namespace APIValidacaoINFO
{
    public class ConsultarRegistroINFO
    {
        public int TipoPessoa { get; set; }
        public string Uf { get; set; }
        public string Renach { get; set; }
        public string CPF { get; set; }
        public string TipoEtapa { get; set; }
        public string IdMaquina { get; set; }
        public string CodPosto { get; set; }
        public int Codigo { get; set; }
        public string Mensagem { get; set; }
        public DateTime DataColeta { get; set; }
        public string Nome { get; set; }
        public string Foto { get; set; }
        public bool? Tutela { get; set; }

    }
}
