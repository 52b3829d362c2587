/*
 * The result of a camera search: whether one was found, its name, its USB ids and its model.
 */
using Componente.Facial.Enums;

namespace Componente.Facial.Objects
{
    public class PerifericoEncontrado
    {
        public bool Encontrado { get; set; }
        public string Mensagem { get; set; }
        public string NomeDispositivo { get; set; }
        public string VID_PID { get; set; }
        public ModeloPeriferico Periferico { get; set; }
    }
}
