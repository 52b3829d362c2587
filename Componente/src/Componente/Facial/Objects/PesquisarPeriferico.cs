/*
 * What to look for when searching for a camera: a VID/PID pair, a device name or a model.
 */
using Componente.Facial.Enums;

namespace Componente.Facial.Objects
{
    public class PesquisarPeriferico
    {
        public string VID { get; set; }
        public string PID { get; set; }
        public string Nome { get; set; }
        public ModeloPeriferico? Modelo { get; set; }
    }
}
