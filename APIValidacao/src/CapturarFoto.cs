/*
 * Takes the photo of the candidate or of the professional. Load finds the camera set for that
 * person through Componente's ComunicacaoPerifericos and starts the preview, which tmrPreview
 * refreshes through FuncionalidadesCamera. The capture button takes the picture and sends it in
 * base64 as a ValidacaoFacialINFO to the facial validation service that TipoFonteDados picks, and
 * records the answer as CapturarDigital does: the facial hash of the person and, in
 * IsMandarParaIH mode, the photo list, the attempt counter and the match state in
 * ControleDeEnvioIH. A recognised face sets CapFoto of the person and moves on to the next screen
 * of the configured order, or to EscolherCaptura. Errors are shown in the error panel.
 */
using APIUtilidades;
using APIValidacao.Helpers;
using APIValidacao.INFO;
using APIValidacao.Singleton;
using APIValidacaoINFO;
using Componente.Facial.Classes;
using Componente.Facial.Enums;
using Componente.Facial.Helpers;
using Componente.Facial.Objects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using static APIValidacao.INFO.EnumINFO;
using static APIValidacaoINFO.OrdenacaoTelaINFO;

namespace APIValidacao
{
    public partial class CapturarFoto : Form
    {
        #region Propriedades

        private readonly FuncionalidadesCamera _camera = new FuncionalidadesCamera();
        /// <summary>
        /// The camera LocalizarCamera found; null until Load has run.
        /// </summary>
        private PerifericoEncontrado _periferico;

        public TipoPessoa TipoPessoa { get; set; }
        public string TokenCliente => SingletonGlobal.InstanceConfiguracao.TokenConsultaValidacao;

        #endregion Propriedades

        public CapturarFoto(TipoPessoa pTipoPessoa)
        {
            InitializeComponent();
            SetParentComponentsForm();

            toolTip1.SetToolTip(this.btnFechar, "Encerrar Aplicação");
            toolTip1.SetToolTip(this.btnCapturarFoto, "Capturar a Foto");
            toolTip1.SetToolTip(this.picFoto, "Imagem da câmera");

            TipoPessoa = pTipoPessoa;
            lblTipoCaptura.Text = string.Format(lblTipoCaptura.Text, TipoPessoa.ToString().ToUpper());

            // In IsMandarParaIH mode the person's photo list must exist before a photo is added.
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
            {
                if (TipoPessoa == TipoPessoa.Candidato && ControleDeEnvioIH.ListaFacialCondutor is null)
                    ControleDeEnvioIH.ListaFacialCondutor = new List<FotoCaptura>();
                if (TipoPessoa == TipoPessoa.Profissional && ControleDeEnvioIH.ListaFacialProfissional is null)
                    ControleDeEnvioIH.ListaFacialProfissional = new List<FotoCaptura>();
            }
        }

