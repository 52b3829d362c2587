namespace APIUtilidades
{
    #region References

    using APIValidacaoINFO;
    using Newtonsoft.Json;
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;

    #endregion References

    public class ConsultaNoDetranApi
    {
        #region Interno

        #region Public Methods

        public bool Consulta(JsonEntradaSolicitacaoDetran solicitacaoDetran)
        {
            // Create new HTTP client.
            using (var client = new HttpClient())
            {
                // Create url for connect
                client.BaseAddress = new Uri(ParametrosConfiguracaoINFO.UrlBaseDetran);
                client.Timeout = TimeSpan.FromMinutes(2d);
                client.DefaultRequestHeaders.Accept.Clear();

                if (ParametrosConfiguracaoINFO.PorToken)
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", ObterToken());
                else
                {
                    client.DefaultRequestHeaders.Add("Login", ParametrosConfiguracaoINFO.LoginDetran);
                    client.DefaultRequestHeaders.Add("Senha", ParametrosConfiguracaoINFO.SenhaDetran);
                }

                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                HttpContent content = new StringContent(JsonConvert.SerializeObject(solicitacaoDetran), Encoding.UTF8, "application/json");
                // Execute o método de POST passando a URL, o Body(content) e os 
                //Parâmetros. GetAwaiter -> Obter o objeto do método de espera para
                //A tarefa.
                //GetResult porque o método de espera de exibe o resultado da tarefa.
                HttpResponseMessage messagem = client.PostAsync(ParametrosConfiguracaoINFO.MetodoParaAutorizacao, content).GetAwaiter().GetResult();

                //The IsSuccessStatusCode property gets a value that indicates whether the HTTP response was successful.
                //true if StatusCode was in the range 200-299; otherwise false.
                if (messagem.IsSuccessStatusCode)
                {
                    //ReadAsStringAsync returns the Http response messagem content as a string inside a task object.
                    JsonRetorno retorno = JsonConvert.DeserializeObject<JsonRetorno>(messagem.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                    if (retorno.codigo.Equals("0"))
                        return true;
                    else
                        throw new Exception(retorno.mensagem);
                }
                return false;
            }
        }

        public string ObterToken()
        {
            // Create new HTTP client.
            using (var client = new HttpClient())
            {
                // Seta a configuração basica.

                client.Timeout = TimeSpan.FromMinutes(2d);
                client.DefaultRequestHeaders.Accept.Clear();
                client.BaseAddress = new Uri(ParametrosConfiguracaoINFO.UrlBaseDetran);
                client.DefaultRequestHeaders.Add("Login", ParametrosConfiguracaoINFO.LoginDetran);
                client.DefaultRequestHeaders.Add("Senha", ParametrosConfiguracaoINFO.SenhaDetran);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                // Executa o método e retorna todas configurações do método.
                HttpResponseMessage messagem = client.PostAsync(ParametrosConfiguracaoINFO.MetodoParaToken, null).GetAwaiter().GetResult();

                if (messagem.IsSuccessStatusCode)
                {
                    // Obtém o token do retorno.
                    return JsonConvert.DeserializeObject<APIValidacaoINFO.JsonToken>(messagem.Content.ReadAsStringAsync().GetAwaiter().GetResult()).access_token;
                }

                return null;
            }
        }

        #endregion Public Methods

        #endregion Interno
    }
}
