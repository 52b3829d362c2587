/*
 * Captures fingerprints one finger at a time and shows the live preview, the quality state per
 * finger and any error in a panel. The constructor builds the imaging, logging and WSQ services
 * and a worker thread, and in ParametrosConfiguracaoINFO.IsMandarParaIH mode it prepares the
 * shared per-person lists in ControleDeEnvioIH. Load then subscribes the private Error event,
 * loads the reader and the capture order, and reports a missing reader in the error panel. Finger
 * clicks and the recapture and reset buttons set _indice and the start flags before calling
 * ReiniciarCaptura, while the worker method steps _indice cyclically through
 * ListaOrdemDigitaisCaptura. Finishing or closing always calls PararCaptura before handing control
 * to Singleton.SingletonGlobal.
 */
#region using

using APIValidacao.Extensions;
using APIValidacao.Helpers;
using APIValidacao.INFO;
using APIValidacaoINFO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Valid.Fingerprint.Infrastructure.Contracts;
using Valid.Imaging.GDIPlus.Infrastructure.Services;
using Valid.Imaging.Infrastructure.Contracts;
using Valid.Imaging.Infrastructure.Models;
using Valid.Logging.NLog.Infrastructure.Services;
using Valid.ServicesLoader.Services.Fingerprint;
using Valid.Shared;
using Valid.WSQ.Services;
#endregion

namespace APIValidacao
{
    public partial class CapturarDigital : Form
    {
        #region Componentes

        private System.ComponentModel.IContainer components;
        private PictureBox imgLogoCliente;
        private Label lblTituloSistema;
        private Label lblTipoCaptura;
        private Button btnResetarDispositivo;
        private Button btnRecapturarDigital;
        private Panel pnlMaoEsquerda;
        private Panel pnlMaoDireita;
        private Button btnFecharProcesso;
        /// <summary>
        /// Receives each preview frame from RetornoEventoPreviewDigital after it has been converted
        /// to JPEG.
        /// </summary>
        public PictureBox picDigital;
        private Label lblPosicione;
        private Label lblDigitalCapturada;
        private Label lblSobreDedo;
        /// <summary>
        /// Each finger has four PictureBoxes: _Bom, _Medio and _Ruim variants plus an unsuffixed
        /// one, and only the unsuffixed ones get finger tooltips in the constructor; the clickable
        /// ones must carry a boxed Biometrias value in Tag for pnlSinalCapDigital_Click.
        /// </summary>
        private PictureBox SinalCapDigitalMinEsq_Bom;
        private PictureBox SinalCapDigitalMedEsq_Bom;
        private PictureBox SinalCapDigitalIndEsq_Bom;
        private PictureBox SinalCapDigitalPolEsq_Bom;
        private PictureBox SinalCapDigitalAneEsq_Bom;
        private PictureBox SinalCapDigitalMedDir_Bom;
        private PictureBox SinalCapDigitalIndDir_Bom;
        private PictureBox SinalCapDigitalAneDir_Bom;
        private PictureBox SinalCapDigitalPolDir_Bom;
        private PictureBox SinalCapDigitalMinDir_Bom;
        private PictureBox SinalCapDigitalMinEsq_Medio;
        private PictureBox SinalCapDigitalMedEsq_Medio;
        private PictureBox SinalCapDigitalIndEsq_Medio;
        private PictureBox SinalCapDigitalPolEsq_Medio;
        private PictureBox SinalCapDigitalAneEsq_Medio;
        private PictureBox SinalCapDigitalMedDir_Medio;
        private PictureBox SinalCapDigitalIndDir_Medio;
        private PictureBox SinalCapDigitalAneDir_Medio;
        private PictureBox SinalCapDigitalPolDir_Medio;
        private PictureBox SinalCapDigitalMinDir_Medio;
        private PictureBox SinalCapDigitalMinEsq_Ruim;
        private PictureBox SinalCapDigitalMedEsq_Ruim;
        private PictureBox SinalCapDigitalIndEsq_Ruim;
        private PictureBox SinalCapDigitalPolEsq_Ruim;
        private PictureBox SinalCapDigitalAneEsq_Ruim;
        private PictureBox SinalCapDigitalMedDir_Ruim;
        private PictureBox SinalCapDigitalIndDir_Ruim;
        private PictureBox SinalCapDigitalAneDir_Ruim;
        private PictureBox SinalCapDigitalPolDir_Ruim;
        private PictureBox SinalCapDigitalMinDir_Ruim;
        private PictureBox SinalCapDigitalMinEsq;
        private PictureBox SinalCapDigitalMedEsq;
        private PictureBox SinalCapDigitalIndEsq;
        private PictureBox SinalCapDigitalPolEsq;
        private PictureBox SinalCapDigitalAneEsq;
        private PictureBox SinalCapDigitalMedDir;
        private PictureBox SinalCapDigitalIndDir;
        private PictureBox SinalCapDigitalAneDir;
        private PictureBox SinalCapDigitalPolDir;
        private PictureBox SinalCapDigitalMinDir;
        private Label lblNomeusuario;
        private Label lblVersao;
        private PictureBox imgLogoValid;
        private Label label2;
        private FlowLayoutPanel flowLayoutPanel3;
        private Button btnConfiguracao;
        private Button btnFechar;
        private ToolTip toolTip1;
        private Panel panel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private PictureBox pictureBox1;
        private Panel pnlErroDigital;
        /// <summary>
        /// Failing paths write a message here and successful ones set the text to null; the preview
        /// callback writes through the AlterarValorLabel and AlterarVisibilidadeLabel extensions.
        /// </summary>
        public Label lblErroCaptura;

