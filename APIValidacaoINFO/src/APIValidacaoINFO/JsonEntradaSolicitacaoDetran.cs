namespace APIValidacaoINFO
{
    /// <summary>
    /// JSON INFO responsável por representar o json de entrada para a solicitação de URLParaFinalizacão do detran.
    /// </summary>
    public class JsonEntradaSolicitacaoDetran
    {
        /// <summary>
        /// Representa o CPF do candidato.
        /// </summary>
        public string cpfCondutor { get; set; }

        /// <summary>
        /// Representa o RENACH do candidato.
        /// </summary>
        public string renachCondutor { get; set; }

        /// <summary>
        /// Representa o CPF do profissional.
        /// </summary>
        public string cpfProfissional { get; set; }

        /// <summary>
        /// Representa a data e hora no formato "yyyy-MM-ddTHH:mm:sszz:zz"
        /// </summary>
        public string dataHora { get; set; }

        /// <summary>
        /// Representa a CFC.
        /// </summary>
        public string codigoClinicaPosto { get; set; }

        /// <summary>
        /// Representa o código do exmaes aso parâmetros informados no arquivo de configurações exames.
        /// </summary>
        public string tipoExame { get; set; }

    }
}
