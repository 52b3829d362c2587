/*
 * A feature entry made of a name and a command, both text.
 */
namespace APIValidacaoINFO
{
    public class FuncionalidadesINFO
    {
        public string NomeFuncionalidade { get; set; }
        public string ComandoFuncionalidade { get; set; }
    }
}
