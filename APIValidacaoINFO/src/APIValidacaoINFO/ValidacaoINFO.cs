/*
 * Holds the login and password for the web API, with its authentication and token addresses.
 */
namespace APIValidacaoINFO
{
    public class ValidacaoINFO
    {
        public string Login { get; set; }
        public string Senha { get; set; }
        public string Url_WEBAPI_Autenticacao { get; set; }
        public string Url_WEBAPI_ObterToken { get; set; }
    }
}
