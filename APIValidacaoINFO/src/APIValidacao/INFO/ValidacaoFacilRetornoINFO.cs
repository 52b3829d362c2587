/*
 * Face validation answer shaped exactly like ValidacaoBiometricaRetornoINFO, yet a separate type,
 * so one cannot be assigned to the other.
 */
namespace APIValidacao.INFO
{
    public class ValidacaoFacilRetornoINFO
    {
        public int Codigo { get; set; } // Requisição.
        public string Mensagem { get; set; } // Requisição.
        public bool Reconhecido { get; set; } // Bool
        public decimal Taxa { get; set; } // Valor recuperado da validação.
        public string Hash { get; set; } // Valor recuperado da validação.
    }
}
