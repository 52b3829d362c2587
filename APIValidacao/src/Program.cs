/*
 * Starts the application and manages its login token. Main sets up exception handling and the
 * dependency container, then shows the splash screen. Only if the splash closes with OK does it
 * hand off to ObterArquivoConfiguracao, which shows the settings form when no configuration can be
 * read. Otherwise it shows the login form, followed by a loop that opens whichever screen
 * SingletonGlobal names next. ObterToken and ObterBearerToken request a bearer token from the
 * configured web API, or skip the request when the data source is offline, and record the
 * generation time in shared static state. A Windows Forms timer is started with
 * TckValidacaoToken_Tick as its handler, which compares that generation time with the configured
 * expiry in minutes.
 */
using APIValidacao.INFO;
using APIUtilidades;
using APIValidacao.Singleton;
using APIValidacaoINFO;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using APIValidacao.Helpers;
using Newtonsoft.Json;
using Valid.DI;
using Valid.DI.SimpleInjectorAdapter;
using Valid.Imaging.Infrastructure.Contracts;
using Valid.Imaging.GDIPlus.Infrastructure.Services;
using Valid.Logging.Infrastructure.Services.Contracts;
using Valid.Shared.DomainEvents;
using Valid.WSQ.Services;
using Valid.WSQ.Services.Contracts;
using Valid.Logging.NLog.Infrastructure.Services;

namespace APIValidacao
{
    public static class Program
    {
        /// <summary>
        /// Created once by IniciarEventoTimer; callers pass whether it is non-null as the
        /// already-started flag.
        /// </summary>
        private static Timer tckValidacaoToken;

        private static Boolean _tokenValido { get; set; }

        /// <summary>
        /// Set to DateTime.Now whenever a non-empty bearer token is obtained, or when ObterToken
        /// runs offline; the tick handler adds the configured minutes to it.
        /// </summary>
        private static DateTime _dataGeracaoToken { get; set; }

        public static Boolean TokenValido => _tokenValido;

        public static DateTime DataGeracaoToken => _dataGeracaoToken;

