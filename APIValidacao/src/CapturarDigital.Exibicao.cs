/*
 * Drives the capture form's status display and layout. Its helpers show or hide the positioning
 * labels from any thread by marshalling through Invoke, and write messages into the error panel.
 * They also fill the version and greeting, and hide the settings button unless login validation is
 * on and the user is an administrator. Image loading tries each configured path, then the default
 * path, and gathers every missing image into one alert. Overlay controls are reparented onto
 * pictureBox1 so they draw over the background. The finger methods return fixed codes; only
 * MINIMOESQUERDO depends on IsMandarParaIH.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using APIValidacaoINFO;
using APIValidacao.INFO;
using APIValidacao.Helpers;
using APIUtilidades;

namespace APIValidacao
{
    public partial class CapturarDigital : Form, IDisposable
    {
        #region Construtor
        /// <summary>
        /// Each label gets its own Invoke, so a capture callback on a worker thread can call this
        /// method. Invoke blocks until the UI thread runs the delegate, and it throws if a label's
        /// handle has not been created yet.
        /// </summary>
        private void VisibilidadeLabelCapturaDigital(bool visivel)
        {
            lblPosicione.Invoke(new MethodInvoker(delegate {
                lblPosicione.Visible = visivel;
            }));

            lblSobreDedo.Invoke(new MethodInvoker(delegate {
                lblSobreDedo.Visible = visivel;
            }));

            lblDigitalCapturada.Invoke(new MethodInvoker(delegate {
                lblDigitalCapturada.Visible = visivel;
            }));
        }
        /// <summary>
        /// Unlike the label helper, this uses no Invoke, so callers must already be on the UI
        /// thread. Every message type currently gets white text, so the type has no visible effect.
        /// Each call replaces the text and shows both panel and label; nothing here hides them
        /// again.
        /// </summary>
        public void PreencherLabelCaptura(TipoMensagem pTipoMensagem, string pMensagem)
        {
            switch (pTipoMensagem)
            {
                case TipoMensagem.Sucesso:
                    lblErroCaptura.ForeColor = Color.White;
                    break;
                case TipoMensagem.Erro:
                    lblErroCaptura.ForeColor = Color.White;
                    break;
                case TipoMensagem.Informacao:
                    lblErroCaptura.ForeColor = Color.White;
                    break;
                default:
                    lblErroCaptura.ForeColor = Color.White;
                    break;
            }

            pnlErroDigital.Visible = true;
            lblErroCaptura.Text = pMensagem;
            lblErroCaptura.Visible = true;
        }
        private void CarregarInformacaoLoginVersao(bool pHabilitarValidacaoLogin)
        {
            try
            {
                // The ?. guards only a missing Version. If GetEntryAssembly returns null, which
                // happens when the process is started by unmanaged code, execution lands in the
                // catch.
                lblVersao.Text = "Vs " + Assembly.GetEntryAssembly().GetName().Version?.ToString();
                // String concatenation treats a null NomeUsuario as empty, which yields "Como vai,
                // ?".
                lblNomeusuario.Text = "Como vai, " + LoginRetornoINFO.NomeUsuario + "?";

                //Caso não haja exigencia de login, painel de configuração deve ser desativado
                if (pHabilitarValidacaoLogin)
                {
                    // When login is required, only an administrator keeps the settings button.
                    // This code only ever hides the button, so for admins it keeps whatever
                    // visibility it already had.
                    if (!LoginRetornoINFO.Administrador)
                        btnConfiguracao.Visible = false;
                }
                else
                {
                    btnConfiguracao.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // A failure is reported in a plain message box, and the form keeps whatever fields
                // were filled before the exception.
                MessageBox.Show(ex.Message);
            }
        }
        private void CarregarImagensAplicacao(PictureBox pFundoSistema, PictureBox pLogoCLiente, PictureBox pLogoValid)
        {
            // Collects one line per missing image, so the user sees a single alert rather than up
            // to three.
            string mensagemDir = string.Empty;

            try
            {
                string ImgPathFundoPadrao = ParametrosConfiguracaoINFO.FundoPadraoFundoTela;
                string ImgPathLogoValidPadrao = ParametrosConfiguracaoINFO.FundoPadraoLogoValid;
                string ImgPathLogoClientePadrao = ParametrosConfiguracaoINFO.FundoPadraoLogoCliente;

                string ImgPathFundo = ParametrosConfiguracaoINFO.FundoTela;
                string ImgPathLogoValid = ParametrosConfiguracaoINFO.LogoValid;
                string ImgPathLogoCliente = ParametrosConfiguracaoINFO.LogoCliente;

                #region Fundo tela
                // A null PictureBox skips that image and adds no message, so callers can load any
                // subset of the three.
                if (pFundoSistema != null)
                {
                    if (!string.IsNullOrEmpty(ImgPathFundo) && File.Exists(ImgPathFundo))
                    {
                        // Image.FromFile keeps the file locked while the image is alive, so the
                        // shown file cannot be replaced or deleted meanwhile.
                        Image img = Image.FromFile(ImgPathFundo);
                        pFundoSistema.Image = img;
                        // The background is stretched to fill the box, while the logos below are
                        // scaled first and the box then sizes itself to them.
                        pFundoSistema.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else if (!string.IsNullOrEmpty(ImgPathFundoPadrao) && File.Exists(ImgPathFundoPadrao))
                    {
                        Image img = Image.FromFile(ImgPathFundoPadrao);
                        pFundoSistema.Image = img;
                        pFundoSistema.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else
                    {
                        mensagemDir = "Imagem de Fundo do sistema não encontrado no diretório no diretório informado.";
                    }
                }
                #endregion
                #region Logo VALID
                if (pLogoValid != null)
                {
                    if (!string.IsNullOrEmpty(ImgPathLogoValid) && File.Exists(ImgPathLogoValid))
                    {
                        Image img = Image.FromFile(ImgPathLogoValid);
                        // ScaleImage gets the configured logo width and height. AutoSize then
                        // makes the box match the scaled result.
                        pLogoValid.Image = ScaleImage.ScaleImages(img, ParametrosConfiguracaoINFO.ImgLogoValidWidth, ParametrosConfiguracaoINFO.ImgLogoValidHeight);
                        img.Dispose();
                        pLogoValid.SizeMode = PictureBoxSizeMode.AutoSize;

                    }
                    else if (!string.IsNullOrEmpty(ImgPathLogoValidPadrao) && File.Exists(ImgPathLogoValidPadrao))
                    {
                        Image img = Image.FromFile(ImgPathLogoValidPadrao);
                        pLogoValid.Image = ScaleImage.ScaleImages(img, ParametrosConfiguracaoINFO.ImgLogoValidWidth, ParametrosConfiguracaoINFO.ImgLogoValidHeight);
                        img.Dispose();
                        pLogoValid.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (string.IsNullOrEmpty(mensagemDir))
                    {
                        // The first missing image starts the message, and later ones are appended
                        // after a newline. For example, a missing background and a missing client
                        // logo produce two lines.
                        mensagemDir = "Logo VALID não encontrado no diretório informado.";
                    }
                    else
                    {
                        mensagemDir = mensagemDir + Environment.NewLine + "Logo VALID não encontrado no diretório informado.";
                    }
                }
                #endregion
                #region Logo cliente
                if (pLogoCLiente != null)
                {
                    if (!string.IsNullOrEmpty(ImgPathLogoCliente) && File.Exists(ImgPathLogoCliente))
                    {
                        Image img = Image.FromFile(ImgPathLogoCliente);
                        pLogoCLiente.Image = ScaleImage.ScaleImages(img, ParametrosConfiguracaoINFO.ImgLogoClienteWidth, ParametrosConfiguracaoINFO.ImgLogoClienteHeight);
                        img.Dispose();
                        pLogoCLiente.SizeMode = PictureBoxSizeMode.AutoSize;

                    }
                    else if (!string.IsNullOrEmpty(ImgPathLogoClientePadrao) && File.Exists(ImgPathLogoClientePadrao))
                    {
                        Image img = Image.FromFile(ImgPathLogoClientePadrao);
                        pLogoCLiente.Image = ScaleImage.ScaleImages(img, ParametrosConfiguracaoINFO.ImgLogoClienteWidth, ParametrosConfiguracaoINFO.ImgLogoClienteHeight);
                        img.Dispose();
                        pLogoCLiente.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (string.IsNullOrEmpty(mensagemDir))
                    {
                        mensagemDir = "Logo Cliente não encontrado no diretório informado.";
                    }
                    else
                    {
                        mensagemDir = mensagemDir + Environment.NewLine + "Logo Cliente não encontrado no diretório informado.";
                    }
                }
                #endregion

                // Alerts only when at least one image was missing; images that did load stay
                // assigned either way.
                if (!string.IsNullOrEmpty(mensagemDir))
                {
                    MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Critica, mensagemDir);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private void SetParentComponentsForm()
        {
            try
            {
                // With pictureBox1 as Parent, a transparent label or button paints the background
                // image behind it rather than the form colour. Location numbers are unchanged but
                // now count from pictureBox1's corner.
                lblTituloSistema.Parent = pictureBox1;
                lblTipoCaptura.Parent = pictureBox1;
                btnConfiguracao.Parent = pictureBox1;
                btnFechar.Parent = pictureBox1;
                btnFecharProcesso.Parent = pictureBox1;
                btnRecapturarDigital.Parent = pictureBox1;
                btnResetarDispositivo.Parent = pictureBox1;
                imgLogoCliente.Parent = pictureBox1;
                imgLogoValid.Parent = pictureBox1;
                lblVersao.Parent = pictureBox1;
                lblNomeusuario.Parent = pictureBox1;
                label2.Parent = pictureBox1;
                pnlMaoDireita.Parent = pictureBox1;
                pnlMaoEsquerda.Parent = pictureBox1;

                flowLayoutPanel2.Parent = pictureBox1;
                flowLayoutPanel3.Parent = pictureBox1;

                // Runs after the reparenting so that both positions are in pictureBox1
                // coordinates. The panel keeps its X and starts 10 pixels below label2's bottom;
                // label2 at Y 100 with height 20 puts it at Y 130.
                flowLayoutPanel2.Location = new Point(flowLayoutPanel2.Location.X, label2.Location.Y + label2.Height + 10);
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
        }
        #endregion 

        #region Componentes Visual
        /// <summary>
        /// Disposes the component container only when called from Dispose() rather than from a
        /// finalizer, then lets Form release the window and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 

        #region Metodos auxiliares
        /// <summary>
        /// Both branches return 8, so the setting does not change this code.
        /// </summary>
        private int MEDIOESQUERDO()
        {
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                return (int)EnumINFO.BiometriasDDigital.MEDIOESQUERDO;
            else
                return (int)EnumINFO.Biometrias.MédioEsquerdo;
        }

        private int POLEGARESQUERDO()
        {
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                return (int)EnumINFO.BiometriasDDigital.POLEGARESQUERDO;
            else
                return (int)EnumINFO.Biometrias.PolegarEsquerdo;
        }

        private int ANULARESQUERDO()
        {
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                return (int)EnumINFO.BiometriasDDigital.ANULARESQUERDO;
            else
                return (int)EnumINFO.Biometrias.AnelarEsquerdo;
        }

        private int INDICADORESQUERDO()
        {
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                return (int)EnumINFO.BiometriasDDigital.INDICADORESQUERDO;
            else
                return (int)EnumINFO.Biometrias.IndicadorEsquerdo;
        }

        /// <summary>
        /// The only finger whose code depends on IsMandarParaIH: 10 when it is true, 0 otherwise.
        /// With it true, the right-hand methods return 1 to 5 and the left-hand ones 6 to 10.
        /// </summary>
        private int MINIMOESQUERDO()
        {
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                return (int)EnumINFO.BiometriasDDigital.MINIMOESQUERDO;
            else
                return (int)EnumINFO.Biometrias.MínimoEsquerdo;
        }

        private int MEDIODIREITO()
        {
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                return (int)EnumINFO.BiometriasDDigital.MEDIODIREITO;
            else
                return (int)EnumINFO.Biometrias.MédioDireito;
        }

        private int POLEGARDIREITO()
        {
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                return (int)EnumINFO.BiometriasDDigital.POLEGARDIREITO;
            else
                return (int)EnumINFO.Biometrias.PolegarDireito;
        }

        private int ANULARDIREITO()
        {
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                return (int)EnumINFO.BiometriasDDigital.ANULARDIREITO;
            else
                return (int)EnumINFO.Biometrias.AnelarDireito;
        }

        private int INDICADORDIREITO()
        {
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                return (int)EnumINFO.BiometriasDDigital.INDICADORDIREITO;
            else
                return (int)EnumINFO.Biometrias.IndicadorDireito;
        }

        /// <summary>
        /// Returns 5 on either branch.
        /// </summary>
        private int MINIMODIREITO()
        {
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                return (int)EnumINFO.BiometriasDDigital.MINIMODIREITO;
            else
                return (int)EnumINFO.Biometrias.MínimoDireito;
        }
        #endregion 
    }
}
