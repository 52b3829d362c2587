/*
 * Holds one complete settings record as text properties. Most members share their names with
 * ParametrosConfiguracaoINFO, but every flag, count and time here is a string, so whoever reads
 * them has to parse the values. ListaExames carries the exam catalogue through its own nested
 * ListaExame type.
 */
using System.Collections.Generic;


namespace APIValidacaoINFO
{
    public class ConfiguracaoINFO
    {
        public string LogoValid { get; set; }
        public string LogoCliente { get; set; }
        public string FundoTela { get; set; }
        public string Indice1 { get; set; }
        public string Indice2 { get; set; }
        public string Indice3 { get; set; }
        public string ValidadorIndice1 { get; set; }
        public string ValidadorIndice2 { get; set; }
        public string ValidadorIndice3 { get; set; }
        public string DadosIndice1 { get; set; }
        public string DadosIndice2 { get; set; }
        public string DadosIndice3 { get; set; }
        public string UtilizarOrdenacaoTelas { get; set; }
        public string OrdemApresentacaoTelas { get; set; }
        /// <summary>
        /// MinNIFQValidacao and the quota and attempt counts below are text, so a value such as "3"
        /// must be parsed before use. An empty or non-numeric string has no numeric meaning here.
        /// </summary>
        public string MinNIFQValidacao { get; set; }
        public string QtdMaxTentativasDedo { get; set; }
        public string QtdMaxCapDigital { get; set; }
        public string QtdMaxCapFoto { get; set; }
        public string ValidaNFIQCidadao { get; set; }
        public string ValidaNFIQProfissional { get; set; }
        public string ICAOCidadao { get; set; }
        public string ICAOProfissional { get; set; }
        public string ProvaVidaCidadao { get; set; }
        public string ProvaVidaProfissional { get; set; }
        public string ConfigDispositivoDigital { get; set; }
        public string ConfigDispositivoCamCandidato { get; set; }
        public string ConfigDispositivoCamProfissional { get; set; }
        public string FormaCaptura { get; set; }
        public string ExibeListaCam { get; set; }
        /// <summary>
        /// Endpoint URLs and tokens for the default environment. The members ending in Gcp further
        /// down hold a parallel set.
        /// </summary>
        public string URLLogin { get; set; }
        public string TokenLogin { get; set; }
        public string URLConsulta { get; set; }
        public string URLValidaDigital { get; set; }
        public string URLValidaFacial { get; set; }
        public string TokenConsultaValidacao { get; set; }
        public string PermitirNOKFoto { get; set; }
        public string IdMaquina { get; set; }
        public string CodPosto { get; set; }
        public string CodAplicacao { get; set; }
        public string PermitirNOKDigital { get; set; }
        public string QtdCapCidadao { get; set; }
        public string QtdCapProfissional { get; set; }
        public string PrimeriaCaptura { get; set; }
        public string UF { get; set; }
        public string TempoExpiracaoToken { get; set; }
        public string TempoMaximoConfiguracaoExpiracaoToken { get; set; }
        public string TempoValidacaoToken { get; set; }
        public string TempoMaximoConfiguracaoValidacaoToken { get; set; }
        /// <summary>
        /// Typed as ConfiguracaoINFO.ListaExame, which is a separate class from
        /// ParametrosConfiguracaoINFO.ListaExame even though their members are identical. The list
        /// therefore cannot be assigned to the static store without building new items.
        /// </summary>
        public List<ListaExame> ListaExames { get; set; }
        public string ValidarTutelaCandidato { get; set; }
        public string ValidarTutelaProfissional { get; set; }
        public string ExibirHashNaTelaDeResultado { get; set; }
        public string TipoAutenticacao { get; set; }
        public string UrlToken { get; set; }
        public string ClientIdToken { get; set; }
        public string ClientSecretToken { get; set; }
        public string TipoFonteDados { get; set; }
        public string UrlTokenGcp { get; set; }
        public string ClientIdTokenGcp { get; set; }
        public string ClientSecretTokenGcp { get; set; }
        public string UrlConsultaGcp { get; set; }
        public string UrlValidaDigitalGcp { get; set; }
        public string UrlValidaFacialGcp { get; set; }
        public string UrlLoginGcp { get; set; }
        public string LoginDetran { get; set; }
        public string SenhaDetran { get; set; }
        public string UrlBaseDetran { get; set; }
        /// <summary>
        /// PorToken, ValidarComDetran, IsMandarParaIH, IsValidarPorFoto and IsValidarPorDigital are
        /// strings here but bool in ParametrosConfiguracaoINFO. A value must be converted, for
        /// instance with bool.TryParse, when it moves between the two.
        /// </summary>
        public string PorToken { get; set; }
        public string MetodoParaToken { get; set; }
        public string MetodoParaAutorizacao { get; set; }
        public string ValidarComDetran { get; set; }
        public string IsMandarParaIH { get; set; }
        public string UrlParaFinalizacaoIH { get; set; }
        public string IsValidarPorFoto { get; set; }
        public string IsValidarPorDigital { get; set; }
        /// <summary>
        /// The static store names these two members ComponenteWebCamSelecionadoCandidato and
        /// ComponenteWebCamSelecionadoProfissional, so copying members by matching names would miss
        /// them.
        /// </summary>
        public string ComponenteWebCamCandidato { get; set; }
        public string ComponenteWebCamProfissional { get; set; }


        /// <summary>
        /// Exam catalogue entry. Default is text, so what counts as the default entry depends on
        /// how callers read that string.
        /// </summary>
        public class ListaExame
        {
            public string Codigo { get; set; }
            public string Descricao { get; set; }
            public string Default { get; set; }


            /// <summary>
            /// Leaves all three members null. Once another constructor is declared, C# no longer
            /// supplies a parameterless one, so it has to be written out.
            /// </summary>
            public ListaExame()
            {
            }

            public ListaExame(string _codigo, string _descricao, string _default)
            {
                Codigo = _codigo;
                Descricao = _descricao;
                Default = _default;
            }
        }
    }
}