        #endregion Componentes

        #region Propriedades

        /// <summary>
        /// Not assigned in the constructor, so every handler first tests it for null and then
        /// blocks on IsDevicePresent().Result before touching the reader.
        /// </summary>
        private IFingerprintReader _leitor;
        /// <summary>
        /// Created once in the constructor and handed the same logging service that _log holds.
        /// </summary>
        private readonly SingleThreadWSQ _wsq;
        private readonly FingerprintService _fingerprintService;
        private readonly IConversionService _conversionService;
        private readonly Valid.Logging.Infrastructure.Services.Contracts.ILoggingService _log;

        public INFO.EnumINFO.TipoPessoa TipoPessoa { get; set; }
        /// <summary>
        /// Read from the global configuration on every access, so a configuration change takes
        /// effect without rebuilding the form.
        /// </summary>
        public string TokenCliente => Singleton.SingletonGlobal.InstanceConfiguracao.TokenConsultaValidacao;
        public List<DigitalINFO> ListaDigitais { get; set; }
        /// <summary>
        /// The worker method finds the finger after _indice here; if _indice is missing, IndexOf
        /// gives -1, so posicao + 1 is 0 and the step lands on the first entry.
        /// </summary>
        private List<int> ListaOrdemDigitaisCaptura { get; set; }

        /// <summary>
        /// 99 marks that no finger is selected yet: while it holds, recapture and reset only clear
        /// the error, and the worker method does not advance the index.
        /// </summary>
        private int _indice = 99;
        private bool _capturaSpooftolerant = false;
        private bool _capturaRolada = false;
        /// <summary>
        /// Set by reset and by a finger click and cleared when a finger click fails; the worker
        /// method calls ReiniciarCaptura only while it is true.
        /// </summary>
        private bool _iniciarCapturaDigital = false;
        /// <summary>
        /// Set by the recapture button just before ReiniciarCaptura, which separates a recapture
        /// from a fresh start.
        /// </summary>
        private bool _recaptureDigital = false;
        /// <summary>
        /// Checked once in Load; when true, the capture labels are hidden from the start.
        /// </summary>
        private bool _capturaManual = false;
        /// <summary>
        /// Counts failed finger clicks; it is never reset in this class.
        /// </summary>
        private int _tentativas = 0;
        /// <summary>
        /// ExibirOcultarNFIQDigital reads this field rather than a parameter, so it must be set
        /// before each call: 6 while every finger is cleared, 1 for the finger just selected.
        /// </summary>
        private int _nfiqDigitalCapturada = 0;
        private DateTime _ultimaCaptura = DateTime.MinValue;
        /// <summary>
        /// Private event raised only by Application_ThreadException; Load subscribes OnError to it,
        /// and before that Invoke with no subscriber does nothing.
        /// </summary>
        private event ErrorEventHandler Error;
        /// <summary>
        /// Built in the constructor with MetodoCapturarDigitalModoAutomatico as its body; the
        /// constructor does not start it.
        /// </summary>
        private readonly Thread _thCapturaAutomatica;

