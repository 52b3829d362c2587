/*
 * Process-wide settings store. Every member is static, so all code reads the same values. Nothing
 * is initialized here: strings and ListaExames stay null, ints 0 and bools false until they are
 * assigned. Most members match ConfiguracaoINFO by name, and this store adds bool-typed flags,
 * logo sizes, default backgrounds, the selected camera and an API timeout.
 * ControleDeEnvioIH.LimparCampos copies QtdCapCidadao and QtdCapProfissional from here.
 */
using System.Collections.Generic;

namespace APIValidacaoINFO
{
    public static class ParametrosConfiguracaoINFO
    {

        public static string LogoValid { get; set; }
        public static string LogoCliente { get; set; }
        public static string FundoTela { get; set; }
        public static string Indice1 { get; set; }
        public static string Indice2 { get; set; }
        public static string Indice3 { get; set; }
        public static string ValidadorIndice1 { get; set; }
        public static string ValidadorIndice2 { get; set; }
        public static string ValidadorIndice3 { get; set; }
        public static string DadosIndice1 { get; set; }
        public static string DadosIndice2 { get; set; }
        public static string DadosIndice3 { get; set; }
        public static string UtilizarOrdenacaoTelas { get; set; }
        public static string OrdemApresentacaoTelas { get; set; }
        /// <summary>
        /// Thresholds and counts stay text even in this store, so each reader has to parse them. A
        /// value that was never loaded is null, not zero.
        /// </summary>
        public static string MinNIFQValidacao { get; set; }
        public static string QtdMaxTentativasDedo { get; set; }
        public static string QtdMaxCapDigital { get; set; }
        public static string QtdMaxCapFoto { get; set; }
        public static string ValidaNFIQCidadao { get; set; }
        public static string ValidaNFIQProfissional { get; set; }
        public static string ICAOCidadao { get; set; }
        public static string ICAOProfissional { get; set; }
        public static string ProvaVidaCidadao { get; set; }
        public static string ProvaVidaProfissional { get; set; }
        public static string ConfigDispositivoDigital { get; set; }
        public static string ConfigDispositivoCamCandidato { get; set; }
        public static string ConfigDispositivoCamProfissional { get; set; }
        public static string FormaCaptura { get; set; }
        public static string ExibeListaCam { get; set; }
        /// <summary>
        /// These endpoints serve the non-GCP path. The block after the GCP marker repeats the
        /// token, lookup, fingerprint, facial and login URLs for GCP.
        /// </summary>
        public static string URLLogin { get; set; }
        public static string TokenLogin { get; set; }
        public static string URLConsulta { get; set; }
        public static string URLValidaDigital { get; set; }
        public static string URLValidaFacial { get; set; }
        public static string TokenConsultaValidacao { get; set; }
        public static string PermitirNOKFoto { get; set; }
        public static string IdMaquina { get; set; }
        public static string CodPosto { get; set; }
        public static string CodAplicacao { get; set; }
        public static string PermitirNOKDigital { get; set; }
        public static string QtdCapCidadao { get; set; }
        public static string QtdCapProfissional { get; set; }
        /// <summary>
        /// Items from ConfiguracaoINFO.ListaExame must be rebuilt as this class's ListaExame, for
        /// example new ListaExame(c.Codigo, c.Descricao, c.Default), because the two nested classes
        /// are unrelated types.
        /// </summary>
        public static List<ListaExame> ListaExames { get; set; }
        public static string PrimeriaCaptura { get; set; }
        public static string UF { get; set; }
        public static string TempoExpiracaoToken { get; set; }
        public static string TempoMaximoConfiguracaoExpiracaoToken { get; set; }
        public static string TempoValidacaoToken { get; set; }
        public static string TempoMaximoConfiguracaoValidacaoToken { get; set; }
        public static string ValidarTutelaCandidato { get; set; }
        public static string ValidarTutelaProfissional { get; set; }
        public static string ExibirHashNaTelaDeResultado { get; set; }
        /// <summary>
        /// Image sizes are ints, so an unset width or height reads as 0 instead of failing.
        /// </summary>
        public static int ImgLogoValidWidth { get; set; }
        public static int ImgLogoValidHeight { get; set; }
        public static int ImgLogoClienteWidth { get; set; }
        public static int ImgLogoClienteHeight { get; set; }
        public static string FundoPadraoFundoTela { get; set; }
        public static string FundoPadraoLogoValid { get; set; }
        public static string FundoPadraoLogoCliente { get; set; }
        public static string ImgPadraoLogoValidSplashScreen { get; set; }
        public static int ImgPadraoLogoValidWidthSplashScreen { get; set; }
        public static int ImgPadraoLogoValidHeightSplashScreen { get; set; }

        /// <summary>
        /// Typed as bool, unlike the same-named string members in ConfiguracaoINFO; they read false
        /// until assigned.
        /// </summary>
        public static bool ValidarComDetran { get; set; }
        public static bool IsMandarParaIH { get; set; }
        public static bool PorToken { get; set; }
        public static string LoginDetran { get; set; }
        public static string SenhaDetran { get; set; }
        public static string UrlBaseDetran { get; set; }
        public static string MetodoParaToken { get; set; }
        public static string MetodoParaAutorizacao { get; set; }
        public static bool IsValidarPorFoto { get; set; }
        public static bool IsValidarPorDigital { get; set; }
        public static string UrlParaFinalizacaoIH { get; set; }
        /// <summary>
        /// Selected camera as an index. Index 0 is both the first camera and the unset default, so
        /// the two cases cannot be told apart.
        /// </summary>
        public static int CameraSelecionadaIndex { get; set; }
        public static string ComponenteWebCamSelecionadoCandidato { get; set; }
        public static string ComponenteWebCamSelecionadoProfissional { get; set; }
        /// <summary>
        /// An int that reads 0 until it is assigned.
        /// </summary>
        public static int TimeoutConsultaApi { get; set; }

        //GCP
        public static string TipoAutenticacao { get; set; }
        public static string UrlToken { get; set; }
        public static string ClientIdToken { get; set; }
        public static string ClientSecretToken { get; set; }
        /// <summary>
        /// Text, while EnumINFO.TipoFonteDeDados is an enum with OnPremise 0, Gcp 1 and Mista 2.
        /// Nothing here converts between the two, and TipoAutenticacao above is likewise text
        /// beside EnumINFO.TipoAutenticacao.
        /// </summary>
        public static string TipoFonteDados { get; set; }
        public static string UrlTokenGcp { get; set; }
        public static string ClientIdTokenGcp { get; set; }
        public static string ClientSecretTokenGcp { get; set; }
        public static string UrlConsultaGcp { get; set; }
        public static string UrlValidaDigitalGcp { get; set; }
        public static string UrlValidaFacialGcp { get; set; }
        public static string UrlLoginGcp { get; set; }

        /// <summary>
        /// Same members and constructors as ConfiguracaoINFO.ListaExame, but a distinct type. The
        /// parameterless constructor leaves Codigo, Descricao and Default null.
        /// </summary>
        public class ListaExame
        {
            public string Codigo { get; set; }
            public string Descricao { get; set; }
            public string Default { get; set; }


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
