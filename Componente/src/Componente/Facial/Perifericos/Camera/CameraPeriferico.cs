/*
 * A camera of one model, driven through the camera driver. Live and Capturar open the device on
 * first use and leave the frame in ImageLive or ImageCapture; Standyby closes it.
 */
using Componente.Facial.Enums;
using Componente.Facial.Extensions;
using Componente.Facial.Perifericos.Interface;
using System.Windows.Forms;

namespace Componente.Facial.Perifericos.Camera
{
    public class CameraPeriferico : IGerenciamentoCamera
    {
        private readonly ModeloPeriferico _modelo;
        private CameraDevice.Camera _dispositivo;

        public CameraPeriferico(ModeloPeriferico pModelo)
        {
            _modelo = pModelo;
        }

        public PictureBox ImageLive { get; set; } = new PictureBox();
        public PictureBox ImageCapture { get; set; } = new PictureBox();

        public void Capturar()
        {
            ImageCapture.Image = Dispositivo().TakePicture();
        }

        /// <summary>
        /// The driver focuses on its own.
        /// </summary>
        public void Foco()
        {
        }

        public void Live()
        {
            ImageLive.Image = Dispositivo().GrabFrame();
        }

        public void Standyby()
        {
            if (_dispositivo != null)
                _dispositivo.Close();
            _dispositivo = null;
        }

        private CameraDevice.Camera Dispositivo()
        {
            if (_dispositivo == null)
                _dispositivo = CameraDevice.Camera.Open(_modelo.ToDescriptionString());
            return _dispositivo;
        }
    }
}
