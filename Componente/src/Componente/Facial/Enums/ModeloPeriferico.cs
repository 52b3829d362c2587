/*
 * Camera models. Their Description texts double as device names when searching for a connected
 * camera.
 */
using System.ComponentModel;

namespace Componente.Facial.Enums
{
    public enum ModeloPeriferico
    {
        NaoInformado = 0,
        [Description("Canon EOS Rebel T6")]
        CanonRebelT6 = 1,
        [Description("WebCam")]
        WebCam = 2
    }
}
