/*
 * Static holder of one bearer token string, shared by the whole process.
 */
namespace APIValidacaoINFO
{
    public static class TokenINFO
    {
        public static string BearerToken { get; set; }
    }
}
