/*
 * Process-wide state of the program: the settings read from the settings file (copied into the
 * static ParametrosConfiguracaoINFO that the screens read), the validation file, the configured
 * screen order, the code of the next screen and the hashes of the capture flow. It also builds the
 * form for a screen code and asks the operator to confirm the end of a process.
 */
using APIUtilidades;
using APIValidacao.Helpers;
using APIValidacao.INFO;
using APIValidacaoINFO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static APIValidacaoINFO.OrdenacaoTelaINFO;

namespace APIValidacao.Singleton
{
    public static class SingletonGlobal
    {
        /// <summary>
        /// Stays null while the settings file yields nothing, so every read of InstanceConfiguracao
        /// tries the file again until a value is obtained.
        /// </summary>
        private static ConfiguracaoINFO _configuracao;
        private static DadosArquivoValidacaoINFO _arquivoValidacao;

        /// <summary>
        /// Read once from the settings file; null when there is none. Assigning it (the settings
        /// screen after saving) also refreshes ParametrosConfiguracaoINFO.
        /// </summary>
        public static ConfiguracaoINFO InstanceConfiguracao
        {
            get
            {
                if (_configuracao == null)
                {
                    // Assigns through the property, not the field, so the loaded settings are also
                    // copied into ParametrosConfiguracaoINFO before the first caller sees them.
                    InstanceConfiguracao = new DescriptografarArquivo().ObterConfiguracao();
                }
                return _configuracao;
            }
            set
            {
                _configuracao = value;
                // Assigning null clears the field but leaves ParametrosConfiguracaoINFO holding
                // the values copied last time.
                if (value != null)
                {
                    PreencherParametrosConfiguracao(value);
                }
            }
        }

        public static DadosArquivoValidacaoINFO InstanceArquivoValidacao
        {
            get
            {
                if (_arquivoValidacao == null)
                {
                    // The field is set directly, so a null result from the file is read again on
                    // the next access.
                    _arquivoValidacao = new DescriptografarArquivo().ObterArquivoValidacao();
                }
                return _arquivoValidacao;
            }
            set { _arquivoValidacao = value; }
        }

        /// <summary>
        /// OrdemApresentacaoTelas as screen codes, e.g. "8,7,6,3,5" (commas or semicolons).
        /// </summary>
        public static List<OrdenacaoTelaINFO> InstanceOrdenacao
        {
            get
            {
                // Rebuilt from the current settings on every call, so a new InstanceConfiguracao
                // takes effect at once. No settings gives an empty list. Empty entries are dropped
                // and each code is trimmed, e.g. "8; 7,,6" gives 8, 7, 6. A non-numeric entry
                // makes int.Parse throw FormatException.
                return (InstanceConfiguracao?.OrdemApresentacaoTelas ?? string.Empty)
                    .Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(codigo => new OrdenacaoTelaINFO(int.Parse(codigo.Trim())))
                    .ToList();
            }
        }

        public static CodigoTelasEnum CodigoProximaTela { get; set; }

        public static HashINFO HashFluxoCaptura { get; set; }

        /// <summary>
        /// Each call creates a new form instance. Any code not listed here, including valid enum
        /// values, throws ArgumentException.
        /// </summary>
        public static Form RetornaInstanciaForm(CodigoTelasEnum pCodigoTela)
        {
            switch (pCodigoTela)
            {
                case CodigoTelasEnum.CapturaFotoCandidato:
                    return new CapturarFoto(EnumINFO.TipoPessoa.Candidato);
                case CodigoTelasEnum.CapturaFotoProfissional:
                    return new CapturarFoto(EnumINFO.TipoPessoa.Profissional);
                case CodigoTelasEnum.CapturaDigitalCandidato:
                    return new CapturarDigital(EnumINFO.TipoPessoa.Candidato);
                case CodigoTelasEnum.CapturaDigitalProfissional:
                    return new CapturarDigital(EnumINFO.TipoPessoa.Profissional);
                case CodigoTelasEnum.TelaRetorno:
                    return new ExibirResultadoFinal();
                case CodigoTelasEnum.TelaEscolhaTipoCaptura:
                    return new EscolherCaptura();
                case CodigoTelasEnum.TelaExibicaoFoto:
                    return new ExibirResultadoConsulta();
                case CodigoTelasEnum.TelaConsultaDados:
                    return new ConsultarRegistro();
                case CodigoTelasEnum.Login:
                    return new Login();
                default:
                    throw new ArgumentException("Tela não disponível: " + pCodigoTela);
            }
        }

        public static CodigoTelasEnum RetornarTelaSeguinte(int pCodigoTela)
        {
            return RetornarTela(pCodigoTela, 1);
        }

        public static CodigoTelasEnum RetornarTelaAnterior(int pCodigoTela)
        {
            return RetornarTela(pCodigoTela, -1);
        }

