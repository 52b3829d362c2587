/*
 * Login credentials plus the authentication and token web API URLs, all held as strings.
 */
namespace APIValidacaoINFO
{
    public class DadosArquivoValidacaoINFO
    {
        public string Login { get; set; }
        public string Senha { get; set; }
        public string Url_WEBAPI_Autenticacao { get; set; }
        public string Url_WEBAPI_ObterToken { get; set; }
    }
}
