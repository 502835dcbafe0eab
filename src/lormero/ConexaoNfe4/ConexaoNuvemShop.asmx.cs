/*
 * Exposes ASMX web methods that pass catalog, stock, order and invoice operations to the Nuvem
 * Shop REST API and return the outcome as a string instead of throwing. Each method sets TLS 1.2
 * and builds the final address by appending identifiers to the base URL the caller supplies. It
 * then calls CreateWebRequest, which sets the HTTP method, the Authentication header and the user
 * agent, and writes any JSON body. The request then goes to GetApiResponse, which returns the body
 * text, or to GetApiStatusCode, which returns only the HTTP status. No state is kept between
 * calls: every credential and base URL arrives as a parameter, and every exception becomes an
 * error message.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Linq;
using System.Web.Services;
using System.ComponentModel;
using System.Data.SqlClient;



namespace lormero.ConexaoNfe4
{
    /// <summary>
    /// Integração com Nuvem Shop 
    /// </summary>
    [WebService(Namespace = "http://www.lormero.net/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]

    public class ConexaoNuvemShop : System.Web.Services.WebService
    {
        /// <summary>
        /// Returns the raw JSON text from the categories endpoint. When the body is empty or the
        /// call fails, it returns a message starting with "Erro". Callers can tell the two apart
        /// only by the text.
        /// </summary>
        [WebMethod]
        public string SearchCategory(string urlAuth, string appToken, string yourAppName, int codigoCategoria)
        {
            try
            {
                // SecurityProtocol is a process-wide static setting, so this assignment affects
                // every outgoing request in the application domain, not just this one.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // A code of zero or less leaves the base address unchanged, so the whole category
                // list is requested. A code of 12 turns the base into base + "/12" for that single
                // category.
                if (codigoCategoria > 0)
                    urlAuth += "/" + Convert.ToString(codigoCategoria);
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "GET", String.Empty);
                var response = GetApiResponse(httpWebRequest);

                if (!string.IsNullOrEmpty(response))
                    return response;
                else
                    return "Erro: não houve retorno ao solicitar as categorias da Nuvem Shop.";

            }
            catch (Exception ex)
            {
                return "Erro: ao buscar categorias Nuvem Shop. Detalhes: " + ex.Message;
            }
        }


        /// <summary>
        /// Cria uma requisição WebRequest com os headers e configurações necessárias.
        /// </summary>
        /// <param name="url">URL da requisição.</param>
        /// <param name="appToken">Token de autenticação da aplicação.</param>
        /// <param name="userAgent">User-Agent para a requisição.</param>
        /// <param name="method">Método HTTP (GET, POST, PUT, etc.).</param>
        /// <param name="body">Corpo da requisição (usado em métodos como POST ou PUT).</param>
        /// <returns>Instância de HttpWebRequest configurada.</returns>
        private HttpWebRequest CreateWebRequest(string url, string appToken, string userAgent, string method, string body)
        {
            // Converte o WebRequest em HttpWebRequest para evitar null reference
            if (!(WebRequest.Create(url) is HttpWebRequest httpWebRequest))
                throw new InvalidOperationException("Falha ao criar requisição HTTP.");

            httpWebRequest.Method = method;
            // The token goes in a header named Authentication, exactly as written. The caller's
            // value is sent unchanged, with no prefix added.
            httpWebRequest.Headers.Add("Authentication", appToken);

            // Pack requests carry no body, so the branch below that sets the content type is
            // skipped for them. This line still marks them as JSON.
            if (url.Contains("/pack") && method == "POST")
                httpWebRequest.ContentType = "application/json";

            httpWebRequest.UserAgent = userAgent;

            // An empty body, or a GET or DELETE, skips writing entirely. No content type is then
            // set unless the pack rule above applied.
            if (!string.IsNullOrEmpty(body) && (method == "POST" || method == "PUT"))
            {
                // ContentType must be set before GetRequestStream is called, because
                // HttpWebRequest rejects header changes once the request stream is open.
                httpWebRequest.ContentType = "application/json";
                // Opening the request stream connects and sends the body here, before the request
                // is returned. The caller then only has to fetch the response.
                using (StreamWriter writer = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    writer.Write(body);
                    writer.Flush();
                    writer.Close();
                }
            }

            return httpWebRequest;
        }

        /// <summary>
        /// Obtém a resposta de uma requisição HTTP.
        /// </summary>
        /// <param name="webRequest">Instância do HttpWebRequest.</param>
        /// <returns>Resposta da API como string.</returns>
        private string GetApiResponse(HttpWebRequest webRequest)
        {
            // Converte o WebResponse em HttpWebResponse para evitar null reference
            using (HttpWebResponse httpWebResponse = webRequest.GetResponse() as HttpWebResponse)
            {
                // The as-cast gives null only if the response is not an HttpWebResponse. This
                // check turns that case into an explicit exception instead of a later null
                // dereference.
                if (httpWebResponse == null)
                    throw new InvalidOperationException("A resposta da API é nula.");

                using (StreamReader reader = new StreamReader(httpWebResponse.GetResponseStream() ?? throw new InvalidOperationException("O stream de resposta é nulo.")))
                {
                    // Reads the whole body as one string, using StreamReader's default UTF-8
                    // decoding. The reader and the response are both disposed on return.
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Posts the product JSON to the base URL exactly as given. Here an empty response counts
        /// as success, and any non-empty body is returned unchanged, which is the reverse of the
        /// search methods.
        /// </summary>
        [WebMethod]
        public string CreateProduct(string urlAuth, string appToken, string yourAppName, string bodyProduct)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "POST", bodyProduct);
                var response = GetApiResponse(httpWebRequest);

                if (string.IsNullOrEmpty(response))
                    return "Produto publicado com sucesso na Nuvem Shop.";
                else
                    return response;
            }
            catch (Exception ex)
            {
                return "Erro: ao publicar produto na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }

        /// <summary>
        /// Obtém o código de status de uma resposta HTTP.
        /// </summary>
        /// <param name="webRequest">Instância do HttpWebRequest.</param>
        /// <returns>Código de status da API.</returns>
        private HttpStatusCode GetApiStatusCode(HttpWebRequest webRequest)
        {
            // Converte o WebResponse em HttpWebResponse para evitar null reference
            using (HttpWebResponse httpWebResponse = webRequest.GetResponse() as HttpWebResponse)
            {
                if (httpWebResponse == null)
                    throw new InvalidOperationException("A resposta da API é nula.");

                // Only the status is read; the body is discarded when the response is disposed.
                // GetResponse raises WebException for 4xx and 5xx replies, so callers meet those
                // in their catch block rather than as a returned status.
                return httpWebResponse.StatusCode;
            }
        }

        /// <summary>
        /// Follows the same flow as CreateProduct: the variant JSON is posted to the base URL
        /// unchanged, and an empty reply is reported as success.
        /// </summary>
        [WebMethod]
        public string CreateVariants(string urlAuth, string appToken, string yourAppName, string bodyProductVariants)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "POST", bodyProductVariants);
                var response = GetApiResponse(httpWebRequest);

                if (string.IsNullOrEmpty(response))
                    return "Variação publicado com sucesso na Nuvem Shop.";
                else
                    return response;
            }
            catch (Exception ex)
            {
                return "Erro: ao publicar variantes do produtos na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }

        /// <summary>
        /// Sends the JSON with PUT and judges the result only by status. Exactly 200 counts as
        /// success, while other non-error codes such as 204 produce the "Status:" message.
        /// </summary>
        [WebMethod]
        public string UpdateProduct(string urlAuth, string appToken, string yourAppName, string bodyUpdateProduct)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "PUT", bodyUpdateProduct);
                var statusCode = GetApiStatusCode(httpWebRequest);

                if (statusCode == System.Net.HttpStatusCode.OK)
                    return "Produto alterado com sucesso na Nuvem Shop.";
                else
                    return $"Erro ao alterar produto na Nuvem Shop. Status: {statusCode}";
            }
            catch (Exception ex)
            {
                return "Erro: ao alterar produto na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }

        /// <summary>
        /// Uses the same PUT-and-status flow as UpdateProduct, posting to whatever base URL the
        /// caller built for the variants.
        /// </summary>
        [WebMethod]
        public string UpdateVariants(string urlAuth, string appToken, string yourAppName, string bodyUpdateVariants)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "PUT", bodyUpdateVariants);
                var statusCode = GetApiStatusCode(httpWebRequest);

                if (statusCode == System.Net.HttpStatusCode.OK)
                    return "Variante alterado com sucesso na Nuvem Shop.";
                else
                    return $"Erro ao alterar Variante na Nuvem Shop. Status: {statusCode}";
            }
            catch (Exception ex)
            {
                return "Erro: ao alterar Variante na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }


        [WebMethod]
        public string DeleteProduct(string urlAuth, string appToken, string yourAppName, int codigoProduto)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // The id is always appended, so 0 still produces base + "/0". With 55, the DELETE
                // goes to base + "/55".
                urlAuth += "/" + Convert.ToString(codigoProduto);
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "DELETE", String.Empty);
                var statusCode = GetApiStatusCode(httpWebRequest);
                if (statusCode == System.Net.HttpStatusCode.OK)
                    return "Produto deletado com sucesso na Nuvem Shop.";
                else
                    return $"Erro ao deletar produto na Nuvem Shop. Status: {statusCode}";
            }
            catch (Exception ex)
            {
                return "Erro: ao deletar produto na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }

        [WebMethod]
        public string DeleteVariants(string urlAuth, string appToken, string yourAppName, int codigoProduto, int codigoVariante)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // Builds base/product/variant. For example, product 55 and variant 7 give base +
                // "/55/7".
                urlAuth += "/" + Convert.ToString(codigoProduto) + "/" + Convert.ToString(codigoVariante);
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "DELETE", String.Empty);
                var statusCode = GetApiStatusCode(httpWebRequest);
                if (statusCode == System.Net.HttpStatusCode.OK)
                    return "Variante deletado com sucesso na Nuvem Shop.";
                else
                    return $"Erro ao deletar variante na Nuvem Shop. Status: {statusCode}";
            }
            catch (Exception ex)
            {
                return "Erro: ao deletar variante na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }


        [WebMethod]
        public string CreateImageProduct(string urlAuth, string appToken, string yourAppName, int codigoProduto, string jsonImage)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // For example, product 55 posts the image JSON to base + "/55/images".
                urlAuth += "/" + Convert.ToString(codigoProduto) + "/images";
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "POST", jsonImage);
                var statusCode = GetApiStatusCode(httpWebRequest);

                // Both 200 and 201 count as success here. The other status-checked methods accept
                // only 200.
                if (statusCode == System.Net.HttpStatusCode.OK || statusCode == System.Net.HttpStatusCode.Created)
                    return "Imagem vinculada ao produto com sucesso na Nuvem Shop.";
                else
                    return $"Erro ao vincular imagem ao produtona na Nuvem Shop. Status: {statusCode}";
            }
            catch (Exception ex)
            {
                return "Erro: ao vincular imagem ao produto na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }

        [WebMethod]
        public string SearchProducts(string urlAuth, string appToken, string yourAppName, string codigoSKU)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // The SKU text is appended to the path exactly as given. A null SKU converts to
                // null, leaving base + "/".
                urlAuth += "/" + Convert.ToString(codigoSKU);
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "GET", String.Empty);
                var response = GetApiResponse(httpWebRequest);

                if (!string.IsNullOrEmpty(response))
                    return response;
                else
                    return "Erro ao buscar SKU. Detalhes: " + response;
            }
            catch (Exception ex)
            {
                return "Erro: ao buscar SKU na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }


        [WebMethod]
        public string UpdateStock(string urlAuth, string appToken, string yourAppName, string codigoProduto, string bodyStock)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // Unlike the slash-prefixed appends elsewhere, this one expects the base to end
                // with a slash. For example, a base ending in "/" with product "55" becomes base +
                // "products/55/variants/stock".
                urlAuth = urlAuth + @"products/" + Convert.ToString(codigoProduto) + "/variants/stock";
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "POST", bodyStock);
                var statusCode = GetApiStatusCode(httpWebRequest);

                if (statusCode == System.Net.HttpStatusCode.OK)
                    return "Estoque atualizado com sucesso.";
                else
                    return $"Erro ao atualizar estoque do produto na Nuvem Shop. Status: {statusCode}";
            }
            catch (Exception ex)
            {
                return "Erro ao atualizar estoque do produto na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }


        [WebMethod]
        public string SearchOrders(string urlAuth, string appToken, string yourAppName, string codigoPedido)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // A null or empty order code fetches the order list. Otherwise base + "/" + code
                // fetches that single order.
                if (!string.IsNullOrEmpty(codigoPedido))
                    urlAuth += "/" + Convert.ToString(codigoPedido);

                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "GET", String.Empty);
                var response = GetApiResponse(httpWebRequest);

                if (!string.IsNullOrEmpty(response))
                    return response;
                else
                    return "Erro ao buscar pedidos de venda. Detalhes: " + response;
            }
            catch (Exception ex)
            {
                return "Erro: ao buscar pedidos de venda na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }

        [WebMethod]
        public string UpdatePack(string urlAuth, string appToken, string yourAppName, string codigoPedidoVenda)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // Relies on a base that ends with a slash: order "900" gives base +
                // "orders/900/pack". The "/pack" segment is what makes CreateWebRequest set the
                // JSON content type on this bodiless POST.
                urlAuth += "orders/" + codigoPedidoVenda + "/pack";
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "POST", string.Empty);
                var statusCode = GetApiStatusCode(httpWebRequest);

                if (statusCode == System.Net.HttpStatusCode.OK)
                    return "Pedido embalado com sucesso.";
                else
                    return $"Erro ao atualizar status do pedido de venda como embalado na Nuvem Shop. Status: {statusCode}";
            }
            catch (Exception ex)
            {
                return "Erro: ao atualizar pedido de venda na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }

        [WebMethod]
        public string SearchInvoice(string urlAuth, string appToken, string yourAppName, string codigoPedido)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // With an order code, the query asks for at most one metafield owned by that
                // order, in namespace nfe with key list, and returns only its id and value.
                // Without a code, the base URL is requested unchanged.
                if (!string.IsNullOrEmpty(codigoPedido))
                    urlAuth += "metafields/orders?per_page=1&owner_id=" + Convert.ToString(codigoPedido) + "&namespace=nfe&key=list&fields=id,value";

                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "GET", String.Empty);
                var response = GetApiResponse(httpWebRequest);

                // The body is returned as is, even when empty, with no success or error wrapping.
                return response;
            }
            catch (Exception ex)
            {
                return "Erro: ao buscar faturas do pedido de venda na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }

        [WebMethod]
        public string CreateInvoice(string urlAuth, string appToken, string yourAppName, string jsonFatura)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // Posts the invoice JSON to the base URL unchanged. A non-empty reply is passed
                // back untouched, and only an empty one is reported as an error.
                HttpWebRequest httpWebRequest = CreateWebRequest(urlAuth, appToken, yourAppName, "POST", jsonFatura);
                var response = GetApiResponse(httpWebRequest);

                if (!string.IsNullOrEmpty(response))
                    return response;
                else
                    return "Erro ao vincular fatura no pedidos de venda. Detalhes: " + response;
            }
            catch (Exception ex)
            {
                return "Erro: ao criar faturas do pedido de venda na Nuvem Shop. Detalhes: " + ex.Message;
            }
        }

        /// <summary>
        /// Saves a file from a Nuvem Shop address into a folder under the application root and
        /// returns a message. Both the destination path and the source address are checked against
        /// configured values before anything is downloaded.
        /// </summary>
        [WebMethod]
        public string DownloadArquivos(string urlImagem, string caminhoFisico)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                System.Configuration.AppSettingsReader configuracao = new System.Configuration.AppSettingsReader();
                // The pastaArquivos setting is resolved against the application's physical root
                // and normalized. A relative setting such as "arquivos" becomes the absolute app
                // root plus "arquivos".
                string pasta = Path.GetFullPath(Path.Combine(HttpRuntime.AppDomainAppPath, configuracao.GetValue("pastaArquivos", typeof(string)).ToString()));
                // GetFullPath collapses ".." segments, and Path.Combine returns caminhoFisico
                // unchanged when it is absolute. The value checked below is therefore the real
                // target path.
                string destino = Path.GetFullPath(Path.Combine(pasta, caminhoFisico));
                // The added trailing separator stops sibling folders from passing the prefix test.
                // With folder C:\site\arquivos, both C:\site\arquivos2\a.jpg and
                // C:\site\web.config are rejected, while C:\site\arquivos\a.jpg passes. The folder
                // path itself is also rejected.
                if (!destino.StartsWith(pasta.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                    throw new InvalidOperationException("O arquivo deve ficar na pasta " + pasta + ": " + caminhoFisico);
                // new Uri throws on relative or malformed input. AbsoluteUri is then compared,
                // ignoring case, as a plain prefix against the urlArquivosNuvemShop setting.
                if (!new Uri(urlImagem).AbsoluteUri.StartsWith(configuracao.GetValue("urlArquivosNuvemShop", typeof(string)).ToString(), StringComparison.OrdinalIgnoreCase))
                    throw new InvalidOperationException("Endereço fora dos arquivos da Nuvem Shop: " + urlImagem);
                using (WebClient webClient = new WebClient())
                {
                    // DownloadFile overwrites any existing file at the destination and throws if
                    // the target folder does not exist.
                    webClient.DownloadFile(urlImagem, destino);
                }

                return "Arquivo/Imagem baixado com sucesso.";
            }
            catch (Exception ex)
            {
                // Returns ex.ToString(), so the message includes the exception type and stack
                // trace, not only the message text returned by the other methods.
                return "Ocorreu um erro ao realizar o download do arquivo/imagem. Detalhes:" + ex.ToString();
            }
        }
    }

}
