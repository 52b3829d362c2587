/*
 * A photo taken by the camera, as image file bytes.
 */
namespace Componente.Facial.Objects
{
    public class CapturarFoto
    {
        public byte[] Imagem { get; set; }
        public string Mensagem { get; set; }
        public bool Capturado { get; set; }
    }
}
