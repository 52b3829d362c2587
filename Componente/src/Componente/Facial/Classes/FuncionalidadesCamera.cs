/*
 * Drives a camera selected by a previously found peripheral. Each call checks that the peripheral
 * is a found CanonRebelT6 or WebCam and gets a camera from FactoryPeriferico. It then runs Live or
 * Capturar, reads the frame the camera left in its ImageLive or ImageCapture PictureBox, and
 * returns it as bytes. The camera from the latest call is kept in oCameraEmUso, and Dispose puts
 * that one on standby. Failures never propagate from the two calls; they come back as a result
 * holding only the message.
 */
using Componente.Facial.FactoryPeriferico;
using Componente.Facial.Helpers;
using Componente.Facial.Objects;
using Componente.Facial.Perifericos.Interface;
using NLog;
using System;

namespace Componente.Facial.Classes
{
    public class FuncionalidadesCamera : IDisposable
    {
        #region Atributos
        /// <summary>
        /// Static, and reassigned by every constructor, so all instances share it.
        /// </summary>
        private static NLog.Logger _log = null;
        /// <summary>
        /// Overwritten by each IniciarPreview or CapturarFoto call, so Dispose reaches only the
        /// camera obtained last.
        /// </summary>
        private IGerenciamentoCamera oCameraEmUso;
        #endregion

        public FuncionalidadesCamera()
        {
            _log = LogManager.GetCurrentClassLogger();
        }

        public PreviewCamera IniciarPreview(PerifericoEncontrado pPeriferico)
        {
            PreviewCamera oRetorno = null;
            try
            {
                // A null peripheral, one not found, or one whose model is NaoInformado all end
                // with the "Tipo de Câmera não informado" message through the catch below.
                if (pPeriferico != null &&
                   pPeriferico.Encontrado &&
                   (pPeriferico.Periferico == Enums.ModeloPeriferico.CanonRebelT6 ||
                    pPeriferico.Periferico == Enums.ModeloPeriferico.WebCam))
                {
                    oCameraEmUso = FactoryPeriferico.FactoryPeriferico.Instance(pPeriferico.Periferico);
                    oCameraEmUso.Live();

                    oRetorno = new PreviewCamera();

                    // Success depends only on Live having left a non-null Image in ImageLive. That
                    // image is then encoded by ConverterHelpers.ImageToByte.
                    if (oCameraEmUso != null && oCameraEmUso.ImageLive != null && oCameraEmUso.ImageLive.Image != null)
                    {
                        _log.Info("Preview inicializada com sucesso");
                        oRetorno.Imagem = ConverterHelpers.ImageToByte(oCameraEmUso.ImageLive.Image);
                        oRetorno.Mensagem = "Preview inicializada com sucesso";
                        oRetorno.Inicializado = true;
                    }
                    else
                    {
                        _log.Error("Preview não inicializada");
                        oRetorno.Imagem = null;
                        oRetorno.Mensagem = "Preview não inicializada";
                        oRetorno.Inicializado = false;
                    }
                    // Clearing the reference means a later call that reads the same PictureBox
                    // succeeds only if the camera writes a new frame.
                    if (oCameraEmUso != null && oCameraEmUso.ImageLive != null)
                        oCameraEmUso.ImageLive.Image = null;
                }
                else
                    throw new Exception("Tipo de Câmera não informado");
            }
            catch (Exception ex)
            {
                var errordescription = "";
                if (ex.InnerException != null)
                {
                    errordescription = ex.InnerException.Message;
                }
                else
                {
                    errordescription = ex.Message;
                }
                _log.Error("IniciarPreview: " + errordescription);
                GC.Collect();
                // Only Mensagem is set, taken from the outer exception even when the log used the
                // inner one.
                oRetorno = new PreviewCamera() { Mensagem = ex.Message };
            }
            return oRetorno;
        }

        public CapturarFoto CapturarFoto(PerifericoEncontrado pPeriferico)
        {
            CapturarFoto oRetorno = null;
            try
            {
                if (pPeriferico != null &&
                   pPeriferico.Encontrado &&
                   (pPeriferico.Periferico == Enums.ModeloPeriferico.CanonRebelT6 ||
                    pPeriferico.Periferico == Enums.ModeloPeriferico.WebCam))
                {
                    oCameraEmUso = FactoryPeriferico.FactoryPeriferico.Instance(pPeriferico.Periferico);
                    oCameraEmUso.Capturar();

                    oRetorno = new CapturarFoto();

                    // Uses the same success rule as the preview, applied to ImageCapture.
                    if (oCameraEmUso != null && oCameraEmUso.ImageCapture != null && oCameraEmUso.ImageCapture.Image != null)
                    {
                        oRetorno.Imagem = ConverterHelpers.ImageToByte(oCameraEmUso.ImageCapture.Image);
                        oRetorno.Mensagem = "Foto capturada com sucesso";
                        oRetorno.Capturado = true;
                    }
                    else
                    {
                        oRetorno.Imagem = null;
                        oRetorno.Mensagem = "Foto não capturada";
                        oRetorno.Capturado = false;
                    }
                    if (oCameraEmUso != null && oCameraEmUso.ImageCapture != null)
                        oCameraEmUso.ImageCapture.Image = null;
                }
                else
                    throw new Exception("Tipo de Câmera não informado");
            }
            catch (Exception ex)
            {
                var errordescription = "";
                if (ex.InnerException != null)
                {
                    errordescription = ex.InnerException.Message;
                }
                else
                {
                    errordescription = ex.Message;
                }
                _log.Error("CapturarFoto: " + errordescription);
                GC.Collect();
                oRetorno = new CapturarFoto() { Mensagem = ex.Message };
            }
            return oRetorno;
        }

        /// <summary>
        /// Unlike the other methods, an error from Standyby is logged and then rethrown to the
        /// caller.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (oCameraEmUso != null)
                    oCameraEmUso.Standyby();
            }
            catch (Exception ex)
            {
                var errordescription = "";
                if (ex.InnerException != null)
                {
                    errordescription = ex.InnerException.Message;
                }
                else
                {
                    errordescription = ex.Message;
                }
                _log.Error("Dispose: " + errordescription);
                throw;
            }
        }
    }
}
