/*
 * Creates and changes boletos through a REST API that uses OAuth client-credentials tokens.
 * CriarBoleto loads endpoints and credentials from the request into static fields, fetches a token
 * with ObterToken when none was supplied, and then posts through EnviarBoleto. AlteracaoBoletoBB
 * reuses the token, environment and host those fields still hold from earlier calls. Both methods
 * hold travaConfiguracao for their whole body and return the status, body, token expiry and token
 * as indented JSON.
 */
using lormero.ConexaoNfe4.BB;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Services;

namespace lormero.ConexaoNfe4
{
    /// <summary>
    /// Descrição resumida de ConexaoBB
    /// </summary>
    [WebService(Namespace = "http://www.lormero.net/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class ConexaoBB : System.Web.Services.WebService
    {

        /// <summary>
        /// This is static, so the environment chosen by the last CriarBoleto applies to every later
        /// request in the process, including AlteracaoBoletoBB.
        /// </summary>
        public static bool isHomologacao { get; set; }
        private static string urlRoot = "";
        private static string apiUrl = "";
        private static string clientId = "";
        private static string clientSecret = "";
        private static string developerAppKey = "";
        private static string authUrl = "";
        /// <summary>
        /// Only ObterToken sets this, so it keeps its old value, or null, when the caller supplies
        /// the token.
        /// </summary>
        private static DateTime? dataHoraExpiracaoToken = null;
        private static string token = "";
        // CriarBoleto e AlteracaoBoletoBB usam a configuração acima uma chamada por vez
        private static readonly object travaConfiguracao = new object();

        [WebMethod]
        public string CriarBoleto(clsBancoBrasilAPI boleto, clsConfiguracaoAPI objConfig)
        {
            lock (travaConfiguracao)
            {
                isHomologacao = objConfig.Homologacao;

                urlRoot = isHomologacao ? "api.hm.bb.com.br" : "api.bb.com.br";
                // apiUrl is rebuilt here on every call because EnviarBoleto appends the app key to
                // it. Without this reset, keys would pile up across calls.
                apiUrl = "https://" + urlRoot + "/cobrancas/v2/boletos";
                authUrl = isHomologacao ? "https://oauth.hm.bb.com.br/oauth/token" : "https://oauth.bb.com.br/oauth/token";

                clientId = objConfig.ClientID;
                clientSecret = objConfig.ClientSecret;
                developerAppKey = objConfig.AppKey;
                token = objConfig.Token;

                try
                {
                    // A supplied token is used as given, without comparing it to the stored
                    // expiry. An empty one triggers a new client-credentials request.
                    if (string.IsNullOrEmpty(token))
                        token = ObterToken();
                    return EnviarBoleto(token, boleto);
                }
                catch (Exception ex)
                {
                    // Any failure, including a non-success token response raised by
                    // EnsureSuccessStatusCode, is reported as BadRequest with the exception
                    // message, in the same JSON shape as a normal reply.
                    var objRetorno = new { StatusCode = HttpStatusCode.BadRequest, Conteudo = ex.Message, TokenExpiraEm = dataHoraExpiracaoToken, TokenGerado = token };
                    return JsonConvert.SerializeObject(objRetorno, Formatting.Indented);
                }
            }
        }

        private static string EnviarBoleto(string token, clsBancoBrasilAPI boleto)
        {
            using (var httpClient = CriarHttpClient(token))
            {
                var content = new StringContent(JsonConvert.SerializeObject(boleto), Encoding.UTF8, "application/json");

                // Homologation uses the gw-app-key query parameter and production uses
                // gw-dev-app-key.
                string tipoKey = isHomologacao ? "?gw-app-key=" : "?gw-dev-app-key=";
                apiUrl += tipoKey + developerAppKey;

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // .Result blocks until the reply arrives. A non-success status is not thrown; it
                // is returned in StatusCode with the body in Conteudo.
                var response = httpClient.PostAsync(apiUrl, content).Result;

                var objRetorno = new { StatusCode = response.StatusCode, Conteudo = response.Content.ReadAsStringAsync().Result, TokenExpiraEm = dataHoraExpiracaoToken, TokenGerado = token };

                return JsonConvert.SerializeObject(objRetorno, Formatting.Indented);
            }
        }

        public static string ObterToken()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            using (var httpClient = new HttpClient())
            {
                var request = new HttpRequestMessage(HttpMethod.Post, authUrl);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                request.Content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("grant_type", "client_credentials"),
                    new KeyValuePair<string, string>("scope", "cobrancas.boletos-info cobrancas.boletos-requisicao"),
                });

                // Credentials are sent as HTTP Basic auth: "id:secret" is encoded as UTF-8 and
                // then Base64.
                var authHeader = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{clientId}:{clientSecret}"));
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", authHeader);

                var response = httpClient.SendAsync(request).Result;
                response.EnsureSuccessStatusCode();

                var responseContent = response.Content.ReadAsStringAsync().Result;
                dynamic parsedResponse = JsonConvert.DeserializeObject(responseContent);
                // The expiry is recorded 20 seconds early, so expires_in 600 gives now plus 580
                // seconds. The new token is also stored in the static field for later calls.
                dataHoraExpiracaoToken = DateTime.Now.AddSeconds(Convert.ToInt32(parsedResponse.expires_in) - 20);
                token = parsedResponse.access_token;
                return parsedResponse.access_token;
            }
        }

