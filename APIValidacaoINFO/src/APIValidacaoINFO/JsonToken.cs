/*
 * Token reply whose member names follow the OAuth 2.0 token response fields; expires_in is kept as
 * text.
 */
namespace APIValidacaoINFO
{
    public class JsonToken
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public string expires_in { get; set; }
    }
}
