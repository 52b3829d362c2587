/*
 * The camera for a model. Each model has one camera, kept between calls, so a preview started by
 * one caller is the one another caller stops.
 */
using Componente.Facial.Enums;
using Componente.Facial.Perifericos.Camera;
using Componente.Facial.Perifericos.Interface;
using System;
using System.Collections.Generic;

namespace Componente.Facial.FactoryPeriferico
{
    public static class FactoryPeriferico
    {
        private static readonly Dictionary<ModeloPeriferico, IGerenciamentoCamera> _cameras = new Dictionary<ModeloPeriferico, IGerenciamentoCamera>();

        public static IGerenciamentoCamera Instance(ModeloPeriferico pModelo)
        {
            if (pModelo != ModeloPeriferico.CanonRebelT6 && pModelo != ModeloPeriferico.WebCam)
                throw new Exception("Tipo de Câmera não informado");
            lock (_cameras)
            {
                IGerenciamentoCamera camera;
                if (!_cameras.TryGetValue(pModelo, out camera))
                    _cameras[pModelo] = camera = new CameraPeriferico(pModelo);
                return camera;
            }
        }
    }
}
