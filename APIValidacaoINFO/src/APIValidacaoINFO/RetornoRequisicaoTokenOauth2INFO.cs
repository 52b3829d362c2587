/*
 * Holds only the access token from an OAuth2 token reply.
 */
namespace APIValidacaoINFO
{
    public class RetornoRequisicaoTokenOauth2INFO
    {
        public string Access_Token { get; set; }
    }
}
