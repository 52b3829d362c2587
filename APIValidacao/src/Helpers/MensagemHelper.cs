/*
 * Opens a modal message form from the given image type, text, project name and checkbox flag, and
 * returns the DialogResult it closes with.
 */
using APIUtilidades;
using System;
using System.Windows.Forms;
namespace APIValidacao.Helpers
{
    public class MensagemHelper
    {        
        public static DialogResult ExibirMensagem(frmMensagem.TipoImagemMensagem pTpMensagem, String pstrMensagem, String pstrNomeProjeto = null, Boolean pExibirCheckNaoMostrarMsgNovamente = false)
        {
            try
            {
                using (frmMensagem frm = new frmMensagem(pTpMensagem, pstrMensagem, pstrNomeProjeto: pstrNomeProjeto, pExibirCheckNaoMostrarMsgNovamente: pExibirCheckNaoMostrarMsgNovamente))
                {
                    frm.ShowDialog();

                    return frm.DialogResult;
                }
            }
            catch (Exception ex)
            {
                // Any exception while building or showing the form goes to a plain warning box,
                // and Abort is returned instead.
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return DialogResult.Abort;
            }
        }               
    }
}
