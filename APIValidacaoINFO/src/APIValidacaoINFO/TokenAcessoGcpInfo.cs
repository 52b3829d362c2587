/*
 * Static token cache for GCP calls. TokenAtivo judges whether the cached token is still usable
 * from Token, Expiracao and DataCriacao.
 */
using System;

namespace APIValidacaoINFO
{
    public static class TokenAcessoGcpInfo
    {
        /// <summary>
        /// Contém o token
        /// </summary>
        public static string Token { get; set; }
        /// <summary>
        /// Contém o tempo em segundos de expiracão do token
        /// </summary>
        public static string Expiracao { get; set; }
        /// <summary>
        /// Contém a data de criação do Token
        /// </summary>
        public static DateTime? DataCriacao { get; set; }

        /// <summary>
        /// Obtém informações se o token ainda está ativo
        /// </summary>
        public static bool TokenAtivo
        {
            // A blank or non-numeric Expiracao means inactive, and "0" means active whenever Token
            // is non-blank. Otherwise the token is active while DataCriacao plus that many seconds
            // is later than now. For example, created at 10:00 with "3600", it is active at 10:59
            // but not at 11:00. A null DataCriacao makes the lifted comparison false.
            get
            {
                if (string.IsNullOrWhiteSpace(Expiracao))
                    return false;

                if (!int.TryParse(Expiracao, out int expiracao))
                    return false;

                if (expiracao == 0)
                    return !string.IsNullOrWhiteSpace(Token);

                return DataCriacao?.AddSeconds(expiracao) > DateTime.Now;
            }
        }
    }
}
