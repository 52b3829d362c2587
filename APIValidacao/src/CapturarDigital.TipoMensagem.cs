/*
 * Declares part of a Windows form with one static lock object shared by all instances, and message
 * kinds numbered one to three.
 */
using System.Windows.Forms;
using APIValidacao.Properties;
using Valid.Imaging;
using Valid.ServicesLoader;
using Valid.WSQ;

namespace APIValidacao
{
    public partial class CapturarDigital : Form
    {
        private static readonly object mutex = new object();
        public enum TipoMensagem
        {
            Sucesso = 1,
            Erro = 2,
            Informacao = 3
        }
    }
}
