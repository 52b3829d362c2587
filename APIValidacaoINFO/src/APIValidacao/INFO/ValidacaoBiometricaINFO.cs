/*
 * Fingerprint validation request: person, state, Renach, CPF, stage, machine, post, timestamp and
 * the captured fingerprints. ValidacaoBiometricaRetorno holds the answer in the same object, and
 * TipoPessoa and TipoEtapa are ints.
 */
using System;
using System.Collections.Generic;

namespace APIValidacao.INFO
{
    public class ValidacaoBiometricaINFO
    {
        public int TipoPessoa { get; set; }
        public string Uf { get; set; }
        public string Renach { get; set; }
        public string CPF { get; set; }
        public int TipoEtapa { get; set; }
        public string IdMaquina { get; set; }
        public string CodPosto { get; set; }
        public DateTime DataHoraValidacao { get; set; }
        public List<DigitalINFO> Digital { get; set; }
        public ValidacaoBiometricaRetornoINFO ValidacaoBiometricaRetorno { get; set; }
    }
}
