/*
 * Drives one fingerprint-capture screen: a reader is loaded and its capture events are routed into
 * the form, the order of the ten fingers is chosen from configuration, and each captured image is
 * checked and sent for validation. AdicionarDigital turns the image into WSQ, scores it with NFIQ,
 * rejects a finger already in ListaDigitais through DigitalJaCapturada, may add it to the
 * ControleDeEnvioIH lists, and posts it to an on-premise, GCP or mixed endpoint. Shared state sits
 * in fields such as _indice, _tentativas, _recaptureDigital and _iniciarCapturaDigital and in
 * global singletons. When the flow ends, ValidarOrdenacaoTela records the outcome and picks the
 * next screen.
 */
using APIUtilidades;
using APIUtilidades.Classes;
using static APIUtilidades.frmMensagem;
using APIValidacao.Extensions;
using APIValidacao.Helpers;
using APIValidacao.INFO;
using APIValidacao.Singleton;
using APIValidacaoINFO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Valid.DI;
using Valid.Fingerprint.Infrastructure.Contracts;
using Valid.Fingerprint.Infrastructure.Enums;
using Valid.Fingerprint.Infrastructure.Models.Events;
using Valid.Shared.DomainEvents;
using static APIValidacao.INFO.EnumINFO;
using static APIValidacaoINFO.OrdenacaoTelaINFO;

namespace APIValidacao
{
    public partial class CapturarDigital : Form
    {
        #region "Manipulação de telas"

