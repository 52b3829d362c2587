/*
 * Pairs a finger's web-service code with its description and a Default text value.
 */
namespace APIValidacaoINFO
{
    public class ValoresExamesINFO
    {
        // Codigo que identifica o dedo/digito para o WebService.
        public int Codigo { get; set; }

        // Descricao do dedo/digito.
        public string Descricao { get; set; }

        public string Default{ get; set; }

    }
}
