/*
 * Pairs an HttpResponseMessage with the EnumINFO.TipoFonteDeDados value of the environment that
 * answered.
 */
using APIValidacao.INFO;
using System.Net.Http;

namespace APIValidacaoINFO
{
    public class ApiResponseINFO
    {
        public EnumINFO.TipoFonteDeDados TipoFonteDeDados { get; set; }
        public HttpResponseMessage Response { get; set; }
    }
}
