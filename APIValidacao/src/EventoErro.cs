/*
 * Carries an error message, its icon kind, and a flag choosing between a dialog box and a label.
 */
using APIUtilidades;

namespace APIValidacao
{
    public class EventoErro
    {
        public string Mensagem { get; set; }
        public bool IsBoxNotLabel { get; set; }
        public frmMensagem.TipoImagemMensagem TipoMensagem { get; set; }
    }
}
