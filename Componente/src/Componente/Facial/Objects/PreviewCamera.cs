/*
 * A preview frame from the camera, as image file bytes.
 */
namespace Componente.Facial.Objects
{
    public class PreviewCamera
    {
        public byte[] Imagem { get; set; }
        public string Mensagem { get; set; }
        public bool Inicializado { get; set; }
    }
}
