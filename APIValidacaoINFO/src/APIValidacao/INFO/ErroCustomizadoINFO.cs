/*
 * An error given as a code and a description, both held as text rather than numbers.
 */
namespace APIValidacao.INFO
{
    public class ErroCustomizadoINFO
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
