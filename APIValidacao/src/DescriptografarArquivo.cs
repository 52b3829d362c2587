/*
 * Reads and writes the program's two files in its own folder: the settings (Configuracao.dat, a
 * ConfiguracaoINFO) and the validation file (ArquivoValidacao.dat, a DadosArquivoValidacaoINFO).
 * Each holds the object as JSON, encrypted with Cryptografia under the fixed key below; non-ASCII
 * text is escaped in the JSON so that the byte-per-character decryption gives it back unchanged.
 */
using APIUtilidades;
using APIValidacaoINFO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Valid.Shared;

namespace APIValidacao
{
    public class DescriptografarArquivo
    {
        public const string ArquivoConfiguracao = "Configuracao.dat";
        public const string ArquivoValidacao = "ArquivoValidacao.dat";

        private static readonly byte[] Chave = Encoding.ASCII.GetBytes("ApiValidacao#Arquivo#K24");
        private static readonly byte[] Vetor = Encoding.ASCII.GetBytes("Valid#IV");

        public static string CaminhoArquivo(string pArquivo)
        {
            return Path.Combine(PathExtensions.GetCurrentPath(), pArquivo);
        }

        /// <summary>
        /// Null when the settings file does not exist.
        /// </summary>
        public ConfiguracaoINFO ObterConfiguracao()
        {
            return Ler<ConfiguracaoINFO>(ArquivoConfiguracao);
        }

        public DadosArquivoValidacaoINFO ObterArquivoValidacao()
        {
            return Ler<DadosArquivoValidacaoINFO>(ArquivoValidacao);
        }

        public List<ParametrosConfiguracaoINFO.ListaExame> ObterListaExames()
        {
            var lista = new List<ParametrosConfiguracaoINFO.ListaExame>();
            foreach (var exame in ObterConfiguracao()?.ListaExames ?? new List<ConfiguracaoINFO.ListaExame>())
            {
                lista.Add(new ParametrosConfiguracaoINFO.ListaExame(exame.Codigo, exame.Descricao, exame.Default));
            }
            return lista;
        }

        public void GravarConfiguracao(ConfiguracaoINFO pConfiguracao)
        {
            Gravar(ArquivoConfiguracao, pConfiguracao);
        }

        public void GravarArquivoValidacao(DadosArquivoValidacaoINFO pArquivoValidacao)
        {
            Gravar(ArquivoValidacao, pArquivoValidacao);
        }

        private T Ler<T>(string pArquivo) where T : class
        {
            string caminho = CaminhoArquivo(pArquivo);
            if (!File.Exists(caminho))
            {
                return null;
            }
            DefinirChave();
            return JsonConvert.DeserializeObject<T>(Cryptografia.DecryptString(File.ReadAllText(caminho)));
        }

        private void Gravar(string pArquivo, object pDados)
        {
            DefinirChave();
            string json = JsonConvert.SerializeObject(pDados, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii });
            File.WriteAllText(CaminhoArquivo(pArquivo), Cryptografia.EncryptString(json));
        }

        private static void DefinirChave()
        {
            Cryptografia.Key = Chave;
            Cryptografia.IV = Vetor;
        }
    }
}
