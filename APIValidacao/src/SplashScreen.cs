/*
 * Splash screen shown while the program starts. It fades in and out when asked, then closes with
 * OK. When a second instance is not allowed and another instance of the program is running (its
 * process id is kept in a file in the temporary folder), it says so and closes with Abort.
 */
using APIUtilidades;
using APIValidacao.Helpers;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace APIValidacao
{
    public partial class SplashScreen : Form
    {
        private readonly bool _allowMultipleInstances;
        private readonly bool _usefade;
        private int _passo = 0;

        public SplashScreen(bool allowMultipleInstances, bool usefade)
        {
            InitializeComponent();

            _allowMultipleInstances = allowMultipleInstances;
            _usefade = usefade;
            this.Opacity = usefade ? 0 : 1;
        }

        private void SplashScreen_Load(object sender, EventArgs e)
        {
            lblVersao.Text = "Vs " + Assembly.GetEntryAssembly()?.GetName().Version?.ToString();

            if (!_allowMultipleInstances && !RegistrarInstancia())
            {
                MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Critica, "O sistema de validação já está em execução.");
                this.DialogResult = DialogResult.Abort;
                return;
            }

            tmrSplash.Start();
        }

        /// <summary>
        /// Every 50 ms: with fade, 10 steps in, 20 shown, 10 out; without it, 40 steps shown.
        /// </summary>
        private void tmrSplash_Tick(object sender, EventArgs e)
        {
            _passo++;

            if (_usefade && _passo <= 10)
                this.Opacity = _passo / 10.0;
            else if (_usefade && _passo > 30 && _passo < 40)
                this.Opacity = (40 - _passo) / 10.0;
            else if (_passo >= 40)
            {
                tmrSplash.Stop();
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// False when the file names a running process of the same program other than this one.
        /// </summary>
        private static bool RegistrarInstancia()
        {
            string arquivo = Path.Combine(Path.GetTempPath(), "APIValidacao.pid");
            Process atual = Process.GetCurrentProcess();
            int pid;

            if (File.Exists(arquivo) && int.TryParse(File.ReadAllText(arquivo), out pid) && pid != atual.Id)
            {
                try
                {
                    Process outro = Process.GetProcessById(pid);
                    if (!outro.HasExited && outro.ProcessName == atual.ProcessName)
                        return false;
                }
                catch (ArgumentException) { }
            }

            File.WriteAllText(arquivo, atual.Id.ToString());
            return true;
        }
    }
}
