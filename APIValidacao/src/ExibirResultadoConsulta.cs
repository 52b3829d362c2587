/*
 * Shows the result of a registry lookup full-screen: the candidate's photo decoded from Base64 and
 * their name, the signed-in user, the app version, and background and logos loaded from configured
 * files. The constructor reparents the visible controls onto the background picture and sets
 * tooltips, then Load fills everything in and maximizes the form. The continue and cancel buttons
 * write the next screen's code into the shared SingletonGlobal.CodigoProximaTela and close with
 * DialogResult.OK. Errors in the handlers are shown in the error panel instead of being raised.
 */
using APIUtilidades;
using APIValidacao.Singleton;
using APIValidacaoINFO;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using static APIUtilidades.frmMensagem;

namespace APIValidacao
{
    public partial class ExibirResultadoConsulta : Form
    {
        #region CONSTRUTOR

        public ExibirResultadoConsulta()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because the controls it reparents are created
            // there.
            this.SetParentComponentsForm();

            this.toolTip1.SetToolTip(this.imgLogoValid, "ZENTRIX");
            this.toolTip1.SetToolTip(this.btnConfiguracao, "Configurações");
            this.toolTip1.SetToolTip(this.btnFechar, "Encerrar Aplicação");
            this.toolTip1.SetToolTip(this.pcFoto, "Foto do Candidato");
            this.toolTip1.SetToolTip(this.btnFecharProcesso, "Finalizar Processo de Captura");
            this.toolTip1.SetToolTip(this.btnSeguirProcesso, "Seguir com Processo de Captura");

            // When the flag is on, ControleDeEnvioIH.LimparCampos runs each time this form is
            // constructed, before Load.
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                ControleDeEnvioIH.LimparCampos();
        }

        #endregion
        #region EVENTOS FORM

        /// <summary>
        /// Steps run in order inside one try, so the first failure stops the rest. If an image file
        /// fails to load, the photo and name stay at their designer defaults, and the error text
        /// appears in the error panel.
        /// </summary>
        private void ResultadoConsulta_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                CarregarInformacaoLoginVersao(true);

                CarregarImagensAplicacao(this.pictureBox1, this.imgLogoCliente, this.imgLogoValid);

