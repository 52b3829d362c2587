/*
 * Static copy of the last record lookup, shared by the whole process. It holds the answer fields
 * of ConsultaRetornoINFO plus the exam id, four capture flags and a nullable Tutela. Its CPF
 * member is spelled Cpf, and DataColeta reads DateTime.MinValue until set.
 */
using APIValidacao.INFO;
using APIValidacaoINFO;
using System;


namespace APIValidacaoINFO
{
    public static class RetornoRegistroINFO
    {
        public static int Codigo { get; set; }
        public static string Mensagem { get; set; }
        public static DateTime DataColeta { get; set; }
        public static string Nome { get; set; }
        public static string Renach { get; set; }
        public static string Cpf { get; set; }
        public static string Foto { get; set; }
        public static int IdExame { get; set; }
        public static bool CapFotoCidadao { get; set; }
        public static bool CapFotoProfissional { get; set; }
        public static bool CapBiometriaCidadao { get; set; }
        public static bool CapBiometriaProfissional { get; set; }
        public static bool? Tutela { get; set; }
    }
}