        /// <summary>
        /// Example with order "8,7,6,3,5": from 6 with +1, index 2 becomes 3, giving screen 3. From
        /// 8 with -1 the position is -1 and it throws. A code absent from the order gives index -1.
        /// That is checked on its own, because +1 would turn it into a valid position 0. With
        /// duplicate codes the first occurrence wins.
        /// </summary>
        private static CodigoTelasEnum RetornarTela(int pCodigoTela, int pDeslocamento)
        {
            List<OrdenacaoTelaINFO> ordem = InstanceOrdenacao;
            int atual = ordem.FindIndex(tela => tela.CodigoTela == pCodigoTela);
            int posicao = atual + pDeslocamento;

            if (atual < 0 || posicao < 0 || posicao >= ordem.Count)
            {
                throw new InvalidOperationException("Tela não encontrada na ordem de apresentação das telas.");
            }
            // The cast does not check that the configured code is defined in CodigoTelasEnum.
            return (CodigoTelasEnum)ordem[posicao].CodigoTela;
        }

        /// <summary>
        /// With pConfirmar the operator is asked first and the answer returned; without it the
        /// process simply ends.
        /// </summary>
        public static bool FinalizarProcesso(bool pConfirmar = true)
        {
            if (!pConfirmar)
            {
                return true;
            }
            // Any answer other than Yes, including closing the dialog, counts as not finishing.
            return MensagemHelper.ExibirMensagem(frmMensagem.TipoImagemMensagem.Pergunta, "Deseja finalizar o processo de captura?") == DialogResult.Yes;
        }

        /// <summary>
        /// Copies the settings into ParametrosConfiguracaoINFO: the same-named texts as they are,
        /// the "S"/"N" flags as bool, and plain defaults where the file has no value.
        /// </summary>
        private static void PreencherParametrosConfiguracao(ConfiguracaoINFO pConfiguracao)
        {
            // Matches public properties by name and sets them with a null target, so the
            // ParametrosConfiguracaoINFO counterparts are static. Same-named properties of types
            // other than string or bool are skipped.
            foreach (var origem in typeof(ConfiguracaoINFO).GetProperties())
            {
                var destino = typeof(ParametrosConfiguracaoINFO).GetProperty(origem.Name);
                if (destino == null)
                {
                    continue;
                }
                if (destino.PropertyType == typeof(string))
                {
                    destino.SetValue(null, origem.GetValue(pConfiguracao));
                }
                else if (destino.PropertyType == typeof(bool))
                {
                    string valor = (string)origem.GetValue(pConfiguracao);
                    // " s ", "S" and "True" give true. Any other text, or null, gives false.
                    destino.SetValue(null, "S".Equals(valor?.Trim(), StringComparison.OrdinalIgnoreCase) || "true".Equals(valor?.Trim(), StringComparison.OrdinalIgnoreCase));
                }
            }

            // Copies each exam into the nested ListaExame type. When the settings have no list,
            // this assigns null rather than an empty list.
            ParametrosConfiguracaoINFO.ListaExames = pConfiguracao.ListaExames?.Select(exame => new ParametrosConfiguracaoINFO.ListaExame(exame.Codigo, exame.Descricao, exame.Default)).ToList();
            // The webcam properties have different names on each side, so the name-matching loop
            // does not copy them.
            ParametrosConfiguracaoINFO.ComponenteWebCamSelecionadoCandidato = pConfiguracao.ComponenteWebCamCandidato;
            ParametrosConfiguracaoINFO.ComponenteWebCamSelecionadoProfissional = pConfiguracao.ComponenteWebCamProfissional;

            // Runs after the loop, so a zero or negative value copied or left from before is
            // replaced by 60.
            if (ParametrosConfiguracaoINFO.TimeoutConsultaApi <= 0)
            {
                ParametrosConfiguracaoINFO.TimeoutConsultaApi = 60;
            }
            // Only the valid-logo width decides. When it is positive, the heights and the other
            // sizes are kept as they are, even if zero.
            if (ParametrosConfiguracaoINFO.ImgLogoValidWidth <= 0)
            {
                ParametrosConfiguracaoINFO.ImgLogoValidWidth = 122;
                ParametrosConfiguracaoINFO.ImgLogoValidHeight = 47;
                ParametrosConfiguracaoINFO.ImgLogoClienteWidth = 122;
                ParametrosConfiguracaoINFO.ImgLogoClienteHeight = 74;
                ParametrosConfiguracaoINFO.ImgPadraoLogoValidWidthSplashScreen = 300;
                ParametrosConfiguracaoINFO.ImgPadraoLogoValidHeightSplashScreen = 115;
            }

            // These image paths always point to the Imagens folder beside the program and ignore
            // the settings. The splash logo reuses LogoValid.png.
            string imagens = System.IO.Path.Combine(Valid.Shared.PathExtensions.GetCurrentPath(), "Imagens");
            ParametrosConfiguracaoINFO.FundoPadraoFundoTela = System.IO.Path.Combine(imagens, "FundoTela.png");
            ParametrosConfiguracaoINFO.FundoPadraoLogoValid = System.IO.Path.Combine(imagens, "LogoValid.png");
            ParametrosConfiguracaoINFO.FundoPadraoLogoCliente = System.IO.Path.Combine(imagens, "LogoCliente.png");
            ParametrosConfiguracaoINFO.ImgPadraoLogoValidSplashScreen = System.IO.Path.Combine(imagens, "LogoValid.png");
        }
    }
}
