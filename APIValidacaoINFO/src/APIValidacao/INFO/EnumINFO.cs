/*
 * Groups the shared enumerations: finger numbering, lookup return codes, exam stages, validation
 * outcomes, person type, authentication mode and data source. Several enums number the same idea
 * differently, so values must not be cast from one enum to another. For example, NaoValidado is 2
 * in TipoRetornoValidacaoPadrao but 0 in TipoRetornoValidacao. CodigoRetornoConsulta keeps 0 to 8
 * for specific outcomes and uses 999 and -1 as catch-alls. TipoPessoa numbers Candidato 0 and
 * Profissional 1 implicitly, and TipoFonteDeDados runs OnPremise 0, Gcp 1, Mista 2. The
 * Description attributes give display text that can be read through System.ComponentModel.
 */
using System.ComponentModel;

namespace APIValidacao.INFO
{
    /// <summary>
    /// A class used only as a container for the nested enums; it has no members of its own.
    /// </summary>
    public class EnumINFO
    {
        /// <summary>
        /// Coleta biométrica dos 10 dedos que o validador recupera da catraca o qual indica cada um deles.
        /// </summary>
        public enum Biometrias
        {
            /// <summary>
            /// Values 1 to 9 run from the right thumb to the left ring finger. MínimoEsquerdo takes
            /// 0 where BiometriasDDigital uses 10, so in this enum every digit from 0 to 9 names
            /// exactly one finger.
            /// </summary>
            PolegarDireito = 1,
            IndicadorDireito = 2,
            MédioDireito = 3,
            AnelarDireito = 4,
            MínimoDireito = 5,
            PolegarEsquerdo = 6,
            IndicadorEsquerdo = 7,
            MédioEsquerdo = 8,
            AnelarEsquerdo = 9,
            MínimoEsquerdo = 0
        }
        /// <summary>
        /// Coleta biométrica dos 10 dedos que o validador recupera da catraca o qual indica cada um deles.
        /// </summary>
        public enum BiometriasDDigital
        {
            POLEGARDIREITO = 1,
            INDICADORDIREITO = 2,
            MEDIODIREITO = 3,
            ANULARDIREITO = 4,
            MINIMODIREITO = 5,
            POLEGARESQUERDO = 6,
            INDICADORESQUERDO = 7,
            MEDIOESQUERDO = 8,
            ANULARESQUERDO = 9,
            MINIMOESQUERDO = 10,
            /// <summary>
            /// ANOMALIA uses -1, outside the 1 to 10 finger range, so it never collides with a real
            /// finger.
            /// </summary>
            ANOMALIA = -1
        }

        /// <summary>
        /// Código de retorno da consulta de informações do órgão de emissão.
        /// </summary>
        public enum CodigoRetornoConsulta
        {
            // Processo encontrado.
            ProcessoEncontrado = 0,
            // Não foi informado nenhum dados para consulta (CPF e RENACH vazios)
            DadosNaoInformados = 1,
            // Voz Funcionário inválida/inexistente.
            InformacaoIncorreta = 2,
            // Processo não encontrado.
            ProcessoNaoEncontrado = 3,
            // O número máximo de solicitações (5) foram atingidas para o RENACH solicitado.
            QuantidadeSolicitacoesExcedida = 4,
            // Processo não liberado para fazer a leitura da fotografia e biometria (Não é uma obrigação que tenha estas informações)
            ProcessoNaoLiberado = 5,
            // Imagem tamanho não permitido.
            TamanhoImagemNaoPermitido = 6,
            // Falha ao obter tamanho da imagem.
            FalhaAoObterTamanhoImagem = 7,
            // Processo não Encontrado (Processo Encontrado Mais não contem biometria)
            SemDigitais = 8,
            // Erro interno.
            ErroInterno = 999,
            // Erros diversos.
            Outros = -1
        }

        /// <summary>
        /// Etapas possíveis de validação.
        /// </summary>
        public enum Etapas
        {
            /// <summary>
            /// Only Medico is given an explicit value and the rest count up from it: Psicotecnico
            /// is 1, PraticoMoto 3 and SimuladorAutomovel 6. Inserting a member in the middle would
            /// shift every later value.
            /// </summary>
            Medico = 0,
            Psicotecnico,
            PraticoAutomovel,
            PraticoMoto,
            Legislativo,
            Recaptura,
            SimuladorAutomovel
        }

