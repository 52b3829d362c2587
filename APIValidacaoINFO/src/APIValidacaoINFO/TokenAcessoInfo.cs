/*
 * Static cache of the non-GCP access token, with the same expiry rules as TokenAcessoGcpInfo but
 * its own separate state.
 */
using System;

namespace APIValidacaoINFO
{
    public static class TokenAcessoInfo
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
        public static  DateTime? DataCriacao { get; set; }

        /// <summary>
        /// Obtém informações se o token ainda está ativo
        /// </summary>
        public static bool TokenAtivo
        {
            // Expiracao "abc" gives false, and "0" with Token "x" gives true whatever DataCriacao
            // holds. With "300" and a creation time of 14:00, the result stays true until 14:05.
            // The comparison uses local DateTime.Now, so a DataCriacao stored in UTC would shift
            // the window.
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
