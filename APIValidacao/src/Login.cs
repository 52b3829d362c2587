/*
 * Login screen: the operator's user and password go as a LoginINFO to the login service of the
 * configured data source (URLLogin, UrlLoginGcp, or both for the mixed source). A successful answer
 * fills LoginRetornoINFO and the program then obtains its token; the form closes with OK and the
 * lookup screen as the next one. A failure shows the service's message in the error panel.
 */
using APIUtilidades;
using APIValidacao.INFO;
using APIValidacao.Singleton;
using APIValidacaoINFO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace APIValidacao
{
    public partial class Login : Form
    {
        /// <summary>
        /// Tooltips can only be attached after InitializeComponent, since toolTip1 and both buttons
        /// are created there.
        /// </summary>
        public Login()
        {
            InitializeComponent();

            this.toolTip1.SetToolTip(this.btnFechar, "Encerrar Aplicação");
            this.toolTip1.SetToolTip(this.btnEntrar, "Entrar");
        }

        private void Login_Load(object sender, EventArgs e)
        {
            // If the entry assembly or its version is unavailable, the null-conditionals leave the
            // label reading just "Vs ".
            lblVersao.Text = "Vs " + Assembly.GetEntryAssembly()?.GetName().Version?.ToString();

            // The designer starts the form minimized and borderless. Capping the maximized bounds
            // to the working area of the form's screen keeps the maximized window from covering
            // the taskbar.
            this.MaximizedBounds = Screen.FromHandle(this.Handle).WorkingArea;
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Both text boxes share this handler. Enter in the user box moves focus to the password,
        /// and Enter in the password box submits as if ENTRAR were clicked.
        /// </summary>
        private void txtLogin_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (sender == txtLogin)
                    txtSenha.Focus();
                else
                    btnEntrar_Click(sender, EventArgs.Empty);
            }
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            // Program ends the application when login closes with Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public void btnEntrar_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the cursor on every exit, including the early returns
                // below.
                Cursor = Cursors.WaitCursor;

                // Only emptiness is checked. The login is trimmed when sent, but the password is
                // sent exactly as typed.
                if (string.IsNullOrWhiteSpace(txtLogin.Text) || string.IsNullOrWhiteSpace(txtSenha.Text))
                {
                    ExibirErro("Informe o usuário e a senha.");
                    return;
                }

                ConfiguracaoINFO configuracao = SingletonGlobal.InstanceConfiguracao;
                // Enum.Parse throws on a name that is not a member. That exception reaches the
                // outer catch, and its message is shown in the error panel.
                var tipoAutenticacao = (EnumINFO.TipoAutenticacao)Enum.Parse(typeof(EnumINFO.TipoAutenticacao), ParametrosConfiguracaoINFO.TipoAutenticacao);
                var tipoFonteDados = (EnumINFO.TipoFonteDeDados)Enum.Parse(typeof(EnumINFO.TipoFonteDeDados), ParametrosConfiguracaoINFO.TipoFonteDados);

                var conteudo = JsonConvert.SerializeObject(new LoginINFO()
                {
                    Login = txtLogin.Text.Trim(),
                    Senha = txtSenha.Text,
                    CodigoPosto = configuracao.CodPosto,
                    CodigoAplicacao = configuracao.CodAplicacao,
                    IdMaquina = configuracao.IdMaquina
                });

                ApiResponseINFO response = null;
                // The mixed and on-premise calls get the on-premise URL, the login token and the
                // authentication type, while the GCP call gets only its URL.
                switch (tipoFonteDados)
                {
                    case EnumINFO.TipoFonteDeDados.Gcp:
                        response = Validacao.ConsultarGcp(conteudo, ParametrosConfiguracaoINFO.UrlLoginGcp);
                        break;
                    case EnumINFO.TipoFonteDeDados.Mista:
                        response = Validacao.ConsultarMista(conteudo, ParametrosConfiguracaoINFO.URLLogin, ParametrosConfiguracaoINFO.UrlLoginGcp, ParametrosConfiguracaoINFO.TokenLogin, tipoAutenticacao, true);
                        break;
                    case EnumINFO.TipoFonteDeDados.OnPremise:
                        response = Validacao.ConsultarOnPremise(conteudo, ParametrosConfiguracaoINFO.URLLogin, ParametrosConfiguracaoINFO.TokenLogin, tipoAutenticacao, true);
                        break;
                }

                // Result blocks the UI thread until the whole body has been read.
                var jsonString = response.Response.Content.ReadAsStringAsync().Result;
                LoginINFO retorno = null;
                // Parse failures are swallowed so that retorno stays null, and the check below
                // then shows the generic message.
                try
                {
                    // GCP answers wrap the LoginINFO in a RetornoBase envelope.
                    if (response.TipoFonteDeDados == EnumINFO.TipoFonteDeDados.Gcp)
                        retorno = ((JObject)JsonConvert.DeserializeObject<RetornoBase>(jsonString).Retorno)?.ToObject<LoginINFO>();
                    else
                        retorno = JsonConvert.DeserializeObject<LoginINFO>(jsonString);
                }
                catch (Exception) { }

                // Success needs HTTP 200, a parsed body and an error code that is empty or "0".
                // For example, status 200 with code "5" fails and shows the service's message, or
                // the generic one if that message is blank.
                if (response.Response.StatusCode != HttpStatusCode.OK || retorno == null || !(string.IsNullOrEmpty(retorno.CodErro) || retorno.CodErro == "0"))
                {
                    ExibirErro(string.IsNullOrWhiteSpace(retorno?.MensagemErro) ? "Não foi possível se comunicar com o serviço de login. Contate um administrador." : retorno.MensagemErro);
                    txtSenha.Focus();
                    return;
                }

                // The answer is copied field by field into LoginRetornoINFO's static members.
                // CPFUsuario becomes CPFProfissional and Tutela becomes TutelaProfissional.
                LoginRetornoINFO.CodErro = retorno.CodErro;
                LoginRetornoINFO.MensagemErro = retorno.MensagemErro;
                LoginRetornoINFO.LoginUsuario = retorno.LoginUsuario;
                LoginRetornoINFO.NomePerfil = retorno.NomePerfil;
                LoginRetornoINFO.CPFProfissional = retorno.CPFUsuario;
                LoginRetornoINFO.Administrador = retorno.Administrador;
                LoginRetornoINFO.NomeUsuario = retorno.NomeUsuario;
                LoginRetornoINFO.TutelaProfissional = retorno.Tutela;
                LoginRetornoINFO.Funcionalidades = retorno.Funcionalidades;

                // ObterToken shows its own message when it fails.
                if (!Program.ObterToken())
                    return;

                // With OK as the result, Program's screen loop opens the screen this code names.
                SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaConsultaDados;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // Messages containing these phrases get a prefix naming the login service and a
                // request to contact an administrator. Other messages are shown as they are.
                if (ex.Message.Contains("host") || ex.Message.Contains("Nenhuma conexão"))
                    ExibirErro("Não foi possível se comunicar com o serviço de login: " + ex.Message + ". Contate um administrador.");
                else
                    ExibirErro(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void ExibirErro(string pMensagem)
        {
            // The designer hides both the panel and its label, so each must be made visible.
            this.pnErroLogin.Visible = true;
            this.lblErroLogin.Visible = true;
            this.lblErroLogin.Text = pMensagem;
        }
    }
}
