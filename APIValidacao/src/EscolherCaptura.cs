/*
 * Lets the operator choose which biometric capture to run next, for the candidate or for the
 * professional, and records that choice for the caller. On load, VerificarExibicaoBotaoCaptura
 * reads the required capture counts, earlier capture flags and match results from the shared
 * static settings and sets both the four capture buttons' Enabled state and the bCandidatoOK and
 * bProfissionalOK flags. Load then reads those flags, or in IsMandarParaIH mode the two match
 * states, to decide whether to skip straight to TelaRetorno. Every exit that goes forward
 * writes a screen code to SingletonGlobal.CodigoProximaTela, sets DialogResult.OK and hides the
 * form. The close button instead ends with DialogResult.Abort.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using APIValidacao.Helpers;
using APIValidacao.Singleton;

using APIValidacaoINFO;
using APIUtilidades;
using System.IO;

namespace APIValidacao
{
    public partial class EscolherCaptura : Form
    {
        /// <summary>
        /// CONTROLA SE A OPÇÃO DA CAPTURA DA DIGITAL/FOTO DO CANDIDATO FOI/FORAM SUPRIDA(S)
        /// 
        /// VALOR POR PADRÃO É <b>FALSE</b>
        /// 
        /// VALOR ADQUIRIDO APÓS ANALISE DO PARAMETRO 'ParametrosConfiguracaoINFO.QtdCapCidadao'
        /// </summary>
        private bool bCandidatoOK = false;

        /// <summary>
        /// CONTROLA SE A OPÇÃO DA CAPTURA DA DIGITAL/FOTO DO PROFISSIONAL FOI/FORAM SUPRIDA(S)
        /// 
        /// VALOR POR PADRÃO É <b>FALSE</b>
        /// 
        /// VALOR ADQUIRIDO APÓS ANALISE DO PARAMETRO 'ParametrosConfiguracaoINFO.QtdCapProfissional'
        /// </summary>
        private bool bProfissionalOK = false;

        /// <summary>
        /// Builds the controls and moves the overlaid controls onto the background picture box
        /// before any tooltip or Load logic runs.
        /// </summary>
        public EscolherCaptura()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the controls it reparents only exist
            // once that call has created them.
            SetParentComponentsForm();

            // Each tooltip is bound to a control instance, so a button that is renamed or replaced
            // needs its line here updated as well.
            toolTip1.SetToolTip(imgLogoValid, "TECNOVA");
            toolTip1.SetToolTip(btnConfiguracao, "Configurações");
            toolTip1.SetToolTip(btnFechar, "Encerrar Aplicação");
            toolTip1.SetToolTip(btnFotoCandidato, "Capturar Foto do Candidato");
            toolTip1.SetToolTip(btnFotoProfissional, "Capturar Foto do Profissional");
            toolTip1.SetToolTip(btnDigitalCandidato, "Capturar Digital do Candidato");
            toolTip1.SetToolTip(btnDigitalProfissional, "Capturar Digital do Profissional");
            toolTip1.SetToolTip(btnFecharProcesso, "Finalizar Processo de Captura");
        }
        /// <summary>
        /// EVENTO DE INICIALIZAÇÃO DO FORM
        /// / chamado apos todos os metodos do construtor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EscolhaCaptura_Load(object sender, EventArgs e)
        {
            // VerificarExibicaoBotaoCaptura runs first because the auto-advance checks below read
            // the bCandidatoOK and bProfissionalOK flags it sets. Until it runs, both flags are
            // false.
            try
            {
                //APENAS SERVIRA PARA 'ALTERAR' O CURSOR PARA ONDE SERA EXECUTADO O PROGRAMA
                Cursor = Cursors.WaitCursor;
                
                //DETERMINAR OS BOTÕES A SEREM EXIBIDOS
                VerificarExibicaoBotaoCaptura();

                //SERA VERIFICADO SE EXISTE BIOMETRIA DA FORMA DESEJADA, SE TRUE ENTAO CHAMARÁ A TELA DE AGUARDO
                if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                {
                    // In IsMandarParaIH mode, auto-advance depends only on the two match states.
                    // Once neither MathCondutor nor MathProfissional is NaoValidado, the screen is
                    // skipped whatever the OK flags hold.
                    if(ControleDeEnvioIH.MathCondutor != TipoMatchEnum.NaoValidado && ControleDeEnvioIH.MathProfissional != TipoMatchEnum.NaoValidado)
                    {
                        // Goes to the result screen without the operator choosing anything,
                        // because there is nothing left to capture here.
                        SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaRetorno;  

                        DialogResult = DialogResult.OK;
                        // Execution continues after Hide, so the version label, user name and
                        // images below are still loaded even when the screen is skipped.
                        this.Hide();
                    }
                }
                else
                {
                    // Outside IsMandarParaIH mode, both people must be satisfied. For example,
                    // QtdCapCidadao "0" makes bCandidatoOK true, and QtdCapProfissional "1" with a
                    // professional photo already captured makes bProfissionalOK true, so the form
                    // advances at once.
                    if (bCandidatoOK && bProfissionalOK)
                    {
                        SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaRetorno;

                        DialogResult = DialogResult.OK;
                        this.Hide();
                    }
                }

                //DEFINIR OS CARREGAMENTOS DE LOGIN VERSÃO
                CarregarInformacaoLoginVersao(true);

                //DEFINIR OS CARREGAMENTOS DE IMAGENS
                CarregarImagensAplicacao(pictureBox1, imgLogoCliente, imgLogoValid);
            }
            catch (Exception ex)
            {
                // Any failure during loading is shown to the operator and the form stays open. The
                // finally block still restores the cursor.
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Informacao, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            //PARA MAXIMIZAR O FORM DENTRO DA AREA DE TRABALHO DA TELA
            MaximizedBounds = System.Windows.Forms.Screen.FromHandle(this.Handle).WorkingArea;

            // The designer starts this borderless form minimized. Setting MaximizedBounds to the
            // screen's working area first makes the maximized window fill the screen without
            // covering the taskbar.
            WindowState = FormWindowState.Maximized;
        }
        /// <summary>
        /// BOTAO PARA ACESSAR A TELA DE CONFIGURAÇÃO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfiguracao_Click(object sender, EventArgs e)
        {
            // Opens the settings screen modelessly, so this form stays open behind it. Button
            // states here are computed only in Load, so setting changes are not reflected until
            // this form is loaded again.
            try
            {
                //APENAS SERVIRA PARA 'ALTERAR' O CURSOR PARA ONDE SERA EXECUTADO O PROGRAMA
                Cursor = Cursors.WaitCursor;

                var frm = new ConfigurarParametros();
                frm.Show();
            }
            catch (Exception ex)
            {
                // Failures to create or show the settings form are reported as an information
                // message.
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Informacao, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// BOTAO PARA FECHAR A APLICAÇÃO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFechar_Click(object sender, EventArgs e)
        {
            // Closing is blocked in IsMandarParaIH mode once any capture attempt counter is
            // non-zero. The click then returns silently, and the finally block still resets the
            // cursor.
            try
            {
                if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                {
                    if (ControleDeEnvioIH.ContadorDigitalCondutor != 0 || ControleDeEnvioIH.ContadorDigitalProfissional != 0
                        || ControleDeEnvioIH.ContadorFacialCondutor != 0 || ControleDeEnvioIH.ContadorFacialProfissional != 0)
                    {
                        return;
                    }
                }
    
                //APENAS SERVIRA PARA 'ALTERAR' O CURSOR PARA ONDE SERA EXECUTADO O PROGRAMA
                Cursor = Cursors.WaitCursor;

                // Close dismisses the form. DialogResult.Abort then marks this exit apart from the
                // OK result used by the capture and finish buttons.
                this.Close();

                DialogResult = DialogResult.Abort;
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Informacao, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// BOTAO PARA INICIALIZAR O PROCESSO DA CAPTURA DA FOTO DO CANDIDATO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFotoCandidato_Click(object sender, EventArgs e)
        {
            // All four capture handlers follow the same pattern and differ only in the screen code
            // they store. The choice is written to the shared SingletonGlobal.CodigoProximaTela
            // before the form is dismissed with OK.
            try
            {
                //APENAS SERVIRA PARA 'ALTERAR' O CURSOR PARA ONDE SERA EXECUTADO O PROGRAMA
                Cursor = Cursors.WaitCursor;

                // Selects the candidate photo capture screen.
                SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.CapturaFotoCandidato;

                DialogResult = DialogResult.OK;

                this.Hide();
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Informacao, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// BOTAO PARA INICIALIZAR O PROCESSO DA CAPTURA DA FOTO DO PROFISSIONAL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFotoProfissional_Click(object sender, EventArgs e)
        {
            try
            {
                //APENAS SERVIRA PARA 'ALTERAR' O CURSOR PARA ONDE SERA EXECUTADO O PROGRAMA
                Cursor = Cursors.WaitCursor;

                // Selects the professional photo capture screen.
                SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.CapturaFotoProfissional;

                DialogResult = DialogResult.OK;

                this.Hide();
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Informacao, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// BOTAO PARA INICIALIZAR O PROCESSO DA CAPTURA DA DIGITAL DO CANDIDATO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDigitalCandidato_Click(object sender, EventArgs e)
        {
            try
            {
                //APENAS SERVIRA PARA 'ALTERAR' O CURSOR PARA ONDE SERA EXECUTADO O PROGRAMA
                Cursor = Cursors.WaitCursor;

                // Selects the candidate fingerprint capture screen.
                SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.CapturaDigitalCandidato;

                DialogResult = DialogResult.OK;
                
                this.Hide();
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Informacao, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// BOTAO PARA INICIALIZAR O PROCESSO DA CAPTURA DA DIGITAL DO PROFISSIONAL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDigitalProfissional_Click(object sender, EventArgs e)
        {
            try
            {
                //APENAS SERVIRA PARA 'ALTERAR' O CURSOR PARA ONDE SERA EXECUTADO O PROGRAMA
                Cursor = Cursors.WaitCursor;

                // Selects the professional fingerprint capture screen.
                SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.CapturaDigitalProfissional;

                DialogResult = DialogResult.OK;
                
                this.Hide();
            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Informacao, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }
        /// <summary>
        /// BOTAO PARA FINALIZAR O PROCESSO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFecharProcesso_Click(object sender, EventArgs e)
        {
            // Finishing is gated in two steps: first the same counter check as the close button,
            // then SingletonGlobal.FinalizarProcesso.
            try
            {
                if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                {
                    if (ControleDeEnvioIH.ContadorDigitalCondutor != 0 || ControleDeEnvioIH.ContadorDigitalProfissional != 0
                        || ControleDeEnvioIH.ContadorFacialCondutor != 0 || ControleDeEnvioIH.ContadorFacialProfissional != 0)
                    {
                        // Returning here leaves the form visible, with no screen code stored and
                        // no dialog result set.
                        return;
                    }
                }

                //APENAS SERVIRA PARA 'ALTERAR' O CURSOR PARA ONDE SERA EXECUTADO O PROGRAMA
                Cursor = Cursors.WaitCursor;

                // When FinalizarProcesso(false) returns false, nothing further happens and the
                // operator stays on this screen. The result screen is chosen only after it
                // succeeds.
                if (!SingletonGlobal.FinalizarProcesso(false))
                    return;

                // A successful finish always leads to the result screen.
                SingletonGlobal.CodigoProximaTela = OrdenacaoTelaINFO.CodigoTelasEnum.TelaRetorno;                
                
                DialogResult = DialogResult.OK;
                
                this.Hide();

            }
            catch (Exception ex)
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Informacao, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #region FUNÇÕES / METODOS

        /// <summary>
        /// METODO PARA VERIFICAR E DETERMINAR A EXIBIÇÃO DOS BOTOES PARA OS DIPOSITIVOS
        /// </summary>
        private void VerificarExibicaoBotaoCaptura()
        {
            // Computes, for each person in turn, whether their required captures are already met
            // and which capture buttons stay usable. It then applies the tutela rules on top, and
            // those rules can only disable buttons. An exception stops the method midway, so any
            // buttons not yet assigned keep their designer state, which is enabled, and the flags
            // keep their last values.
            try
            {
                //VALORES PADROES INIAIS
                string qtdCapCidadao = ParametrosConfiguracaoINFO.QtdCapCidadao;
                // These counts are strings compared against "0" to "3" exactly. Any other value,
                // including null, empty or padded text, falls to the default branch.
                string qtdCapProfissional = ParametrosConfiguracaoINFO.QtdCapProfissional;

                if (ParametrosConfiguracaoINFO.IsMandarParaIH)
                {
                    // In IsMandarParaIH mode, the required counts come from ControleDeEnvioIH
                    // instead of the configuration.
                    qtdCapCidadao = ControleDeEnvioIH.QtdCapCidadao;
                    qtdCapProfissional = ControleDeEnvioIH.QtdCapProfissional;
                }

                switch (qtdCapCidadao)
                {
                    // No capture is required, so the candidate counts as satisfied and both
                    // candidate buttons are disabled.
                    case "0":
                        {
                            bCandidatoOK = true;
                            btnDigitalCandidato.Enabled = false;
                            btnFotoCandidato.Enabled = false;
                            break;
                        }

                    case "1":
                        {
                            // One capture of either kind is enough. If either is already captured,
                            // the candidate is satisfied; otherwise the buttons open up.
                            if (RetornoRegistroINFO.CapFotoCidadao || RetornoRegistroINFO.CapBiometriaCidadao)
                            {
                                bCandidatoOK = true;
                                btnDigitalCandidato.Enabled = false;
                                btnFotoCandidato.Enabled = false;
                            }
                            else
                            {
                                bCandidatoOK = false;
                                // Outside IsMandarParaIH mode, both modes are offered. In that
                                // mode, each button follows its IsValidarPor flag.
                                btnDigitalCandidato.Enabled = ParametrosConfiguracaoINFO.IsMandarParaIH ? ParametrosConfiguracaoINFO.IsValidarPorDigital : true;
                                btnFotoCandidato.Enabled = ParametrosConfiguracaoINFO.IsMandarParaIH ? ParametrosConfiguracaoINFO.IsValidarPorFoto : true;
                            }
                            break;
                        }

                    case "2":
                        {
                            // Both a photo and a fingerprint are required, so only having both
                            // makes the candidate satisfied.
                            if (RetornoRegistroINFO.CapFotoCidadao && RetornoRegistroINFO.CapBiometriaCidadao)
                            {
                                //VALORES APÓS RETORNO DE REGISTRO, CASO EXISTAM OS DOIS TIPOS
                                bCandidatoOK = true;
                                btnDigitalCandidato.Enabled = false;
                                btnFotoCandidato.Enabled = false;
                            }
                            else
                            {
                                //VALORES APÓS RETORNO DE REGISTRO, CASO NÃO EXISTAM OS DOIS TIPOS
                                bCandidatoOK = false;
                                // Outside IsMandarParaIH mode, only the missing kind is offered.
                                // For example, CapFotoCidadao true and CapBiometriaCidadao false
                                // give fingerprint enabled and photo disabled. In that mode, the
                                // configuration flags decide regardless of what has been captured.
                                btnDigitalCandidato.Enabled = ParametrosConfiguracaoINFO.IsMandarParaIH ? ParametrosConfiguracaoINFO.IsValidarPorDigital : !RetornoRegistroINFO.CapBiometriaCidadao;
                                btnFotoCandidato.Enabled = ParametrosConfiguracaoINFO.IsMandarParaIH ? ParametrosConfiguracaoINFO.IsValidarPorFoto : !RetornoRegistroINFO.CapFotoCidadao;
                            }
                            break;
                        }

                    case "3":
                        {
                            // In mode "3", satisfaction depends only on MathCondutor being
                            // Positivo. Any other match state leaves the candidate unsatisfied.
                            bCandidatoOK = ControleDeEnvioIH.MathCondutor == TipoMatchEnum.Positivo;

                            if (ControleDeEnvioIH.MathCondutor == TipoMatchEnum.Positivo)
                            {
                                btnDigitalCandidato.Enabled = false;
                                btnFotoCandidato.Enabled = false;
                                // This break leaves the switch from inside the if, so the
                                // attempt-limit logic below runs only when the match has not
                                // succeeded.
                                break;
                            }

                            //VALORES PARA CABEÇALHO PARA IH
                            btnDigitalCandidato.Enabled = ParametrosConfiguracaoINFO.IsValidarPorDigital ? (ControleDeEnvioIH.ContadorDigitalCondutor < Convert.ToInt32(ParametrosConfiguracaoINFO.QtdMaxCapDigital)) : ParametrosConfiguracaoINFO.IsValidarPorDigital;
                            btnFotoCandidato.Enabled = ParametrosConfiguracaoINFO.IsValidarPorFoto ? (ControleDeEnvioIH.ContadorFacialCondutor < Convert.ToInt32(ParametrosConfiguracaoINFO.QtdMaxCapFoto)) : ParametrosConfiguracaoINFO.IsValidarPorFoto;

                            break;
                        }
                        
                    default:
                        {
                            // An unrecognised count disables both candidate buttons and leaves the
                            // candidate unsatisfied, which also prevents auto-advance outside
                            // IsMandarParaIH mode.
                            btnDigitalCandidato.Enabled = false;
                            btnFotoCandidato.Enabled = false;
                            bCandidatoOK = false;
                            break;
                        }
                }

                switch (qtdCapProfissional)
                {
                    // The professional switch repeats the candidate rules exactly, using the
                    // professional capture flags, counters and match state.
                    case "0":
                        {
                            bProfissionalOK = true;
                            btnDigitalProfissional.Enabled = false;
                            btnFotoProfissional.Enabled = false;
                            break;
                        }

                    case "1":
                        {
                            // Either a professional photo or a professional fingerprint satisfies
                            // a requirement of one capture.
                            if (RetornoRegistroINFO.CapFotoProfissional || RetornoRegistroINFO.CapBiometriaProfissional)
                            {
                                bProfissionalOK = true;
                                btnDigitalProfissional.Enabled = false;
                                btnFotoProfissional.Enabled = false;
                            }
                            else
                            {
                                bProfissionalOK = false;
                                // With nothing captured yet, the enabled modes follow the
                                // configuration in IsMandarParaIH mode; otherwise both are
                                // offered.
                                btnDigitalProfissional.Enabled = ParametrosConfiguracaoINFO.IsMandarParaIH ? ParametrosConfiguracaoINFO.IsValidarPorDigital : true;
                                btnFotoProfissional.Enabled = ParametrosConfiguracaoINFO.IsMandarParaIH ? ParametrosConfiguracaoINFO.IsValidarPorFoto : true;
                            }
                            break;
                        }

                    case "2":
                        {
                            // Both kinds must be present for a requirement of two captures to be
                            // met.
                            if (RetornoRegistroINFO.CapFotoProfissional && RetornoRegistroINFO.CapBiometriaProfissional)
                            {
                                //VALORES PARA CABEÇALHO
                                bProfissionalOK = true;
                                btnDigitalProfissional.Enabled = false;
                                btnFotoProfissional.Enabled = false;
                            }
                            else
                            {
                                //VALORES PARA CABEÇALHO
                                bProfissionalOK = false;
                                // Outside IsMandarParaIH mode, only the kind still missing stays
                                // enabled.
                                btnDigitalProfissional.Enabled = ParametrosConfiguracaoINFO.IsMandarParaIH ? ParametrosConfiguracaoINFO.IsValidarPorDigital : !RetornoRegistroINFO.CapBiometriaProfissional;
                                btnFotoProfissional.Enabled = ParametrosConfiguracaoINFO.IsMandarParaIH ? ParametrosConfiguracaoINFO.IsValidarPorFoto : !RetornoRegistroINFO.CapFotoProfissional;
                            }
                            break;
                        }

                    case "3":
                        {
                            // The professional counts as satisfied only when MathProfissional is
                            // Positivo.
                            bProfissionalOK = ControleDeEnvioIH.MathProfissional == TipoMatchEnum.Positivo;

                            if (ControleDeEnvioIH.MathProfissional == TipoMatchEnum.Positivo)
                            {
                                btnDigitalProfissional.Enabled = false;
                                btnFotoProfissional.Enabled = false;
                                break;
                            }

                            //VALORES PARA CABEÇALHO PARA IH
                            btnDigitalProfissional.Enabled = ParametrosConfiguracaoINFO.IsValidarPorDigital ? (ControleDeEnvioIH.ContadorDigitalProfissional < Convert.ToInt32(ParametrosConfiguracaoINFO.QtdMaxCapDigital)) : ParametrosConfiguracaoINFO.IsValidarPorDigital;
                            btnFotoProfissional.Enabled = ParametrosConfiguracaoINFO.IsValidarPorFoto ? (ControleDeEnvioIH.ContadorFacialProfissional < Convert.ToInt32(ParametrosConfiguracaoINFO.QtdMaxCapFoto)) : ParametrosConfiguracaoINFO.IsValidarPorFoto;

                            break;
                        }

                    default:
                        {
                            // Unknown professional counts disable both professional buttons.
                            bProfissionalOK = false;

                            btnDigitalProfissional.Enabled = false;
                            btnFotoProfissional.Enabled = false;
                            break;
                        }
                }

                // Runs after the switches so it overrides them, and only when the setting is
                // exactly "S", compared case-sensitively. It only disables buttons and never
                // changes bCandidatoOK.
                if (ParametrosConfiguracaoINFO.ValidarTutelaCandidato == "S")
                {
                    if (RetornoRegistroINFO.Tutela == true)
                    {
                        //CASO ACHE A A TUTELA NO RETORNO DE REGISTRO, O MESMO SOFRERA 'AÇÃO' E NÃO PODERÁ SER ACHADO POR BIOMETRIA
                        btnDigitalCandidato.Enabled = false;
                    }
                    else
                    {
                        // Without tutela, the candidate may not use photo capture, so only
                        // fingerprint can remain available.
                        btnFotoCandidato.Enabled = false;
                    }
                }

                // The professional rule reads TutelaProfissional from LoginRetornoINFO, not from
                // RetornoRegistroINFO as the candidate rule does.
                if (ParametrosConfiguracaoINFO.ValidarTutelaProfissional == "S")
                {
                    // Tutela blocks the professional fingerprint. Without it, the professional
                    // photo is blocked instead.
                    if (LoginRetornoINFO.TutelaProfissional == true)
                    {
                        //CASO ACHE A A TUTELA NO RETORNO DE REGISTRO, O MESMO SOFRERA 'AÇÃO' E NÃO PODERÁ SER ACHADO POR BIOMETRIA
                        btnDigitalProfissional.Enabled = false;
                    }
                    else
                    {
                        btnFotoProfissional.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and swallowed, so Load continues with whatever flags and button
                // states were set before the failure.
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Informacao, ex.Message);
            }
        }

        /// <summary>
        /// METODO PARA PREENCHIMENTO DA VERSÃO E DO NUMERO DO USUÁRIO
        /// </summary>
        /// <param name="pHabilitarValidacaoLogin"></param>
        private void CarregarInformacaoLoginVersao(bool pHabilitarValidacaoLogin)
        {
            // Fills the version and greeting labels, and hides the settings button from anyone who
            // is not allowed to use it.
            try
            {
                // The null-conditional operator means a missing version shows just "Vs " instead
                // of failing.
                lblVersao.Text = "Vs " + Assembly.GetEntryAssembly().GetName().Version?.ToString();

                lblNomeusuario.Text = "Como vai, " + LoginRetornoINFO.NomeUsuario + "?";

                // Passing false always hides the settings button. Load passes true, so visibility
                // then depends on the Administrador flag alone.
                if (!pHabilitarValidacaoLogin)
                {
                    btnConfiguracao.Visible = false;
                    return;
                }

                if (!LoginRetornoINFO.Administrador)
                {
                    btnConfiguracao.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Errors here appear in a plain MessageBox and are not rethrown, so Load goes on
                // to load the images.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// METODO PARA INCORREÇÃO DE IMAGES NA INTERFACE
        /// </summary>
        /// <param name="pFundoSistema"></param>
        /// <param name="pLogoCLiente"></param>
        /// <param name="pLogoValid"></param>
        private void CarregarImagensAplicacao(PictureBox pFundoSistema, PictureBox pLogoCLiente, PictureBox pLogoValid)
        {
            // Gathers missing-image warnings into one alert shown at the end. Each picture tries
            // the configured file first, then the default file.
            string mensagem = string.Empty;

            try
            {
                string fundoPadraoFundoTela = ParametrosConfiguracaoINFO.FundoPadraoFundoTela;
                string fundoPadraoLogoValid = ParametrosConfiguracaoINFO.FundoPadraoLogoValid;
                string fundoPadraoLogoCliente = ParametrosConfiguracaoINFO.FundoPadraoLogoCliente;

                string fundoTela = ParametrosConfiguracaoINFO.FundoTela;
                string logoValid = ParametrosConfiguracaoINFO.LogoValid;
                string logoCliente = ParametrosConfiguracaoINFO.LogoCliente;

                // A null picture box is skipped entirely, so callers can load only some of the
                // images.
                if (pFundoSistema != null)
                {
                    if (!string.IsNullOrEmpty(fundoTela) && File.Exists(fundoTela))
                    {
                        // Image.FromFile keeps the file open for as long as the returned Image is
                        // alive.
                        Image fundoSistema = Image.FromFile(fundoTela);

                        pFundoSistema.Image = fundoSistema;
                        pFundoSistema.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else if (!string.IsNullOrEmpty(fundoPadraoFundoTela) && File.Exists(fundoPadraoFundoTela))
                    {
                        Image fundoSistema = Image.FromFile(fundoPadraoFundoTela);

                        pFundoSistema.Image = fundoSistema;
                        pFundoSistema.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    else
                    {
                        //ESSA SITUAÇÃO IRÁ OCORRER ONDE NÃO FOI POSSIVEL PREENCHER APROPRIADAMENTE O PICTURE E NÃO EXISTE UMA IMAGEM PARA TAL
                        mensagem = "Imagem de Fundo do sistema não encontrado no diretório no diretório informado.";
                    }
                }
                
                // The product logo has no final else, so when neither of its files exists, the box
                // keeps its designer state and no warning is added.
                if (pLogoValid != null)
                {
                    if (!string.IsNullOrEmpty(logoValid) && File.Exists(logoValid))
                    {
                        Image logoSistemaValid = Image.FromFile(logoValid);

                        // The logo is resized to the configured dimensions. AutoSize then resizes
                        // the picture box to the scaled image.
                        pLogoValid.Image = ScaleImage.ScaleImages(logoSistemaValid, ParametrosConfiguracaoINFO.ImgLogoValidWidth, ParametrosConfiguracaoINFO.ImgLogoValidHeight);
                        logoSistemaValid.Dispose();
                        pLogoValid.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (!string.IsNullOrEmpty(fundoPadraoLogoValid) && File.Exists(fundoPadraoLogoValid))
                    {
                        Image logoSistemaValid = Image.FromFile(fundoPadraoLogoValid);

                        pLogoValid.Image = ScaleImage.ScaleImages(logoSistemaValid, ParametrosConfiguracaoINFO.ImgLogoValidWidth, ParametrosConfiguracaoINFO.ImgLogoValidHeight);
                        logoSistemaValid.Dispose();
                        pLogoValid.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                }
                
                if (pLogoCLiente != null)
                {
                    // The client logo uses its own configured width and height. A missing file
                    // adds a line to mensagem, separated from an earlier warning by a newline.
                    if (!string.IsNullOrEmpty(logoCliente) && File.Exists(logoCliente))
                    {
                        Image logoSistemaCliente = Image.FromFile(logoCliente);

                        pLogoCLiente.Image = ScaleImage.ScaleImages(logoSistemaCliente, ParametrosConfiguracaoINFO.ImgLogoClienteWidth, ParametrosConfiguracaoINFO.ImgLogoClienteHeight);
                        logoSistemaCliente.Dispose();
                        pLogoCLiente.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else if (!string.IsNullOrEmpty(fundoPadraoLogoCliente) && File.Exists(fundoPadraoLogoCliente))
                    {
                        Image logoSistemaCliente = Image.FromFile(fundoPadraoLogoCliente);

                        pLogoCLiente.Image = ScaleImage.ScaleImages(logoSistemaCliente, ParametrosConfiguracaoINFO.ImgLogoClienteWidth, ParametrosConfiguracaoINFO.ImgLogoClienteHeight);
                        logoSistemaCliente.Dispose();
                        pLogoCLiente.SizeMode = PictureBoxSizeMode.AutoSize;
                    }
                    else
                    {
                        //ESSA SITUAÇÃO IRÁ OCORRER ONDE NÃO FOI POSSIVEL PREENCHER APROPRIADAMENTE O PICTURE E NÃO EXISTE UMA IMAGEM PARA TAL
                        mensagem += string.IsNullOrEmpty(mensagem) ? "Logo Cliente não encontrado no diretório informado." : Environment.NewLine + "Logo Cliente não encontrado no diretório informado." ;
                    }
                }

                //APÓS DEFINIR OS VALORES E DADOS SER INSERIDOS SEM PROBLEMAS
                if (!string.IsNullOrEmpty(mensagem))
                    MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Critica, mensagem);

            }
            catch (Exception ex)
            {
                // Exceptions reach Load's catch, which shows ex.Message to the operator.
                throw ex;
            }
        }

        /// <summary>
        /// METODO DECLARADO POR 'DEFAULT' PARA A REALIZAÇÃO ADEQUADA NAS PROPRIEDADES DOS COMPONENTES SOBREPOSTOS
        /// </summary>
        private void SetParentComponentsForm()
        {
            // Reparents every overlaid control onto pictureBox1, so their Transparent back colors
            // show the background image rather than the form's colour. pictureBox1 sits at (0,0)
            // and fills the form, so the controls' locations remain the same on screen.
            try
            {
                //APENAS CONTROLES SOBREPOSTOS QUE FICAM ALINHADOS FIXOS NOS FUNDOS PODEM SER RELACIONADOS AQUI!!!

                #region SOBREPOSIÇÃO TITULOS [SISTEMA/TELA]

                lblTituloSistema.Parent = pictureBox1;

                btnConfiguracao.Parent = pictureBox1;

                btnFechar.Parent = pictureBox1;

                btnFecharProcesso.Parent = pictureBox1;

                btnDigitalCandidato.Parent = pictureBox1;

                btnDigitalProfissional.Parent = pictureBox1;

                btnFotoCandidato.Parent = pictureBox1;

                btnFotoProfissional.Parent = pictureBox1;

                imgLogoCliente.Parent = pictureBox1;

                imgLogoValid.Parent = pictureBox1;

                label2.Parent = pictureBox1;

                lblVersao.Parent = pictureBox1;

                lblNomeusuario.Parent = pictureBox1;

                #endregion
            }
            catch (Exception ex)
            {
                // A failure while reparenting is only reported. The controls that were already
                // moved stay on pictureBox1.
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Informacao, ex.Message);
            }
            finally
            {

            }
        }

        #endregion
    }
}