        /// <summary>
        /// Maps _indice to a Portuguese finger name for display, reading it against Biometrias
        /// normally and against BiometriasDDigital in IsMandarParaIH mode, so the same number is
        /// named by whichever enum the flag picks.
        /// </summary>
        private string DescricaoDigital
        {
            get
            {
                if (!ParametrosConfiguracaoINFO.IsMandarParaIH)
                {
                    switch (_indice)
                    {
                        case (int)INFO.EnumINFO.Biometrias.PolegarDireito:
                            return "polegar direito";
                        case (int)INFO.EnumINFO.Biometrias.IndicadorDireito:
                            return "indicador direito";
                        case (int)INFO.EnumINFO.Biometrias.MédioDireito:
                            return "médio direito";
                        case (int)INFO.EnumINFO.Biometrias.AnelarDireito:
                            return "anelar direito";
                        case (int)INFO.EnumINFO.Biometrias.MínimoDireito:
                            return "mínimo direito";
                        case (int)INFO.EnumINFO.Biometrias.PolegarEsquerdo:
                            return "polegar esquerdo";
                        case (int)INFO.EnumINFO.Biometrias.IndicadorEsquerdo:
                            return "indicador esquerdo";
                        case (int)INFO.EnumINFO.Biometrias.MédioEsquerdo:
                            return "médio esquerdo";
                        case (int)INFO.EnumINFO.Biometrias.AnelarEsquerdo:
                            return "anelar esquerdo";
                        case (int)INFO.EnumINFO.Biometrias.MínimoEsquerdo:
                            return "mínimo esquerdo";
                        // Any index that matches no finger yields an empty name rather than an
                        // exception.
                        default:
                            return "";
                    }
                }
                switch (_indice)
                {
                    case (int)INFO.EnumINFO.BiometriasDDigital.POLEGARDIREITO:
                        return "polegar direito";
                    case (int)INFO.EnumINFO.BiometriasDDigital.INDICADORDIREITO:
                        return "indicador direito";
                    case (int)INFO.EnumINFO.BiometriasDDigital.MEDIODIREITO:
                        return "médio direito";
                    case (int)INFO.EnumINFO.BiometriasDDigital.ANULARDIREITO:
                        return "anelar direito";
                    case (int)INFO.EnumINFO.BiometriasDDigital.MINIMODIREITO:
                        return "mínimo direito";
                    case (int)INFO.EnumINFO.BiometriasDDigital.POLEGARESQUERDO:
                        return "polegar esquerdo";
                    case (int)INFO.EnumINFO.BiometriasDDigital.INDICADORESQUERDO:
                        return "indicador esquerdo";
                    case (int)INFO.EnumINFO.BiometriasDDigital.MEDIOESQUERDO:
                        return "médio esquerdo";
                    case (int)INFO.EnumINFO.BiometriasDDigital.ANULARESQUERDO:
                        return "anelar esquerdo";
                    case (int)INFO.EnumINFO.BiometriasDDigital.MINIMOESQUERDO:
                        return "mínimo esquerdo";
                    default:
                        return "";
                }
            }
        }

        #endregion Propriedades

