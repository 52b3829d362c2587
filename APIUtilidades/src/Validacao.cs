/*
 * Sends JSON POST requests to validation web services and wraps each response with the data source
 * it came from. ConsultarMista calls ConsultarGcp first and, when that response is not a success
 * status, repeats the request through ConsultarOnPremise; both end in ConsultarWebApi or
 * ConsultarWebApiAutenticacaoKeyCloak. The Keycloak path gets a bearer token from ObterToken or
 * ObterTokenGcp. Those keep the token in the static TokenAcessoInfo or TokenAcessoGcpInfo holders
 * and reuse it while the holder reports it active, so every caller in the process shares one token
 * per source. Every network call blocks on its task, and failures are rethrown as a plain
 * Exception holding only the deepest message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Net;
using System.Windows.Forms;
using System.Runtime.ConstrainedExecution;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Net.Security;
using Newtonsoft.Json;
using System.Net.Http;
using APIValidacao.INFO;
using APIValidacaoINFO;


namespace APIUtilidades
{
      public class Validacao
    {

        /// <summary>
        /// Inside ConsultarWebApiAutenticacaoKeyCloak, the bool parameter of the same name hides
        /// this constant, so in that method the parameter alone chooses the token source.
        /// </summary>
        private const bool gcp = true;

        /// <summary>
        /// Accepts a server certificate only when the platform reports no policy errors. It is
        /// one instance, so ConsultarWebApiAutenticacaoKeyCloak can register it once however often
        /// it runs.
        /// </summary>
        private static readonly RemoteCertificateValidationCallback validacaoCertificado =
                     delegate (
                     object sender,
                     System.Security.Cryptography.X509Certificates.X509Certificate cert,
                     System.Security.Cryptography.X509Certificates.X509Chain chain,
                     SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
 

        /// <summary>
        /// Posts json to urlCompleta and blocks until the response arrives. A non-success status is
        /// returned, not thrown, so callers must check it. With isLogin true, pToken is sent as
        /// 'Authorization: Bearer &lt;token&gt;'; otherwise it is sent in a custom 'token' header.
        /// A null pToken sends no credential at all.
        /// </summary>
        public static HttpResponseMessage ConsultarWebApi(string json, string urlCompleta, string pToken,bool isLogin=false)
        {
            try
            {
                

                using (var client = new HttpClient())
                {

                    Uri baseAddress = new Uri(urlCompleta);


                    // The configured timeout is in seconds; when it expires, the post fails and
                    // reaches the catch below like any other transport error.
                    client.Timeout = TimeSpan.FromSeconds(APIValidacaoINFO.ParametrosConfiguracaoINFO.TimeoutConsultaApi);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                    StringContent content = new StringContent(json, Encoding.UTF8, "application/json");

                    if (pToken!=null)
                    {
                        if(isLogin)
                            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + pToken);
                        else
                            client.DefaultRequestHeaders.Add("token", pToken);

                    }

                    // GetAwaiter().GetResult() blocks the calling thread until the post completes
                    // and throws the task's own exception rather than an AggregateException.
                    return client.PostAsync(baseAddress, content).GetAwaiter().GetResult();
                }
            }
            catch (Exception ex)
            {

                // Reports the deepest message available, at most two InnerException levels down:
                // when an exception wraps another that itself wraps a third, the third's message
                // is used. Callers get a plain Exception carrying only that text, without the
                // original type or stack.
                string pMensagemErro = "";

                if (ex.InnerException?.InnerException != null)
                {
                    pMensagemErro = ex.InnerException.InnerException.Message;
                }
                else if (ex.InnerException != null)
                {
                    pMensagemErro = ex.InnerException.Message;
                }
                else
                {
                    pMensagemErro = ex.Message;
                }

                throw new Exception(pMensagemErro);
            }

        }

        /// <summary>
        /// Posts json with a bearer token from ObterTokenGcp when gcp is true, or from ObterToken
        /// otherwise, and returns the response without checking its status. The token lookup runs
        /// inside the try, so a token failure reaches the caller through the same message
        /// flattening as a transport failure.
        /// </summary>
        public static HttpResponseMessage ConsultarWebApiAutenticacaoKeyCloak(string json, string urlCompleta, bool gcp = false)
        {

            try
            {

                // The callback accepts a server certificate only when the platform reports no
                // policy errors. It is registered on the process-wide ServicePointManager, so it
                // applies to every connection made through it in the application, not only to this
                // client. Removing it first keeps one registration, not one more per call.
                ServicePointManager.ServerCertificateValidationCallback -= validacaoCertificado;
                ServicePointManager.ServerCertificateValidationCallback += validacaoCertificado;
                

                using (var client = new HttpClient())
                {

                    Uri baseAddress = new Uri(urlCompleta);

                    client.BaseAddress = baseAddress;
                    client.Timeout = TimeSpan.FromSeconds(APIValidacaoINFO.ParametrosConfiguracaoINFO.TimeoutConsultaApi);
                    client.DefaultRequestHeaders.Accept.Clear();
                    // The token source is chosen on every call, but a cached token is reused while
                    // its holder reports it active, so most calls make no token request.
                    string _token = gcp ? ObterTokenGcp() : ObterToken();

                    // Defindo o token de autorização obtido e retornado.
                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _token);

                    return client.PostAsync(baseAddress, new StringContent(json, Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
                }
            }
            catch (Exception ex)
            {

                string pMensagemErro = "";

                if (ex.InnerException?.InnerException != null)
                {
                    pMensagemErro = ex.InnerException.InnerException.Message;
                }
                else if (ex.InnerException != null)
                {
                    pMensagemErro = ex.InnerException.Message;
                }
                else
                {
                    pMensagemErro = ex.Message;
                }

                throw new Exception(pMensagemErro);
            }

        }

        /// <summary>
        /// Requests an OAuth token using caller-supplied form fields. It returns (body, true) on a
        /// success status and (description, false) otherwise; for example, a 401 reply yields
        /// '&lt;url&gt;: 401 - Unauthorized' with false. Task.Run moves the async post onto the
        /// thread pool before blocking, so the await inside does not resume on the caller's
        /// synchronization context.
        /// </summary>
        public static Tuple<string, bool> busConsultaTokenAutenticacao(IEnumerable<KeyValuePair<string, string>> OAuth2PostData, string urlCompleta)
        {
            try
            {
                return Task.Run(async () => await PostFormUrlEncoded(urlCompleta, OAuth2PostData)).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                string pMensagemErro = "";
                // Only reached for failures outside PostFormUrlEncoded's own catch, which already
                // turns its errors into a false tuple. Here only one inner level is unwrapped.
                if (ex.InnerException != null)
                {
                    pMensagemErro = ex.InnerException.Message;
                }
                else
                {
                    pMensagemErro = ex.Message;
                }
                throw (new Exception(pMensagemErro));
            }

        }

        /// <summary>
        /// Posts postData form-encoded and never throws for HTTP or transport errors: both come
        /// back as a false tuple. The bool, not an exception, tells the caller whether the string
        /// is a response body or an error text.
        /// </summary>
        private static async Task<Tuple<string, bool>> PostFormUrlEncoded(string url, IEnumerable<KeyValuePair<string, string>> postData)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    using (var content = new FormUrlEncodedContent(postData))
                    {
                        // Clearing first makes Content-Type appear exactly once, with this value.
                        content.Headers.Clear();
                        content.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

                        HttpResponseMessage response = await httpClient.PostAsync(url, content);

                        if (response.IsSuccessStatusCode)
                        {
                            // Result blocks inside the async method until the body is read; the
                            // body is returned as-is for the caller to parse.
                            return new Tuple<string, bool>(response.Content.ReadAsStringAsync().Result, true);
                        }
                        else
                        {
                            return new Tuple<string, bool>(url + ": " + (int)response.StatusCode + " - " + response.StatusCode.ToString(), false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                string pMensagemErro = "";

                if (ex.InnerException?.InnerException != null)
                {
                    pMensagemErro = ex.InnerException.InnerException.Message;
                }
                else if (ex.InnerException != null)
                {
                    pMensagemErro = ex.InnerException.Message;
                }
                else
                {
                    pMensagemErro = ex.Message;
                }

                return new Tuple<string, bool>(pMensagemErro, false);
            }
        }

        /// <summary>
        /// Returns the on-premise Keycloak token, reusing the cached one while TokenAcessoInfo
        /// reports it active and non-empty. Otherwise it posts a client_credentials grant with the
        /// configured id and secret and caches the answer. It throws a plain Exception for missing
        /// configuration, transport errors and a non-success status of the token endpoint (the
        /// URL, the status code and its name, as PostFormUrlEncoded reports a refused request).
        /// </summary>
        private static string ObterToken()
        {
            try
            {
                string _urlToken = APIValidacaoINFO.ParametrosConfiguracaoINFO.UrlToken;

                // A blank URL fails before the cache check, so even a cached token is not returned
                // when no endpoint is configured.
                if (string.IsNullOrWhiteSpace(_urlToken))
                {
                    throw new InvalidOperationException("Configuração do token não preenchida ou inválida");
                }

                if (APIValidacaoINFO.TokenAcessoInfo.TokenAtivo)
                {
                    // An active holder whose token is null or empty still falls through to a new
                    // request.
                    if (APIValidacaoINFO.TokenAcessoInfo.Token?.Length > 0)
                    {
                        return APIValidacaoINFO.TokenAcessoInfo.Token;
                    }
                }

                // This is an assignment, not an addition, so TLS 1.2 becomes the only enabled
                // protocol for every later ServicePointManager connection in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                var param = new Dictionary<string, string>
                {
                    { "grant_type", "client_credentials" },
                    { "client_id", APIValidacaoINFO.ParametrosConfiguracaoINFO.ClientIdToken },
                    { "client_secret", APIValidacaoINFO.ParametrosConfiguracaoINFO.ClientSecretToken }
                };

                using (var client = new HttpClient())
                {

                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
                    client.DefaultRequestHeaders.Add("Cookie", "KEYCLOAK_LOCALE=pt-BR");

                    var content = new FormUrlEncodedContent(param);
                    using (var response = client.PostAsync(_urlToken, content).GetAwaiter().GetResult())
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            // The reply is read as dynamic JSON. A missing access_token stores an
                            // empty string, so the next call sees a token of length zero and
                            // requests a new one. Token, Expiracao and DataCriacao are written
                            // together after every successful fetch.
                            dynamic token = JsonConvert.DeserializeObject(response.Content.ReadAsStringAsync().Result);

                            APIValidacaoINFO.TokenAcessoInfo.Token = (token?.access_token) ?? string.Empty;
                            APIValidacaoINFO.TokenAcessoInfo.Expiracao = (token?.expires_in) ?? string.Empty;
                            APIValidacaoINFO.TokenAcessoInfo.DataCriacao = DateTime.Now;
                            return APIValidacaoINFO.TokenAcessoInfo.Token;
                        }

                        // A non-success status caches nothing, so the next call tries again.
                        throw new Exception(_urlToken + ": " + (int)response.StatusCode + " - " + response.StatusCode.ToString());
                    }
                }
            }
            catch (Exception pErro)
            {
                string pMensagemErro = "";

                if (pErro.InnerException?.InnerException != null)
                {
                    pMensagemErro = pErro.InnerException.InnerException.Message;
                }
                else if (pErro.InnerException != null)
                {
                    pMensagemErro = pErro.InnerException.Message;
                }
                else
                {
                    pMensagemErro = pErro.Message;
                }

                throw new Exception(pMensagemErro);
            }

        }

        /// <summary>
        /// Follows the same flow as ObterToken but with the GCP URL, client id and secret, and with
        /// its own holder TokenAcessoGcpInfo, so the two tokens are cached and refreshed
        /// independently.
        /// </summary>
        private static string ObterTokenGcp()
        {
            try
            {

                string _urlToken = APIValidacaoINFO.ParametrosConfiguracaoINFO.UrlTokenGcp;

                if (string.IsNullOrWhiteSpace(_urlToken))
                {
                    throw new InvalidOperationException("Configuração do token não preenchida ou inválida");
                }

                if (APIValidacaoINFO.TokenAcessoGcpInfo.TokenAtivo)
                {
                    if (APIValidacaoINFO.TokenAcessoGcpInfo.Token?.Length > 0)
                    {
                        return APIValidacaoINFO.TokenAcessoGcpInfo.Token;
                    }
                }

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                
                var param = new Dictionary<string, string>
                {
                    { "grant_type", "client_credentials" },
                    { "client_id", APIValidacaoINFO.ParametrosConfiguracaoINFO.ClientIdTokenGcp },
                    { "client_secret", APIValidacaoINFO.ParametrosConfiguracaoINFO.ClientSecretTokenGcp }
                };

                using (var client = new HttpClient())
                {


                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
                    client.DefaultRequestHeaders.Add("Cookie", "KEYCLOAK_LOCALE=pt-BR");

                    var content = new FormUrlEncodedContent(param);
                    using (var response = client.PostAsync(_urlToken, content).GetAwaiter().GetResult())
                    {
                        if (response.IsSuccessStatusCode)
                        {

                            dynamic token = JsonConvert.DeserializeObject(response.Content.ReadAsStringAsync().Result);

                            APIValidacaoINFO.TokenAcessoGcpInfo.Token = (token?.access_token) ?? string.Empty;
                            APIValidacaoINFO.TokenAcessoGcpInfo.Expiracao = (token?.expires_in) ?? string.Empty;
                            APIValidacaoINFO.TokenAcessoGcpInfo.DataCriacao = DateTime.Now;
                            return APIValidacaoINFO.TokenAcessoGcpInfo.Token;
                        }

                        throw new Exception(_urlToken + ": " + (int)response.StatusCode + " - " + response.StatusCode.ToString());
                    }
                }
            }
            catch (Exception pErro)
            {

                string pMensagemErro = "";

                if (pErro.InnerException?.InnerException != null)
                {
                    pMensagemErro = pErro.InnerException.InnerException.Message;
                }
                else if (pErro.InnerException != null)
                {
                    pMensagemErro = pErro.InnerException.Message;
                }
                else
                {
                    pMensagemErro = pErro.Message;
                }

                throw new Exception(pMensagemErro);
            }

        }
        /// <summary>
        /// Queries the on-premise service and tags the response as OnPremise. For
        /// TipoAutenticacao.KeyCloak it takes the Keycloak path with gcp left false, so
        /// ObterToken supplies the token and customerToken and isLogin are ignored. Every other
        /// type sends customerToken through ConsultarWebApi.
        /// </summary>
        public static ApiResponseINFO ConsultarOnPremise(string jsonParam, string url, string customerToken, APIValidacao.INFO.EnumINFO.TipoAutenticacao tipoAuth, bool isLogin = false)
        {
           
            var apiResponseInfo = new ApiResponseINFO();
            if (tipoAuth == APIValidacao.INFO.EnumINFO.TipoAutenticacao.KeyCloak)
            {
                apiResponseInfo.Response = ConsultarWebApiAutenticacaoKeyCloak(jsonParam, url);
            }
            else
            {
                apiResponseInfo.Response = ConsultarWebApi(jsonParam, url, customerToken, isLogin);
            }
            apiResponseInfo.TipoFonteDeDados = APIValidacao.INFO.EnumINFO.TipoFonteDeDados.OnPremise;

            return apiResponseInfo;
        }


        /// <summary>
        /// Always takes the Keycloak path with the GCP token and tags the result as GCP. Errors
        /// propagate as the flattened Exception from ConsultarWebApiAutenticacaoKeyCloak.
        /// </summary>
        public static ApiResponseINFO ConsultarGcp(string jsonParam, string urlGcp)
        {
            
            return new ApiResponseINFO
            {
                Response =  ConsultarWebApiAutenticacaoKeyCloak(jsonParam, urlGcp, true),
                TipoFonteDeDados = APIValidacao.INFO.EnumINFO.TipoFonteDeDados.Gcp
            };
        }

        /// <summary>
        /// Tries GCP first and returns its response when the status is a success. Any non-success
        /// status, 400 included, sends the same json to the on-premise URL and returns that
        /// response instead, tagged as OnPremise. An exception from the GCP attempt propagates at
        /// once, so no on-premise attempt follows it.
        /// </summary>
        public static ApiResponseINFO ConsultarMista(string jsonParam, string urlOnPremise, string urlGcp, string customerToken, APIValidacao.INFO.EnumINFO.TipoAutenticacao tipoAuth, bool isLogin = false)
        {
            var apiResponseInfo = new ApiResponseINFO();

            // Irá sempre tentar consultar em GCP e retornar o resultado caso tenha sido bem sucedido
            apiResponseInfo = ConsultarGcp(jsonParam, urlGcp);

            if (apiResponseInfo is null || 
                !apiResponseInfo.Response.IsSuccessStatusCode || 
                apiResponseInfo.Response.StatusCode == HttpStatusCode.BadRequest)
            {
                apiResponseInfo = ConsultarOnPremise(jsonParam, urlOnPremise, customerToken, tipoAuth, isLogin);
            }

            return apiResponseInfo;
        }
    }
}
