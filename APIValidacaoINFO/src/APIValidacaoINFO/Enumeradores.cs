/*
 * Enumerations for person type, capture quality, match result and validation mode, each with
 * explicit numbers; QualidadeCaptura skips 3 and TipoValidacaoIHEnum skips 4.
 */
namespace APIValidacaoINFO
{
    /// <summary>
    /// Uses the same 1 and 2 stored in ValidacaoDigitalINFO.tipoPessoa.
    /// </summary>
    public enum TipoPessoaEnum
    {
        Candidato = 1,
        Entidade = 2
    }

    public enum QualidadeCaptura
    {
        Baixa = 0,
        Media = 1,
        Alta = 2,
        Impossível_extrair_informacoes = 4,
        NaoInformado = 5
    }

    public enum TipoMatchEnum
    {
        Positivo = 0,
        Negativo = 1,
        NaoValidado = 2,
        IH_Match = 3,
        IH_TelaValidacao = 4
    }

    public enum TipoValidacaoIHEnum
    {
            Validacao_Legado = 0,
            Validacao_somente_Digital = 1,
            Validacao_somente_Facial = 2,
            Validacao_Mista = 3,
            Validacao_Mista_Facial = 5,
            Validacao_Coleta_Biometrica = 6,
            semLista = 7,
            comLista = 8,
            sobLista = 9
    }

}
