/*
 * Exposes web methods that forward HTTP calls to a JSON API whose base address comes from the
 * urlAnyMarket app setting. CallApiAnyMarket checks the target URL, sends the request with token
 * and platform headers, and returns the response body or an error text. SearchCategory builds a
 * category URL and delegates to CallApiAnyMarket. Failures come back as strings starting with
 * "Erro" rather than as exceptions.
 */
using System;
using System.IO;
using System.Net;
using System.Web.Services;

namespace lormero.ConexaoNfe4
{
    /// <summary>
    /// Descrição resumida de ConexaoAnyMarket
    /// </summary>
    [WebService(Namespace = "http://www.lormero.net/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class ConexaoAnyMarket : System.Web.Services.WebService
    {
        [WebMethod]
        public string CallApiAnyMarket(string url, string token, string plataforma, string metodo, string jsonBody)
        {
            try
            {
                string urlApi = new System.Configuration.AppSettingsReader().GetValue("urlAnyMarket", typeof(string)).ToString();
                // AbsoluteUri normalizes the address before the case-insensitive prefix check. A
                // relative or malformed url makes the Uri constructor throw, and that ends in the
                // "Erro interno" branch.
                if (!new Uri(url).AbsoluteUri.StartsWith(urlApi, StringComparison.OrdinalIgnoreCase))
                    throw new InvalidOperationException("Endereço fora da API Any Market: " + url);

                var requisicaoAPI = WebRequest.Create(url) as HttpWebRequest;

                if (requisicaoAPI is null) throw new InvalidOperationException("Não foi possível criar a requisição HTTP.");

                requisicaoAPI.Method = metodo;
                requisicaoAPI.ContentType = "application/json";
                requisicaoAPI.Headers.Add("gumgaToken", token);
                requisicaoAPI.Headers.Add("platform", plataforma);

                // Se houver corpo da requisição e o método for POST ou PUT
                if (!string.IsNullOrEmpty(jsonBody) && (metodo == "POST" || metodo == "PUT"))
                {
                    // The method check is case-sensitive, so "post" sends no body. Disposing the
                    // writer closes the request stream before GetResponse is called.
                    using (var streamWriter = new StreamWriter(requisicaoAPI.GetRequestStream()))
                    {
                        streamWriter.Write(jsonBody);
                    }
                }

                // Recupera e retorna a resposta da API
                using (var respostaAPI = (HttpWebResponse)requisicaoAPI.GetResponse())
                using (var streamReader = new StreamReader(respostaAPI.GetResponseStream()))
                {
                    return streamReader.ReadToEnd();
                }
            }
            catch (WebException ex)
            {
                // Se a resposta da API não foi bem sucedida, lida com o erro
                using (var streamReader = new StreamReader(ex.Response?.GetResponseStream() ?? Stream.Null))
                {
                    // If the WebException carries a response, such as a 4xx or 5xx, the server's
                    // error body is returned. Without one, as on a connection failure, Stream.Null
                    // gives the reader an empty source and the exception message is used instead.
                    string erroMensagem = ex.Response == null ? ex.Message : streamReader.ReadToEnd();
                    return "Erro da API: " + erroMensagem;
                }
            }
            catch (Exception ex)
            {
                return "Erro interno: " + ex.Message;
            }
        }

        [WebMethod]
        public string SearchCategory(string urlAuth, string token, string plataforma, int codigoCategoria)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                string url = urlAuth;
                // Only a positive code is appended. For example, urlAuth "base/categories" with
                // code 15 becomes "base/categories/15", while 0 or a negative code queries urlAuth
                // unchanged.
                if (codigoCategoria > 0)
                {
                    if (!urlAuth.EndsWith("/")) url += "/";
                    url += codigoCategoria.ToString();
                }

                string retorno = CallApiAnyMarket(url, token, plataforma, "GET", string.Empty);
                // CallApiAnyMarket reports its own failures as prefixed text, so an empty string
                // here means a successful call with an empty body.
                return string.IsNullOrEmpty(retorno)
                    ? "Erro: não houve retorno ao solicitar as categorias da Any Market."
                    : retorno;
            }
            catch (Exception e)
            {
                return "Erro: ao buscar categorias Any Market. Detalhes: " + e.Message;
            }
        }
    }
}
