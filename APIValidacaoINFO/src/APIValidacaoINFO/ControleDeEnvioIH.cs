/*
 * Keeps process-wide state for the IH submission of one exam: capture counters, captured
 * fingerprints and photos, the chosen finger and the match result. Each of these is kept
 * separately for the professional and for the driver. Every member is static, so all callers share
 * a single copy. LimparCampos puts that copy back to its starting values before a new exam, so
 * values from an earlier exam do not carry over.
 */
using APIValidacao.INFO;
using System.Collections.Generic;

namespace APIValidacaoINFO
{
    public static class ControleDeEnvioIH
    {
        public static int ContadorDigitalProfissional { get; set; }
        public static int ContadorFacialProfissional { get; set; }
        public static int ContadorDigitalCondutor { get; set; }
        public static int ContadorFacialCondutor { get; set; }
        public static List<DigitalINFO> ListaDigitalProfissional { get; set; }
        public static List<DigitalINFO> ListaDigitalCondutor { get; set; }
        public static List<FotoCaptura> ListaFacialProfissional { get; set; }
        public static List<FotoCaptura> ListaFacialCondutor { get; set; }
        public static string QtdCapCidadao { get; set; }
        public static string QtdCapProfissional { get; set; }
        public static int? IdDedoProfissional { get; set; }
        public static int? IdDedoCondutor { get; set; }
        public static TipoValidacaoIHEnum TipoValidacaoIHProfissional { get; set; }
        public static TipoValidacaoIHEnum TipoValidacaoIHCondutor { get; set; }
        public static TipoMatchEnum MathProfissional { get; set; }
        public static TipoMatchEnum MathCondutor { get; set; }
        public static int Etapa { get; set; }

        /// <summary>
        /// Resets the counters to 0 and the lists to null, so callers must assign new lists before
        /// adding captures. Etapa is left unchanged. The capture quotas are copied from
        /// ParametrosConfiguracaoINFO, which therefore has to be loaded first, or both quotas
        /// become null.
        /// </summary>
        public static void LimparCampos()
        {

            ContadorDigitalProfissional = 0;
            ContadorFacialProfissional = 0;
            ContadorDigitalCondutor = 0;
            ContadorFacialCondutor = 0;
            ListaDigitalProfissional = null;
            ListaDigitalCondutor = null;
            ListaFacialProfissional = null;
            ListaFacialCondutor = null;
            MathProfissional = TipoMatchEnum.NaoValidado;
            MathCondutor = TipoMatchEnum.NaoValidado;
            TipoValidacaoIHProfissional = TipoValidacaoIHEnum.Validacao_Coleta_Biometrica;
            TipoValidacaoIHCondutor = TipoValidacaoIHEnum.Validacao_Coleta_Biometrica;
            QtdCapProfissional = ParametrosConfiguracaoINFO.QtdCapProfissional;
            QtdCapCidadao = ParametrosConfiguracaoINFO.QtdCapCidadao;
            IdDedoCondutor = null;
            IdDedoProfissional = null;


        }


    }
}