        /// <summary>
        /// The caller owns and disposes the returned client. Every request sent through it carries
        /// the bearer token and accepts JSON.
        /// </summary>
        public static HttpClient CriarHttpClient(string token)
        {
            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Add("Authorization", $"Bearer {token}");
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return httpClient;
        }


        [WebMethod]
        public string AlteracaoBoletoBB(string nroDoc, string id, string numeroConvenio, string appKey)
        {
            lock (travaConfiguracao)
            {
                string strRetorno = string.Empty;

                try
                {
                    // This relies on the token, authUrl, credentials, urlRoot and isHomologacao
                    // left by an earlier CriarBoleto in the same process.
                    if (string.IsNullOrEmpty(token))
                        token = ObterToken();

                    using (var httpClient = CriarHttpClient(token))
                    {
                        string tipoKey = isHomologacao ? "?gw-app-key=" : "?gw-dev-app-key=";
                        // The PATCH sets indicadorAlterarSeuNumero to "S" and makes nroDoc the new
                        // codigoSeuNumero of boleto id. The app key comes from the argument, not
                        // from the stored developerAppKey.
                        var alteracao = new { numeroConvenio = numeroConvenio, indicadorAlterarSeuNumero = "S", alteracaoSeuNumero = new { codigoSeuNumero = nroDoc } };
                        var request = new HttpRequestMessage(new HttpMethod("PATCH"), "https://" + urlRoot + "/cobrancas/v2/boletos/" + id + tipoKey + appKey);
                        request.Content = new StringContent(JsonConvert.SerializeObject(alteracao), Encoding.UTF8, "application/json");

                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        var response = httpClient.SendAsync(request).Result;

                        var objRetorno = new { StatusCode = response.StatusCode, Conteudo = response.Content.ReadAsStringAsync().Result, TokenExpiraEm = dataHoraExpiracaoToken, TokenGerado = token };
                        strRetorno = JsonConvert.SerializeObject(objRetorno, Formatting.Indented);
                    }
                }
                catch (Exception ex)
                {
                    var objRetorno = new { StatusCode = HttpStatusCode.BadRequest, Conteudo = ex.Message, TokenExpiraEm = dataHoraExpiracaoToken, TokenGerado = token };
                    strRetorno = JsonConvert.SerializeObject(objRetorno, Formatting.Indented);
                }

                // Both the success path and the failure path fill strRetorno, so a single return
                // inside the lock serves both.
                return strRetorno;
            }
        }
    }
}
