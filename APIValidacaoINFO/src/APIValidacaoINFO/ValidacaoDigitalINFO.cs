/*
 * Holds one fingerprint validation request as plain settable properties: the person's type and
 * identifiers, the step, the requesting machine and site, the time, and the print used.
 */
using System;

namespace APIValidacaoINFO
{
    public class ValidacaoDigitalINFO
    {
        /// <summary>
        /// Typed as int rather than TipoPessoaEnum, so any number is accepted here.
        /// </summary>
        public int tipoPessoa { get; set; } // 1 = Candidato, 2 = Entidade

        public string renach { get; set; }
        public string cpf { get; set; }

        public int tipoEtapa { get; set; }

        // ID da máquina requisitante do web service
        public string IdMaquina { get; set; }

        // Codigo do posto que esta usando o IH.
        public string CodPosto { get; set; }

        public DateTime dataHoraValidacao { get; set; }

        // DigitalINFO utilizado para validacao
        public APIValidacao.INFO.DigitalINFO digital { get; set; }
    }
}
