/*
 * Fingerprint validation answer with the same five members as ValidacaoFacilRetornoINFO. Taxa is a
 * decimal, not a double.
 */
namespace APIValidacao.INFO
{
    public class ValidacaoBiometricaRetornoINFO
    {
        public int Codigo { get; set; } // Requisição.
        public string Mensagem { get; set; } // Requisição.
        public bool Reconhecido { get; set; } // Bool
        public decimal Taxa { get; set; } // Valor recuperado da validação.
        public string Hash { get; set; } // Valor recuperado da validação.
    }
}
