/*
 * Settings screen: every setting of ConfiguracaoINFO in a property grid. Saving writes the
 * settings file, makes the saved settings the program's current ones and closes with OK; Cancel
 * closes without saving. It starts from the current settings, or from empty ones when there are
 * none.
 */
using APIUtilidades;
using APIValidacao.Helpers;
using APIValidacao.Singleton;
using APIValidacaoINFO;
using Newtonsoft.Json;
using System;
using System.Windows.Forms;

namespace APIValidacao
{
    public partial class ConfigurarParametros : Form
    {
        /// <summary>
        /// A copy of the current settings, so that Cancel leaves those untouched.
        /// </summary>
        public ConfiguracaoINFO Configuracao { get; private set; }

        public ConfigurarParametros()
        {
            InitializeComponent();

            ConfiguracaoINFO atual = null;
            try { atual = SingletonGlobal.InstanceConfiguracao; } catch { }

            Configuracao = atual == null ? new ConfiguracaoINFO() : JsonConvert.DeserializeObject<ConfiguracaoINFO>(JsonConvert.SerializeObject(atual));
            pgConfiguracao.SelectedObject = Configuracao;
        }

        public void btnSalvar_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                new DescriptografarArquivo().GravarConfiguracao(Configuracao);
                SingletonGlobal.InstanceConfiguracao = Configuracao;

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