        /// <summary>
        /// Last-resort handler for unhandled exceptions; the message display is wrapped in its own
        /// catch so a failure while showing it cannot throw again from inside the handler.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, e.ExceptionObject.ToString());
            }
            catch ( Exception ) { }
        }

        private static void TckValidacaoToken_Tick(object sender, EventArgs e)
        {
            String Token = String.Empty;
            Int32 iTempoExpiracaoToken = 0;

            try
            {
                // A missing or non-numeric setting leaves the value at 0, so the expiry time
                // equals the generation time itself. Example: with "30" and a token generated at
                // 10:00, the comparison below is true from 10:30 on.
                Int32.TryParse(SingletonGlobal.InstanceConfiguracao.TempoExpiracaoToken, out iTempoExpiracaoToken);

                ConfiguracaoINFO Configuracao = SingletonGlobal.InstanceConfiguracao;
                // Enum.Parse throws on a name that is not a member, which lands in the catch below
                // and shows the re-login message.
                EnumINFO.TipoFonteDeDados TipoFonteDados = (EnumINFO.TipoFonteDeDados)(Enum.Parse(typeof(EnumINFO.TipoFonteDeDados), Configuracao.TipoFonteDados));

                Boolean bPermitirTrabalharOffline = TipoFonteDados.Equals(EnumINFO.TipoFonteDeDados.FonteOffLine);

                Boolean TokenExpirado = (DataGeracaoToken.AddMinutes(iTempoExpiracaoToken) <= DateTime.Now);

                _tokenValido = (!TokenExpirado || bPermitirTrabalharOffline);


                if (!TokenValido && !bPermitirTrabalharOffline)
                {
                    // Only reached online. ObterBearerToken throws on a failed request, which the
                    // catch turns into the re-login message; on success it has already reset
                    // DataGeracaoToken to now.
                    Token = ObterBearerToken();

                    if (!String.IsNullOrEmpty(Token))
                    {

                        TokenExpirado = (DataGeracaoToken.AddMinutes(iTempoExpiracaoToken) <= DateTime.Now);

                        _tokenValido = !TokenExpirado;

                        if (TokenValido)
                        {
                            ParametrosConfiguracaoINFO.TokenLogin = Token;
                        }

                    }
                }
            }
            catch ( Exception )
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, "Token de autenticação inválido, realize novamente o login na aplicação.");
            }
            finally
            {
                Token = null;
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            DialogResult drSair = DialogResult.Abort;

            // Must run before any form is created. CatchException routes UI-thread exceptions to
            // Application.ThreadException, while the domain handler attached next receives those
            // from other threads.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Registrations must exist before the splash and later forms resolve services from the
            // container.
            Bootstrap();

            drSair = DoSplash();

            // Only an OK from the splash continues; any other result, including the Abort set
            // after a splash failure, ends the application.
            if ( drSair == DialogResult.OK )
            {
                ObterArquivoConfiguracao();
            }
            else
            {
                Application.Exit();
            }
        }

        private static void Bootstrap()
        {
            ContainerInstance.Instance.Container = new SimpleInjectorAdapter();
            // Lets a later registration of the same service replace an earlier one instead of
            // throwing.
            ContainerInstance.Instance.Container.AllowOverridingRegistrations = true;
            ContainerInstance.Instance.Container.Register<DomainEventManager>();
            // These three services get one shared instance for the life of the container, whereas
            // DomainEventManager above gets a new one on each resolve.
            ContainerInstance.Instance.Container.RegisterSingleton<ILoggingService, NLogLoggingService>();
            ContainerInstance.Instance.Container.RegisterSingleton<IWSQ, SingleThreadWSQ>();
            ContainerInstance.Instance.Container.RegisterSingleton<IConversionService, GDIConversionService>();
            // Silences the container's check for disposable transients for CapturarDigital, with
            // the stated reason that Application.Run disposes it.
            ContainerInstance.Instance.Container.SupressDisposableTransientWarningFor<CapturarDigital>("Application.Run() will dispose CapturarDigital");
        }

        private static DialogResult DoSplash()
        {
            DialogResult drSair = DialogResult.Abort;

            try
            {
                SplashScreen splash = new SplashScreen(allowMultipleInstances: false, usefade: true);
                // ShowDialog blocks until the splash closes, and its DialogResult decides in Main
                // whether the application goes on.
                drSair = splash.ShowDialog();
                splash.Dispose();
            }
            catch (Exception ex)
            {
                drSair = DialogResult.Abort;
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, ex.Message);
            }

            return drSair;
        }

        public static String ObterBearerToken()
        {
            String Bearer = String.Empty;

            try
            {
                DadosArquivoValidacaoINFO ArquivoValidacao = SingletonGlobal.InstanceArquivoValidacao;

                // With no validation file, no request is made and an empty string comes back,
                // leaving DataGeracaoToken unchanged.
                if ( ArquivoValidacao != null )
                {
                    // Sends an OAuth2 password grant built from the stored login and password.
                    // Item2 tells success, and Item1 carries the response body on success or an
                    // error text otherwise.
                    Tuple<String, Boolean> RetornoToken = Validacao.busConsultaTokenAutenticacao(new KeyValuePair<String,String>[]
                    {
                        new KeyValuePair<String, String>("UserName", SingletonGlobal.InstanceArquivoValidacao.Login),
                        new KeyValuePair<String, String>("Password", SingletonGlobal.InstanceArquivoValidacao.Senha),
                        new KeyValuePair<String, String>("grant_type", "password")
                    }, ArquivoValidacao.Url_WEBAPI_ObterToken);

                    if ( RetornoToken.Item2 )
                    {
                        Bearer = JsonConvert.DeserializeObject<RetornoRequisicaoTokenOauth2INFO>(RetornoToken.Item1).Access_Token;
                    }
                    else
                    {
                        // Error texts mentioning the host, the data context or a missing
                        // connection are replaced by a generic message; other texts are thrown as
                        // they are.
                        if ( RetornoToken.Item1.Contains("host") || RetornoToken.Item1.Contains("DBConxtext") || RetornoToken.Item1.Contains("Nenhuma conexão") )
                        {
                            throw new Exception("Não foi possível se comunicar com o serviço de autenticação. Contate um administrador.");
                        }
                        else
                        {
                            throw new Exception(RetornoToken.Item1);
                        }
                    }
                }

                if ( !String.IsNullOrEmpty(Bearer) )
                {
                    _dataGeracaoToken = DateTime.Now;
                }

                return Bearer;
            }
            catch ( Exception Erro )
            {
                throw Erro;
            }
            finally
            {
                // The return value is taken before this runs, so clearing the local does not
                // change what the caller receives.
                Bearer = null;
            }
        }

        /// <summary>
        /// Returns true whenever the validation file exists or the source is offline, even if no
        /// bearer was obtained. False only comes from an exception, whose message is shown to the
        /// user first.
        /// </summary>
        public static Boolean ObterToken()
        {
            String Bearer = String.Empty;
            

            try
            {
                DadosArquivoValidacaoINFO ArquivoValidacao = SingletonGlobal.InstanceArquivoValidacao;
                ConfiguracaoINFO Configuracao = SingletonGlobal.InstanceConfiguracao;
                EnumINFO.TipoFonteDeDados TipoFonteDados = (EnumINFO.TipoFonteDeDados)(Enum.Parse(typeof(EnumINFO.TipoFonteDeDados), Configuracao.TipoFonteDados));
                Boolean bTrabalharOffline = TipoFonteDados.Equals(EnumINFO.TipoFonteDeDados.FonteOffLine);

                if ( ArquivoValidacao != null || bTrabalharOffline )
                {
                    if ( !bTrabalharOffline )
                    {
                        Bearer = ObterBearerToken();
                    }

                    // Offline, validity is granted and an empty bearer is stored in TokenINFO,
                    // since no request was made.
                    if ( !String.IsNullOrEmpty(Bearer) || bTrabalharOffline )
                    {
                        _dataGeracaoToken = DateTime.Now;
                        _tokenValido = true;

                        TokenINFO.BearerToken = Bearer;
                    }

                    return true;
                }
                else
                {
                    throw new Exception("Houve um erro ao obter o arquivo de autenticação, por favor entrar em contato com o suporte!");
                }
            }
            catch ( Exception Erro )
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Erro, Erro.Message);

                return false;
            }
        }

        private static void ObterArquivoConfiguracao()
        {
            DialogResult drResult;
            ConfiguracaoINFO Configuracao = null;
            Boolean bConfiguracao = false;

            try
            {
                // A failure while reading the configuration is treated the same as having none,
                // which sends the user to the settings form.
                try { Configuracao = SingletonGlobal.InstanceConfiguracao; } catch { }

                if ( Configuracao != null )
                {
                    bConfiguracao = true;
                    // Passing whether the timer already exists keeps a second call from replacing
                    // it.
                    IniciarEventoTimer(tckValidacaoToken != null);

                    using (Form frmLogin = PrepararFormLogin())
                        drResult = frmLogin.ShowDialog();
                }
                else
                {
                    bConfiguracao = false;
                    using (Form frmConfiguracao = new ConfigurarParametros())
                        drResult = frmConfiguracao.ShowDialog();
                }

                if ( drResult == DialogResult.OK )
                {
                    // After a first-time configuration the login form is shown first; a successful
                    // login then enters the same screen loop as a start with a configuration.
                    if ( !bConfiguracao )
                    {
                        IniciarEventoTimer(tckValidacaoToken != null);

                        using (Form frmLogin = PrepararFormLogin())
                            drResult = frmLogin.ShowDialog();
                    }
                    if ( drResult == DialogResult.OK )
                    {
                        using (Form frmConsulta = new ConsultarRegistro())
                            drResult = frmConsulta.ShowDialog();

                        Boolean bFinalizado = false;
                        // Each dialog's result chooses the next step. OK opens the screen whose
                        // code SingletonGlobal.CodigoProximaTela holds, and Abort goes back to
                        // login and feeds that result into the next pass. Cancel ends the loop,
                        // and with it Main.
                        do
                        {
                            // Forces a full garbage collection on every pass, before the next form
                            // is created.
                            GC.Collect();
                            switch (drResult)
                            {
                                case DialogResult.OK:
                                    using (Form frmTela = SingletonGlobal.RetornaInstanciaForm(SingletonGlobal.CodigoProximaTela))
                                        drResult = frmTela.ShowDialog();
                                    break;
                                case DialogResult.Cancel:
                                    bFinalizado = true;
                                    break;
                                case DialogResult.Abort:
                                    using (Form frmLogin = PrepararFormLogin())
                                        drResult = frmLogin.ShowDialog();
                                    break;
                                case DialogResult.None:
                                case DialogResult.Retry:
                                case DialogResult.Ignore:
                                case DialogResult.Yes:
                                case DialogResult.No:
                                    break;
                            }

                        } while (!bFinalizado);
                    }
                }
            }
            catch ( Exception Erro )
            {
                throw Erro;
            }
            finally
            {
                Configuracao = null;
            }
        }

        /// <summary>
        /// Creates the timer, reads TempoValidacaoToken as the interval in milliseconds, attaches
        /// the tick handler and starts it. It returns early when the caller reports a timer and one
        /// exists.
        /// </summary>
        private static void IniciarEventoTimer(Boolean TimerIniciado)
        {
            try
            {
                if ( TimerIniciado && tckValidacaoToken != null )
                {
                    return;
                }

                Int32 iIntervalo = 0;

                // A non-numeric setting falls back to 1000 ms. A parsed value below 1 makes the
                // Interval setter throw ArgumentOutOfRangeException, which is rethrown to
                // ObterArquivoConfiguracao.
                if ( !Int32.TryParse(SingletonGlobal.InstanceConfiguracao.TempoValidacaoToken, out iIntervalo) )
                {
                    iIntervalo = 1000;
                }

                tckValidacaoToken = new Timer();
                tckValidacaoToken.Interval = iIntervalo;
                tckValidacaoToken.Tick += TckValidacaoToken_Tick;
                tckValidacaoToken.Start();
            }
            catch ( Exception Erro )
            {
                throw Erro;
            }
        }

        /// <summary>
        /// Every call builds a new Login form, so each return to login starts from a fresh
        /// instance.
        /// </summary>
        private static Form PrepararFormLogin()
        {
            try
            {
                return new Login();
            }
            catch ( Exception Erro )
            {
                throw Erro;
            }
        }
    }
}
