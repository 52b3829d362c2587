/*
 * Root of the final submission. It joins the candidate and professional parts with CFC, an int
 * stage and the user.
 */
namespace APIValidacaoINFO
{
    public class JsonFinalizar
    {
        public FinalizarCandidato Cidadao { get; set; }
        public FinalizarProfissonal Profissonal { get; set; }
        public string CFC { get; set; }
        public int Etapa { get; set; }
        public string Usuario { get; set; }
    }

}