                // RetornoRegistroINFO.Foto must hold Base64 text. Malformed text makes
                // FromBase64String throw a FormatException, whose message then shows in the error
                // panel.
                pcFoto.Image = Converter.ByteToImage(System.Convert.FromBase64String(RetornoRegistroINFO.Foto));
                lblNomeCandidato.Text = RetornoRegistroINFO.Nome;
            }
            catch (Exception ex)
            {
                this.pnlErroFoto.Visible = true;
                this.lblErroCaptura.Visible = true;
                this.lblErroCaptura.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            // This sits outside the try, so the form is maximized even after an error. The
            // designer starts it minimized. Setting MaximizedBounds first limits the maximized
            // window to the working area of the screen holding the form, which leaves the taskbar
            // visible.
            this.MaximizedBounds = Screen.FromHandle(this.Handle).WorkingArea;
            this.WindowState = FormWindowState.Maximized;
        }

        private void btnConfiguracao_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                ConfigurarParametros lFormulario = new ConfigurarParametros();
                // Show is modeless, so this form stays usable while settings are open. Each click
                // opens another settings window.
                lFormulario.Show();
            }
            catch (Exception ex)
            {
                this.pnlErroFoto.Visible = true;
                this.lblErroCaptura.Visible = true;
                this.lblErroCaptura.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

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
                this.pnlErroFoto.Visible = true;
                this.lblErroCaptura.Visible = true;
                this.lblErroCaptura.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// An exact uppercase "S" in UtilizarOrdenacaoTelas follows the configured screen order.
        /// Any other value, including null or "s", always goes to TelaEscolhaTipoCaptura. Both
        /// paths close with DialogResult.OK, so the chosen code in SingletonGlobal.CodigoProximaTela
        /// is what tells the two outcomes apart.
        /// </summary>
        private void btnSeguirProcesso_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                if (ParametrosConfiguracaoINFO.UtilizarOrdenacaoTelas == "S")
                {
                    // RetornarTelaSeguinte receives this screen's own code, so the next screen
                    // depends on where this screen sits in the configured order.
                    SingletonGlobal.CodigoProximaTela = SingletonGlobal.RetornarTelaSeguinte((int)OrdenacaoTelaINFO.CodigoTelasEnum.TelaExibicaoFoto);

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                    SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaEscolhaTipoCaptura;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                this.pnlErroFoto.Visible = true;
                this.lblErroCaptura.Visible = true;
                this.lblErroCaptura.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnFecharProcesso_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // When FinalizarProcesso(false) returns false, the form stays open and the
                // next-screen code is left unchanged. The return still passes through finally, so
                // the cursor is reset.
                if (!SingletonGlobal.FinalizarProcesso(false))
                    return;

                // Cancelling also closes with OK. TelaConsultaDados in the shared next-screen
                // code sends the operator back to the lookup for a new candidate.
                SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaConsultaDados;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                this.pnlErroFoto.Visible = true;
                this.lblErroCaptura.Visible = true;
                this.lblErroCaptura.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #endregion
        #region METODOS

        /// <summary>
        /// Passing false always hides the settings button. Passing true hides it only for users who
        /// are not administrators. The button is never shown here, so otherwise it keeps its
        /// designer visibility.
        /// </summary>
        private void CarregarInformacaoLoginVersao(bool pHabilitarValidacaoLogin)
        {
            try
            {
                // The "?." operator yields null when there is no version, and concatenation then
                // leaves just "Vs ".
                this.lblVersao.Text = "Vs " + Assembly.GetEntryAssembly().GetName().Version?.ToString();
                this.lblNomeusuario.Text = "Como vai, " + LoginRetornoINFO.NomeUsuario + "?";

                if (pHabilitarValidacaoLogin == false)
                {
                    this.btnConfiguracao.Visible = false;
                }
                else if (LoginRetornoINFO.Administrador == false)
                {
                    this.btnConfiguracao.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Failures here show a message box and return normally, so Load goes on to load
                // the images.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// For each picture box, the configured file is tried first and then the default file. When
        /// both are missing, a line is added to one alert message. For example, a missing
        /// background and a missing client logo give one alert with two lines, joined by a newline
        /// in that order. A null box is skipped without any message.
        /// </summary>
        private void CarregarImagensAplicacao(PictureBox pFundoSistema, PictureBox pLogoCLiente, PictureBox pLogoValid)
        {
            string lMensagem = string.Empty;

            try
            {
                string lImgFundoPadrao = ParametrosConfiguracaoINFO.FundoPadraoFundoTela;
                string lFundoPadraoLogoValid = ParametrosConfiguracaoINFO.FundoPadraoLogoValid;
                string lFundoPadraoLogoCliente = ParametrosConfiguracaoINFO.FundoPadraoLogoCliente;

                string lImgFundo = ParametrosConfiguracaoINFO.FundoTela;
                string lLogoValid = ParametrosConfiguracaoINFO.LogoValid;
                string lLogoCliente = ParametrosConfiguracaoINFO.LogoCliente;

                if (pFundoSistema != null)
                {
                    if (!string.IsNullOrEmpty(lImgFundo) && File.Exists(lImgFundo))
                    {
                        Image lImagemFundo = Image.FromFile(lImgFundo);
                        pFundoSistema.Image = lImagemFundo;
                        // The background is stretched to fill the box. The logos are instead
                        // scaled to the configured width and height, and AutoSize makes each box
                        // take the scaled image's size.
                        pFundoSistema.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else if (!string.IsNullOrEmpty(lImgFundoPadrao) && File.Exists(lImgFundoPadrao))
                    {
                        Image lImagemFundo = Image.FromFile(lImgFundoPadrao);
                        pFundoSistema.Image = lImagemFundo;
                        pFundoSistema.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else
                        lMensagem = "Imagem de Fundo do sistema não encontrado no diretório no diretório informado.";
                }

                if (pLogoValid != null)
                {
                    if (!string.IsNullOrEmpty(lLogoValid) && File.Exists(lLogoValid))
                    {
                        Image lImagemLogo = Image.FromFile(lLogoValid);
                        pLogoValid.Image = ScaleImage.ScaleImages(lImagemLogo, ParametrosConfiguracaoINFO.ImgLogoValidWidth, ParametrosConfiguracaoINFO.ImgLogoValidHeight);
                        lImagemLogo.Dispose();
                        pLogoValid.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (!string.IsNullOrEmpty(lFundoPadraoLogoValid) && File.Exists(lFundoPadraoLogoValid))
                    {
                        Image lImagemLogo = Image.FromFile(lFundoPadraoLogoValid);
                        pLogoValid.Image = ScaleImage.ScaleImages(lImagemLogo, ParametrosConfiguracaoINFO.ImgLogoValidWidth, ParametrosConfiguracaoINFO.ImgLogoValidHeight);
                        lImagemLogo.Dispose();
                        pLogoValid.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (string.IsNullOrEmpty(lMensagem))
                        lMensagem = "Logo ZENTRIX não encontrado no diretório informado.";
                    else
                        lMensagem = string.Concat(lMensagem, Environment.NewLine, "Logo ZENTRIX não encontrado no diretório informado.");
                }

                if (pLogoCLiente != null)
                {
                    if (!string.IsNullOrEmpty(lLogoCliente) && File.Exists(lLogoCliente))
                    {
                        Image lImagemLogo = Image.FromFile(lLogoCliente);
                        pLogoCLiente.Image = ScaleImage.ScaleImages(lImagemLogo, ParametrosConfiguracaoINFO.ImgLogoClienteWidth, ParametrosConfiguracaoINFO.ImgLogoClienteHeight);
                        lImagemLogo.Dispose();
                        pLogoCLiente.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (!string.IsNullOrEmpty(lFundoPadraoLogoCliente) && File.Exists(lFundoPadraoLogoCliente))
                    {
                        Image lImagemLogo = Image.FromFile(lFundoPadraoLogoCliente);
                        pLogoCLiente.Image = ScaleImage.ScaleImages(lImagemLogo, ParametrosConfiguracaoINFO.ImgLogoClienteWidth, ParametrosConfiguracaoINFO.ImgLogoClienteHeight);
                        lImagemLogo.Dispose();
                        pLogoCLiente.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (string.IsNullOrEmpty(lMensagem))
                        lMensagem = "Logo Cliente não encontrado no diretório informado.";
                    else
                        lMensagem = string.Concat(lMensagem, Environment.NewLine, "Logo Cliente não encontrado no diretório informado.");
                }

                // The alert appears once, after all three boxes are handled, and only if something
                // was missing.
                if (!string.IsNullOrEmpty(lMensagem))
                    Helpers.MensagemHelper.ExibirMensagem(TipoImagemMensagem.Critica, lMensagem, null, false);
            }
            catch (Exception ex)
            {
                // Load error exceptions, such as an unreadable image file, reach Load's catch,
                // which then skips the photo and name.
                throw ex;
            }
        }

        /// <summary>
        /// A control with a transparent back color paints its parent's background. Making each
        /// control a child of pictureBox1 lets the background image show through them instead of
        /// the form's back color. Any new control placed over the background needs the same line.
        /// </summary>
        private void SetParentComponentsForm()
        {
            try
            {
                this.btnFechar.Parent = this.pictureBox1;
                this.btnConfiguracao.Parent = this.pictureBox1;
                this.lblNomeusuario.Parent = this.pictureBox1;
                this.lblTituloSistema.Parent = this.pictureBox1;
                this.label2.Parent = this.pictureBox1;
                this.lblVersao.Parent = this.pictureBox1;
                this.imgLogoValid.Parent = this.pictureBox1;
                this.imgLogoCliente.Parent = this.pictureBox1;
                this.pcFoto.Parent = this.pictureBox1;
                this.lblNomeCandidato.Parent = this.pictureBox1;
                this.btnFecharProcesso.Parent = this.pictureBox1;
                this.btnSeguirProcesso.Parent = this.pictureBox1;
                this.pnlErroFoto.Parent = this.pictureBox1;
            }
            catch (Exception ex)
            {
                Helpers.MensagemHelper.ExibirMensagem(TipoImagemMensagem.Erro, ex.Message, null, false);
            }
        }

        #endregion
    }
}
