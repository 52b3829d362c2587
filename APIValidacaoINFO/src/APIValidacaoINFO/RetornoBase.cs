/*
 * Generic result wrapper. Sucesso and Falha are independent flags, and both payloads are object,
 * so readers must cast them.
 */
using APIValidacao.INFO;


namespace APIValidacaoINFO
{
    public class RetornoBase
    {
        public bool Sucesso { get; set; }

        public bool Falha { get; set; }

        public object Retorno { get; set; }

        public object ErroCustomizado { get; set; }
    }
}
