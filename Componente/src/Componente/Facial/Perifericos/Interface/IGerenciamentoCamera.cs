using System.Windows.Forms;

namespace Componente.Facial.Perifericos.Interface
{
    /// <summary>
    /// Gerenciador para camera
    /// </summary>
    public interface IGerenciamentoCamera
    {
        /// <summary>
        /// Preenche Imagem de preview
        /// </summary>
        PictureBox ImageLive { get; set; }
        /// <summary>
        /// Preenche Imagem Capturada
        /// </summary>
        PictureBox ImageCapture { get; set; }

        /// <summary>
        /// Realizar Captura de Foto
        /// </summary>
        void Capturar();
        /// <summary>
        /// Realizar auto focagem
        /// </summary>
        void Foco();
        /// <summary>
        /// Iniciar Preview
        /// </summary>
        void Live();
        /// <summary>
        /// Parar Preview
        /// </summary>
        void Standyby();

    }
}