        private void CapturarFoto_Load(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                lblErroCaptura.Text = null;
                pnlErroFoto.Visible = false;

                lblVersao.Text = "Vs " + Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
                lblNomeusuario.Text = "Como vai, " + LoginRetornoINFO.NomeUsuario + "?";
                CarregarImagem(pictureBox1, 0, 0, ParametrosConfiguracaoINFO.FundoTela, ParametrosConfiguracaoINFO.FundoPadraoFundoTela);
                CarregarImagem(imgLogoValid, ParametrosConfiguracaoINFO.ImgLogoValidWidth, ParametrosConfiguracaoINFO.ImgLogoValidHeight, ParametrosConfiguracaoINFO.LogoValid, ParametrosConfiguracaoINFO.FundoPadraoLogoValid);
                CarregarImagem(imgLogoCliente, ParametrosConfiguracaoINFO.ImgLogoClienteWidth, ParametrosConfiguracaoINFO.ImgLogoClienteHeight, ParametrosConfiguracaoINFO.LogoCliente, ParametrosConfiguracaoINFO.FundoPadraoLogoCliente);

                LocalizarCamera();
                tmrPreview.Start();
            }
            catch (Exception ex)
            {
                ExibirErro(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            MaximizedBounds = Screen.FromHandle(Handle).WorkingArea;
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Looks for the camera set for this person (ComponenteWebCamSelecionado*): a text naming a
        /// model ("WebCam", "Canon EOS Rebel T6") is searched as that model, any other text as a
        /// device name, and an empty setting takes any camera found.
        /// </summary>
        public void LocalizarCamera()
        {
            string cameraConfigurada = TipoPessoa == TipoPessoa.Candidato ? ParametrosConfiguracaoINFO.ComponenteWebCamSelecionadoCandidato : ParametrosConfiguracaoINFO.ComponenteWebCamSelecionadoProfissional;
            var pesquisa = new PesquisarPeriferico();
            if (!string.IsNullOrEmpty(cameraConfigurada))
            {
                pesquisa.Modelo = EnumHelper.GetEnumApromixadoFromString<ModeloPeriferico>(cameraConfigurada, true);
                if (pesquisa.Modelo == ModeloPeriferico.NaoInformado)
                    pesquisa.Nome = cameraConfigurada;
            }

            _periferico = new ComunicacaoPerifericos().VerificarConexaoPeriferico(pesquisa);
            if (!_periferico.Encontrado)
            {
                throw new Exception(_periferico.Mensagem);
            }
        }

        private void tmrPreview_Tick(object sender, EventArgs e)
        {
            var preview = _camera.IniciarPreview(_periferico);
            if (!preview.Inicializado)
            {
                tmrPreview.Stop();
                ExibirErro(preview.Mensagem);
                return;
            }
            ExibirImagem(preview.Imagem);
        }

        private async void btnCapturarFoto_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnCapturarFoto.Enabled = false;
                tmrPreview.Stop();
                lblErroCaptura.Text = null;
                pnlErroFoto.Visible = false;

                await CapturarEValidarFoto();
            }
            catch (Exception ex)
            {
                ExibirErro(ex.Message);
                tmrPreview.Start();
            }
            finally
            {
                btnCapturarFoto.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Takes the picture, shows it and sends it for validation. True when the service
        /// recognised the person, and the flow has moved on; false when it did not and
        /// PermitirNOKFoto is "S", or when in IsMandarParaIH mode the photo attempts are used up and
        /// the flow has gone back. Any other failure throws with the message for the operator.
        /// </summary>
        public async Task<bool> CapturarEValidarFoto()
        {
            try
            {
                var foto = _camera.CapturarFoto(_periferico);
                if (!foto.Capturado)
                {
                    throw new Exception(foto.Mensagem);
                }
                ExibirImagem(foto.Imagem);

                if (!await ValidarFoto(foto.Imagem))
                    return false;
                ValidarOrdenacaoTela(true);
                return true;
            }
            catch (Exception)
            {
                // As in CapturarDigital, once the attempts are used up in IsMandarParaIH mode the
                // person goes to the validation screen, without an error.
                int contador = TipoPessoa == TipoPessoa.Candidato ? ControleDeEnvioIH.ContadorFacialCondutor : ControleDeEnvioIH.ContadorFacialProfissional;
                if (!ParametrosConfiguracaoINFO.IsMandarParaIH || contador < Convert.ToInt32(ParametrosConfiguracaoINFO.QtdMaxCapFoto))
                {
                    throw;
                }
                if (TipoPessoa == TipoPessoa.Candidato)
                {
                    ControleDeEnvioIH.MathCondutor = TipoMatchEnum.IH_TelaValidacao;
                    ControleDeEnvioIH.QtdCapCidadao = "3";
                }
                else
                {
                    ControleDeEnvioIH.MathProfissional = TipoMatchEnum.IH_TelaValidacao;
                    ControleDeEnvioIH.QtdCapProfissional = "3";
                }
                ValidarOrdenacaoTela(false);
                return false;
            }
        }

        /// <summary>
        /// Posts the photo to URLValidaFacial, UrlValidaFacialGcp or both, as TipoFonteDados says,
        /// and records a recognised face.
        /// </summary>
        private async Task<bool> ValidarFoto(byte[] pFoto)
        {
            ApiResponseINFO retornoApi = null;
            string urlOnPremisse = SingletonGlobal.InstanceConfiguracao.URLValidaFacial;
            string urlGcp = ParametrosConfiguracaoINFO.UrlValidaFacialGcp;
            TipoAutenticacao tipoAutenticacao = (TipoAutenticacao)Enum.Parse(typeof(TipoAutenticacao), ParametrosConfiguracaoINFO.TipoAutenticacao);
            TipoFonteDeDados tipoFonteDados = (TipoFonteDeDados)Enum.Parse(typeof(TipoFonteDeDados), ParametrosConfiguracaoINFO.TipoFonteDados);
            try
            {
                // In IsMandarParaIH mode every photo taken is kept and counted, before the answer.
                var fotoCaptura = new FotoCaptura() { imagem = pFoto };
                if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                {
                    if (TipoPessoa == TipoPessoa.Candidato)
                    {
                        ControleDeEnvioIH.ListaFacialCondutor.Add(fotoCaptura);
                        ControleDeEnvioIH.ContadorFacialCondutor += 1;
                    }
                    else
                    {
                        ControleDeEnvioIH.ListaFacialProfissional.Add(fotoCaptura);
                        ControleDeEnvioIH.ContadorFacialProfissional += 1;
                    }
                }

                var content = JsonConvert.SerializeObject(new ValidacaoFacialINFO()
                {
                    TipoPessoa = (int)TipoPessoa,
                    Uf = ParametrosConfiguracaoINFO.UF,
                    Renach = TipoPessoa == TipoPessoa.Candidato ? RetornoRegistroINFO.Renach : null,
                    Cpf = TipoPessoa == TipoPessoa.Candidato ? RetornoRegistroINFO.Cpf : LoginRetornoINFO.CPFProfissional,
                    TipoEtapa = RetornoRegistroINFO.IdExame,
                    IdMaquina = SingletonGlobal.InstanceConfiguracao.IdMaquina,
                    CodPosto = SingletonGlobal.InstanceConfiguracao.CodPosto,
                    DataHoraValidacao = DateTime.Now,
                    Foto = Convert.ToBase64String(pFoto),
                });
                switch (tipoFonteDados)
                {
                    case TipoFonteDeDados.Gcp:
                        retornoApi = APIUtilidades.Validacao.ConsultarGcp(content, urlGcp);
                        break;
                    case TipoFonteDeDados.Mista:
                        retornoApi = APIUtilidades.Validacao.ConsultarMista(content, urlOnPremisse, urlGcp, TokenCliente, tipoAutenticacao);
                        break;
                    default:
                        retornoApi = APIUtilidades.Validacao.ConsultarOnPremise(content, urlOnPremisse, TokenCliente, tipoAutenticacao);
                        break;
                }

                using (var response = retornoApi.Response)
                {
                    var jsonString = await response.Content.ReadAsStringAsync();
                    ValidacaoFacilRetornoINFO result = null;
                    try
                    {
                        // The same envelope rule as CapturarDigital: an OK answer to a Token
                        // client or from GCP comes inside RetornoBase.
                        if (response.StatusCode == System.Net.HttpStatusCode.OK &&
                            (tipoAutenticacao == TipoAutenticacao.Token || retornoApi.TipoFonteDeDados == TipoFonteDeDados.Gcp))
                        {
                            result = ((JObject)JsonConvert.DeserializeObject<RetornoBase>(jsonString).Retorno).ToObject<ValidacaoFacilRetornoINFO>();
                        }
                        else
                        {
                            result = JsonConvert.DeserializeObject<ValidacaoFacilRetornoINFO>(jsonString);
                        }
                    }
                    catch (Exception)
                    {
                        result = new ValidacaoFacilRetornoINFO() { Mensagem = "Erro interno" };
                    }
                    fotoCaptura.Qualidade = (int)result.Taxa;

                    if (response.StatusCode != System.Net.HttpStatusCode.OK && response.StatusCode != System.Net.HttpStatusCode.BadRequest)
                    {
                        throw new Exception(result.Mensagem);
                    }
                    if (result.Reconhecido)
                    {
                        if (SingletonGlobal.HashFluxoCaptura == null)
                            SingletonGlobal.HashFluxoCaptura = new HashINFO();
                        if (TipoPessoa == TipoPessoa.Candidato)
                        {
                            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                            {
                                ControleDeEnvioIH.MathCondutor = TipoMatchEnum.Negativo;
                                ControleDeEnvioIH.QtdCapCidadao = "3";
                            }
                            else
                            {
                                SingletonGlobal.HashFluxoCaptura.HashFacialCandidato = result.Hash;
                            }
                        }
                        else
                        {
                            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                            {
                                ControleDeEnvioIH.MathProfissional = TipoMatchEnum.Negativo;
                                ControleDeEnvioIH.QtdCapProfissional = "3";
                            }
                            else
                            {
                                SingletonGlobal.HashFluxoCaptura.HashFacialProfissional = result.Hash;
                            }
                        }
                        return true;
                    }
                    if (!"S".Equals(ParametrosConfiguracaoINFO.PermitirNOKFoto))
                    {
                        throw new Exception(result.Mensagem);
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("host") || ex.Message.Contains("Nenhuma conexão"))
                    throw new Exception("Não foi possível se comunicar com o serviço de validação facial. Contate um administrador.");
                throw;
            }
        }

        /// <summary>
        /// Ends the screen: CapFoto of the person takes pAvancarFluxo, and the next screen is the
        /// one after (or before) this one in the configured order, or EscolherCaptura.
        /// </summary>
        private void ValidarOrdenacaoTela(bool pAvancarFluxo)
        {
            PararCamera();
            if (TipoPessoa == TipoPessoa.Candidato)
                RetornoRegistroINFO.CapFotoCidadao = pAvancarFluxo;
            else
                RetornoRegistroINFO.CapFotoProfissional = pAvancarFluxo;

            if (ParametrosConfiguracaoINFO.UtilizarOrdenacaoTelas == "S")
            {
                int codigoTela = TipoPessoa == TipoPessoa.Candidato ? (int)CodigoTelasEnum.CapturaFotoCandidato : (int)CodigoTelasEnum.CapturaFotoProfissional;
                SingletonGlobal.CodigoProximaTela = pAvancarFluxo ? SingletonGlobal.RetornarTelaSeguinte(codigoTela) : SingletonGlobal.RetornarTelaAnterior(codigoTela);
            }
            else
            {
                SingletonGlobal.CodigoProximaTela = CodigoTelasEnum.TelaEscolhaTipoCaptura;
            }
            DialogResult = DialogResult.OK;
            Hide();
        }

        /// <summary>
        /// Outside IsMandarParaIH mode the screen closes with Abort; in it the process is finished
        /// and the result screen follows, as in CapturarDigital.
        /// </summary>
        private void btnFechar_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                PararCamera();
                if (!ParametrosConfiguracaoINFO.IsMandarParaIH)
                {
                    Close();
                    DialogResult = DialogResult.Abort;
                }
                else if (SingletonGlobal.FinalizarProcesso(ParametrosConfiguracaoINFO.UtilizarOrdenacaoTelas != "S"))
                {
                    SingletonGlobal.CodigoProximaTela = CodigoTelasEnum.TelaRetorno;
                    DialogResult = DialogResult.OK;
                    Hide();
                }
            }
            catch (Exception ex)
            {
                ExibirErro(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void CapturarFoto_FormClosing(object sender, FormClosingEventArgs e)
        {
            PararCamera();
        }

        private void PararCamera()
        {
            tmrPreview.Stop();
            _camera.Dispose();
        }

        private void ExibirImagem(byte[] pImagem)
        {
            using (var ms = new MemoryStream(pImagem))
            using (var imagem = Image.FromStream(ms))
            {
                picFoto.Image?.Dispose();
                picFoto.Image = new Bitmap(imagem);
            }
        }

        private void ExibirErro(string pMensagem)
        {
            pnlErroFoto.Visible = true;
            lblErroCaptura.Text = pMensagem;
            lblErroCaptura.Visible = true;
        }

        /// <summary>
        /// Shows the first of the files that exists, scaled to the size given when there is one.
        /// </summary>
        private static void CarregarImagem(PictureBox pImagem, int pLargura, int pAltura, params string[] pArquivos)
        {
            string arquivo = pArquivos.FirstOrDefault(a => !string.IsNullOrEmpty(a) && File.Exists(a));
            if (arquivo == null)
                return;
            Image imagem = Image.FromFile(arquivo);
            pImagem.Image = pLargura > 0 ? ScaleImage.ScaleImages(imagem, pLargura, pAltura) : imagem;
            if (pLargura > 0)
                imagem.Dispose();
            pImagem.SizeMode = pLargura > 0 ? PictureBoxSizeMode.AutoSize : PictureBoxSizeMode.StretchImage;
        }

        /// <summary>
        /// Puts the overlaid controls on the background picture, so their transparent backs show it.
        /// </summary>
        private void SetParentComponentsForm()
        {
            foreach (Control controle in new Control[] { lblTituloSistema, label2, lblTipoCaptura, panel1, btnCapturarFoto, pnlErroFoto, btnFechar, lblNomeusuario, lblVersao, imgLogoValid, imgLogoCliente })
                controle.Parent = pictureBox1;
        }
    }
}
