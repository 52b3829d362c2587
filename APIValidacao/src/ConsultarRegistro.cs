/*
 * Runs the lookup screen that comes before photographing the candidate. Load reads static
 * configuration to decide which of the Renach, CPF and exam fields are shown, and loads the logos
 * and greeting. The lookup itself starts from the button or from Enter in either text box. It
 * validates the fields, serializes a ConsultarRegistroINFO request and sends it to one of three
 * lookup routes, then copies a successful record into the static RetornoRegistroINFO. When
 * configured, it also checks with the state traffic authority before closing with DialogResult.OK
 * and choosing the lookup-result screen as the next step.
 */
using APIUtilidades;
using APIUtilidades.Classes;
using APIValidacao;
using APIValidacao.Helpers;
using APIValidacao.Singleton;
using APIValidacaoINFO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace APIValidacao
{
    /// <summary>
    /// Callers read the outcome in two places: DialogResult (OK after a successful lookup, Abort
    /// from the close button) and SingletonGlobal.CodigoProximaTela. The candidate data is left in
    /// RetornoRegistroINFO for later screens.
    /// </summary>
    public class ConsultarRegistro : System.Windows.Forms.Form
    {
        IContainer components;
        Label lblVersao;
        PictureBox imgLogoValid;
        PictureBox imgLogoCliente;
        /// <summary>
        /// Filled from the configuration during Load and passed to the on-premise and mixed
        /// lookups. When it is blank, Load skips all screen setup, so the fields keep their
        /// designer state.
        /// </summary>
        public string CustomerToken { get; set; }
        Button btnConsultar;
        Label lblTituloSistema;
        public TextBox txtCPF;
        public TextBox txtRenach;
        Label label2;
        ComboBox cbExame;
        Label lblRenach;
        Label lblCPF;
        Label lblExame;
        TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Holds lblErroLogin. Every error path makes both the panel and the label visible, because
        /// the designer starts both hidden.
        /// </summary>
        Panel pnErroLogin;
        TableLayoutPanel tableLayoutPanel2;
        public Label lblErroLogin;
        Button btnFechar;
        Button btnConfiguracao;
        Label lblNomeusuario;
        ToolTip toolTip1;
        PictureBox pictureBox1;


        /// <summary>
        /// InitializeComponent must run first because SetParentComponentsForm reparents the
        /// controls it creates.
        /// </summary>
        public ConsultarRegistro()
        {

            this.InitializeComponent();

            SetParentComponentsForm();
            this.toolTip1.SetToolTip(this.imgLogoValid, "ZENTRIX");
            this.toolTip1.SetToolTip(this.btnConfiguracao, "Configurações");
            this.toolTip1.SetToolTip(this.btnFechar, "Encerrar Aplicação");
            this.toolTip1.SetToolTip(this.btnConsultar, "Consultar Registro");
        }

        /// <summary>
        /// Prepares the form for a new candidate and configures the visible fields from the static
        /// configuration.
        /// </summary>
        private void ConsultarRegistro_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // Clears the capture-flow hash and the four capture flags so that state from an
                // earlier candidate does not reach the capture screens.
                SingletonGlobal.HashFluxoCaptura = null;

                RetornoRegistroINFO.CapFotoCidadao = false;
                RetornoRegistroINFO.CapFotoProfissional = false;
                RetornoRegistroINFO.CapBiometriaCidadao = false;
                RetornoRegistroINFO.CapBiometriaProfissional = false;

                CustomerToken = SingletonGlobal.InstanceConfiguracao.TokenConsultaValidacao;

                if (!string.IsNullOrWhiteSpace(this.CustomerToken))
                {
                    // Field visibility must be settled before the user can type, because
                    // ValidarCampos and the Enter handlers depend on which fields are shown and
                    // required.
                    CarregarExibicaoItensTela();

                    this.CarregarInformacaoLoginVersao(true);

                    CarregarImagensAplicacao(pictureBox1, imgLogoCliente, imgLogoValid);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            // This runs only when the try block did not rethrow. MaximizedBounds is set to the
            // screen's working area before maximizing, so the borderless form fills the screen
            // without covering the taskbar; the designer starts it minimized.
            this.MaximizedBounds = Screen.FromHandle(this.Handle).WorkingArea;
            this.WindowState = FormWindowState.Maximized;
        }

        #region Botoes

        /// <summary>
        /// Opens the configuration screen without blocking this form, and only for administrators.
        /// For anyone else the click does nothing, and CarregarInformacaoLoginVersao already hides
        /// the button for them.
        /// </summary>
        private void btnConfiguracao_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                if (LoginRetornoINFO.Administrador)
                {
                    var telaConfiguracoes = new ConfigurarParametros();
                    telaConfiguracoes.Show();
                }
            }
            catch (Exception ex)
            {
                this.lblErroLogin.Visible = true;
                this.pnErroLogin.Visible = true;
                this.lblErroLogin.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Lets only digits, Backspace and Enter through; every other key is marked
        /// Handled and dropped. The designer limits CPF to 11 characters.
        /// </summary>
        private void txtCPF_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                //Aceita somente números.
                if (!Char.IsDigit(e.KeyChar) && (e.KeyChar != (char)Keys.Back && e.KeyChar != (char)Keys.Enter))
                    e.Handled = true;

                //Aceita o evento enter.
                if (e.KeyChar == (char)Keys.Enter)
                {
                    // Enter starts a lookup only when every visible field has text; hidden fields
                    // never block it. For example, with Renach hidden and CPF filled, Enter runs
                    // btnConsultar_Click.
                    bool consultar = true;
                    if (this.txtRenach.Visible && string.IsNullOrWhiteSpace(this.txtRenach.Text))
                        consultar = false;

                    if (this.txtCPF.Visible && string.IsNullOrWhiteSpace(this.txtCPF.Text))
                        consultar = false;

                    if (consultar)
                        this.btnConsultar_Click(sender, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                this.lblErroLogin.Visible = true;
                this.pnErroLogin.Visible = true;
                this.lblErroLogin.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same key filter and Enter rule as txtCPF_KeyPress; the designer limits Renach to 9
        /// characters.
        /// </summary>
        private void txtRenach_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                //Aceita somente números.
                if (!Char.IsDigit(e.KeyChar) && (e.KeyChar != (char)Keys.Back && e.KeyChar != (char)Keys.Enter))
                    e.Handled = true;

                //Aceita o evento enter.
                if (e.KeyChar == (char)Keys.Enter)
                {
                    bool consultar = true;
                    if (this.txtRenach.Visible && string.IsNullOrWhiteSpace(this.txtRenach.Text))
                        consultar = false;

                    if (this.txtCPF.Visible && string.IsNullOrWhiteSpace(this.txtCPF.Text))
                        consultar = false;

                    if (consultar)
                        this.btnConsultar_Click(sender, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                this.lblErroLogin.Visible = true;
                this.pnErroLogin.Visible = true;
                this.lblErroLogin.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Abort tells the caller the user quit instead of finishing a lookup.
        /// </summary>
        private void btnFechar_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                this.Close();
                this.DialogResult = DialogResult.Abort;
            }
            catch (Exception ex)
            {
                this.lblErroLogin.Visible = true;
                this.pnErroLogin.Visible = true;
                this.lblErroLogin.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Public so the Enter handlers can call it directly. Any exception not caught further in
        /// ends in the outer catch, which shows it in the error label and keeps the form open.
        /// </summary>
        public void btnConsultar_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // ValidarCampos shows its own message and moves focus, so a false result just ends
                // the click.
                if (ValidarCampos())
                {
                    var url = ParametrosConfiguracaoINFO.URLConsulta;
                    var urlgcp = ParametrosConfiguracaoINFO.UrlConsultaGcp;
                    // Enum.Parse throws when the configured text is not an enum member name; the
                    // outer catch then shows that message.
                    var tipoAutenticacao = (INFO.EnumINFO.TipoAutenticacao)Enum.Parse(typeof(INFO.EnumINFO.TipoAutenticacao), ParametrosConfiguracaoINFO.TipoAutenticacao);
                    var tipoFonteDados = (INFO.EnumINFO.TipoFonteDeDados)Enum.Parse(typeof(INFO.EnumINFO.TipoFonteDeDados), ParametrosConfiguracaoINFO.TipoFonteDados);
                    // Always the candidate on this screen.
                    var tipoPessoa = (int)INFO.EnumINFO.TipoPessoa.Candidato;

                    ApiResponseINFO response = null;
                    string tipoEtapa = null;

                    // The exam is sent only when the exam field is enabled. Otherwise tipoEtapa
                    // stays null and IdExame keeps its previous value.
                    if (ParametrosConfiguracaoINFO.Indice3 == "S")
                    {
                        // Sends the combo position, not the bound Codigo value. Choosing the third
                        // exam in the list sends "2".
                        tipoEtapa = this.cbExame.SelectedIndex.ToString();
                        RetornoRegistroINFO.IdExame = this.cbExame.SelectedIndex;
                    }


                    // A blank field is sent as null. The Renach gets the configured UF in front of
                    // it, so UF "AB" and Renach "123456789" give "AB123456789". The same object is
                    // reused later for the state traffic authority request.
                    var consulta = new ConsultarRegistroINFO()
                    {
                        TipoPessoa = tipoPessoa,
                        Uf = ParametrosConfiguracaoINFO.UF,
                        Renach = !string.IsNullOrWhiteSpace(this.txtRenach.Text) ? ParametrosConfiguracaoINFO.UF + this.txtRenach.Text : null,
                        CPF = !string.IsNullOrWhiteSpace(this.txtCPF.Text) ? this.txtCPF.Text : null,
                        TipoEtapa = tipoEtapa,
                        IdMaquina = ParametrosConfiguracaoINFO.IdMaquina,
                        CodPosto = ParametrosConfiguracaoINFO.CodPosto
                    };

                    var conteudo = JsonConvert.SerializeObject(consulta);

                    // Gcp uses only the GCP URL. Mista goes through ConsultarMista with both
                    // URLs, the token and the authentication type. OnPremise uses the main URL
                    // with the token.
                    switch (tipoFonteDados)
                    {
                        case INFO.EnumINFO.TipoFonteDeDados.Gcp:
                            response = APIUtilidades.Validacao.ConsultarGcp(conteudo, urlgcp);
                            break;
                        case INFO.EnumINFO.TipoFonteDeDados.Mista:
                            response = APIUtilidades.Validacao.ConsultarMista(conteudo, url, urlgcp, this.CustomerToken, tipoAutenticacao);
                            break;
                        case INFO.EnumINFO.TipoFonteDeDados.OnPremise:
                            response = APIUtilidades.Validacao.ConsultarOnPremise(conteudo, url, this.CustomerToken, tipoAutenticacao);
                            break;
                    }


                    // Reads the body synchronously before checking the status, so both the success
                    // branch and the error branch can parse it. The UI thread waits while it
                    // reads.
                    var jsonString = response.Response.Content.ReadAsStringAsync().Result;
                    if (response.Response.StatusCode == HttpStatusCode.OK)
                    {

                        //Verificação mista para alterar a deserialização do gcp.
                        ConsultarRegistroINFO retorno;
                        // KeyCloak responses, and responses reported as coming from GCP, wrap the
                        // record in a RetornoBase envelope whose Retorno holds the JSON object.
                        // Every other response is the record itself at the top level.
                        if (tipoAutenticacao == INFO.EnumINFO.TipoAutenticacao.KeyCloak || response.TipoFonteDeDados == INFO.EnumINFO.TipoFonteDeDados.Gcp)
                            retorno = ((JObject)JsonConvert.DeserializeObject<RetornoBase>(jsonString).Retorno).ToObject<ConsultarRegistroINFO>();
                        else
                            retorno = JsonConvert.DeserializeObject<ConsultarRegistroINFO>(jsonString);

                        // Codigo 0 marks a record that was found. Any other code carries the
                        // reason in Mensagem, which is shown to the user.
                        if (retorno.Codigo == 0)
                        {
                            RetornoRegistroINFO.Codigo = retorno.Codigo;
                            RetornoRegistroINFO.Mensagem = retorno.Mensagem;
                            RetornoRegistroINFO.DataColeta = retorno.DataColeta;
                            RetornoRegistroINFO.Nome = retorno.Nome;
                            RetornoRegistroINFO.Renach = retorno.Renach;
                            RetornoRegistroINFO.Cpf = retorno.CPF;
                            RetornoRegistroINFO.Foto = retorno.Foto;
                            // Tutela defaults to false and is replaced only when the returned
                            // value is not DBNull.
                            RetornoRegistroINFO.Tutela = false;

                            if (!Convert.IsDBNull(retorno.Tutela))
                                RetornoRegistroINFO.Tutela = Convert.ToBoolean(retorno.Tutela);

                            // With this setting on, a found record still has to be confirmed by
                            // the state traffic authority before the form closes.
                            if (ParametrosConfiguracaoINFO.ValidarComDetran)
                            {
                                // Sends the logged-in professional's CPF, the candidate's CPF and
                                // UF-prefixed Renach as sent to the lookup, the station code, the
                                // exam position, and the current time formatted in the current
                                // culture.
                                var jsonSolicitacaoDetran = new JsonEntradaSolicitacaoDetran()
                                {
                                    cpfProfissional = LoginRetornoINFO.CPFProfissional,
                                    cpfCondutor = consulta.CPF,
                                    renachCondutor = consulta.Renach,
                                    codigoClinicaPosto = ParametrosConfiguracaoINFO.CodPosto,
                                    tipoExame = consulta.TipoEtapa,
                                    dataHora = DateTime.Now.ToString()
                                };
                                // Failures of the authority call are caught here, so they show
                                // their own message and put focus on Renach instead of reaching
                                // the outer catch.
                                try
                                {
                                    ConsultaNoDetranApi consultaNoDetran = new ConsultaNoDetranApi();
                                    // A false result keeps the form open and shows an error that
                                    // names the configured UF, so the user can try again.
                                    if (!consultaNoDetran.Consulta(jsonSolicitacaoDetran))
                                    {
                                        this.lblErroLogin.Visible = true;
                                        this.pnErroLogin.Visible = true;
                                        this.lblErroLogin.Text = "Erro na Consulta ao DETRAN-" + ParametrosConfiguracaoINFO.UF;
                                    }
                                    else
                                    {
                                        // The next screen is chosen before Close so the caller
                                        // sees it once the form returns.
                                        this.DialogResult = DialogResult.OK;
                                        SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaExibicaoFoto;
                                        Close();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    this.lblErroLogin.Visible = true;
                                    this.pnErroLogin.Visible = true;
                                    this.lblErroLogin.Text = ex.Message;
                                    this.txtRenach.Focus();
                                }

                            }
                            else
                            {
                                this.DialogResult = DialogResult.OK;
                                SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaExibicaoFoto;
                                Close();
                            }
                        }
                        else
                        {
                            // Moves focus to the field the message seems to refer to: "renach"
                            // anywhere in the lowercase message focuses Renach, and "cpf" focuses
                            // CPF. Otherwise focus goes to the first field enabled by Indice1,
                            // then Indice2, and failing both to the exam combo.
                            this.lblErroLogin.Visible = true;
                            this.pnErroLogin.Visible = true;
                            this.lblErroLogin.Text = retorno.Mensagem;
                            if (lblErroLogin.Text.ToLower().Contains("renach"))
                                txtRenach.Focus();
                            else if (lblErroLogin.Text.ToLower().Contains("cpf"))
                                txtCPF.Focus();
                            else
                            {
                                if ("S".Equals(ParametrosConfiguracaoINFO.Indice1.ToUpper().Trim()))
                                    txtRenach.Focus();
                                else if ("S".Equals(ParametrosConfiguracaoINFO.Indice2.ToUpper().Trim()))
                                    txtCPF.Focus();
                                else
                                    cbExame.Focus();
                            }
                        }
                    }
                    else
                    {
                        //Resposta do servidor encapsulada errada ou cliente não cadastrado com este
                        //endereço do servidor.
                        ConsultarRegistroINFO result = null;
                        // Non-OK responses may still carry a ConsultarRegistroINFO whose Mensagem
                        // explains the failure. A body that cannot be parsed is reported as
                        // "Candidato não encontrado".
                        try
                        {
                            result = JsonConvert.DeserializeObject<ConsultarRegistroINFO>(jsonString);
                        }
                        catch (Exception)
                        {
                            result = new ConsultarRegistroINFO()
                            {
                                Mensagem = "Candidato não encontrado"
                            };
                        }

                        // An empty body parses to null, and a record without a message gives the
                        // user nothing to act on. Both cases become a generic communication error,
                        // which the outer catch shows.
                        if (string.IsNullOrWhiteSpace(result?.Mensagem))
                            throw new Exception("Não foi possível se comunicar com o serviço de consulta do registro. Contate um administrador.");


                        this.lblErroLogin.Text = result.Mensagem;
                        this.lblErroLogin.Visible = true;
                        this.pnErroLogin.Visible = true;
                        // Uses the same focus heuristic as the Codigo-not-zero branch above.
                        if (lblErroLogin.Text.ToLower().Contains("renach"))
                            txtRenach.Focus();
                        else if (lblErroLogin.Text.ToLower().Contains("cpf"))
                            txtCPF.Focus();
                        else
                        {
                            if ("S".Equals(ParametrosConfiguracaoINFO.Indice1.ToUpper().Trim()))
                                txtRenach.Focus();
                            else if ("S".Equals(ParametrosConfiguracaoINFO.Indice2.ToUpper().Trim()))
                                txtCPF.Focus();
                            else
                                cbExame.Focus();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Messages about the host or the connection get a prefix saying the lookup service
                // could not be reached. All other messages are shown unchanged.
                this.lblErroLogin.Visible = true;
                this.pnErroLogin.Visible = true;
                if (ex.Message.Contains("host") || ex.Message.Contains("DBConxtext") || ex.Message.Contains("Nenhuma conexão"))
                {
                    this.lblErroLogin.Text = "Não foi possível se comunicar com o serviço de consulta: " + ex.Message + ". Contate um administrador.";
                }
                else
                {
                    this.lblErroLogin.Text = ex.Message;
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }


        #endregion

        #region Métodos
        /// <summary>
        /// Checks Renach first and then CPF, and stops at the first failure after showing its
        /// message and focusing the field. Each field has a validator code: "0" skips the field
        /// entirely, "1" applies the Renach check and "2" applies the CPF check to whatever that
        /// box holds. The field is checked only when its Indice is exactly "S", with no trimming or
        /// case change.
        /// </summary>
        private bool ValidarCampos()
        {
            try
            {

                if (!"0".Equals(ParametrosConfiguracaoINFO.ValidadorIndice1))
                {
                    if (ParametrosConfiguracaoINFO.Indice1 == "S")
                    {
                        if (string.IsNullOrWhiteSpace(this.txtRenach.Text))
                        {
                            this.lblErroLogin.Visible = true;
                            this.pnErroLogin.Visible = true;
                            this.lblErroLogin.Text = "Informe o campo Renach";
                            this.txtRenach.Focus();
                            return false;
                        }
                        else
                        {
                            // A non-blank value under code "0" or any unknown code passes without
                            // a format check.
                            if ("1".Equals(ParametrosConfiguracaoINFO.ValidadorIndice1) && !Validacoes.ValidaRenach(this.txtRenach.Text))
                            {
                                this.lblErroLogin.Visible = true;
                                this.pnErroLogin.Visible = true;
                                this.lblErroLogin.Text = "Renach inválido";
                                this.txtRenach.Focus();
                                return false;
                            }
                            else if ("2".Equals(ParametrosConfiguracaoINFO.ValidadorIndice1) && !Validacoes.ValidaCPF(this.txtRenach.Text))
                            {
                                this.lblErroLogin.Visible = true;
                                this.pnErroLogin.Visible = true;
                                this.lblErroLogin.Text = "CPF inválido";
                                this.txtRenach.Focus();
                                return false;
                            }
                        }
                    }
                }

                if (!"0".Equals(ParametrosConfiguracaoINFO.ValidadorIndice2))
                {
                    if (ParametrosConfiguracaoINFO.Indice2 == "S")
                    {
                        if (string.IsNullOrWhiteSpace(this.txtCPF.Text))
                        {
                            this.lblErroLogin.Visible = true;
                            this.pnErroLogin.Visible = true;
                            this.lblErroLogin.Text = "Informe o campo CPF";
                            this.txtCPF.Focus();
                            return false;
                        }
                        else
                        {
                            if ("1".Equals(ParametrosConfiguracaoINFO.ValidadorIndice2) && !Validacoes.ValidaRenach(this.txtCPF.Text))
                            {
                                this.lblErroLogin.Visible = true;
                                this.pnErroLogin.Visible = true;
                                this.lblErroLogin.Text = "Renach inválido";
                                this.txtCPF.Focus();
                                return false;
                            }
                            else if ("2".Equals(ParametrosConfiguracaoINFO.ValidadorIndice2) && !Validacoes.ValidaCPF(this.txtCPF.Text))
                            {
                                this.lblErroLogin.Visible = true;
                                this.pnErroLogin.Visible = true;
                                this.lblErroLogin.Text = "CPF inválido";
                                this.txtCPF.Focus();
                                return false;
                            }

                            // Both values are left-padded to 11 digits before comparing, so "123"
                            // and "00000000123" count as the same CPF. The check is skipped when
                            // no professional CPF is known.
                            if (LoginRetornoINFO.CPFProfissional != null && this.txtCPF.Text.PadLeft(11, '0') == LoginRetornoINFO.CPFProfissional.PadLeft(11, '0'))
                            {
                                this.lblErroLogin.Visible = true;
                                this.pnErroLogin.Visible = true;
                                this.lblErroLogin.Text = "CPF informado não pode ser igual ao CPF do usuário logado!";
                                this.txtCPF.Focus();
                                return false;
                            }
                        }
                    }
                }

                return true;

            }
            catch (Exception ex)
            {
                // Any exception during validation counts as a failed validation, so the lookup is
                // not sent.
                this.lblErroLogin.Visible = true;
                this.pnErroLogin.Visible = true;
                this.lblErroLogin.Text = ex.Message;
                return false;
            }
        }



        /// <summary>
        /// Hides the fields whose Indice is "N", after trimming and uppercasing. For shown fields
        /// it turns TabStop on, because the designer starts every input with TabStop off.
        /// </summary>
        private void CarregarExibicaoItensTela()
        {
            try
            {
                if (ParametrosConfiguracaoINFO.Indice3.ToUpper().Trim() == "N")
                {
                    lblExame.Visible = false;
                    cbExame.Visible = false;
                }
                else
                {
                    // The default exam is the last item flagged "S", since each later match
                    // overwrites indice. Flags at positions 1 and 3 select 3. With no flag, the
                    // first item is selected.
                    var lsexames = new DescriptografarArquivo().ObterListaExames();
                    var i = 0;
                    var indice = 0;
                    foreach (var item in lsexames)
                    {
                        if (item.Default.ToUpper() == "S")
                        {
                            indice = i;
                        }
                        i++;
                    }
                    // DataSource is bound before SelectedIndex is set, because the index refers to
                    // items that exist only after binding.
                    this.cbExame.DataSource = lsexames;
                    this.cbExame.DisplayMember = "Descricao";
                    this.cbExame.ValueMember = "Codigo";
                    this.cbExame.SelectedIndex = indice;
                    this.cbExame.TabStop = true;
                }

                if (ParametrosConfiguracaoINFO.Indice2.ToUpper().Trim() == "N")
                {
                    lblCPF.Visible = false;
                    txtCPF.Visible = false;
                }
                else
                {
                    txtCPF.TabStop = true;
                }

                if (ParametrosConfiguracaoINFO.Indice1.ToUpper().Trim() == "N")
                {
                    lblRenach.Visible = false;
                    txtRenach.Visible = false;
                }
                else
                {
                    txtRenach.TabStop = true;
                }


            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Metodo para carregar os dados do cabeçalho do formulario literalemnte
        /// </summary>
        /// <param name="pHabilitarValidacaoLogin"></param>
        private void CarregarInformacaoLoginVersao(bool pHabilitarValidacaoLogin)
        {
            try
            {
                // Version is read from the entry assembly, which is the launching executable
                // rather than necessarily this form's assembly.
                lblVersao.Text = "Vs " + Assembly.GetEntryAssembly().GetName().Version?.ToString();
                lblNomeusuario.Text = "Como vai, " + LoginRetornoINFO.NomeUsuario + "?";
                if (!pHabilitarValidacaoLogin)
                {
                    btnConfiguracao.Visible = false;
                }
                else
                {
                    if (!LoginRetornoINFO.Administrador)
                    {
                        btnConfiguracao.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Metodo para imagens do sistema
        /// </summary>
        /// <param name="pFundoSistema"></param>
        /// <param name="pLogoCLiente"></param>
        /// <param name="pLogoValid"></param>
        private void CarregarImagensAplicacao(PictureBox pFundoSistema, PictureBox pLogoCLiente, PictureBox pLogoValid)
        {
            string dsMensagemErro = string.Empty;

            try
            {
                string fundoSistemaPadr = ParametrosConfiguracaoINFO.FundoPadraoFundoTela;
                string logoValidPadr = ParametrosConfiguracaoINFO.FundoPadraoLogoValid;
                string logoClientePadr = ParametrosConfiguracaoINFO.FundoPadraoLogoCliente;

                string fundoSistema = ParametrosConfiguracaoINFO.FundoTela;
                string logoValid = ParametrosConfiguracaoINFO.LogoValid;
                string logoCliente = ParametrosConfiguracaoINFO.LogoCliente;

                #region Definição de Imagens

                #region Imagem Fundo

                if (pFundoSistema != null)
                {
                    // The background is stretched to fill the box. The logos below are scaled to
                    // their configured width and height, then AutoSize fits each box to the scaled
                    // image.
                    if (!string.IsNullOrWhiteSpace(fundoSistema) && File.Exists(fundoSistema))
                    {
                        Image image = Image.FromFile(fundoSistema);
                        pFundoSistema.Image = image;
                        pFundoSistema.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else if (!string.IsNullOrWhiteSpace(fundoSistemaPadr) && File.Exists(fundoSistemaPadr))
                    {
                        Image image = Image.FromFile(fundoSistemaPadr);
                        pFundoSistema.Image = image;
                        pFundoSistema.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else
                    {
                        dsMensagemErro = "Imagem de Fundo do sistema não encontrado no diretório no diretório informado.";
                    }
                }

                #endregion

                #region Logo Fornecedor

                if (pLogoValid != null)
                {
                    if (!string.IsNullOrWhiteSpace(logoValid) && File.Exists(logoValid))
                    {
                        Image image = Image.FromFile(logoValid);
                        pLogoValid.Image = ScaleImage.ScaleImages(image, ParametrosConfiguracaoINFO.ImgLogoValidWidth, ParametrosConfiguracaoINFO.ImgLogoValidHeight);
                        image.Dispose();
                        pLogoValid.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (!string.IsNullOrWhiteSpace(logoValidPadr) && File.Exists(logoValidPadr))
                    {
                        Image image = Image.FromFile(logoValidPadr);
                        pLogoValid.Image = ScaleImage.ScaleImages(image, ParametrosConfiguracaoINFO.ImgLogoValidWidth, ParametrosConfiguracaoINFO.ImgLogoValidHeight);
                        image.Dispose();
                        pLogoValid.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else
                    {
                        // Messages are joined with line breaks, so a missing background and a
                        // missing client logo give a two-line alert.
                        if (string.IsNullOrWhiteSpace(dsMensagemErro))
                            dsMensagemErro = "Logo ZENTRIX não encontrado no diretório informado.";
                        else
                            dsMensagemErro = dsMensagemErro + Environment.NewLine + "Logo ZENTRIX não encontrado no diretório informado.";
                    }
                }

                #endregion

                #region Logo Cliente

                if (pLogoCLiente != null)
                {
                    if (!string.IsNullOrWhiteSpace(logoCliente) && File.Exists(logoCliente))
                    {
                        Image image = Image.FromFile(logoCliente);
                        pLogoCLiente.Image = ScaleImage.ScaleImages(image, ParametrosConfiguracaoINFO.ImgLogoClienteWidth, ParametrosConfiguracaoINFO.ImgLogoClienteHeight);
                        image.Dispose();
                        pLogoCLiente.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (!string.IsNullOrWhiteSpace(logoClientePadr) && File.Exists(logoClientePadr))
                    {
                        Image image = Image.FromFile(logoClientePadr);
                        pLogoCLiente.Image = ScaleImage.ScaleImages(image, ParametrosConfiguracaoINFO.ImgLogoClienteWidth, ParametrosConfiguracaoINFO.ImgLogoClienteHeight);
                        image.Dispose();
                        pLogoCLiente.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(dsMensagemErro))
                            dsMensagemErro = "Logo Cliente não encontrado no diretório informado.";
                        else
                            dsMensagemErro = dsMensagemErro + Environment.NewLine + "Logo Cliente não encontrado no diretório informado.";
                    }
                }

                #endregion

                if (!string.IsNullOrWhiteSpace(dsMensagemErro))
                {
                    MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Critica, dsMensagemErro);
                }

                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// WinForms transparency shows the parent control's pixels. Moving controls onto
        /// pictureBox1 makes their transparent backgrounds show the background image instead of the
        /// form's color. The named controls are moved first, and the loop then moves the remaining
        /// top-level controls, such as the field table and the error panel.
        /// </summary>
        private void SetParentComponentsForm()
        {

            try
            {
                this.lblTituloSistema.Parent = this.pictureBox1;
                this.btnConfiguracao.Parent = this.pictureBox1;
                this.btnFechar.Parent = this.pictureBox1;
                this.btnConsultar.Parent = this.pictureBox1;
                this.imgLogoCliente.Parent = this.pictureBox1;
                this.imgLogoValid.Parent = this.pictureBox1;
                this.label2.Parent = this.pictureBox1;
                this.lblVersao.Parent = this.pictureBox1;
                lblNomeusuario.Parent = this.pictureBox1;


                // Reparenting removes each control from this.Controls, so the loop walks a copy;
                // walking the collection itself would skip the control after each one moved.
                foreach (Control item in new System.Collections.ArrayList(this.Controls))
                {
                    // Skips pictureBox1 itself, since a control cannot be its own parent, and the
                    // two top buttons.
                    if (!item.Name.Equals(this.Name) && !item.Name.Equals(pictureBox1.Name) && !item.Name.Equals(btnConfiguracao.Name) && !item.Name.Equals(btnFechar.Name))
                    {
                        item.Parent = pictureBox1;
                    }
                }


            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
        }
        #endregion



        /// <summary>
        /// components holds only the tooltip. The controls are disposed through the form's own
        /// control tree by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the 800x600 borderless layout. The error panel and label start hidden, every
        /// input starts without a tab stop, Renach is limited to 9 characters and CPF to 11, and
        /// the form starts minimized until Load maximizes it.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(APIValidacao.ConsultarRegistro));
            this.lblVersao = new System.Windows.Forms.Label();
            this.imgLogoValid = new System.Windows.Forms.PictureBox();
            this.imgLogoCliente = new System.Windows.Forms.PictureBox();
            this.btnConsultar = new System.Windows.Forms.Button();
            this.lblTituloSistema = new System.Windows.Forms.Label();
            this.txtCPF = new System.Windows.Forms.TextBox();
            this.txtRenach = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnFechar = new System.Windows.Forms.Button();
            this.btnConfiguracao = new System.Windows.Forms.Button();
            this.lblNomeusuario = new System.Windows.Forms.Label();
            this.cbExame = new System.Windows.Forms.ComboBox();
            this.lblRenach = new System.Windows.Forms.Label();
            this.lblCPF = new System.Windows.Forms.Label();
            this.lblExame = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnErroLogin = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblErroLogin = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoValid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoCliente)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnErroLogin.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblVersao
            // 
            this.lblVersao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVersao.AutoSize = true;
            this.lblVersao.BackColor = System.Drawing.Color.Transparent;
            this.lblVersao.Font = new System.Drawing.Font("Fira Sans", 8F);
            this.lblVersao.ForeColor = System.Drawing.SystemColors.Window;
            this.lblVersao.Location = new System.Drawing.Point(747, 543);
            this.lblVersao.Name = "lblVersao";
            this.lblVersao.Size = new System.Drawing.Size(46, 17);
            this.lblVersao.TabIndex = 20;
            this.lblVersao.Text = "label5";
            // 
            // imgLogoValid
            // 
            this.imgLogoValid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.imgLogoValid.BackColor = System.Drawing.Color.Transparent;
            this.imgLogoValid.Location = new System.Drawing.Point(625, 523);
            this.imgLogoValid.Name = "imgLogoValid";
            this.imgLogoValid.Size = new System.Drawing.Size(122, 47);
            this.imgLogoValid.TabIndex = 19;
            this.imgLogoValid.TabStop = false;
            // 
            // imgLogoCliente
            // 
            this.imgLogoCliente.BackColor = System.Drawing.Color.Transparent;
            this.imgLogoCliente.Location = new System.Drawing.Point(2, 2);
            this.imgLogoCliente.Name = "imgLogoCliente";
            this.imgLogoCliente.Size = new System.Drawing.Size(122, 74);
            this.imgLogoCliente.TabIndex = 18;
            this.imgLogoCliente.TabStop = false;
            // 
            // btnConsultar
            // 
            this.btnConsultar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnConsultar.AutoSize = true;
            this.btnConsultar.BackColor = System.Drawing.Color.Transparent;
            this.btnConsultar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnConsultar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConsultar.FlatAppearance.BorderSize = 0;
            this.btnConsultar.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnConsultar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnConsultar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConsultar.ForeColor = System.Drawing.Color.Transparent;
            this.btnConsultar.Image = ((System.Drawing.Image)(resources.GetObject("btnConsultar.Image")));
            this.btnConsultar.Location = new System.Drawing.Point(293, 345);
            this.btnConsultar.Name = "btnConsultar";
            this.btnConsultar.Size = new System.Drawing.Size(224, 74);
            this.btnConsultar.TabIndex = 4;
            this.btnConsultar.TabStop = false;
            this.btnConsultar.UseVisualStyleBackColor = false;
            this.btnConsultar.Click += new System.EventHandler(this.btnConsultar_Click);
            // 
            // lblTituloSistema
            // 
            this.lblTituloSistema.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTituloSistema.AutoSize = true;
            this.lblTituloSistema.BackColor = System.Drawing.Color.Transparent;
            this.lblTituloSistema.Font = new System.Drawing.Font("Fira Sans", 20F);
            this.lblTituloSistema.ForeColor = System.Drawing.SystemColors.Window;
            this.lblTituloSistema.Location = new System.Drawing.Point(255, 186);
            this.lblTituloSistema.Name = "lblTituloSistema";
            this.lblTituloSistema.Size = new System.Drawing.Size(431, 39);
            this.lblTituloSistema.TabIndex = 26;
            this.lblTituloSistema.Text = "SISTEMA DE VALIDAÇÃO";
            // 
            // txtCPF
            // 
            this.txtCPF.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtCPF.Font = new System.Drawing.Font("Fira Sans", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCPF.Location = new System.Drawing.Point(268, 48);
            this.txtCPF.MaxLength = 11;
            this.txtCPF.Name = "txtCPF";
            this.txtCPF.Size = new System.Drawing.Size(194, 29);
            this.txtCPF.TabIndex = 2;
            this.txtCPF.TabStop = false;
            this.txtCPF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCPF_KeyPress);
            // 
            // txtRenach
            // 
            this.txtRenach.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtRenach.Font = new System.Drawing.Font("Fira Sans", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRenach.Location = new System.Drawing.Point(55, 48);
            this.txtRenach.MaxLength = 9;
            this.txtRenach.Name = "txtRenach";
            this.txtRenach.Size = new System.Drawing.Size(194, 29);
            this.txtRenach.TabIndex = 1;
            this.txtRenach.TabStop = false;
            this.txtRenach.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRenach_KeyPress);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Fira Sans", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.Window;
            this.label2.Location = new System.Drawing.Point(183, 208);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(643, 69);
            this.label2.TabIndex = 21;
            this.label2.Text = "CONSULTAR DADOS";
            // 
            // btnFechar
            // 
            this.btnFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFechar.BackColor = System.Drawing.Color.Transparent;
            this.btnFechar.BackgroundImage = global::APIValidacao.Properties.Resources.Topo_Botao_Fechar;
            this.btnFechar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFechar.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.btnFechar.FlatAppearance.BorderSize = 0;
            this.btnFechar.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFechar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFechar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFechar.ForeColor = System.Drawing.Color.Black;
            this.btnFechar.Location = new System.Drawing.Point(754, 5);
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new System.Drawing.Size(28, 29);
            this.btnFechar.TabIndex = 6;
            this.btnFechar.TabStop = false;
            this.btnFechar.UseVisualStyleBackColor = false;
            this.btnFechar.Click += new System.EventHandler(this.btnFechar_Click);
            // 
            // btnConfiguracao
            // 
            this.btnConfiguracao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfiguracao.BackColor = System.Drawing.Color.Transparent;
            this.btnConfiguracao.BackgroundImage = global::APIValidacao.Properties.Resources.Topo_Botao_Config;
            this.btnConfiguracao.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnConfiguracao.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.btnConfiguracao.FlatAppearance.BorderSize = 0;
            this.btnConfiguracao.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnConfiguracao.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnConfiguracao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfiguracao.ForeColor = System.Drawing.Color.Black;
            this.btnConfiguracao.Location = new System.Drawing.Point(720, 5);
            this.btnConfiguracao.Name = "btnConfiguracao";
            this.btnConfiguracao.Size = new System.Drawing.Size(28, 29);
            this.btnConfiguracao.TabIndex = 5;
            this.btnConfiguracao.TabStop = false;
            this.btnConfiguracao.UseVisualStyleBackColor = false;
            this.btnConfiguracao.Click += new System.EventHandler(this.btnConfiguracao_Click);
            // 
            // lblNomeusuario
            // 
            this.lblNomeusuario.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNomeusuario.BackColor = System.Drawing.Color.Transparent;
            this.lblNomeusuario.Font = new System.Drawing.Font("Fira Sans", 12F);
            this.lblNomeusuario.ForeColor = System.Drawing.SystemColors.Window;
            this.lblNomeusuario.Location = new System.Drawing.Point(280, 12);
            this.lblNomeusuario.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblNomeusuario.Name = "lblNomeusuario";
            this.lblNomeusuario.Size = new System.Drawing.Size(434, 19);
            this.lblNomeusuario.TabIndex = 65;
            this.lblNomeusuario.Text = "NomeUsuario";
            this.lblNomeusuario.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbExame
            // 
            this.cbExame.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbExame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExame.Font = new System.Drawing.Font("Fira Sans", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbExame.FormattingEnabled = true;
            this.cbExame.Location = new System.Drawing.Point(468, 47);
            this.cbExame.Name = "cbExame";
            this.cbExame.Size = new System.Drawing.Size(187, 32);
            this.cbExame.TabIndex = 3;
            this.cbExame.TabStop = false;
            // 
            // lblRenach
            // 
            this.lblRenach.AutoSize = true;
            this.lblRenach.Font = new System.Drawing.Font("Fira Sans", 14F, System.Drawing.FontStyle.Bold);
            this.lblRenach.ForeColor = System.Drawing.SystemColors.Window;
            this.lblRenach.Location = new System.Drawing.Point(43, 19);
            this.lblRenach.Margin = new System.Windows.Forms.Padding(3, 19, 3, 0);
            this.lblRenach.Name = "lblRenach";
            this.lblRenach.Size = new System.Drawing.Size(219, 23);
            this.lblRenach.TabIndex = 0;
            this.lblRenach.Text = "Número RENACH";
            // 
            // lblCPF
            // 
            this.lblCPF.AutoSize = true;
            this.lblCPF.Font = new System.Drawing.Font("Fira Sans", 14F, System.Drawing.FontStyle.Bold);
            this.lblCPF.ForeColor = System.Drawing.SystemColors.Window;
            this.lblCPF.Location = new System.Drawing.Point(268, 19);
            this.lblCPF.Margin = new System.Windows.Forms.Padding(3, 19, 3, 0);
            this.lblCPF.Name = "lblCPF";
            this.lblCPF.Size = new System.Drawing.Size(64, 23);
            this.lblCPF.TabIndex = 1;
            this.lblCPF.Text = "CPF";
            // 
            // lblExame
            // 
            this.lblExame.AutoSize = true;
            this.lblExame.Font = new System.Drawing.Font("Fira Sans", 14F, System.Drawing.FontStyle.Bold);
            this.lblExame.ForeColor = System.Drawing.SystemColors.Window;
            this.lblExame.Location = new System.Drawing.Point(468, 19);
            this.lblExame.Margin = new System.Windows.Forms.Padding(3, 19, 3, 0);
            this.lblExame.Name = "lblExame";
            this.lblExame.Size = new System.Drawing.Size(92, 23);
            this.lblExame.TabIndex = 2;
            this.lblExame.Text = "Exame";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblExame, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblCPF, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblRenach, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbExame, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtCPF, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtRenach, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(49, 269);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(699, 84);
            this.tableLayoutPanel1.TabIndex = 34;
            // 
            // pnErroLogin
            // 
            this.pnErroLogin.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnErroLogin.BackColor = System.Drawing.Color.Transparent;
            this.pnErroLogin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnErroLogin.BackgroundImage")));
            this.pnErroLogin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnErroLogin.Controls.Add(this.tableLayoutPanel2);
            this.pnErroLogin.Location = new System.Drawing.Point(127, 420);
            this.pnErroLogin.Name = "pnErroLogin";
            this.pnErroLogin.Size = new System.Drawing.Size(530, 60);
            this.pnErroLogin.TabIndex = 36;
            this.pnErroLogin.Visible = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.lblErroLogin, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(524, 57);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // lblErroLogin
            // 
            this.lblErroLogin.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblErroLogin.AutoSize = true;
            this.lblErroLogin.BackColor = System.Drawing.Color.Transparent;
            this.lblErroLogin.Font = new System.Drawing.Font("Fira Sans", 11.25F);
            this.lblErroLogin.ForeColor = System.Drawing.SystemColors.Window;
            this.lblErroLogin.Location = new System.Drawing.Point(237, 16);
            this.lblErroLogin.Name = "lblErroLogin";
            this.lblErroLogin.Size = new System.Drawing.Size(50, 24);
            this.lblErroLogin.TabIndex = 34;
            this.lblErroLogin.Text = "label";
            this.lblErroLogin.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblErroLogin.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::APIValidacao.Properties.Resources.Fundo_Sistema_Validacao;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(800, 600);
            this.pictureBox1.TabIndex = 38;
            this.pictureBox1.TabStop = false;
            // 
            // ConsultarRegistro
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lblTituloSistema);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnFechar);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.btnConfiguracao);
            this.Controls.Add(this.btnConsultar);
            this.Controls.Add(this.lblNomeusuario);
            this.Controls.Add(this.pnErroLogin);
            this.Controls.Add(this.lblVersao);
            this.Controls.Add(this.imgLogoValid);
            this.Controls.Add(this.imgLogoCliente);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConsultarRegistro";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConsultarRegistro";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.ConsultarRegistro_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoValid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogoCliente)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnErroLogin.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
