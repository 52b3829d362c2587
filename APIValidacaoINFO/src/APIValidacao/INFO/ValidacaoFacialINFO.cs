/*
 * Face validation request with the same keys as ValidacaoBiometricaINFO. The CPF member is spelled
 * Cpf, and the image is one Foto string instead of a fingerprint list.
 */
using System;

namespace APIValidacao.INFO
{
    public class ValidacaoFacialINFO
    {
        public int TipoPessoa { get; set; }
        public string Uf { get; set; }
        public string Renach { get; set; }
        public string Cpf { get; set; }
        public int TipoEtapa { get; set; }
        public string IdMaquina { get; set; }
        public string CodPosto { get; set; }
        public DateTime DataHoraValidacao { get; set; }
        public string Foto { get; set; }
    }
}
