/*
 * Handles one fingerprint read from the reader. It filters the read by time, by the start flag and
 * by the list limit, then turns the bytes into a finger record with AdicionarDigital and stores it
 * in ListaDigitais. It then shows that finger's quality indicator and, unless capture is manual,
 * moves _indice to the next finger in ListaOrdemDigitaisCaptura. The form fields _ultimaCaptura,
 * _iniciarCapturaDigital, _tentativas, _indice, _recaptureDigital, _capturaManual and
 * _nfiqDigitalCapturada carry state between reads. When an exception occurs, the catch either
 * shows the message on the error panel or, when IsMandarParaIH is on and the person's attempt
 * limit is reached, sets the match mode on ControleDeEnvioIH to a fallback and reorders the
 * screen. The two ExibirOcultarNFIQDigital overloads turn the shared NFIQ score into one of three
 * indicators for the current finger, one overload for each finger enumeration.
 */
using APIUtilidades;
using APIValidacao.Helpers;
using APIValidacao.INFO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using APIValidacaoINFO;

namespace APIValidacao
{
    public partial class CapturarDigital : Form, IDisposable
    {
        /// <summary>
        /// Returns false when the read is ignored or fails, and true once processing gets past the
        /// gates, even when AdicionarDigital returns null and nothing is stored. So true means
        /// "this read was handled", not "a finger was added".
        /// </summary>
        public async Task<bool> RetornoEventoCapturarDigital(byte[] bytesDigital)
        {
            try
            {
                // Five-second debounce counted from the last stored capture. If a finger was
                // stored at time t, a read at t+3 returns false, and a read at t+5 passes because
                // t+5 > t+5 is false. Only a stored result refreshes _ultimaCaptura, so failed
                // reads never extend the window.
                if (_ultimaCaptura.AddSeconds(5) > DateTime.Now) return false;

                // Reads that arrive before capture has been started are dropped without counting
                // as an attempt.
                if (!_iniciarCapturaDigital)
                {
                    return false;
                }

                // PararCaptura runs for any non-null _leitor before the byte check, so it also
                // runs when the read produced no bytes.
                if (_leitor != null)
                {
                    PararCaptura();
                }

                // Pumps pending window messages so the form can repaint before the awaited work
                // below starts.
                Application.DoEvents();

                // A read with no bytes only increments _tentativas. Nothing here resets that
                // counter, so it accumulates across reads.
                if (bytesDigital == null)
                {
                    _tentativas++;
                    return false;
                }

                // Lazy creation, so the list can be cleared to null elsewhere without breaking the
                // Count checks below.
                if (ListaDigitais == null)
                    ListaDigitais = new List<DigitalINFO>();

                // Ten fingers at most: with 10 entries another finger is refused. Recapture mode
                // skips the limit because it replaces an entry instead of growing the list.
                if (!_recaptureDigital && ListaDigitais.Count >= 10)
                {
                    MensagemHelper.ExibirMensagem(
                        frmMensagem.TipoImagemMensagem.Critica, "Digitais já capturadas.");
                    VisibilidadeLabelCapturaDigital(false);
                    return false;
                }

                // The integer _indice is cast to the finger enumeration for AdicionarDigital. The
                // bytes are cloned so the record does not share the caller's buffer, which the
                // caller may reuse for the next read.
                var digitalResultado = await AdicionarDigital(
                    (EnumINFO.Biometrias)_indice,
                    (byte[])bytesDigital.Clone());

                // A null result stores nothing and leaves _indice and _ultimaCaptura unchanged, so
                // the same finger is asked for again on the next read.
                if (digitalResultado != null)
                {
                    // In recapture mode the old entry for this finger is removed first. When no
                    // entry matches, DefaultIfEmpty yields a new object with Indice 99 that is not
                    // in the list, so Remove finds nothing and the list is unchanged. Only the
                    // first matching entry is removed.
                    if (_recaptureDigital)
                        ListaDigitais.Remove(ListaDigitais.Where(x => x.Indice == _indice)
                            .DefaultIfEmpty(new DigitalINFO { Indice = 99 })
                            .FirstOrDefault());
                    _recaptureDigital = false;

                    // The new record is always appended at the end, so list order follows capture
                    // order, not finger order.
                    ListaDigitais.Add(digitalResultado);
                    // The same integer _indice is cast to one of two enumerations depending on
                    // configuration. Each overload reads it under that enumeration's numbering and
                    // then drives the same set of indicator controls.
                    if (!ParametrosConfiguracaoINFO.IsMandarParaIH)
                    {
                        ExibirOcultarNFIQDigital((EnumINFO.Biometrias)_indice);
                    }
                    else
                    {
                        ExibirOcultarNFIQDigital((EnumINFO.BiometriasDDigital)_indice);
                    }
                    // Set only after a stored capture. This starts the five-second window checked
                    // at the top.
                    _ultimaCaptura = DateTime.Now;
                    // In automatic mode _indice advances to the next finger in
                    // ListaOrdemDigitaisCaptura and wraps to the start. Example with order [A, B,
                    // C]: from B (position 1) it goes to C, and from C (position 2) 3 > 2 wraps to
                    // position 0, giving A. If _indice is not in the list, IndexOf gives -1 and
                    // the next finger is the first one. In manual mode _indice stays where the
                    // operator put it.
                    if (!_capturaManual)
                    {
                        var posicao = ListaOrdemDigitaisCaptura.IndexOf(_indice);
                        if (posicao + 1 > ListaOrdemDigitaisCaptura.Count - 1)
                        {
                            posicao = 0;
                        }
                        else
                        {
                            posicao++;
                        }

                        // With an empty order list, Count - 1 is -1, so position 0 is chosen and
                        // the indexer throws. That exception is handled by the catch below as a
                        // capture error.
                        _indice = ListaOrdemDigitaisCaptura[posicao];
                    }

                    if (ListaDigitais.Count >= 1)
                    {
                        try
                        {
                            // Exceptions from ValidarOrdenacaoTela are swallowed here, so a screen
                            // refresh problem cannot turn an already stored finger into a false
                            // return or an error message.
                            ValidarOrdenacaoTela(true);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        if (!_capturaManual)
                        {
                            Thread.Sleep(2000);
                            _thCapturaAutomatica.Start();
                        }
                    }
                }

                // Reached after a stored capture and also after a null AdicionarDigital result.
                return true;
            }
            catch (Exception ex) 
            {
                // Only when IsMandarParaIH is on can a failure be absorbed as a switch to another
                // validation mode. Otherwise every exception falls through to the error panel.
                if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                {
                    bool naoExibirErro = false;
                    // TipoPessoa chooses which pair of counters and which match and quantity
                    // fields on ControleDeEnvioIH are read and written.
                    switch (TipoPessoa)
                    {
                        case EnumINFO.TipoPessoa.Candidato:
                            // The fallback applies once the fingerprint counter has reached the
                            // configured maximum. Example: with QtdMaxCapDigital "3", a counter of
                            // 2 still shows the error, and a counter of 3 switches modes.
                            // QtdMaxCapDigital is converted on each check, so a non-numeric value
                            // throws from inside this catch and leaves the method.
                            if (ControleDeEnvioIH.ContadorDigitalCondutor >= Convert.ToInt32(ParametrosConfiguracaoINFO.QtdMaxCapDigital))
                            {
                                // With photo validation enabled the next step is photo matching.
                                // Otherwise it is the manual validation screen.
                                ControleDeEnvioIH.MathCondutor = ParametrosConfiguracaoINFO.IsValidarPorFoto ? TipoMatchEnum.IH_Match : TipoMatchEnum.IH_TelaValidacao;
                                naoExibirErro = true;
                                // Stored as the string "3", regardless of the configured maximum.
                                ControleDeEnvioIH.QtdCapCidadao = "3";
                                // When photo attempts are also used up, the photo option is
                                // skipped and the mode is forced to the validation screen.
                                // Example: QtdMaxCapFoto "2" and a facial counter of 2 give
                                // IH_TelaValidacao even though photo validation is enabled.
                                if (ParametrosConfiguracaoINFO.IsValidarPorFoto && ControleDeEnvioIH.ContadorFacialCondutor >= Convert.ToInt32(ParametrosConfiguracaoINFO.QtdMaxCapFoto))
                                {
                                    ControleDeEnvioIH.MathCondutor = TipoMatchEnum.IH_TelaValidacao;
                                }
                            }
                            break;
                        case EnumINFO.TipoPessoa.Profissional:
                            // Same rule as the citizen branch, but it uses the professional's
                            // counters and writes MathProfissional and QtdCapProfissional.
                            if (ControleDeEnvioIH.ContadorDigitalProfissional >= Convert.ToInt32(ParametrosConfiguracaoINFO.QtdMaxCapDigital))
                            {
                                ControleDeEnvioIH.MathProfissional = ParametrosConfiguracaoINFO.IsValidarPorFoto ? TipoMatchEnum.IH_Match : TipoMatchEnum.IH_TelaValidacao;
                                naoExibirErro = true;
                                ControleDeEnvioIH.QtdCapProfissional = "3";
                                if (ParametrosConfiguracaoINFO.IsValidarPorFoto && ControleDeEnvioIH.ContadorFacialProfissional >= Convert.ToInt32(ParametrosConfiguracaoINFO.QtdMaxCapFoto))
                                {
                                    ControleDeEnvioIH.MathProfissional = TipoMatchEnum.IH_TelaValidacao;
                                }
                            }
                            break;
                        // Any other person type never takes the fallback, so its errors are always
                        // shown.
                        default:
                            naoExibirErro = false;
                            break;
                    }
                    // When the limit was reached, the screen is reordered with false and the error
                    // is not shown. This call is not wrapped in its own try, so an exception from
                    // it leaves the method as a faulted task.
                    if (naoExibirErro)
                    {
                        ValidarOrdenacaoTela(false);
                        return false;
                    }
                }
                // The form's Invoke runs the update on the UI thread: the hidden panel and label
                // have no window yet, so their own Invoke would run it here and leave the panel
                // unpainted. The exception message is shown unchanged to the operator.
                Invoke(
                    new MethodInvoker(() =>
                    {
                        pnlErroDigital.Visible = true;
                        lblErroCaptura.Text = ex.Message;
                        lblErroCaptura.Visible = true;
                    }));
                return false;
            }
        }

        #region Código de exibição de NFIQ na digital capturada
        /// <summary>
        /// Maps the shared _nfiqDigitalCapturada score to exactly one of three flags, following the
        /// NFIQ scale where 1 is best: 1 and 2 mean good, 3 means medium, 4 and 5 mean low. Any
        /// other value, such as 0, leaves all three flags false and hides every indicator for the
        /// finger. This method does not set the score, so the field must already hold the value for
        /// the finger just captured.
        /// </summary>
        private void ExibirOcultarNFIQDigital(EnumINFO.Biometrias pDedo)
        {
            bool qualidadeBoa = false;
            bool qualidadeMedia = false;
            bool qualidadeBaixa = false;
            try
            {
                switch (_nfiqDigitalCapturada)
                {
                    case 5:
                        qualidadeBaixa = true;
                        break;
                    case 4:
                        qualidadeBaixa = true;
                        break;
                    case 3:
                        qualidadeMedia = true;
                        break;
                    case 2:
                        qualidadeBoa = true;
                        break;
                    case 1:
                        qualidadeBoa = true;
                        break;
                }
                // Each finger has good, medium and low indicator controls. All three have their
                // visibility set, so only the one matching the score stays visible. A finger value
                // with no case changes no control.
                switch (pDedo)
                {
                    case EnumINFO.Biometrias.PolegarDireito:
                        // Each Invoke runs on the control's UI thread and blocks until it
                        // finishes, so the three updates happen in order. BringToFront is applied
                        // to good, then medium, then low, which leaves the low control on top.
                        // Visibility alone decides which one shows.
                        SinalCapDigitalPolDir_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolDir_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalPolDir_Bom.BringToFront();
                        }));
                        SinalCapDigitalPolDir_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolDir_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalPolDir_Medio.BringToFront();
                        }));
                        SinalCapDigitalPolDir_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolDir_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalPolDir_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.Biometrias.IndicadorDireito:
                        SinalCapDigitalIndDir_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndDir_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalIndDir_Bom.BringToFront();
                        }));
                        SinalCapDigitalIndDir_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndDir_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalIndDir_Medio.BringToFront();
                        }));
                        SinalCapDigitalIndDir_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndDir_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalIndDir_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.Biometrias.MédioDireito:
                        SinalCapDigitalMedDir_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedDir_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalMedDir_Bom.BringToFront();
                        }));
                        SinalCapDigitalMedDir_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedDir_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalMedDir_Medio.BringToFront();
                        }));
                        SinalCapDigitalMedDir_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedDir_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalMedDir_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.Biometrias.AnelarDireito:
                        SinalCapDigitalAneDir_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneDir_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalAneDir_Bom.BringToFront();
                        }));
                        SinalCapDigitalAneDir_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneDir_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalAneDir_Medio.BringToFront();
                        }));
                        SinalCapDigitalAneDir_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneDir_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalAneDir_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.Biometrias.MínimoDireito:
                        SinalCapDigitalMinDir_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinDir_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalMinDir_Bom.BringToFront();
                        }));
                        SinalCapDigitalMinDir_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinDir_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalMinDir_Medio.BringToFront();
                        }));
                        SinalCapDigitalMinDir_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinDir_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalMinDir_Ruim.BringToFront();
                        }));
                        break;
                    // The left-hand cases follow the same pattern as the right-hand ones, using
                    // the Esq controls instead of the Dir controls.
                    case EnumINFO.Biometrias.PolegarEsquerdo:
                        SinalCapDigitalPolEsq_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolEsq_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalPolEsq_Bom.BringToFront();
                        }));
                        SinalCapDigitalPolEsq_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolEsq_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalPolEsq_Medio.BringToFront();
                        }));
                        SinalCapDigitalPolEsq_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolEsq_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalPolEsq_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.Biometrias.IndicadorEsquerdo:
                        SinalCapDigitalIndEsq_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndEsq_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalIndEsq_Bom.BringToFront();
                        }));
                        SinalCapDigitalIndEsq_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndEsq_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalIndEsq_Medio.BringToFront();
                        }));
                        SinalCapDigitalIndEsq_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndEsq_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalIndEsq_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.Biometrias.MédioEsquerdo:
                        SinalCapDigitalMedEsq_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedEsq_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalMedEsq_Bom.BringToFront();
                        }));
                        SinalCapDigitalMedEsq_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedEsq_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalMedEsq_Medio.BringToFront();
                        }));
                        SinalCapDigitalMedEsq_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedEsq_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalMedEsq_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.Biometrias.AnelarEsquerdo:
                        SinalCapDigitalAneEsq_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneEsq_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalAneEsq_Bom.BringToFront();
                        }));
                        SinalCapDigitalAneEsq_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneEsq_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalAneEsq_Medio.BringToFront();
                        }));
                        SinalCapDigitalAneEsq_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneEsq_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalAneEsq_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.Biometrias.MínimoEsquerdo:
                        SinalCapDigitalMinEsq_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinEsq_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalMinEsq_Bom.BringToFront();
                        }));
                        SinalCapDigitalMinEsq_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinEsq_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalMinEsq_Medio.BringToFront();
                        }));
                        SinalCapDigitalMinEsq_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinEsq_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalMinEsq_Ruim.BringToFront();
                        }));
                        break;
                }
            }
            catch(Exception ex)
            {
                // Any failure while updating a control is rethrown to
                // RetornoEventoCapturarDigital. Its catch then reports it as a capture error, even
                // though the finger is already in ListaDigitais.
                throw ex;
            }
        }

        /// <summary>
        /// Used when IsMandarParaIH is on. It applies the same score mapping as the Biometrias
        /// overload and drives the same indicator controls, but selects the finger by the
        /// BiometriasDDigital member names. If the two enumerations number their fingers
        /// differently, the same _indice can light a different finger's indicators in each mode.
        /// </summary>
        private void ExibirOcultarNFIQDigital(EnumINFO.BiometriasDDigital pDedo)
        {
            bool qualidadeBoa = false;
            bool qualidadeMedia = false;
            bool qualidadeBaixa = false;
            try
            {
                // Same score bands: 1 and 2 good, 3 medium, 4 and 5 low, and any other value hides
                // all three indicators.
                switch (_nfiqDigitalCapturada)
                {
                    case 5:
                        qualidadeBaixa = true;
                        break;
                    case 4:
                        qualidadeBaixa = true;
                        break;
                    case 3:
                        qualidadeMedia = true;
                        break;
                    case 2:
                        qualidadeBoa = true;
                        break;
                    case 1:
                        qualidadeBoa = true;
                        break;
                }
                // The case names match the other overload, so each finger maps to the same three
                // controls in both modes.
                switch (pDedo)
                {
                    case EnumINFO.BiometriasDDigital.POLEGARDIREITO:
                        // The updates run synchronously on the UI thread in the order good,
                        // medium, low. The indicator that matches the score stays visible.
                        SinalCapDigitalPolDir_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolDir_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalPolDir_Bom.BringToFront();
                        }));
                        SinalCapDigitalPolDir_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolDir_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalPolDir_Medio.BringToFront();
                        }));
                        SinalCapDigitalPolDir_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolDir_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalPolDir_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.BiometriasDDigital.INDICADORDIREITO:
                        SinalCapDigitalIndDir_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndDir_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalIndDir_Bom.BringToFront();
                        }));
                        SinalCapDigitalIndDir_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndDir_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalIndDir_Medio.BringToFront();
                        }));
                        SinalCapDigitalIndDir_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndDir_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalIndDir_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.BiometriasDDigital.MEDIODIREITO:
                        SinalCapDigitalMedDir_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedDir_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalMedDir_Bom.BringToFront();
                        }));
                        SinalCapDigitalMedDir_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedDir_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalMedDir_Medio.BringToFront();
                        }));
                        SinalCapDigitalMedDir_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedDir_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalMedDir_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.BiometriasDDigital.ANULARDIREITO:
                        SinalCapDigitalAneDir_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneDir_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalAneDir_Bom.BringToFront();
                        }));
                        SinalCapDigitalAneDir_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneDir_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalAneDir_Medio.BringToFront();
                        }));
                        SinalCapDigitalAneDir_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneDir_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalAneDir_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.BiometriasDDigital.MINIMODIREITO:
                        SinalCapDigitalMinDir_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinDir_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalMinDir_Bom.BringToFront();
                        }));
                        SinalCapDigitalMinDir_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinDir_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalMinDir_Medio.BringToFront();
                        }));
                        SinalCapDigitalMinDir_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinDir_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalMinDir_Ruim.BringToFront();
                        }));
                        break;
                    // Left-hand fingers use the Esq controls, in the same order as the right hand.
                    case EnumINFO.BiometriasDDigital.POLEGARESQUERDO:
                        SinalCapDigitalPolEsq_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolEsq_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalPolEsq_Bom.BringToFront();
                        }));
                        SinalCapDigitalPolEsq_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolEsq_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalPolEsq_Medio.BringToFront();
                        }));
                        SinalCapDigitalPolEsq_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalPolEsq_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalPolEsq_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.BiometriasDDigital.INDICADORESQUERDO:
                        SinalCapDigitalIndEsq_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndEsq_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalIndEsq_Bom.BringToFront();
                        }));
                        SinalCapDigitalIndEsq_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndEsq_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalIndEsq_Medio.BringToFront();
                        }));
                        SinalCapDigitalIndEsq_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalIndEsq_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalIndEsq_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.BiometriasDDigital.MEDIOESQUERDO:
                        SinalCapDigitalMedEsq_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedEsq_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalMedEsq_Bom.BringToFront();
                        }));
                        SinalCapDigitalMedEsq_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedEsq_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalMedEsq_Medio.BringToFront();
                        }));
                        SinalCapDigitalMedEsq_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMedEsq_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalMedEsq_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.BiometriasDDigital.ANULARESQUERDO:
                        SinalCapDigitalAneEsq_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneEsq_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalAneEsq_Bom.BringToFront();
                        }));
                        SinalCapDigitalAneEsq_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneEsq_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalAneEsq_Medio.BringToFront();
                        }));
                        SinalCapDigitalAneEsq_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalAneEsq_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalAneEsq_Ruim.BringToFront();
                        }));
                        break;
                    case EnumINFO.BiometriasDDigital.MINIMOESQUERDO:
                        SinalCapDigitalMinEsq_Bom.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinEsq_Bom.Visible = qualidadeBoa;
                            SinalCapDigitalMinEsq_Bom.BringToFront();
                        }));
                        SinalCapDigitalMinEsq_Medio.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinEsq_Medio.Visible = qualidadeMedia;
                            SinalCapDigitalMinEsq_Medio.BringToFront();
                        }));
                        SinalCapDigitalMinEsq_Ruim.Invoke(new MethodInvoker(() =>
                        {
                            SinalCapDigitalMinEsq_Ruim.Visible = qualidadeBaixa;
                            SinalCapDigitalMinEsq_Ruim.BringToFront();
                        }));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Rethrown to the capture callback, whose catch shows the message on the error
                // panel unless the attempt-limit fallback applies.
                throw ex;
            }
        }
        #endregion
    }
}
