/*
 * Check-digit validation of the lookup fields: the CPF (11 digits, two modulo-11 digits) and the
 * Renach number as typed without its UF (9 digits, the last a modulo-11 digit of the first eight).
 */
using System.Linq;

namespace APIValidacao
{
    public static class Validacoes
    {
        public static bool ValidaCPF(string pCPF)
        {
            if (string.IsNullOrWhiteSpace(pCPF))
            {
                return false;
            }
            string cpf = pCPF.Trim().Replace(".", "").Replace("-", "");
            if (cpf.Length != 11 || !cpf.All(char.IsDigit) || cpf.Distinct().Count() == 1)
            {
                return false;
            }
            return DigitoModulo11(cpf.Substring(0, 9)) == cpf[9] - '0'
                && DigitoModulo11(cpf.Substring(0, 10)) == cpf[10] - '0';
        }

        public static bool ValidaRenach(string pRenach)
        {
            if (string.IsNullOrWhiteSpace(pRenach))
            {
                return false;
            }
            string renach = pRenach.Trim();
            if (renach.Length != 9 || !renach.All(char.IsDigit) || renach.Distinct().Count() == 1)
            {
                return false;
            }
            return DigitoModulo11(renach.Substring(0, 8)) == renach[8] - '0';
        }

        /// <summary>
        /// Weights run from 2 at the last digit upwards; a remainder below 2 gives 0.
        /// </summary>
        private static int DigitoModulo11(string pDigitos)
        {
            int soma = 0;
            for (int i = 0; i < pDigitos.Length; i++)
            {
                soma += (pDigitos[i] - '0') * (pDigitos.Length + 1 - i);
            }
            int resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }
    }
}
