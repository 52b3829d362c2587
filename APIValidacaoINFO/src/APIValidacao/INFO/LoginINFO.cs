/*
 * LoginINFO carries both the login request (credentials, post, application, machine) and its
 * answer. LoginRetornoINFO is a static copy of the answer part only, shared by the whole process.
 */
using APIValidacaoINFO;
using System.Collections.Generic;

namespace APIValidacao.INFO
{
    public class LoginINFO
    {
        public string Login { get; set; }
        public string Senha { get; set; }
        public string CodigoPosto { get; set; }
        public string CodigoAplicacao { get; set; }
        public string IdMaquina { get; set; }
        public string CodErro { get; set; }
        public string MensagemErro { get; set; }
        public string LoginUsuario { get; set; }
        public string NomePerfil { get; set; }
        public string CPFUsuario { get; set; }
        public bool Administrador { get; set; }
        public string NomeUsuario { get; set; }
        /// <summary>
        /// Nullable, so a null value stays distinct from an explicit false.
        /// </summary>
        public bool? Tutela { get; set; }

        public IList<FuncionalidadesINFO> Funcionalidades { get; set; }
    }
}

namespace APIValidacaoINFO
{
    /// <summary>
    /// Static, so one user's login answer is held for the whole process. The CPF member is named
    /// CPFProfissional, Tutela becomes TutelaProfissional, and there is no place for credentials.
    /// </summary>
    public static class LoginRetornoINFO
    {
        public static string CodErro { get; set; }
        public static string MensagemErro { get; set; }
        public static string LoginUsuario { get; set; }
        public static string NomePerfil { get; set; }
        public static string CPFProfissional { get; set; }
        public static bool Administrador { get; set; }
        public static string NomeUsuario { get; set; }
        public static bool? TutelaProfissional { get; set; }

        public static IList<FuncionalidadesINFO> Funcionalidades { get; set; }
    }
}