        /// <summary>
        /// Retorno da consulta de informações do CNH contra o REST Service
        /// </summary>
        public enum TipoRetornoValidacaoPadrao
        {
            /// <summary>
            /// Este status indica erro no processamento das informações antes de retornar um valor válido.
            /// </summary>
            FalhaValidacao = -1,
            /// <summary>
            /// Condutor validado.
            /// </summary>
            VerificacaoOk = 1,
            /// <summary>
            /// A validação da coleta biométrica não foi - necessariamente - efetuada.
            /// </summary>
            NaoValidado = 2,
            /// <summary>
            /// O RENACH informado é inválido.
            /// </summary>
            RenachInexistente = 3,
            /// <summary>
            /// CPF inválido.
            /// </summary>
            CPFInexistente = 4,
            /// <summary>
            /// Impressão digital detectada como verde.
            /// </summary>
            DedoVerde = 5,
            /// <summary>
            /// No caso de outros retornos, como problemas na consulta do CNH.
            /// </summary>
            Outros = 6,
            /// <summary>
            /// Ocorreu algum porblema durante a consulta das informações via REST.
            /// </summary>
            ValidacaoOffline = 9,

            /// <summary>
            /// Validacao Profissional não validado.
            /// </summary>
            ProfissionalNaoValidado = 7,
            /// <summary>
            /// DigitalNaoAptaParaValidacao is 10 here but 1 in TipoRetornoValidacao.
            /// </summary>
            DigitalNaoAptaParaValidacao = 10,
            ErroFinalizar = 98,
            /// <summary>
            /// ErroFinalizar 98, CanceladaUsuario 99 and ErroIntegracaoDetran 100 sit apart from
            /// the outcome values -1 to 10.
            /// </summary>
            CanceladaUsuario = 99,
            ErroIntegracaoDetran = 100
        }

        /// <summary>
        /// Tipo de Consulta.
        /// </summary>
        public enum TipoPessoa
        {
            /// <summary>
            /// Condutor
            /// </summary>
            Candidato,

            /// <summary>
            /// Profissional do DETRAN
            /// </summary>
            Profissional
        }

        /// <summary>
        /// Tipo de retorno da validação biométrica.
        /// </summary>
        public enum TipoRetornoValidacao
        {
            /// <summary>
            /// Impressão passada não foi validada, pois existem impressões melhores disponíveis.
            /// </summary>
            NaoValidado = 0,

            /// <summary>
            /// Vários cenários que indicam que a digital não é apta para validação.
            /// </summary>
            DigitalNaoAptaParaValidacao = 1,

            /// <summary>
            /// Digital validada.
            /// </summary>
            VerificacaoOk = 2
        }

        /// <summary>
        /// Como o usuário deve autenticar as requisições
        /// </summary>
        public enum TipoAutenticacao
        {
            /// <summary>
            /// Deve autenticar utilizando a token antiga
            /// </summary>
            [Description("Token")]
            Token,

            /// <summary>
            /// Deve autenticar utilizando a key cloak
            /// </summary>
            [Description("Key Cloak")]
            KeyCloak
        }

        /// <summary>
        /// Em qual ambiente o validador deve buscar os dados
        /// </summary>
        public enum TipoFonteDeDados
        {
            /// <summary>
            /// Algoritmos e dados guardados no ambiente on premisse da empresa
            /// </summary>
            [Description("On-premise")]
            OnPremise,

            /// <summary>
            /// Algoritmos e dados guardados na nuvem GCP
            /// </summary>
            [Description("GCP")]
            Gcp,

            /// <summary>
            /// Ambos: dados utilizados do on premises e validações realizadas no GCP (demais aplicações secundárias/consultas
            /// aconterão utilizando exclusivamente algoritmos do on-premise.
            /// </summary>
            [Description("Fonte Mista de dados (Ambas)")]
            Mista,

            /// <summary>
            /// Sem conexão: nenhuma requisição é feita
            /// </summary>
            [Description("Offline")]
            FonteOffLine
        }
    }
}
