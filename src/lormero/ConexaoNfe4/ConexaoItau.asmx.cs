/*
 * Posts a boleto to a remote REST endpoint through a single web service call. CriarBoleto copies
 * the caller's configuration into static fields under a lock. When no token is supplied, it gets
 * an OAuth client-credentials token through GetToken. EnviarBoleto then posts the boleto, wrapped
 * in a DadosEnvio object, with an HttpClient from CriarHttpClient. Those static fields are shared
 * by all three methods, so the certificate field is filled only after GetToken has run in this
 * process. Every path through CriarBoleto returns an indented JSON string holding status, result,
 * expiry and token.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;
using lormero.ConexaoNfe4.BB;
using lormero.ConexaoNfe4.Itau;
using Newtonsoft.Json;

namespace lormero.ConexaoNfe4
{
    /// <summary>
    /// Descrição resumida de ConexaoItau
    /// </summary>
    [WebService(Namespace = "http://www.lormero.net/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class ConexaoItau : System.Web.Services.WebService
    {
        public static bool isHomologacao { get; set; }
        private static string urlRoot = "";
        private static string apiUrl = "";
        private static string clientId = "";
        private static string clientSecret = "";
        private static string developerAppKey = "";
        private static string authUrl = "";
        /// <summary>
        /// Set only by GetToken and null until a token has been fetched in this process; it is only
        /// echoed back in the response JSON.
        /// </summary>
        private static DateTime? dataHoraExpiracaoToken = null;
        private static string token = "";
        private static string caminhoFisico = "";
        /// <summary>
        /// Client certificate located by GetToken; CriarHttpClient attaches whatever this holds at
        /// the time it is called.
        /// </summary>
        private static X509Certificate2 certificate = null;
        private static string _ds_pasta = "";
        // CriarBoleto usa a configuração acima uma chamada por vez
        private static readonly object travaConfiguracao = new object();
        [WebMethod]
        public string CriarBoleto(clsItau boleto, clsConfiguracaoAPI objConfig)
        {
            // The fields are static and shared by every request, so the lock keeps one call's
            // configuration from being overwritten by another while GetToken and EnviarBoleto run.
            lock (travaConfiguracao)
            {
                isHomologacao = objConfig.Homologacao;
                urlRoot = "https://api.itau.com.br/cash_management/v2";
                apiUrl = urlRoot + "/boletos";
                authUrl = "https://sts.itau.com.br/api/oauth/token";
                clientId = objConfig.ClientID;
                clientSecret = objConfig.ClientSecret;
                developerAppKey = objConfig.AppKey;
                token = objConfig.Token;
                caminhoFisico = objConfig.CaminhoFisicoArquivo;
                _ds_pasta = objConfig.DsPasta;

                // This setting is process-wide and affects every ServicePointManager-based
                // connection, not only this call.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                try
                {
                    // A null or empty token in the configuration triggers a fetch; a non-empty one
                    // is sent exactly as given.
                    if (string.IsNullOrEmpty(token))
                        token = GetToken();

                    return EnviarBoleto(token, boleto);
                }
                catch (Exception ex)
                {
                    // Any exception ends here as BadRequest, including a missing certificate or a
                    // failed token request; error statuses from the boleto post do not throw and
                    // keep their real code.
                    var retorno = new { status = HttpStatusCode.BadRequest, result = ex.Message, exipiratin = dataHoraExpiracaoToken, token = token };
                    return JsonConvert.SerializeObject(retorno, Formatting.Indented);
                }


            }
        }
        /// <summary>
        /// Gets a token by posting client credentials over mutual TLS, using the client certificate
        /// from the machine store. It then stores the token and its expiry in the static fields and
        /// returns the token.
        /// </summary>
        public string GetToken()
        {
            ///criando a requisição
            HttpRequestMessage httprequestmessage = new HttpRequestMessage(HttpMethod.Post, authUrl);
            //chamada do store para acessar o certificado
            X509Store certStore = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            certStore.Open(OpenFlags.ReadOnly);
            certificate = null;
            // The first certificate whose friendly name is the prefix plus DsPasta wins, e.g.
            // DsPasta "loja1" looks for "CERTIFICADO_ITAU_loja1".
            foreach (var cert in certStore.Certificates)
            {
                if (cert.FriendlyName == "CERTIFICADO_ITAU_" + _ds_pasta)
                {
                    certificate = cert;
                    break;
                }
            }
            if (certificate == null)
                throw new Exception("Certificado CERTIFICADO_ITAU_" + _ds_pasta + " não encontrado.");

            //realizando a chamada http com o certificado
            HttpClientHandler httpClientHandler = new HttpClientHandler
            {
                AllowAutoRedirect = false,
                UseCookies = false,
                ClientCertificateOptions = ClientCertificateOption.Manual
            };

            // The same certificate is presented for client authentication here and later in
            // CriarHttpClient.
            httpClientHandler.ClientCertificates.Add(certificate);
            httpClientHandler.SslProtocols = System.Security.Authentication.SslProtocols.Tls12;
            HttpClient httpClient = new HttpClient(httpClientHandler);

            var formContent = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", "client_credentials"),
                new KeyValuePair<string, string>("client_id", clientId),
                new KeyValuePair<string, string>("client_secret", clientSecret)
            };

            var content = new FormUrlEncodedContent(formContent);
            httprequestmessage.Content = content;

            string responseToken = string.Empty;

            try
            {
                HttpResponseMessage respostaHttp = httpClient.SendAsync(httprequestmessage).Result;
                // A non-2xx reply throws here, and the rethrow below lets CriarBoleto turn it into
                // its error JSON.
                respostaHttp.EnsureSuccessStatusCode();
                responseToken = respostaHttp.Content.ReadAsStringAsync().Result;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Erro: " + ex.Message);
                Console.WriteLine("Inner: " + ex.InnerException?.Message);
                throw;
            }

            dynamic responseData = JsonConvert.DeserializeObject(responseToken);
            // Expiry is pulled 20 seconds early on the local clock; expires_in 300 gives
            // DateTime.Now plus 280 seconds.
            dataHoraExpiracaoToken = DateTime.Now.AddSeconds(Convert.ToInt32(responseData.expires_in) - 20);
            token = responseData.access_token;
            string access_token = responseData.access_token;
            return access_token;
        }
        /// <summary>
        /// Posts the boleto to apiUrl and wraps the raw reply and its HTTP status in the JSON
        /// envelope, whatever the status.
        /// </summary>
        private string EnviarBoleto(string token, clsItau boleto)
        {

            using (HttpClient httpClient = CriarHttpClient(token))
            {
                // The JSON body takes its shape from DadosEnvio, with the boleto under its Data
                // property.
                var events = new DadosEnvio()
                {
                    Data = boleto
                };

                var content = new StringContent(JsonConvert.SerializeObject(events, Newtonsoft.Json.Formatting.Indented), Encoding.UTF8, "application/json");
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // PostAsync does not throw on error statuses, and .Result blocks the request
                // thread until the reply arrives.
                HttpResponseMessage response = httpClient.PostAsync(apiUrl, content).Result;
                string apiResponse = response.Content.ReadAsStringAsync().Result;
                var retorno = new { status = response.StatusCode, result = apiResponse, exipiratin = dataHoraExpiracaoToken, token = token };
                return JsonConvert.SerializeObject(retorno, Formatting.Indented);

            }
        }
        /// <summary>
        /// Builds a client that sends the certificate from the static field, the bearer token and a
        /// JSON Accept header; callers dispose it.
        /// </summary>
        public static HttpClient CriarHttpClient(string token)
        {
            var httpClientHandler = new HttpClientHandler
            {
                AllowAutoRedirect = false,
                UseCookies = false,
                ClientCertificateOptions = ClientCertificateOption.Manual
            };
            httpClientHandler.ClientCertificates.Add(certificate);
            httpClientHandler.SslProtocols = System.Security.Authentication.SslProtocols.Tls12;
            var httpClient = new HttpClient(httpClientHandler);

            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            // The API key header carries the client id value.
            httpClient.DefaultRequestHeaders.Add("x-itau-apikey", clientId);
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return httpClient;
        }
    }
}
