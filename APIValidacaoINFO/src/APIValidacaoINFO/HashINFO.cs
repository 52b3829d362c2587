/*
 * Holds four result hash strings, facial and biometric, kept separately for professional and
 * candidate.
 */
namespace APIValidacaoINFO
{
    public class HashINFO
    {
        public string HashFacialProfissional { get; set; }
        public string HashFacialCandidato { get; set; }
        public string HashBiometriaProfissional { get; set; }
        public string HashBiometriaCandidato { get; set; }
    }
}
