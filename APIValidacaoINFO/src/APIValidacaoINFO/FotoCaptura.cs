/*
 * One photo capture: image bytes in imagem and an integer Qualidade.
 */
namespace APIValidacaoINFO
{
    public class FotoCaptura
    {
        public byte[] imagem { get; set; }
        public int Qualidade { get; set; }
    }
}