        public CapturarDigital(INFO.EnumINFO.TipoPessoa pTipoPessoa)
        {
            this.Cursor = Cursors.WaitCursor;

            // DoEvents pumps pending messages so the wait cursor and the form can paint while the
            // slow initialization below runs.
            Application.DoEvents();

            // Inicializa painel
            InitializeComponent();

            Application.DoEvents();

            SetParentComponentsForm();

            // Inicializa Tooltip
            toolTip1.SetToolTip(this.btnConfiguracao, "Configurações");
            toolTip1.SetToolTip(this.btnFechar, "Encerrar Aplicação");
            toolTip1.SetToolTip(this.picDigital, "Digital no leitor biométrico");
            toolTip1.SetToolTip(this.btnRecapturarDigital, "Recapture a Digital");
            toolTip1.SetToolTip(this.btnResetarDispositivo, "Reinicie o leitor biométrico");
            toolTip1.SetToolTip(this.btnFecharProcesso, "Finalizar Processo de Captura");
            toolTip1.SetToolTip(this.SinalCapDigitalPolEsq, "Dedo Polegar Esquerdo");
            toolTip1.SetToolTip(this.SinalCapDigitalPolDir, "Dedo Polegar Direito");
            toolTip1.SetToolTip(this.SinalCapDigitalIndEsq, "Dedo Indicador Esquerdo");
            toolTip1.SetToolTip(this.SinalCapDigitalIndDir, "Dedo Indicador Direito");
            toolTip1.SetToolTip(this.SinalCapDigitalMedEsq, "Dedo Médio Esquerdo");
            toolTip1.SetToolTip(this.SinalCapDigitalMedDir, "Dedo Médio Direito");
            toolTip1.SetToolTip(this.SinalCapDigitalAneEsq, "Dedo Anelar Esquerdo");
            toolTip1.SetToolTip(this.SinalCapDigitalAneDir, "Dedo Anelar Direito");
            toolTip1.SetToolTip(this.SinalCapDigitalMinEsq, "Dedo Mínimo Esquerdo");
            toolTip1.SetToolTip(this.SinalCapDigitalMinDir, "Dedo Mínimo Direito");
            toolTip1.SetToolTip(this.pnlMaoEsquerda, "Mão Esquerda");
            toolTip1.SetToolTip(this.pnlMaoDireita, "Mão Direita");
            toolTip1.SetToolTip(this.imgLogoValid, "BIOCAP");

            // Tipo de Pessoa; Cidadão ou Condutor
            TipoPessoa = pTipoPessoa;
            // The designer text is used as a format string whose placeholder receives the person
            // type upper-cased, so Cidadao is shown as CIDADAO.
            lblTipoCaptura.Text = string.Format(lblTipoCaptura.Text, TipoPessoa.ToString().ToUpper());

            Application.DoEvents();

            // This handler is added on the static Application event; it only reaches a message box
            // once Load has subscribed OnError to Error.
            Application.ThreadException += Application_ThreadException;

            _fingerprintService = new FingerprintService();
            _conversionService = new GDIConversionService();
            _log = new NLogLoggingService();
            _wsq = new SingleThreadWSQ(_log);
            _thCapturaAutomatica = new Thread(MetodoCapturarDigitalModoAutomatico);

            // In IsMandarParaIH mode each person type makes sure its shared list in
            // ControleDeEnvioIH exists, so later additions never hit a null list; types not listed
            // in the switch change nothing.
            if (ParametrosConfiguracaoINFO.IsMandarParaIH)
            {
                switch (TipoPessoa)
                {
                    case INFO.EnumINFO.TipoPessoa.Candidato:
                        // The citizen branch creates ListaDigitalCondutor, not a citizen-named
                        // list, so citizen prints share that list.
                        if (ControleDeEnvioIH.ListaDigitalCondutor is null)
                        {
                            ControleDeEnvioIH.ListaDigitalCondutor = new List<DigitalINFO>();
                        }

                        // Once the shared count is "3" it is kept across forms; any other value is
                        // copied again from configuration each time this form is built.
                        if (ControleDeEnvioIH.QtdCapCidadao != "3")
                        {
                            ControleDeEnvioIH.QtdCapCidadao = ParametrosConfiguracaoINFO.QtdCapCidadao;
                        }
                        break;
                    case INFO.EnumINFO.TipoPessoa.Profissional:
                        if (ControleDeEnvioIH.ListaDigitalProfissional is null)
                        {
                            ControleDeEnvioIH.ListaDigitalProfissional = new List<DigitalINFO>();
                        }

                        if (ControleDeEnvioIH.QtdCapProfissional != "3")
                        {
                            ControleDeEnvioIH.QtdCapProfissional = ParametrosConfiguracaoINFO.QtdCapProfissional;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Wraps the full exception text, including its stack, in an EventoErro flagged as a
        /// message box and raises it with EventoErro as sender and null event args.
        /// </summary>
        private void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // All exceptions from your application, even those thrown on worker threads, will be routed through this event.
            Error?.Invoke(new EventoErro() { Mensagem = e.Exception.ToString(), TipoMensagem = APIUtilidades.frmMensagem.TipoImagemMensagem.Critica, IsBoxNotLabel = true }, null);
        }

        /// <summary>
        /// Shows the message only when IsBoxNotLabel is set; if source is not an EventoErro the
        /// cast throws, and that exception's message is shown as an alert instead.
        /// </summary>
        private static void OnError(object source, ErrorEventArgs e)
        {
            try
            {
                if (((EventoErro)source).IsBoxNotLabel)
                {
                    MensagemHelper.ExibirMensagem(((EventoErro)source).TipoMensagem, ((EventoErro)source).Mensagem);
                }
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(APIUtilidades.frmMensagem.TipoImagemMensagem.Critica, ex.Message);
            }
        }

        private void CapturarDigital_Load(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Subscribed first so that thread exceptions raised during the rest of Load
                // already reach a message box.
                Error += OnError;
                lblErroCaptura.Text = null;
                pnlErroDigital.Visible = false;

                // The reader is loaded before the capture order and quality images are set up, and
                // its presence is only checked at the end, so labels and logos still load when the
                // reader is missing.
                CarregarLeitorBiometrico();

                OrdemCapturaDasDigitais();

                // Atualiza a imagem do processo de qualidade da digital
                DefinirImagemQualidadeDigital();

                if (_capturaManual)
                {
                    VisibilidadeLabelCapturaDigital(false);
                }

                // Carrega o Login do Usuario e a versão
                CarregarInformacaoLoginVersao(true);

                // Carrega as Imagens do Logotipo
                CarregarImagensAplicacao(pictureBox1, imgLogoCliente, imgLogoValid);

                // A null reader and an absent device raise the same message, which the catch shows
                // in the error panel rather than in a box.
                if (_leitor == null || !_leitor.IsDevicePresent().Result)
                {
                    throw new Exception("Leitor biométrico não encontrado.");
                }
            }
            catch (Exception ex)
            {
                pnlErroDigital.Visible = true;
                lblErroCaptura.Visible = true;
                lblErroCaptura.Text = ex.Message;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            // Runs after the finally block even when Load failed; setting MaximizedBounds to the
            // working area keeps the maximized window off the taskbar.
            MaximizedBounds = Screen.FromHandle(Handle).WorkingArea;
            WindowState = FormWindowState.Maximized;
        }

        private void btnRecapturarDigital_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (_leitor == null || !_leitor.IsDevicePresent().Result)
                {
                    throw new Exception("Leitor biométrico não encontrado.");
                }
                lblErroCaptura.Text = null;
                pnlErroDigital.Visible = false;

                // With no finger selected, the click only clears the error display.
                if (_indice != 99)
                {
                    _recaptureDigital = true;
                    ReiniciarCaptura();
                }
            }
            catch (Exception ex)
            {
                lblErroCaptura.Text = ex.Message;

                MensagemHelper.ExibirMensagem(APIUtilidades.frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnResetarDispositivo_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (_leitor == null || !_leitor.IsDevicePresent().Result)
                {
                    throw new Exception("Leitor biométrico não encontrado.");
                }
                lblErroCaptura.Text = null;
                pnlErroDigital.Visible = false;

                // Same checks as recapture, but it sets the start flag rather than the recapture
                // flag before restarting.
                if (_indice != 99)
                {
                    _iniciarCapturaDigital = true;
                    ReiniciarCaptura();
                }
            }
            catch (Exception ex)
            {
                lblErroCaptura.Text = ex.Message;

                MensagemHelper.ExibirMensagem(APIUtilidades.frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnFecharProcesso_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Capture is stopped before finishing, so the reader is released even if
                // FinalizarProcesso then returns false and the form stays open.
                PararCaptura();

                // With screen ordering "S", FinalizarProcesso(false) finishes without asking;
                // otherwise the default overload asks the operator first. Either way the result
                // screen, TelaRetorno, is recorded as next.
                if (ParametrosConfiguracaoINFO.UtilizarOrdenacaoTelas == "S")
                {
                    if (Singleton.SingletonGlobal.FinalizarProcesso(false))
                    {
                        Singleton.SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaRetorno;
                        DialogResult = DialogResult.OK;
                        Hide();
                    }
                }
                else
                {
                    if (Singleton.SingletonGlobal.FinalizarProcesso())
                    {
                        DialogResult = DialogResult.OK;
                        Singleton.SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaRetorno;
                        Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                lblErroCaptura.Text = ex.Message;

                MensagemHelper.ExibirMensagem(APIUtilidades.frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnConfiguracao_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Only administrators get the settings form, and it opens non-modally next to this
                // one.
                if (LoginRetornoINFO.Administrador)
                {
                    // Chama a Tela de Configurações da Aplicação
                    ConfigurarParametros frmConfigurar = new ConfigurarParametros();
                    frmConfigurar.Show();
                }
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(APIUtilidades.frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void pnlSinalCapDigital_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (_leitor == null || !_leitor.IsDevicePresent().Result)
                {
                    throw new Exception("Leitor biométrico não encontrado.");
                }

                lblErroCaptura.Text = null;
                pnlErroDigital.Visible = false;

                if (!ParametrosConfiguracaoINFO.IsMandarParaIH)
                {
                    // Clears every finger indicator by calling ExibirOcultarNFIQDigital with 6 for
                    // enum values 0 through 9.
                    for (var i = 0; i < 10; i++)
                    {
                        _nfiqDigitalCapturada = 6;
                        ExibirOcultarNFIQDigital((INFO.EnumINFO.Biometrias)i);
                    }
                }
                else
                {
                    for (var i = 0; i < 10; i++)
                    {
                        _nfiqDigitalCapturada = 6;
                        ExibirOcultarNFIQDigital((INFO.EnumINFO.BiometriasDDigital)i);
                    }
                }

                // A click on a PictureBox without a Tag stops after the indicators and error have
                // been cleared, leaving _indice unchanged.
                if (((PictureBox)sender).Tag is null)
                {
                    return;
                }

                // Tag is always unboxed as Biometrias, also in IsMandarParaIH mode; any other
                // boxed type throws InvalidCastException, which the catch reports.
                _indice = (int)(INFO.EnumINFO.Biometrias)((PictureBox)sender).Tag;
                _iniciarCapturaDigital = true;
                AjustarNomeLabelDigital();
                // 1 makes ExibirOcultarNFIQDigital mark the selected finger differently from the
                // value 6 used above while clearing.
                _nfiqDigitalCapturada = 1;

                if (!ParametrosConfiguracaoINFO.IsMandarParaIH)
                {
                    ExibirOcultarNFIQDigital((INFO.EnumINFO.Biometrias)_indice);
                }
                else
                {
                    ExibirOcultarNFIQDigital((INFO.EnumINFO.BiometriasDDigital)_indice);
                }

                VisibilidadeLabelCapturaDigital(true);

                ReiniciarCaptura();
            }
            catch (Exception ex)
            {
                pnlErroDigital.Visible = true;
                lblErroCaptura.Text = ex.Message;
                lblErroCaptura.Visible = true;

                MensagemHelper.ExibirMensagem(APIUtilidades.frmMensagem.TipoImagemMensagem.Erro, ex.Message);
                // A failed selection clears the start flag, so a later worker pass will not
                // restart capture, and adds one to the attempt count.
                _iniciarCapturaDigital = false;
                _tentativas++;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void CapturarDigital_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every kind of close, including the Close call in Fechar, so capture is
            // stopped on every exit.
            PararCaptura();
        }

        /// <summary>
        /// async void is the handler form; in IsMandarParaIH mode closing finishes the process like
        /// btnFecharProcesso instead of aborting.
        /// </summary>
        private async void btnFechar_Click(object sender, EventArgs e)
        {
            if (!ParametrosConfiguracaoINFO.IsMandarParaIH)
            {
                await Fechar();
            }
            else
            {
                FecharIH();
            }
        }

        /// <summary>
        /// Follows the same steps and screen choice as btnFecharProcesso_Click: stop capture,
        /// finish through the singleton, then hide with OK only on success.
        /// </summary>
        private void FecharIH()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                PararCaptura();

                if (ParametrosConfiguracaoINFO.UtilizarOrdenacaoTelas == "S")
                {
                    if (Singleton.SingletonGlobal.FinalizarProcesso(false))
                    {
                        Singleton.SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaRetorno;
                        DialogResult = DialogResult.OK;
                        Hide();
                    }
                }
                else
                {
                    if (Singleton.SingletonGlobal.FinalizarProcesso())
                    {
                        DialogResult = DialogResult.OK;
                        Singleton.SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaRetorno;
                        Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                lblErroCaptura.Text = ex.Message;

                MensagemHelper.ExibirMensagem(APIUtilidades.frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Stops capture when the device is present, closes the form, and then sets DialogResult to
        /// Abort; errors are shown in the panel with no message box.
        /// </summary>
        private async Task Fechar()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (_leitor != null && _leitor.IsDevicePresent().Result)
                    await _leitor?.StopCapture();

                Close();
                DialogResult = DialogResult.Abort;
            }
            catch (Exception ex)
            {
                pnlErroDigital.Visible = true;
                lblErroCaptura.Text = ex.Message;
                lblErroCaptura.Visible = true;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Body of the automatic capture thread: it advances _indice cyclically through the capture
        /// order, updates the labels, calls ProximaDigital(false) and restarts capture only while
        /// the start flag is set.
        /// </summary>
        private void MetodoCapturarDigitalModoAutomatico()
        {
            try
            {
                lblErroCaptura.Text = null;
                pnlErroDigital.Visible = false;

                if (_indice != 99)
                {
                    int posicao = ListaOrdemDigitaisCaptura.IndexOf(_indice);
                    // Wraps from the last entry to the first: with an order of three fingers and
                    // _indice at position 2, 3 > 2, so posicao becomes 0; with an empty list, 0 >
                    // -1 also gives 0 and the indexer throws into the catch.
                    if (posicao + 1 > ListaOrdemDigitaisCaptura.Count - 1)
                    {
                        posicao = 0;
                    }
                    else
                    {
                        posicao += 1;
                    }

                    _indice = ListaOrdemDigitaisCaptura[posicao];
                }

                AjustarNomeLabelDigital();

                bool iniciarCaptura = _iniciarCapturaDigital;
                ProximaDigital(false);

                if (iniciarCaptura)
                {
                    ReiniciarCaptura();
                }
            }
            catch (Exception ex)
            {
                lblErroCaptura.Text = ex.Message;

                MensagemHelper.ExibirMensagem(APIUtilidades.frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }
        }

        public string ObterDiretorioDLLLeitor()
        {
            // The configured device name is compared upper-cased; the two accepted values both
            // give the same library file under the current path, and any other value returns null,
            // which callers must handle.
            switch (Singleton.SingletonGlobal.InstanceConfiguracao.ConfigDispositivoDigital.ToUpper())
            {
                case "FUTRONIC":
                    return Path.Combine(PathExtensions.GetCurrentPath(), "Valid.Futronic.DLL");
                case "0":
                    return Path.Combine(PathExtensions.GetCurrentPath(), "Valid.Futronic.DLL");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts a raw preview frame to JPEG and shows it in picDigital, returning true once the
        /// image is set; null input and any failure return false, with failures also shown in the
        /// panel and a message box.
        /// </summary>
        public bool RetornoEventoPreviewDigital(byte[] bytesDigital)
        {
            try
            {
                if (bytesDigital is null)
                {
                    return false;
                }

                using (MemoryStream ms = new MemoryStream(_conversionService.ConvertImageToFormat(bytesDigital, ImageFormat.Jpeg)))
                {
                    // GDI+ reads an Image.FromStream image from its stream for as long as the
                    // image lives, so the box gets a copy that outlives the stream; the frame it
                    // replaces is disposed.
                    if (ms != null)
                    {
                        Image anterior = picDigital.Image;
                        using (Image quadro = Image.FromStream(ms))
                            picDigital.Image = new Bitmap(quadro);
                        anterior?.Dispose();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // The panel is updated through Invoke and the label through extension helpers,
                // while the success path assigns picDigital.Image directly.
                pnlErroDigital.Invoke((MethodInvoker)(delegate () { pnlErroDigital.Visible = true; }));
                lblErroCaptura.AlterarValorLabel(ex.Message);
                lblErroCaptura.AlterarVisibilidadeLabel(true);

                MensagemHelper.ExibirMensagem(APIUtilidades.frmMensagem.TipoImagemMensagem.Erro, ex.Message);
                return false;
            }
        }
    }
}
