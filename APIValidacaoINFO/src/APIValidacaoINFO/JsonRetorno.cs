namespace APIValidacaoINFO
{
    /// <summary>
    /// JSON INFO responsável por representar o json retorno para a solicitação de URLParaFinalizacão do detran.
    /// </summary>
    public class JsonRetorno
    {
        /// <summary>
        /// Código de retorno o qual pode assumir um dos valores informados abaixo:
        /// 0 - SUCESSO / 1 - FALHA
        /// </summary>
        public string codigo { get; set; }

        /// <summary>
        /// Mensagem que deve ser exibida para o cliente caso ocorra algum erro.
        /// Caso não haja necessidade de mudar a mensagem que retornará pro cliente, a mesma
        /// pode ser informada nesta propriedade (mensagem).
        /// </summary>
        public string mensagem { get; set; }
    }
}
