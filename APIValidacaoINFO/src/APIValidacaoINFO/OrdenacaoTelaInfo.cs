/*
 * Describes a screen by its CodigoTelasEnum number and can nest a further ordering list of the
 * same type.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace APIValidacaoINFO
{
    public class OrdenacaoTelaINFO
    {
        public int CodigoTela { get; set; }
        public List<OrdenacaoTelaINFO> ListarOrdenacao { get; set; }

        /// <summary>
        /// Leaves CodigoTela at 0, which matches no CodigoTelasEnum member because the numbering
        /// starts at 1. ListarOrdenacao stays null.
        /// </summary>
        public OrdenacaoTelaINFO() { }

        public OrdenacaoTelaINFO(int _codigoTela)
        {
            CodigoTela = _codigoTela;
        }


        /// <summary>
        /// Description holds the display text and CodigoTela takes the int value. For example, new
        /// OrdenacaoTelaINFO((int)CodigoTelasEnum.TelaRetorno) stores 5.
        /// </summary>
        public enum CodigoTelasEnum
        {
            [Description("Captura do Candidato")]
            CapturaFotoCandidato = 1,
            [Description("Captura do Profissional")]
            CapturaFotoProfissional = 2,
            [Description("Validação do Candidato")]
            CapturaDigitalCandidato = 3,
            [Description("Validação do Profissional")]
            CapturaDigitalProfissional = 4,
            [Description("Resultados")]
            TelaRetorno = 5,
            [Description("Escolha a Captura")]
            TelaEscolhaTipoCaptura = 6,
            [Description("Resultado da Consulta")]
            TelaExibicaoFoto = 7,
            [Description("Consultar Dados")]
            TelaConsultaDados = 8,
            [Description("Login")]
            Login = 9
        }
    }
}
