/*
 * Shows the end screen of a capture flow. On load it greets the logged-in user and loads the
 * background and logos from configured paths. It then either lists the four capture codes held in
 * SingletonGlobal.HashFluxoCaptura or, when ParametrosConfiguracaoINFO.IsMandarParaIH is set,
 * posts a final JSON record built from ControleDeEnvioIH and shows each person's outcome.
 * ValidarApresentacaoCamposResultado always runs first and lays out only the sections whose code
 * is present, so ExibirResultado only fills in text afterwards. The copy buttons put a label's
 * text on the clipboard and report through the pnMensagem strip, and finishing the process returns
 * control to the caller through DialogResult and SingletonGlobal.CodigoProximaTela.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using APIUtilidades;
using APIValidacao.Helpers;
using APIValidacao.Singleton;
using APIValidacaoINFO;
using static APIValidacaoINFO.OrdenacaoTelaINFO;
using Newtonsoft.Json;
using static APIUtilidades.Validacao;
using System.Reflection;
using System.Linq;

namespace APIValidacao
{
    public partial class ExibirResultadoFinal : Form
    {
        /// <summary>
        /// InitializeComponent has to run first because SetParentComponentsForm and the tooltip
        /// calls use the controls it creates. Reparenting in the constructor, before Load, means
        /// the transparent controls already draw over the background image when the form first
        /// paints.
        /// </summary>
        public ExibirResultadoFinal()
        {
            InitializeComponent();
            SetParentComponentsForm();

            // Tooltips only add hover text. Which buttons are actually visible is decided later by
            // CarregarInformacaoLoginVersao and ValidarApresentacaoCamposResultado.
            toolTip1.SetToolTip(imgLogoValid, "VERIDIA");
            toolTip1.SetToolTip(btnConfiguracao, "Configurações");
            toolTip1.SetToolTip(btnFechar, "Encerrar Aplicação");
            toolTip1.SetToolTip(btnFecharProcesso, "Finalizar Processo de Captura");
            toolTip1.SetToolTip(btnCopyFaceCandidato, "Copiar Hash do Processo de Captura Facial do Candidato");
            toolTip1.SetToolTip(btnCopyFaceProfissional, "Copiar Hash do Processo de Captura Facial do Profissional");
            toolTip1.SetToolTip(btnCopyBioCandidato, "Copiar Hash do Processo de Captura Biométrica do Candidato");
            toolTip1.SetToolTip(btnCopyBioProfissional, "Copiar Hash do Processo de Captura Biométrica do Profissional");
        }

        /// <summary>
        /// Fills the version and greeting labels and decides whether the configuration button stays
        /// visible. Any exception is shown in a plain MessageBox rather than through
        /// MensagemHelper, so the load continues with whatever labels were already set.
        /// </summary>
        private void CarregarInformacaoLoginVersao(bool pHabilitarValidacaoLogin)
        {
            try
            {
                // Assembly.GetEntryAssembly can return null when the code is hosted without a
                // managed entry point; the resulting exception lands in the catch below.
                lblVersao.Text = "Vs " + Assembly.GetEntryAssembly().GetName().Version;
                lblNomeusuario.Text = "Como vai, " + LoginRetornoINFO.NomeUsuario + "?";

                // The button stays visible only when the caller passes true and
                // LoginRetornoINFO.Administrador is true; either condition failing hides it. Load
                // always passes true, so in practice only the administrator flag decides.
                if (!pHabilitarValidacaoLogin)
                    btnConfiguracao.Visible = false;
                else if (!LoginRetornoINFO.Administrador)
                    btnConfiguracao.Visible = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Loads the background and both logos, trying the configured path first and the default
        /// path second for each. Missing files do not stop the method; their messages are collected
        /// and shown together in one alert at the end.
        /// </summary>
        private void CarregarImagensAplicacao(PictureBox pFundoSistema, PictureBox pLogoCLiente, PictureBox pLogoValid)
        {
            // Collects one line per image that could not be found, so the user sees a single
            // combined alert instead of one dialog per image.
            string mensagem = string.Empty;
            try
            {
                string fundoPadraoFundoTela = ParametrosConfiguracaoINFO.FundoPadraoFundoTela;
                string fundoPadraoLogoValid = ParametrosConfiguracaoINFO.FundoPadraoLogoValid;
                string fundoPadraoLogoCliente = ParametrosConfiguracaoINFO.FundoPadraoLogoCliente;
                string fundoOrigemFundoTela = ParametrosConfiguracaoINFO.FundoTela;
                string fundoOrigemLogoValid = ParametrosConfiguracaoINFO.LogoValid;
                string fundoOrigemLogoCliente = ParametrosConfiguracaoINFO.LogoCliente;

                // A null PictureBox skips that image completely, and no message is added for it.
                if (pFundoSistema != null)
                {
                    // The configured path wins when it is non-empty and the file exists. Otherwise
                    // the default path is tried under the same two checks, and only when both fail
                    // is a message recorded.
                    if (!string.IsNullOrEmpty(fundoOrigemFundoTela) && System.IO.File.Exists(fundoOrigemFundoTela))
                    {
                        Image fundo = Image.FromFile(fundoOrigemFundoTela);
                        pFundoSistema.Image = fundo;
                        // The background is stretched to fill its box. The logos below are instead
                        // scaled to configured dimensions and the box resizes to fit them.
                        pFundoSistema.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else if (!string.IsNullOrEmpty(fundoPadraoFundoTela) && System.IO.File.Exists(fundoPadraoFundoTela))
                    {
                        Image fundoPadrao = Image.FromFile(fundoPadraoFundoTela);
                        pFundoSistema.Image = fundoPadrao;
                        pFundoSistema.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else
                    {
                        mensagem = "Imagem de Fundo do sistema não encontrado no diretório no diretório informado.";
                    }
                }

                if (pLogoValid != null)
                {
                    if (!string.IsNullOrEmpty(fundoOrigemLogoValid) && System.IO.File.Exists(fundoOrigemLogoValid))
                    {
                        Image logoValidOrigem = Image.FromFile(fundoOrigemLogoValid);
                        // ScaleImage.ScaleImages receives the configured width and height.
                        // AutoSize then makes the PictureBox take the size of the scaled image
                        // rather than cropping or stretching it.
                        pLogoValid.Image = ScaleImage.ScaleImages(logoValidOrigem, ParametrosConfiguracaoINFO.ImgLogoValidWidth, ParametrosConfiguracaoINFO.ImgLogoValidHeight);
                        logoValidOrigem.Dispose();
                        pLogoValid.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (!string.IsNullOrEmpty(fundoPadraoLogoValid) && System.IO.File.Exists(fundoPadraoLogoValid))
                    {
                        Image logoValidPadrao = Image.FromFile(fundoPadraoLogoValid);
                        pLogoValid.Image = ScaleImage.ScaleImages(logoValidPadrao, ParametrosConfiguracaoINFO.ImgLogoValidWidth, ParametrosConfiguracaoINFO.ImgLogoValidHeight);
                        logoValidPadrao.Dispose();
                        pLogoValid.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if(string.IsNullOrEmpty(mensagem))
                    {
                        mensagem = "Logo VERIDIA não encontrado no diretório informado.";
                    }
                    else
                    {
                        mensagem = mensagem + Environment.NewLine + "Logo VERIDIA não encontrado no diretório informado.";
                    }
                }

                if (pLogoCLiente != null)
                {
                    if (!string.IsNullOrEmpty(fundoOrigemLogoCliente) && System.IO.File.Exists(fundoOrigemLogoCliente))
                    {
                        Image logoClienteOrigem = Image.FromFile(fundoOrigemLogoCliente);
                        pLogoCLiente.Image = ScaleImage.ScaleImages(logoClienteOrigem, ParametrosConfiguracaoINFO.ImgLogoClienteWidth, ParametrosConfiguracaoINFO.ImgLogoClienteHeight);
                        logoClienteOrigem.Dispose();
                        pLogoCLiente.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (!string.IsNullOrEmpty(fundoPadraoLogoCliente) && System.IO.File.Exists(fundoPadraoLogoCliente))
                    {
                        Image logoClientePadrao = Image.FromFile(fundoPadraoLogoCliente);
                        pLogoCLiente.Image = ScaleImage.ScaleImages(logoClientePadrao, ParametrosConfiguracaoINFO.ImgLogoClienteWidth, ParametrosConfiguracaoINFO.ImgLogoClienteHeight);
                        logoClientePadrao.Dispose();
                        pLogoCLiente.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if(string.IsNullOrEmpty(mensagem))
                    {
                        mensagem = "Logo Cliente não encontrado no diretório informado.";
                    }
                    else
                    {
                        mensagem = mensagem + Environment.NewLine + "Logo Cliente não encontrado no diretório informado.";
                    }
                }
               
                // An empty mensagem means every requested image was found, so no alert appears.
                if(!string.IsNullOrEmpty(mensagem))
                {
                    MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Critica, mensagem);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the result area. Without the inspection flag it fills the four code labels when
        /// the configuration allows showing codes. With the flag it sends the final record and
        /// shows a positive or pending outcome per person. All errors end in an error dialog, not
        /// an exception to the caller.
        /// </summary>
        private void ExibirResultado()
        {
            try
            {
                // May be null when no capture stored codes; ValidarApresentacaoCamposResultado
                // then hides every section.
                HashINFO hashResult = SingletonGlobal.HashFluxoCaptura;

                // The outcome panels and their headings start hidden so that they appear only
                // after a successful submission further down.
                lblResultadoIHProfissonal.Visible = false;
                lblResultadoIHCandidato.Visible = false;
                pnResultadoIHCandidato.Visible = false;
                pnResultadoIHProfissonal.Visible = false;
                lblProfissonalIH.Visible = false;
                lblCandidatoIH.Visible = false;
                
                // Layout runs before any text is written. With ExibirHashNaTelaDeResultado set to
                // "N", it also writes the fixed success text into the code labels.
                ValidarApresentacaoCamposResultado(hashResult);

                // Codes are written only when the inspection flag is off, a result exists, and
                // ExibirHashNaTelaDeResultado is exactly "S". When the flag is off but the other
                // two conditions fail, nothing further happens here and the layout step has
                // already done all the work.
                if (!ParametrosConfiguracaoINFO.IsMandarParaIH && hashResult != null && ParametrosConfiguracaoINFO.ExibirHashNaTelaDeResultado=="S")
                {
                    if (hashResult.HashFacialCandidato != null && ParametrosConfiguracaoINFO.ExibirHashNaTelaDeResultado == "S")
                        txtFacialCandidato.Text = hashResult.HashFacialCandidato;

                    if (hashResult.HashBiometriaCandidato != null && ParametrosConfiguracaoINFO.ExibirHashNaTelaDeResultado == "S")
                        txtBioCandidato.Text = hashResult.HashBiometriaCandidato;

                    if (hashResult.HashFacialProfissional != null && ParametrosConfiguracaoINFO.ExibirHashNaTelaDeResultado == "S")
                        txtFacialProfissional.Text = hashResult.HashFacialProfissional;

                    if (hashResult.HashBiometriaProfissional != null && ParametrosConfiguracaoINFO.ExibirHashNaTelaDeResultado == "S")
                        txtBioProfissional.Text = hashResult.HashBiometriaProfissional;

                    // Reached only with a non-null result, so this fires when the result object
                    // exists but all four codes are null.
                    if (hashResult?.HashFacialCandidato == null &&
                       hashResult?.HashBiometriaCandidato == null &&
                       hashResult?.HashFacialProfissional == null &&
                       hashResult?.HashBiometriaProfissional == null)
                    {
                        MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Informacao, "Não existem dados a serem visualizados");
                    }
                }
                else
                {
                    // With the inspection flag off, this else branch does nothing.
                    if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                    {
                        try
                        {
                            // Throws on any failed submission. The outcome labels are then
                            // skipped, ControleDeEnvioIH keeps its data, and the message appears
                            // through the inner catch.
                            EnviarFinalizarComESemHI();
                            lblProfissonalIH.Visible = true;
                            lblCandidatoIH.Visible = true;
                            // The match results are read before LimparCampos runs, since clearing
                            // first would discard the values the labels depend on.
                            PreencherLabelResultadoIH(pnResultadoIHProfissonal, lblResultadoIHProfissonal, ControleDeEnvioIH.MathProfissional);
                            PreencherLabelResultadoIH(pnResultadoIHCandidato, lblResultadoIHCandidato, ControleDeEnvioIH.MathCondutor);

                            // Clears the shared capture state only after a successful send and
                            // display.
                            ControleDeEnvioIH.LimparCampos();
                        }
                        catch (Exception ex)
                        {
                            MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, ex.Message);
                        }
                    }
                    
                }
               
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
        }

        /// <summary>
        /// Builds the final record from the login, registration and ControleDeEnvioIH state, posts
        /// it as JSON to ParametrosConfiguracaoINFO.UrlParaFinalizacaoIH, and throws whenever the
        /// service does not confirm success. Returning normally is the only success signal the
        /// caller gets.
        /// </summary>
        private void EnviarFinalizarComESemHI()
        {
            // FotoCaptura is the capture with the highest Qualidade, or null when the list is null
            // or empty. QtdTentativas adds the digital and facial counters, so 2 fingerprint
            // attempts and 1 face attempt give 3. The match flags are true only for
            // TipoMatchEnum.Positivo.
            JsonFinalizar objFinalizar = new JsonFinalizar()
            {
                CFC = ParametrosConfiguracaoINFO.CodPosto,
                Etapa = RetornoRegistroINFO.IdExame,
                Usuario = LoginRetornoINFO.NomeUsuario,
                Profissonal = new FinalizarProfissonal()
                {
                    CPF = LoginRetornoINFO.CPFProfissional,
                    FotoCaptura = ControleDeEnvioIH.ListaFacialProfissional?.OrderByDescending(x => x.Qualidade).FirstOrDefault(),
                    isMath = ControleDeEnvioIH.MathProfissional == TipoMatchEnum.Positivo,
                    QtdTentativas = ControleDeEnvioIH.ContadorDigitalProfissional + ControleDeEnvioIH.ContadorFacialProfissional,
                    TipoValidacao = (int)ControleDeEnvioIH.TipoValidacaoIHProfissional,
                    ListaDigitais = ControleDeEnvioIH.ListaDigitalProfissional,
                    IdDedoMath = ControleDeEnvioIH.IdDedoProfissional
                },
                Cidadao = new FinalizarCandidato()
                {
                    CPF = RetornoRegistroINFO.Cpf,
                    Renach = RetornoRegistroINFO.Renach,
                    FotoCaptura = ControleDeEnvioIH.ListaFacialCondutor?.OrderByDescending(x => x.Qualidade).FirstOrDefault(),
                    IsMath = ControleDeEnvioIH.MathCondutor == TipoMatchEnum.Positivo,
                    QtdTentativas = ControleDeEnvioIH.ContadorDigitalCondutor + ControleDeEnvioIH.ContadorFacialCondutor,
                    TipoValidacao = (int)ControleDeEnvioIH.TipoValidacaoIHCondutor,
                    ListaDigitais = ControleDeEnvioIH.ListaDigitalCondutor,
                    IdDedoMath = ControleDeEnvioIH.IdDedoCondutor
                }
            };

            // Newtonsoft.Json serializes the property names exactly as declared on JsonFinalizar
            // and its nested classes.
            string conteudo = JsonConvert.SerializeObject(objFinalizar);
            System.Net.Http.HttpResponseMessage responseMessage;
            // TipoAutenticacao must parse as an integer. KeyCloak's value uses the Keycloak
            // call, and any other number uses ConsultarWebApi with the token from
            // SingletonGlobal.InstanceConfiguracao. A non-numeric value makes int.Parse throw,
            // which ExibirResultado shows as an error.
            if (int.Parse(ParametrosConfiguracaoINFO.TipoAutenticacao) == (int)INFO.EnumINFO.TipoAutenticacao.KeyCloak)
            {
                responseMessage = Validacao.ConsultarWebApiAutenticacaoKeyCloak(conteudo, ParametrosConfiguracaoINFO.UrlParaFinalizacaoIH);
            }
            else
            {
                responseMessage = Validacao.ConsultarWebApi(conteudo, ParametrosConfiguracaoINFO.UrlParaFinalizacaoIH, SingletonGlobal.InstanceConfiguracao.TokenConsultaValidacao);
            }

            // Disposing the response releases its content and connection once the body has been
            // read.
            using (responseMessage)
            {
                // .Result blocks the UI thread until the whole body has been read.
                string jsonString = responseMessage.Content.ReadAsStringAsync().Result;

                // Both 200 and 400 are expected to carry a JsonRetorno body with codigo and
                // mensagem. Any other status goes to the generic error below.
                if (responseMessage.StatusCode == System.Net.HttpStatusCode.OK ||
                    responseMessage.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    JsonRetorno retorno;
                    try
                    {
                        // Keeps only the parser's message when the body is not valid JSON for
                        // JsonRetorno.
                        retorno = JsonConvert.DeserializeObject<JsonRetorno>(jsonString);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }

                    // Only codigo "0" counts as accepted. Any other code throws with the service's
                    // own mensagem, which ExibirResultado then displays.
                    if (!retorno.codigo.Equals("0"))
                    {
                        throw new Exception(retorno.mensagem);
                    }
                }
                else
                {
                    throw new Exception("Erro ao Finalizar Validação com IH!");
                }
            }
        }

        /// <summary>
        /// Shows one outcome panel and its label and sets the text from the match result.
        /// </summary>
        private void PreencherLabelResultadoIH(Panel pn, Label lbl, TipoMatchEnum match)
        {
            pn.Visible = true;
            lbl.Visible = true;
            if (match == TipoMatchEnum.Positivo)
            {
                lbl.Text = "Validação Biométrica realizada com sucesso com resultado positivo";
                // On success the panel takes the same background image as the message strip, which
                // the designer sets from the success resource. Otherwise the panel keeps its own
                // designer image.
                pn.BackgroundImage = pnMensagem.BackgroundImage;
            }
            else
            {
                // Every value other than Positivo, not only an explicit failure, leads to this
                // pending-inspection text.
                lbl.Text = "Validação Biométrica realizada com sucesso com resultado necessita passar por inspeção humana.";
            }
               
        }

        /// <summary>
        /// Shows or clears the bottom message strip. An empty or null message hides both the panel
        /// and the label, and any other text shows them.
        /// </summary>
        private void ExibirMensagemSucesso(string pMessage)
        {
            try
            {
                // The label's visibility is copied from the panel, so the two are never out of
                // step.
                pnMensagem.Visible = !string.IsNullOrEmpty(pMessage);
                lblMensagem.Text = pMessage;
                lblMensagem.Visible = pnMensagem.Visible;
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
        }

        /// <summary>
        /// Shifts the result labels and code rows right by one twelfth of the form width, hides
        /// them all, and then shows only the sections that have a code. When there is no
        /// professional data, the candidate sections move into the professional column so the
        /// screen has no gap.
        /// </summary>
        private void ValidarApresentacaoCamposResultado(HashINFO pHashResult = null)
        {
            Point posicaoProfissional = Point.Empty;
            Point posicaoCandidato = Point.Empty;
            Point posicaoProfissionalReco = Point.Empty;
            Point posicaoCandidatoReco = Point.Empty;
            Point posicaoProfissionalIdentBio = Point.Empty;
            Point posicaoCandidatoIdentBio = Point.Empty;
            Point posicaoProfissionalRecoPanel = Point.Empty;
            Point posicaoCandidatoRecoPanel = Point.Empty;
            Point posicaoProfissionalIdentBioPanel = Point.Empty;
            Point posicaoCandidatoIdentBioPanel = Point.Empty;

            bool isProfissional = false;
            bool isCandidato = false;
            bool isRecoProfissional = false;
            bool isRecoCandidato = false;
            bool isBioProfissional = false;
            bool isBioCandidato = false;

            try
            {
                // Integer division: for an 800-pixel-wide form the shift is 66 pixels, so
                // lblProfissional moves from X 75 to 141.
                int deslocamento = this.Width / 12;

                // The shift adds to the current location, so each further call would move the
                // controls right again. Only Load reaches this method, through ExibirResultado.
                lblProfissional.Location = new Point((lblProfissional.Location.X + deslocamento), lblProfissional.Location.Y);
                lblCandidato.Location = new Point((lblCandidato.Location.X + deslocamento), lblCandidato.Location.Y);
                lblRecoFacialProfissional.Location = new Point((lblRecoFacialProfissional.Location.X + deslocamento), lblRecoFacialProfissional.Location.Y);
                lblRecoFacialCandidato.Location = new Point((lblRecoFacialCandidato.Location.X + deslocamento), lblRecoFacialCandidato.Location.Y);
                lblIdentBioProfissional.Location = new Point((lblIdentBioProfissional.Location.X + deslocamento), lblIdentBioProfissional.Location.Y);
                lblIdentBioCandidato.Location = new Point((lblIdentBioCandidato.Location.X + deslocamento), lblIdentBioCandidato.Location.Y);

                flowRecoFacialProfissional.Location = new Point((flowRecoFacialProfissional.Location.X + deslocamento), flowRecoFacialProfissional.Location.Y);
                flowRecoFacialCandidato.Location = new Point((flowRecoFacialCandidato.Location.X + deslocamento), flowRecoFacialCandidato.Location.Y);
                flowIdentBioProfissional.Location = new Point((flowIdentBioProfissional.Location.X + deslocamento), flowIdentBioProfissional.Location.Y);
                flowIdentBioCandidato.Location = new Point((flowIdentBioCandidato.Location.X + deslocamento), flowIdentBioCandidato.Location.Y);

                // The shifted locations are recorded as the two column slots that the visible
                // sections are placed into below.
                posicaoProfissional = lblProfissional.Location;
                posicaoCandidato = lblCandidato.Location;
                posicaoProfissionalReco = lblRecoFacialProfissional.Location;
                posicaoCandidatoReco = lblRecoFacialCandidato.Location;
                posicaoProfissionalIdentBio = lblIdentBioProfissional.Location;
                posicaoCandidatoIdentBio = lblIdentBioCandidato.Location;
                posicaoProfissionalRecoPanel = flowRecoFacialProfissional.Location;
                posicaoCandidatoRecoPanel = flowRecoFacialCandidato.Location;
                posicaoProfissionalIdentBioPanel = flowIdentBioProfissional.Location;
                posicaoCandidatoIdentBioPanel = flowIdentBioCandidato.Location;

                // Every section starts hidden, and only the branches below make a section visible
                // again.
                lblProfissional.Visible = false;
                lblCandidato.Visible = false;

                lblRecoFacialProfissional.Visible = false;
                lblRecoFacialCandidato.Visible = false;

                lblIdentBioProfissional.Visible = false;
                lblIdentBioCandidato.Visible = false;

                flowRecoFacialProfissional.Visible = false;
                flowRecoFacialCandidato.Visible = false;
                flowIdentBioProfissional.Visible = false;
                flowIdentBioCandidato.Visible = false;

                // With a null result all flags stay false, so every heading and code row stays
                // hidden.
                if (pHashResult != null)
                {
                    isProfissional = pHashResult.HashFacialProfissional != null || pHashResult.HashBiometriaProfissional != null;
                    isCandidato = pHashResult.HashFacialCandidato != null || pHashResult.HashBiometriaCandidato != null;
                    isRecoProfissional = pHashResult.HashFacialProfissional != null;
                    isRecoCandidato = pHashResult.HashFacialCandidato != null;
                    isBioProfissional = pHashResult.HashBiometriaProfissional != null;
                    isBioCandidato = pHashResult.HashBiometriaCandidato != null;
                }

                if (isProfissional)
                {
                    lblProfissional.Visible = true;
                    lblProfissional.Location = posicaoProfissional;
                }

                if (isCandidato)
                {
                    lblCandidato.Visible = true;
                    // Example: with only candidate codes, isProfissional is false and lblCandidato
                    // takes the professional heading slot, (141, 233) for an 800-pixel form.
                    lblCandidato.Location = !isProfissional ? posicaoProfissional : posicaoCandidato;
                }

                if (isRecoProfissional)
                {
                    // With "N", the code is never shown: the label gets a fixed success text and
                    // the copy button is hidden, so there is nothing to copy. The same rule
                    // repeats for the other three sections.
                    if (ParametrosConfiguracaoINFO.ExibirHashNaTelaDeResultado == "N")
                    {
                        txtFacialProfissional.Text = @"Reconhecido com sucesso.";
                        btnCopyFaceProfissional.Visible = false;
                    }

                    lblRecoFacialProfissional.Visible = true;
                    flowRecoFacialProfissional.Visible = true;
                    lblRecoFacialProfissional.Location = posicaoProfissionalReco;
                    flowRecoFacialProfissional.Location = posicaoProfissionalRecoPanel;
                }

                if (isRecoCandidato)
                {
                    if (ParametrosConfiguracaoINFO.ExibirHashNaTelaDeResultado == "N")
                    {
                        txtFacialCandidato.Text = @"Reconhecido com sucesso.";
                        btnCopyFaceCandidato.Visible = false;
                    }

                    lblRecoFacialCandidato.Visible = true;
                    flowRecoFacialCandidato.Visible = true;
                    // The row and its heading move together, so both land in the professional
                    // column when there is no professional data.
                    lblRecoFacialCandidato.Location = !isProfissional ? posicaoProfissionalReco : posicaoCandidatoReco;
                    flowRecoFacialCandidato.Location = !isProfissional ? posicaoProfissionalRecoPanel : posicaoCandidatoRecoPanel;
                }

                if (isBioProfissional)
                {
                    if (ParametrosConfiguracaoINFO.ExibirHashNaTelaDeResultado == "N")
                    {
                        txtBioProfissional.Text = @"Reconhecido com sucesso.";
                        btnCopyBioProfissional.Visible = false;
                    }

                    lblIdentBioProfissional.Visible = true;
                    flowIdentBioProfissional.Visible = true;
                    lblIdentBioProfissional.Location = posicaoProfissionalIdentBio;
                    flowIdentBioProfissional.Location = posicaoProfissionalIdentBioPanel;
                }

                if (isBioCandidato)
                {

                    if (ParametrosConfiguracaoINFO.ExibirHashNaTelaDeResultado == "N")
                    {
                        txtBioCandidato.Text = @"Reconhecido com sucesso.";
                        btnCopyBioCandidato.Visible = false;
                    }

                    lblIdentBioCandidato.Visible = true;
                    flowIdentBioCandidato.Visible = true;
                    lblIdentBioCandidato.Location = !isProfissional ? posicaoProfissionalIdentBio : posicaoCandidatoIdentBio;
                    flowIdentBioCandidato.Location = !isProfissional ? posicaoProfissionalIdentBioPanel : posicaoCandidatoIdentBioPanel;

                  
                }
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
            finally
            {
                posicaoProfissional = Point.Empty;
                posicaoCandidato = Point.Empty;
                posicaoProfissionalReco = Point.Empty;
                posicaoCandidatoReco = Point.Empty;
                posicaoProfissionalIdentBio = Point.Empty;
                posicaoCandidatoIdentBio = Point.Empty;
                posicaoProfissionalRecoPanel = Point.Empty;
                posicaoCandidatoRecoPanel = Point.Empty;
                posicaoProfissionalIdentBioPanel = Point.Empty;
                posicaoCandidatoIdentBioPanel = Point.Empty;
            }
        }

        /// <summary>
        /// Puts the header, labels and code rows inside pictureBox1. A Transparent back colour then
        /// shows the background image through them instead of the form's own colour.
        /// </summary>
        private void SetParentComponentsForm()
        {
            try
            {
                // pictureBox1 sits at (0, 0) and fills the form, so the designer coordinates mean
                // the same thing inside it. The message strip and the outcome panels are not moved
                // and stay directly on the form.
                lblTituloSistema.Parent = pictureBox1;
                btnConfiguracao.Parent = pictureBox1;
                btnFechar.Parent = pictureBox1;
                btnFecharProcesso.Parent = pictureBox1;
                imgLogoCliente.Parent = pictureBox1;
                imgLogoValid.Parent = pictureBox1;
                lblVersao.Parent = pictureBox1;
                lblNomeusuario.Parent = pictureBox1;
                label2.Parent = pictureBox1;
                lblCandidato.Parent = pictureBox1;
                lblCandidatoIH.Parent = pictureBox1;
                lblProfissional.Parent = pictureBox1;
                lblProfissonalIH.Parent = pictureBox1;
                lblRecoFacialCandidato.Parent = pictureBox1;
                lblRecoFacialProfissional.Parent = pictureBox1;
                lblIdentBioCandidato.Parent = pictureBox1;
                lblIdentBioProfissional.Parent = pictureBox1;
                flowIdentBioCandidato.Parent = pictureBox1;
                flowIdentBioProfissional.Parent = pictureBox1;
                flowRecoFacialCandidato.Parent = pictureBox1;
                flowRecoFacialProfissional.Parent = pictureBox1;
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
        }

        #region Events

        /// <summary>
        /// Loads the header, the images and the result in that order with a wait cursor, then
        /// maximizes the form. If a step throws, the exception propagates and the maximize lines
        /// are skipped.
        /// </summary>
        private void ExibirResultadoFinal_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // Passing true lets the administrator flag alone decide whether the configuration
                // button is shown.
                CarregarInformacaoLoginVersao(true);

                CarregarImagensAplicacao(pictureBox1, imgLogoCliente, imgLogoValid);

                // Runs last so that any dialogs it opens appear after the images have loaded.
                ExibirResultado();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            // MaximizedBounds is set before WindowState so that the maximized form covers the
            // working area of its screen and leaves the taskbar visible.
            MaximizedBounds = Screen.FromHandle(this.Handle).WorkingArea;
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Copies the professional facial code. The other three copy handlers follow the same
        /// steps, each with its own label.
        /// </summary>
        private void btnCopyFaceProfissional_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the previous success message first, so a failed copy never leaves an
                // earlier success showing.
                ExibirMensagemSucesso(string.Empty);
                Cursor = Cursors.WaitCursor;
                // Clipboard.SetText throws when the text is empty, and the catch below then shows
                // an error dialog instead of the success message.
                Clipboard.SetText(txtFacialProfissional.Text);
                ExibirMensagemSucesso("Hash copiado com sucesso!");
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

        /// <summary>
        /// Same steps as the professional facial copy, using txtFacialCandidato.
        /// </summary>
        private void btnCopyFaceCandidato_Click(object sender, EventArgs e)
        {
            try
            {
                ExibirMensagemSucesso(string.Empty);
                Cursor = Cursors.WaitCursor;
                Clipboard.SetText(txtFacialCandidato.Text);
                ExibirMensagemSucesso("Hash copiado com sucesso!");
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

        /// <summary>
        /// Same steps as the other copy handlers, using txtBioProfissional.
        /// </summary>
        private void btnCopyBioProfissional_Click(object sender, EventArgs e)
        {
            try
            {
                ExibirMensagemSucesso(string.Empty);
                Cursor = Cursors.WaitCursor;
                Clipboard.SetText(txtBioProfissional.Text);
                ExibirMensagemSucesso("Hash copiado com sucesso!");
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

        /// <summary>
        /// Same steps as the other copy handlers, using txtBioCandidato.
        /// </summary>
        private void btnCopyBioCandidato_Click(object sender, EventArgs e)
        {
            try
            {
                ExibirMensagemSucesso(string.Empty);
                Cursor = Cursors.WaitCursor;
                Clipboard.SetText(txtBioCandidato.Text);
                ExibirMensagemSucesso("Hash copiado com sucesso!");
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

        /// <summary>
        /// Botão para chamar a tela de configuração
        /// </summary>
        private void btnConfiguracao_Click(object sender, EventArgs e)
        {
            // Show opens the configuration form without blocking, so this screen stays usable
            // while it is open.
            try
            {
                Cursor = Cursors.WaitCursor;
                ConfigurarParametros frm = new ConfigurarParametros();
                frm.Show();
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

        /// <summary>
        /// Botão para fechar a aplicação
        /// </summary>
        private void btnFechar_Click(object sender, EventArgs e)
        {
            // The caller can tell this exit apart from finishing the process by the Abort result,
            // which differs from the OK used by btnFecharProcesso_Click.
            try
            {
                Cursor = Cursors.WaitCursor;
                this.Close();
                this.DialogResult = DialogResult.Abort;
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

        /// <summary>
        /// Finishes the capture process and returns to the caller with the code of the next screen.
        /// </summary>
        private void btnFecharProcesso_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // When SingletonGlobal.FinalizarProcesso returns false, the handler returns early
                // and the form stays open; the finally block still restores the cursor.
                if (!SingletonGlobal.FinalizarProcesso(false))
                    return;

                // CodigoProximaTela is set before DialogResult, so a caller waiting on this form
                // already sees the next-screen code when it resumes.
                SingletonGlobal.CodigoProximaTela = CodigoTelasEnum.TelaConsultaDados;
                this.DialogResult = DialogResult.OK;
                this.Hide();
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

        /// <summary>
        /// Moving the pointer onto any copy button clears the last success message, so the strip
        /// only reports the most recent copy.
        /// </summary>
        private void btnCopyFaceProfissional_MouseEnter(object sender, EventArgs e)
        {
            ExibirMensagemSucesso(string.Empty);
        }

        private void btnCopyFaceCandidato_MouseEnter(object sender, EventArgs e)
        {
            ExibirMensagemSucesso(string.Empty);
        }

        private void btnCopyBioProfissional_MouseEnter(object sender, EventArgs e)
        {
            ExibirMensagemSucesso(string.Empty);
        }

        private void btnCopyBioCandidato_MouseEnter(object sender, EventArgs e)
        {
            ExibirMensagemSucesso(string.Empty);
        }

        #endregion
    }
}