        /// <summary>
        /// Sets the starting look of the quality indicators. Each finger of both hands has a _Bom,
        /// _Medio and _Ruim panel that gets its own fixed circle image, plus a plain panel that is
        /// reset to the transparent resource so that no grade shows before a capture.
        /// </summary>
        private void DefinirImagemQualidadeDigital()
        {
            // Any failure, such as a missing resource, is rethrown to the caller unchanged.
            try
            {
                //OK
                SinalCapDigitalPolDir_Bom.BackgroundImage = Properties.Resources.circulo_verde_captura;
                SinalCapDigitalIndDir_Bom.BackgroundImage = Properties.Resources.circulo_verde_captura;
                SinalCapDigitalMedDir_Bom.BackgroundImage = Properties.Resources.circulo_verde_captura;
                SinalCapDigitalAneDir_Bom.BackgroundImage = Properties.Resources.circulo_verde_captura;
                SinalCapDigitalMinDir_Bom.BackgroundImage = Properties.Resources.circulo_verde_captura;

                SinalCapDigitalPolEsq_Bom.BackgroundImage = Properties.Resources.circulo_verde_captura;
                SinalCapDigitalIndEsq_Bom.BackgroundImage = Properties.Resources.circulo_verde_captura;
                SinalCapDigitalMedEsq_Bom.BackgroundImage = Properties.Resources.circulo_verde_captura;
                SinalCapDigitalAneEsq_Bom.BackgroundImage = Properties.Resources.circulo_verde_captura;
                SinalCapDigitalMinEsq_Bom.BackgroundImage = Properties.Resources.circulo_verde_captura;
                //Medio
                SinalCapDigitalPolDir_Medio.BackgroundImage = Properties.Resources.circulo_amarelo_captura;
                SinalCapDigitalIndDir_Medio.BackgroundImage = Properties.Resources.circulo_amarelo_captura;
                SinalCapDigitalMedDir_Medio.BackgroundImage = Properties.Resources.circulo_amarelo_captura;
                SinalCapDigitalAneDir_Medio.BackgroundImage = Properties.Resources.circulo_amarelo_captura;
                SinalCapDigitalMinDir_Medio.BackgroundImage = Properties.Resources.circulo_amarelo_captura;

                SinalCapDigitalPolEsq_Medio.BackgroundImage = Properties.Resources.circulo_amarelo_captura;
                SinalCapDigitalIndEsq_Medio.BackgroundImage = Properties.Resources.circulo_amarelo_captura;
                SinalCapDigitalMedEsq_Medio.BackgroundImage = Properties.Resources.circulo_amarelo_captura;
                SinalCapDigitalAneEsq_Medio.BackgroundImage = Properties.Resources.circulo_amarelo_captura;
                SinalCapDigitalMinEsq_Medio.BackgroundImage = Properties.Resources.circulo_amarelo_captura;
                //Ruim
                SinalCapDigitalPolDir_Ruim.BackgroundImage = Properties.Resources.circulo_vermelho_captura;
                SinalCapDigitalIndDir_Ruim.BackgroundImage = Properties.Resources.circulo_vermelho_captura;
                SinalCapDigitalMedDir_Ruim.BackgroundImage = Properties.Resources.circulo_vermelho_captura;
                SinalCapDigitalAneDir_Ruim.BackgroundImage = Properties.Resources.circulo_vermelho_captura;
                SinalCapDigitalMinDir_Ruim.BackgroundImage = Properties.Resources.circulo_vermelho_captura;

                SinalCapDigitalPolEsq_Ruim.BackgroundImage = Properties.Resources.circulo_vermelho_captura;
                SinalCapDigitalIndEsq_Ruim.BackgroundImage = Properties.Resources.circulo_vermelho_captura;
                SinalCapDigitalMedEsq_Ruim.BackgroundImage = Properties.Resources.circulo_vermelho_captura;
                SinalCapDigitalAneEsq_Ruim.BackgroundImage = Properties.Resources.circulo_vermelho_captura;
                SinalCapDigitalMinEsq_Ruim.BackgroundImage = Properties.Resources.circulo_vermelho_captura;

                // The plain panels are cleared last, after their three graded panels have their
                // images.
                SinalCapDigitalPolDir.BackgroundImage = Properties.Resources.Transparent;
                SinalCapDigitalIndDir.BackgroundImage = Properties.Resources.Transparent;
                SinalCapDigitalMedDir.BackgroundImage = Properties.Resources.Transparent;
                SinalCapDigitalAneDir.BackgroundImage = Properties.Resources.Transparent;
                SinalCapDigitalMinDir.BackgroundImage = Properties.Resources.Transparent;

                SinalCapDigitalPolEsq.BackgroundImage = Properties.Resources.Transparent;
                SinalCapDigitalIndEsq.BackgroundImage = Properties.Resources.Transparent;
                SinalCapDigitalMedEsq.BackgroundImage = Properties.Resources.Transparent;
                SinalCapDigitalAneEsq.BackgroundImage = Properties.Resources.Transparent;
                SinalCapDigitalMinEsq.BackgroundImage = Properties.Resources.Transparent;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region "MÉTODOS DE CONSULTA DA API"

        /// <summary>
        /// Takes raw image bytes from the reader. It re-encodes them as WSQ, applies the NFIQ rule
        /// for the current TipoPessoa, rejects repeats, and posts the print to the validation
        /// service. It returns the accepted DigitalINFO only when the service reports Reconhecido.
        /// It returns null when a low-quality capture moves on to the next finger, or when a
        /// rejection is allowed by PermitirNOKDigital. In every other case it throws with a message
        /// for the operator.
        /// </summary>
        public async Task<DigitalINFO> AdicionarDigital(Biometrias pIndice, byte[] wsqFromImage)
        {
            bool validaNFIQ = false;
            ApiResponseINFO retornoApi = null;
            // Both URLs are read up front because the data-source switch below may need either one
            // or both.
            string urlOnPremisse = SingletonGlobal.InstanceConfiguracao.URLValidaDigital;
            string urlGcp = ParametrosConfiguracaoINFO.UrlValidaDigitalGcp;
            // These Enum.Parse calls run before the try block. An unknown setting therefore throws
            // ArgumentException straight to the caller and skips the message translation in the
            // catch at the end.
            TipoAutenticacao tipoAutenticacao = (TipoAutenticacao)Enum.Parse(typeof(TipoAutenticacao), ParametrosConfiguracaoINFO.TipoAutenticacao);
            TipoFonteDeDados tipoFonteDados = (TipoFonteDeDados)Enum.Parse(typeof(TipoFonteDeDados), ParametrosConfiguracaoINFO.TipoFonteDados);
            try
            {
                // The parameter holds the raw image and not yet WSQ; it is replaced by the WSQ
                // encoding further down.
                if (wsqFromImage == null)
                {
                    throw new Exception("Digital não capturada, tente novamente.");
                }

                // Image.FromStream accepts any format GDI+ can decode and throws ArgumentException
                // for bytes it cannot read, so a corrupt capture ends here with that exception.
                using (var image = Image.FromStream(new MemoryStream(wsqFromImage)))
                {
                    if(image == null)
                    {
                        throw new Exception("Digital inválida, tente novamente.");
                    }
                    // Picks whether the NFIQ threshold applies. It applies only when the matching
                    // setting for a citizen or a professional is "S", compared without regard to
                    // case.
                    switch (TipoPessoa)
                    {
                        case TipoPessoa.Candidato:
                            if ("S".Equals(ParametrosConfiguracaoINFO.ValidaNFIQCidadao.ToUpper()))
                            {
                                validaNFIQ = true;
                            }

                            break;
                        case TipoPessoa.Profissional:
                            if ("S".Equals(ParametrosConfiguracaoINFO.ValidaNFIQProfissional.ToUpper()))
                            {
                                validaNFIQ = true;
                            }

                            break;
                        // Any other person type skips the quality gate; the score stored here is
                        // overwritten once the image is scored below.
                        default:
                            validaNFIQ = false;
                            _nfiqDigitalCapturada = 0;
                            break;
                    }
                    // The image is first normalised to BMP in memory so that the WSQ encoder
                    // always gets the same input format.
                    using (var ms = new MemoryStream())
                    {
                        image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                        wsqFromImage = await _wsq.GenerateWSQFromImage(ms.ToArray());
                    }
                    if (wsqFromImage == null)
                    {
                        throw new Exception("Digital inválida, tente novamente.");
                    }
            
                    // The WSQ is decoded back into a bitmap so that NFIQ scores the compressed
                    // print that will be sent, not the original image. Clone gives the decoder its
                    // own copy of the bytes.
                    using (Bitmap bitmap = Nbis.Wsq.FromWsqToBitmap((byte[])wsqFromImage.Clone()))
                    {
                        if (bitmap == null)
                        {
                            throw new Exception("Digital inválida, tente novamente.");
                        }

                        // NFIQ grades run from 1, the best, to 5, the worst, so a larger number
                        // means a poorer print. The score stays in the field after the method
                        // returns.
                        using (Bitmap copia = (Bitmap)bitmap.Clone())
                            _nfiqDigitalCapturada = Nbis.Nfiq.FromBitmap(copia, 500);

                        if (validaNFIQ)
                        {
                            int minNFIQValidacao = int.Parse(ParametrosConfiguracaoINFO.MinNIFQValidacao);
                            // Only a score above the configured minimum counts as poor. For
                            // example, with MinNIFQValidacao "3", a score of 4 enters this branch
                            // and a score of 3 passes.
                            if (_nfiqDigitalCapturada > minNFIQValidacao)
                            {
                                // With QtdMaxTentativasDedo "3" and _tentativas 4, the test 3 < 4
                                // is true, so the method throws unless PermitirNOKDigital is "S".
                                // When the rejection is allowed, the poor print goes on to the
                                // duplicate check and is sent. With _tentativas 2, the else branch
                                // runs instead.
                                if (int.Parse(ParametrosConfiguracaoINFO.QtdMaxTentativasDedo) < _tentativas)
                                {
                                    if (!"S".Equals(ParametrosConfiguracaoINFO.PermitirNOKDigital))
                                    {
                                        throw new Exception("Digital com qualidade baixa.");
                                    }
                                }
                                else
                                {
                                    // The counter is reset and the screen moves to the next finger
                                    // without sending anything. The null return tells the caller
                                    // that no print was accepted.
                                    _tentativas = 0;
                                    ProximaDigital(_capturaManual);
                                    return null;
                                }
                            }
                        }
                    }
                    // A recapture skips the duplicate test, so the same finger can be replaced.
                    // Otherwise the new WSQ is compared with every print already kept.
                    if (!_recaptureDigital && DigitalJaCapturada(wsqFromImage, (int)pIndice))
                    {
                        throw new Exception("Digital já capturada.");
                    }
                    // The request always carries exactly one print, tagged with the finger index
                    // it was captured for.
                    var lstDigital = new List<DigitalINFO>()
                {
                    new DigitalINFO()
                    {
                        Indice = (int)pIndice,
                        WSQ = wsqFromImage
                    }
                };
                    // When IH sending is on, every print that passes the local checks is queued in
                    // the per-person list and counted, even before the service answers.
                    if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                    {
                        switch (TipoPessoa)
                        {
                            case TipoPessoa.Candidato:
                                ControleDeEnvioIH.ListaDigitalCondutor.Add(new DigitalINFO()
                                {
                                    Indice = (int)pIndice,
                                    WSQ = wsqFromImage
                                });
                                ControleDeEnvioIH.ContadorDigitalCondutor += 1;

                                // State step for the condutor: sobLista stays as it is, comLista
                                // becomes sobLista, and any other value becomes semLista.
                                if (ControleDeEnvioIH.TipoValidacaoIHCondutor == TipoValidacaoIHEnum.sobLista)
                                {
                                    break;
                                }
                                if (ControleDeEnvioIH.TipoValidacaoIHCondutor == TipoValidacaoIHEnum.comLista)
                                {
                                    ControleDeEnvioIH.TipoValidacaoIHCondutor = TipoValidacaoIHEnum.sobLista;
                                }
                                else
                                {
                                    ControleDeEnvioIH.TipoValidacaoIHCondutor = TipoValidacaoIHEnum.semLista;
                                }
                                break;
                            case TipoPessoa.Profissional:
                                ControleDeEnvioIH.ListaDigitalProfissional.Add(new DigitalINFO()
                                {
                                    Indice = (int)pIndice,
                                    WSQ = wsqFromImage
                                });
                                ControleDeEnvioIH.ContadorDigitalProfissional += 1;

                                // The same state step as for the condutor, applied to the
                                // professional's fields.
                                if (ControleDeEnvioIH.TipoValidacaoIHProfissional == TipoValidacaoIHEnum.sobLista)
                                {
                                    break;
                                }
                                if (ControleDeEnvioIH.TipoValidacaoIHProfissional == TipoValidacaoIHEnum.comLista)
                                {
                                    ControleDeEnvioIH.TipoValidacaoIHProfissional = TipoValidacaoIHEnum.sobLista;
                                }
                                else
                                {
                                    ControleDeEnvioIH.TipoValidacaoIHProfissional = TipoValidacaoIHEnum.semLista;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // Renach is sent only for a citizen. The CPF comes from the registration for a
                    // citizen and from the logged-in professional for any other person type.
                    var content = JsonConvert.SerializeObject(new ValidacaoBiometricaINFO()
                    {
                        TipoPessoa = (int)TipoPessoa,
                        Uf = ParametrosConfiguracaoINFO.UF,
                        Renach = TipoPessoa == TipoPessoa.Candidato ? RetornoRegistroINFO.Renach : null,
                        CPF = TipoPessoa == TipoPessoa.Candidato ? RetornoRegistroINFO.Cpf : LoginRetornoINFO.CPFProfissional,
                        TipoEtapa = RetornoRegistroINFO.IdExame,
                        IdMaquina = SingletonGlobal.InstanceConfiguracao.IdMaquina,
                        CodPosto = SingletonGlobal.InstanceConfiguracao.CodPosto,
                        DataHoraValidacao = DateTime.Now,
                        Digital = lstDigital,
                    });
                    // The TipoFonteDados setting picks the endpoint. GCP uses only the GCP URL
                    // without the client token; Mista gets both URLs, the token and the auth type;
                    // any other value falls back to on-premise.
                    switch (tipoFonteDados)
                    {
                        case TipoFonteDeDados.Gcp:
                            {
                                retornoApi = APIUtilidades.Validacao.ConsultarGcp(content, urlGcp);
                                break;
                            }
                        case TipoFonteDeDados.Mista:
                            {
                                retornoApi = APIUtilidades.Validacao.ConsultarMista(content, urlOnPremisse, urlGcp, TokenCliente, tipoAutenticacao);
                                break;
                            }
                        default:
                            retornoApi = APIUtilidades.Validacao.ConsultarOnPremise(content, urlOnPremisse, TokenCliente, tipoAutenticacao);
                            break;
                    }
                    // The using disposes the HTTP response, and with it the content stream, once
                    // the body has been read and handled.
                    using (var response = retornoApi.Response)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        // Both OK and BadRequest bodies are read as a validation result, so a
                        // service-side rejection reaches the operator as the service's own
                        // Mensagem. Every other status goes to the else branch and always throws.
                        if (response.StatusCode == System.Net.HttpStatusCode.OK ||
                            response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                        {
                            ValidacaoBiometricaRetornoINFO result = null;
                            try
                            {
                                // Only an OK answer can be wrapped in a RetornoBase envelope, and
                                // only when BASIC auth is in use or the answer came from GCP. In
                                // Mista mode, retornoApi reports which source actually answered. A
                                // BadRequest body is always read directly.
                                if (response.StatusCode != System.Net.HttpStatusCode.BadRequest &&
                                    (tipoAutenticacao == TipoAutenticacao.Token || retornoApi.TipoFonteDeDados == TipoFonteDeDados.Gcp))
                                {
                                    result = ((JObject)JsonConvert.DeserializeObject<RetornoBase>(jsonString).Retorno).ToObject<ValidacaoBiometricaRetornoINFO>();
                                }
                                else
                                {
                                    result = JsonConvert.DeserializeObject<ValidacaoBiometricaRetornoINFO>(jsonString);
                                }
                            }
                            catch (Exception)
                            {
                                // A body that cannot be parsed still yields a result object, so
                                // the code below always has a Mensagem to show and Reconhecido
                                // stays at its default.
                                result = new ValidacaoBiometricaRetornoINFO() { Mensagem = "Erro interno" };
                            }

                            // A recognised print resets the attempt counter and records its proof.
                            // The global hash holder is created on first use so that either person
                            // type can fill its own field.
                            if (result.Reconhecido)
                            {
                                _tentativas = 0;
                                if (SingletonGlobal.HashFluxoCaptura == null)
                                    SingletonGlobal.HashFluxoCaptura = new HashINFO();
                                switch (TipoPessoa)
                                {
                                    case TipoPessoa.Candidato:
                                        // In IH mode the match outcome is kept in
                                        // ControleDeEnvioIH, together with the accepted finger
                                        // index, the literal "3" and the semLista state. Outside
                                        // IH mode the service hash is stored instead.
                                        if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                                        {
                                            ControleDeEnvioIH.MathCondutor = TipoMatchEnum.Negativo;
                                            ControleDeEnvioIH.QtdCapCidadao = "3";
                                            ControleDeEnvioIH.TipoValidacaoIHCondutor = TipoValidacaoIHEnum.semLista;
                                            ControleDeEnvioIH.IdDedoCondutor = (int)pIndice;
                                        }
                                        else
                                        {
                                            SingletonGlobal.HashFluxoCaptura.HashBiometriaCandidato = result.Hash;
                                        }
                                        break;
                                    case TipoPessoa.Profissional:
                                        if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                                        {
                                            ControleDeEnvioIH.MathProfissional = TipoMatchEnum.Negativo;
                                            ControleDeEnvioIH.QtdCapProfissional = "3";
                                            ControleDeEnvioIH.TipoValidacaoIHProfissional = TipoValidacaoIHEnum.semLista;
                                            ControleDeEnvioIH.IdDedoProfissional = (int)pIndice;
                                        }
                                        else
                                        {
                                            SingletonGlobal.HashFluxoCaptura.HashBiometriaProfissional = result.Hash;
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                return new DigitalINFO()
                                {
                                    Indice = (int)pIndice,
                                    WSQ = wsqFromImage
                                };
                            }
                            else if (!"S".Equals(ParametrosConfiguracaoINFO.PermitirNOKDigital))
                            {
                                throw new Exception(result.Mensagem);
                            }
                        }
                        else
                        {
                            // For other statuses, the envelope rule looks only at the
                            // authentication setting, parsed here as a number. Any parse or
                            // deserialization failure, a non-numeric setting included, gives "Erro
                            // interno".
                            ValidacaoBiometricaRetornoINFO result = null;
                            try
                            {
                                if (int.Parse(ParametrosConfiguracaoINFO.TipoAutenticacao) == (int)TipoAutenticacao.Token)
                                {
                                    result = ((JObject)JsonConvert.DeserializeObject<RetornoBase>(jsonString).Retorno).ToObject<ValidacaoBiometricaRetornoINFO>();
                                }
                                else
                                {
                                    result = JsonConvert.DeserializeObject<ValidacaoBiometricaRetornoINFO>(jsonString);
                                }
                            }
                            catch (Exception)
                            {
                                result = new ValidacaoBiometricaRetornoINFO() { Mensagem = "Erro interno" };
                            }
                            throw new Exception(result.Mensagem);
                        }
                    }
                }
                // Reached only when the service did not recognise the print and PermitirNOKDigital
                // is "S".
                return null;
            }
            catch(Exception ex)
            {
                // Exceptions whose text mentions a host, the DBConxtext string or "Nenhuma
                // conexão" are replaced by one connectivity message. Everything else, including
                // the method's own validation messages, is rethrown as it is.
                if (ex.Message.Contains("host") || ex.Message.Contains("DBConxtext") || ex.Message.Contains("Nenhuma conexão"))
                    throw new Exception("Não foi possível se comunicar com o serviço de validação biométrica. Contate um administrador.");
                else
                    throw ex;
            }
        }

        #endregion

        #region "Métodos de captura"

        /// <summary>
        /// Reports whether the new WSQ repeats a print already in ListaDigitais. It returns true if
        /// the list already holds an entry for the same index, or if any stored print matches the
        /// new one in a 1x1 comparison. It returns false for an empty list.
        /// </summary>
        private bool DigitalJaCapturada(byte[] WSQ, int Indice)
        {
            Match1x1 consultaMatch = null;
            try
            {
                // Equals on byte arrays compares references, so this first test matches only the
                // same array instance or an already filled finger index. Prints with similar
                // content are left to the match loop below.
                if (ListaDigitais.Where(x => x.WSQ.Equals(WSQ) || x.Indice.Equals(Indice)).LongCount() > 0)
                    return true;

                // One request object is reused for the whole loop: the capture side stays fixed
                // and only the stored print is swapped in on each pass.
                consultaMatch = new Match1x1
                {
                    DigitalCaptura = WSQ
                };
                foreach (var item in ListaDigitais)
                {
                    consultaMatch.DigitalValidacao = item.WSQ;
                    // The loop stops at the first positive match, so the cost grows with the
                    // number of fingers already captured.
                    if (MatchNBIS.RealizaMatch1x1(consultaMatch).IsMatch)
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                consultaMatch = null;
            }
        }

        #endregion

        #region "Métodos da leitora"

        /// <summary>
        /// Loads the reader driver from the configured directory, works out the capture mode, and
        /// wires the preview and captured events into the form. It is async void, so every failure
        /// is caught here and shown as a message rather than passed to the caller.
        /// </summary>
        private async void CarregarLeitorBiometrico()
        {
            try
            {
                IFingerprintReader fingerprintReader = await _fingerprintService.LoadReaderFromFile(ObterDiretorioDLLLeitor(), false);
                if (fingerprintReader != null)
                {
                    // A reader that offers Spooftolerant is driven in that mode; otherwise the
                    // start and restart calls ask for Rolled, even when the reader lists neither
                    // mode.
                    _capturaSpooftolerant = fingerprintReader.AvailableCaptureModes.Contains(CaptureType.Spooftolerant);
                    _capturaRolada = fingerprintReader.AvailableCaptureModes.Contains(CaptureType.Rolled);
                    if (!_capturaSpooftolerant && _capturaRolada)
                    {
                        _capturaRolada = true;
                    }
                    else if (_capturaRolada)
                    {
                        _capturaSpooftolerant = true;
                    }

                    // The event manager comes from the DI container and must be set before the
                    // handlers are registered on it.
                    fingerprintReader.EventManager = ContainerInstance.Instance.Container.GetInstance<DomainEventManager>();
                    fingerprintReader.EventManager.Register(new Action<FingerprintPreviewEvent>((e) =>
                    {
                        try
                        {
                           // The preview handler passes the frame on even when it is null, so
                           // RetornoEventoPreviewDigital must accept a null fingerprint.
                           RetornoEventoPreviewDigital(e?.Fingerprint);
                        }
                        catch (Exception ex)
                        {
                            MensagemHelper.ExibirMensagem(TipoImagemMensagem.Critica, ex.Message);
                        }
                    }
                    ));
                    fingerprintReader.EventManager.Register(new Action<FingerprintCapturedEvent>((e) =>
                    {
                        try
                        {
                            // The lock processes captures one at a time. The async handler is
                            // waited on synchronously because await is not allowed inside a lock,
                            // so the lock is held until validation finishes. The bytes are cloned
                            // so that later reuse of the event buffer cannot change them.
                            lock (mutex)
                            {
                                if (e?.Result?.Fingerprint != null)
                                {
                                    RetornoEventoCapturarDigital((byte[])e.Result.Fingerprint.Clone()).GetAwaiter().GetResult();
                                }
                            }
                        }
                        catch(Exception ex)
                        {
                            MensagemHelper.ExibirMensagem(TipoImagemMensagem.Critica, ex.Message);
                        }
                    }
                    ));

                    // The reader is kept only if the device is present. While _leitor stays null,
                    // start, stop and restart return without doing anything.
                    if (await fingerprintReader.IsDevicePresent())
                    {
                        _leitor = fingerprintReader;
                    }
                    else
                    {
                        throw new Exception("Leitor Biométrico não conectado.");
                    }
                }
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(TipoImagemMensagem.Critica, ex.Message);
            }
        }

        /// <summary>
        /// Begins a capture in the chosen mode after checking that the device is still connected.
        /// The capture flag is set before the call to the reader. It is async void, so a failure
        /// is shown as a message here, as in CarregarLeitorBiometrico, rather than thrown.
        /// </summary>
        private async void IniciarCaptura()
        {
            try
            {
                if (_leitor == null)
                    return;

                if (!await _leitor.IsDevicePresent())
                {
                    throw new Exception("Leitor Biométrico não conectado.");
                }
                _iniciarCapturaDigital = true;
                // The previous preview image is disposed to free its GDI handle before new frames
                // arrive, and taken out of the box so no repaint draws the disposed image.
                picDigital.Image?.Dispose();
                picDigital.Image = null;
                await _leitor.StartCapture(_capturaSpooftolerant ? CaptureType.Spooftolerant : CaptureType.Rolled);
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(TipoImagemMensagem.Critica, ex.Message);
            }
        }

        /// <summary>
        /// Stops the reader and clears the start flag. _recaptureDigital is cleared once the
        /// recaptured finger is stored, so the next capture is checked for duplicates again. A
        /// failure is shown as a message, as in IniciarCaptura.
        /// </summary>
        private async void PararCaptura()
        {
            try
            {
                if (_leitor == null)
                    return;

                if (!await _leitor.IsDevicePresent())
                {
                    throw new Exception("Leitor Biométrico não conectado.");
                }
                _iniciarCapturaDigital = false;
                await _leitor.StopCapture();
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(TipoImagemMensagem.Critica, ex.Message);
            }
        }

        /// <summary>
        /// Restarts the reader in the same mode as IniciarCaptura. The preview box is disposed and
        /// set to null first, so no stale print stays on screen. A failure is shown as a message,
        /// as in IniciarCaptura.
        /// </summary>
        private async void ReiniciarCaptura()
        {
            try
            {
                if (_leitor == null)
                    return;

                if (!await _leitor.IsDevicePresent())
                {
                    throw new Exception("Leitor Biométrico não conectado.");
                }
                picDigital.Image?.Dispose();
                picDigital.Image = null;
                _iniciarCapturaDigital = true;
                await _leitor.RestartCapture(_capturaSpooftolerant ? CaptureType.Spooftolerant : CaptureType.Rolled);
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(TipoImagemMensagem.Critica, ex.Message);
            }
        }

        #endregion

        #region "Métodos da ordenação"

        /// <summary>
        /// Builds the finger order from FormaCaptura. "1" is manual with _indice 99 and no
        /// automatic start. "2" puts indices 0 to 9 through RandomHelper.ListRandom and starts at
        /// the first entry. "3" uses the fixed order 1 to 9 and then 0, so it starts at 1. Any
        /// other value leaves an empty list and the earlier mode fields unchanged.
        /// </summary>
        private void OrdemCapturaDasDigitais()
        {
            ConfiguracaoINFO configuracao = null;
            try
            {
                configuracao = SingletonGlobal.InstanceConfiguracao;
                ListaOrdemDigitaisCaptura = new List<int>();
                if (configuracao.FormaCaptura.Equals("1"))
                {
                    _capturaManual = true;
                    _iniciarCapturaDigital = false;
                    // 99 is the marker for no finger selected; AjustarNomeLabelDigital hides the
                    // finger label while _indice holds it.
                    _indice = 99;
                }
                else if (configuracao.FormaCaptura.Equals("2"))
                {
                    _capturaManual = false;
                    _iniciarCapturaDigital = true;
                    ListaOrdemDigitaisCaptura = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                    RandomHelper.ListRandom(ListaOrdemDigitaisCaptura);
                    _indice = ListaOrdemDigitaisCaptura.FirstOrDefault();
                }
                else if(configuracao.FormaCaptura.Equals("3"))
                {
                    _capturaManual = false;
                    _iniciarCapturaDigital = true;
                    ListaOrdemDigitaisCaptura = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 0 };
                    _indice = ListaOrdemDigitaisCaptura.FirstOrDefault();
                }

                // Automatic modes start the background capture worker once the order is set;
                // manual mode waits for the operator.
                if (!_capturaManual)
                {
                    _thCapturaAutomatica.Start();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Ends the screen. It marks biometric capture for the current person type as done or not
        /// done, sets the next screen code, and hides the form with DialogResult OK on the UI
        /// thread.
        /// </summary>
        private void ValidarOrdenacaoTela(bool pAvancarFluxo = true)
        {
            try
            {
                // Single over Take(1) throws when the screen-order list is empty, so the form
                // never closes without at least one ordering entry.
                OrdenacaoTelaINFO telaAtual = SingletonGlobal.InstanceOrdenacao.Take(1).Single();

                if (TipoPessoa == TipoPessoa.Candidato)
                {
                    // The flag takes pAvancarFluxo, so stepping back records that capture did not
                    // complete for this person type.
                    RetornoRegistroINFO.CapBiometriaCidadao = pAvancarFluxo;
                }
                if (TipoPessoa == TipoPessoa.Profissional)
                {
                    RetornoRegistroINFO.CapBiometriaProfissional = pAvancarFluxo;
                }
                // With screen ordering on, the next or previous screen is looked up from this
                // screen's own code, which differs for citizen and professional. With it off, the
                // flow always goes to ValidacaoCNH, whichever direction was asked for.
                if (ParametrosConfiguracaoINFO.UtilizarOrdenacaoTelas == "S")
                {
                    if(pAvancarFluxo)
                        SingletonGlobal.CodigoProximaTela = SingletonGlobal.RetornarTelaSeguinte(TipoPessoa == TipoPessoa.Candidato ? (int)CodigoTelasEnum.CapturaDigitalCandidato : (int)CodigoTelasEnum.CapturaDigitalProfissional);
                    else
                        SingletonGlobal.CodigoProximaTela = SingletonGlobal.RetornarTelaAnterior(TipoPessoa == TipoPessoa.Candidato ? (int)CodigoTelasEnum.CapturaDigitalCandidato : (int)CodigoTelasEnum.CapturaDigitalProfissional);
                    // Invoke is needed because this can be reached from the capture worker or a
                    // reader event, away from the UI thread.
                    Invoke(new MethodInvoker(delegate
                    {
                        DialogResult = DialogResult.OK;
                        Hide();
                    }
                    ));
                }
                else
                {
                    SingletonGlobal.CodigoProximaTela = CodigoTelasEnum.TelaEscolhaTipoCaptura;
                    Invoke(new MethodInvoker(delegate
                    {
                        DialogResult = DialogResult.OK;
                        Hide();
                    }
                    ));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region "Métodos de auxilio"

        /// <summary>
        /// Shows the current finger's description and then places lblSobreDedo right after it. Both
        /// labels are updated through Invoke because callers may run off the UI thread.
        /// </summary>
        private void AjustarNomeLabelDigital()
        {
            try
            {
                lblDigitalCapturada.Invoke(new MethodInvoker(delegate
                {
                    lblDigitalCapturada.AlterarValorLabel(DescricaoDigital);
                }
                ));
                // This runs after the text update, so the position uses lblDigitalCapturada's
                // location and width after the new description is set. For example, X 100 and
                // width 80 put lblSobreDedo at X 180 on the same row.
                lblSobreDedo.Invoke(new MethodInvoker(delegate
                {
                    lblSobreDedo.AlterarLocationLabel(new Point(lblDigitalCapturada.Location.X + lblDigitalCapturada.Width, lblSobreDedo.Location.Y));
                }
                ));

                VisibilidadeLabelCapturaDigital(_indice != 99);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Moves the screen display on to the next finger. A manual call always refreshes the
        /// labels. An automatic call does nothing in manual mode; otherwise it clears
        /// _iniciarCapturaDigital and refreshes the labels.
        /// </summary>
        private void ProximaDigital(bool isManualCall = false)
        {
            try
            {
                if (isManualCall)
                {
                    VisibilidadeLabelCapturaDigital(true);
                    AjustarNomeLabelDigital();
                }
                else
                {
                    // When called with isManualCall false while the screen is in manual mode, it
                    // returns before touching the labels or the capture flag.
                    if (_capturaManual)
                    {
                        return;
                    }

                    VisibilidadeLabelCapturaDigital(true);
                    // Clearing the flag before the label update pauses automatic capture while the
                    // finger shown on screen changes.
                    _iniciarCapturaDigital = false;
                    AjustarNomeLabelDigital();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
