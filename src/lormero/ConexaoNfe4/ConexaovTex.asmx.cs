/*
 * Exposes an ASMX web service in which each operation relays one HTTP call to the VTEX REST API
 * and hands the raw response text back to the SOAP caller. Most operations build the URL by
 * appending a fixed path and ids to the caller's base address. They send the caller's keyToken and
 * token as AppKey and AppToken headers, optionally write a JSON body, then read the whole reply
 * into a string. The class keeps no state of its own; the only shared setting is the process-wide
 * ServicePointManager.SecurityProtocol, which every operation sets to TLS 1.2 before creating its
 * request. Failures surface in two ways: some operations catch everything and return an error
 * string, others rethrow, and ASMX turns that into a SOAP fault.
 */
using System;
using System.Web;
using System.Web.Services;
using System.IO;
using System.Net;

namespace lormero.ConexaoNfe4
{
    /// <summary>
    /// Descrição resumida de ConexaovTex
    /// </summary>
    [WebService(Namespace = "http://www.lormero.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class ConexaovTex : System.Web.Services.WebService
    {
        /// <summary>
        /// Posts bodyRequest unchanged to the full url given and returns the reply text. Unlike
        /// every other operation it adds no AppKey/AppToken headers, so any credentials must travel
        /// in the body or the URL. Failures come back as a string shaped like the JSON error object
        /// (with single quotes), never as a fault.
        /// </summary>
        [WebMethod]
        public String RequestToken(string url, string bodyRequest)
        {
            // Everything, including WebRequest.Create, sits inside the try, so a malformed or
            // unsupported url also becomes the returned error string rather than a SOAP fault.
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //Forçando o header a ser utilizando em tipo json
                var request = (HttpWebRequest)WebRequest.Create(url);
                // The verb must be set before GetRequestStream is called, because HttpWebRequest
                // refuses to open a request stream for a GET.
                request.Method = "POST";
                request.ContentType = "application/json";
                // Accept asks the server for JSON. Content-Type describes the body written below.
                request.Accept = "application/json";

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // StreamWriter over a stream encodes as UTF-8 without a byte-order mark, so
                // accented characters in the JSON go out as multi-byte UTF-8 sequences.
                streamWriter.Write(bodyRequest);
                // Closing the writer flushes its buffer and closes the request stream. The request
                // is only complete once that stream is closed, so this has to happen before
                // GetResponse.
                streamWriter.Close();

                // GetResponse throws a WebException for 4xx and 5xx replies. Those go to the
                // catch, and only ex.Message reaches the caller, not the server's error body.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // Starts empty so that a reply with no body is detected by the IsNullOrEmpty
                    // check below.
                    var responseText = "";

                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // ReadToEnd buffers the whole reply in memory before returning it, which
                        // is fine for token-sized payloads.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                    }

                    // A successful reply with an empty body, such as 204 No Content, leaves
                    // responseText as "" and so yields the fixed error text instead of an empty
                    // string.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "{ 'Erro': { 'erro': ' não houve retorno: ao pegar o json de resposta no momento de fazer a requisição, o json veio vazio'} }";
                }
            }
            catch (Exception ex)
            {
                // Catching Exception turns network, TLS, timeout and HTTP-status failures alike
                // into this string. Callers must inspect the text to tell a token response from an
                // error.
                return "{ 'Erro': { 'erro ': 'ao gerar token de acesso Vtex " + ex.Message + "'} }";
            }

        }

        #region categoria

        /// <summary>
        /// Fetches one category by id, or the full category tree when codigoCategoria is
        /// Int32.MinValue. Returns the reply JSON, or plain text starting with "Erro:" on an empty
        /// reply or any failure.
        /// </summary>
        [WebMethod]
        public String SearchCategory(string urlAuth, string keyToken, string token, int codigoCategoria)
        {
            // As in every operation here, the try wraps URL building too, so a bad urlAuth is
            // reported through the returned error text.
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                String url = String.Empty;

                // Int32.MinValue is the "no id" sentinel. With 12 the path is
                // /api/catalog/pvt/category/12; with Int32.MinValue it is the fixed tree path.
                // Zero and negative values are still treated as ids and sent verbatim.
                if (codigoCategoria != Int32.MinValue)
                    url = urlAuth + "/api/catalog/pvt/category/" + codigoCategoria;
                else
                    url = urlAuth + "/api/catalog_system/pub/category/tree/4";

                // urlAuth is joined as given, so a base ending in '/' produces a double slash
                // before "api".
                var request = (HttpWebRequest)WebRequest.Create(url);

                //montando a requisição
                request.Method = "GET";
                request.ContentType = "application/json";
                // The app key and app token headers are how every operation except RequestToken
                // authenticates. Headers.Add rejects a null or invalid header value by throwing,
                // which lands in the catch.
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                // On a 404, for example an unknown category id, GetResponse throws, and the caller
                // receives the "Erro: ao buscar" text with the exception message.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // Reads the whole category JSON; the tree form can be large, and all of it
                        // is held as one string.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        // A repeated GetResponse on the same HttpWebRequest returns the response
                        // already received instead of sending again, so this line closes that
                        // response before the using blocks dispose it. Disposing twice is
                        // harmless.
                        request.GetResponse().Close();
                    }
                    // An empty body becomes a descriptive error string, so the caller never
                    // receives "".
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: não houve retorno ao solicitar as categorias da Vtex.";
                }
            }
            catch (Exception ex)
            {
                // Failures are returned rather than thrown, so the SOAP call itself succeeds and
                // the caller must check for the "Erro:" prefix.
                return "Erro: ao buscar categorias Vtex " + ex.Message;
            }
        }

        /// <summary>
        /// Creates a category by posting bodyRequest as-is to the catalog category endpoint and
        /// returns the created category JSON. Errors are returned as text, not thrown.
        /// </summary>
        [WebMethod]
        public String CreateCategory(string urlAuth, string keyToken, string token, String bodyRequest)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                String url = String.Empty;

                // There is no id in the path; the category data, including any id, comes entirely
                // from bodyRequest.
                url = urlAuth + "/api/catalog/pvt/category";

                //Forçando o header a ser utilizando em tipo json
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json";
                // Credentials are sent on every call; nothing here caches or validates them.
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // The JSON is written exactly as received; no serialization or validation happens
                // here, so the body's shape is the caller's responsibility.
                streamWriter.Write(bodyRequest);
                // Closing before GetResponse is required to complete the request body.
                streamWriter.Close();

                // A rejected body, such as a 400 for invalid category fields, throws here and is
                // reported through the catch.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        // Closes the response already obtained; HttpWebRequest does not reissue
                        // the POST on this second call.
                        request.GetResponse().Close();
                    }
                    // Empty means the server sent no created-category JSON, which is reported as a
                    // creation failure.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao criar uma categoria. Não foi possivel criar a categoria na Vtex.";
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended directly after the fixed prefix.
                return "Erro: ao criar categoria Vtex " + ex.Message;
            }
        }


        #endregion

        #region brand
        /// <summary>
        /// Fetches one brand by id, or the brand list when codigoMarca is Int32.MinValue. Same
        /// return and error conventions as SearchCategory.
        /// </summary>
        [WebMethod]
        public String SearchBrand(string urlAuth, string keyToken, string token, int codigoMarca)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                String url = String.Empty;

                // Same sentinel rule as for categories: 7 gives /api/catalog_system/pvt/brand/7,
                // while Int32.MinValue gives /api/catalog_system/pvt/brand/list.
                if (codigoMarca != Int32.MinValue)
                    url = urlAuth + "/api/catalog_system/pvt/brand/" + codigoMarca;
                else
                    url = urlAuth + "/api/catalog_system/pvt/brand/list";


                var request = (HttpWebRequest)WebRequest.Create(url);
                //Forçando o header a ser utilizando em tipo json
                //montando a requisição
                request.Method = "GET";
                request.ContentType = "application/json";
                // Brand endpoints here are the private ones, so the key and token headers are
                // needed for these GETs.
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                // An unknown brand id makes GetResponse throw, which is turned into the returned
                // error text.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The full brand or brand-list JSON is returned as one string with no
                        // parsing.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }

                    // An empty reply is reported with a brand-specific error message.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: não houve retorno ao solicitar as marcas da Vtex.";
                }

            }
            catch (Exception ex)
            {
                // Errors are returned as text, so a SOAP caller sees success at the transport
                // level.
                return "Erro: ao buscar Marcas Vtex " + ex.Message;
            }
        }

        /// <summary>
        /// Creates a brand by posting bodyRequest to the catalog brand endpoint and returns the
        /// created brand JSON, or an error string.
        /// </summary>
        [WebMethod]
        public String CreateBrand(string urlAuth, string keyToken, string token, String bodyRequest)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                String url = String.Empty;

                // The brand path has no id; everything about the new brand comes from the body.
                url = urlAuth + "/api/catalog/pvt/brand";

                //Forçando o header a ser utilizando em tipo json
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json";
                // Same authentication headers as the other catalog calls.
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // The JSON is written unchanged, UTF-8 encoded.
                streamWriter.Write(bodyRequest);
                streamWriter.Close();

                // HTTP error statuses throw here and end in the catch.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        // Closes the already-received response; no second POST is sent.
                        request.GetResponse().Close();
                    }
                    // An empty reply means no brand JSON came back and is reported as a failed
                    // creation.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao criar uma marca. Não foi possivel criar a marca na Vtex.";
                }
            }
            catch (Exception ex)
            {
                // Returned rather than thrown, matching the other brand and category operations.
                return "Erro': ao criar marca Vtex " + ex.Message;
            }

        }
        #endregion

        #region Product

        /// <summary>
        /// Posts the product JSON in json to the catalog product endpoint and returns the created
        /// product JSON. Unlike the catalog searches, any failure is rethrown, so the SOAP caller
        /// gets a fault.
        /// </summary>
        [WebMethod]
        public String CreateProduct(string urlAuth, string keyToken, string token, int codigoIntegracao, int codigoProduto, string CodigoProdutoPublicado, int codigoProdutoDadoIntegracao, string json)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                string url = string.Empty;
                // The request goes only to the base product path; nothing from the integer and
                // string code parameters is added to it.
                url = urlAuth + "/api/catalog/pvt/product";

                //Configurando a requisição do tipo POST
                var request = (HttpWebRequest)WebRequest.Create(url);
                // Content-Type is set before the body is written; HttpWebRequest headers cannot be
                // changed once the request stream is open.
                request.ContentType = "application/json";
                request.Method = "POST";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // The json text is the entire request body.
                streamWriter.Write(json);
                // Closing flushes the body; without it, GetResponse would not complete the
                // request.
                streamWriter.Close();

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The body is read only for a 2xx status. Integer division maps 200 and
                        // 201 to 2, while a status such as 304 gives 3, leaves responseText empty,
                        // and falls through to the error text.
                        if ((int)response.StatusCode / 100 == 2)
                        {
                            responseText = streamReader.ReadToEnd();
                            streamReader.Close();
                            // Closes the same response object; the POST is not sent twice.
                            request.GetResponse().Close();
                        }
                    }

                    // On a 2xx reply with no body, or a status outside 2xx, the caller gets the
                    // fixed error text as a normal return value.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao publicar produto: Não foi possivel publicar produto na Vtex.";
                }
            }
            catch (Exception ex)
            {
                // A new Exception is thrown carrying only the original message; the original stack
                // trace and any WebException response are not attached. ASMX turns it into a SOAP
                // fault.
                throw new System.Exception("Falha ao publicar produto " + ex.Message);
            }
        }

        /// <summary>
        /// Posts the SKU JSON to the catalog SKU endpoint and returns the created SKU JSON. Errors
        /// rethrow as a fault, except an empty or non-2xx reply, which returns error text.
        /// </summary>
        [WebMethod]
        public String CreateSKU(string urlAuth, string keyToken, string token, int codigoIntegracao, int codigoProduto, string CodigoProdutoPublicado, int codigoProdutoDadoIntegracao, string json)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                string url = string.Empty;

                // The SKU path has no id; the product link and all other SKU fields come from
                // json.
                url = urlAuth + "/api/catalog/pvt/stockkeepingunit";

                //Configurando a requisição do tipo POST
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.ContentType = "application/json";
                // Accept requests a JSON reply, the same as the update operations.
                request.Accept = "application/json";
                request.Method = "POST";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // The json text is sent unchanged as the body.
                streamWriter.Write(json);
                // Must precede GetResponse so the body is complete.
                streamWriter.Close();

                // 4xx and 5xx replies throw here and become a fault through the catch.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // Same 2xx filter as CreateProduct: 201 divided by 100 is 2, so the body
                        // is read.
                        if ((int)response.StatusCode / 100 == 2)
                        {
                            responseText = streamReader.ReadToEnd();
                            streamReader.Close();
                            request.GetResponse().Close();
                        }
                    }

                    // A missing body yields the fixed SKU error string rather than a fault.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao publicar SKU. Não foi possivel publicar SKU na Vtex.";
                }
            }
            catch (Exception ex)
            {
                // Only the message survives the rethrow; callers see it inside the SOAP fault.
                throw new System.Exception("Falha ao publicar SKU " + ex.Message);
            }
        }

        /// <summary>
        /// Attaches a file, such as an image, to an existing SKU by posting bodyRequest to the
        /// SKU's file endpoint. Returns the reply JSON or an error string.
        /// </summary>
        [WebMethod]
        public String CreateFileSKU(string urlAuth, string keyToken, string token, string bodyRequest, int SkuId)
        {
            // All failures are returned as text, unlike CreateSKU.
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                String url = String.Empty;

                //montando o endpoint para vincular o arquivo ao SKU
                url = urlAuth + "/api/catalog/pvt/stockkeepingunit/" + Convert.ToString(SkuId) + "/file";

                //Forçando o header a ser utilizando em tipo json
                var request = (HttpWebRequest)WebRequest.Create(url);

                //montando a requisição
                request.Method = "POST";
                // The file is described in JSON, not uploaded as multipart data; bodyRequest
                // carries that description.
                request.ContentType = "application/json";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                // The headers are required on this private catalog path.
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // The body is written exactly as supplied.
                streamWriter.Write(bodyRequest);
                // Closes the request stream so the POST can complete.
                streamWriter.Close();

                // An unknown SkuId or an invalid body makes GetResponse throw, which leads to the
                // returned error text.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // Reads the whole reply, which describes the linked file.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }
                    // An empty reply is reported as an image-link failure.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao vincular imagem ao SKU.";
                }
            }
            catch (Exception ex)
            {
                // The exception text is concatenated directly onto the prefix.
                return "Erro: ao vincular imagem ao SKU" + ex.Message;
            }
        }

        /// <summary>
        /// Reads a product's SKU variations by product id through the public variations endpoint.
        /// Returns the JSON or an error string.
        /// </summary>
        [WebMethod]
        public String SearchProductSku(string urlAuth, string keyToken, string token, int codigoProduto)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                string url = string.Empty;

                // For example, product 42 gives /api/catalog_system/pub/products/variations/42.
                // Unlike the category and brand searches, there is no sentinel here.
                url = urlAuth + "/api/catalog_system/pub/products/variations/" + codigoProduto;

                //Forçando o header a ser utilizando em tipo json
                var request = (HttpWebRequest)WebRequest.Create(url);

                //montando a requisição
                request.Method = "GET";
                request.ContentType = "application/json";
                // Credentials are sent even though the path is a public one.
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                // An unknown product id throws here and becomes the returned error text.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The full variations JSON is returned unparsed.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }
                    // An empty body is reported as "no SKUs returned".
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: não houve retorno ao solicitar os skus da Vtex.";
                }
            }
            catch (Exception ex)
            {
                // Returned as text so the caller can log it without handling a fault.
                return "Erro: ao buscar os skus Vtex " + ex.Message;
            }
        }

        /// <summary>
        /// Reads one product by id from the private catalog endpoint and returns its JSON or an
        /// error string.
        /// </summary>
        [WebMethod]
        public String SearchProduct(string urlAuth, string keyToken, string token, int codigoProduto)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                string url = string.Empty;

                // For example, product 42 gives /api/catalog/pvt/product/42. Int32.MinValue has no
                // special meaning here and is sent as the id.
                url = urlAuth + "/api/catalog/pvt/product/" + codigoProduto;

                //Forçando o header a ser utilizando em tipo json
                var request = (HttpWebRequest)WebRequest.Create(url);

                //montando a requisição
                request.Method = "GET";
                request.ContentType = "application/json";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                // Authentication uses the same two headers as every catalog call.
                request.Headers.Add("X-VTEX-API-AppToken", token);

                // A 404 for a missing product throws and is reported as text.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The whole product JSON is read into one string.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }
                    // An empty body yields an error message instead of "".
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: não houve retorno: ao solicitar a publicação da Vtex.";
                }
            }
            catch (Exception ex)
            {
                // Errors are returned, not thrown, like the other searches except the SKU and
                // stock lookups.
                return "Erro: ao buscar publicação Vtex " + ex.Message;
            }
        }

        /// <summary>
        /// Replaces a product with a PUT of json to
        /// /api/catalog/pvt/product/{CodigoProdutoPublicado} and returns the updated product JSON.
        /// Failures rethrow as a fault.
        /// </summary>
        [WebMethod]
        public String UpdateProduct(string urlAuth, string keyToken, string token, int CodigoProdutoPublicado, string json)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                string url = string.Empty;

                // The int id is formatted into the path: 1001 gives /api/catalog/pvt/product/1001.
                url = urlAuth + "/api/catalog/pvt/product/" + CodigoProdutoPublicado;

                //Configurando a requisição do tipo PUT
                var request = (HttpWebRequest)WebRequest.Create(url);
                // Accept and Content-Type are both JSON for this PUT.
                request.Accept = "application/json";
                request.ContentType = "application/json";
                // PUT, like POST, allows GetRequestStream, so the body can be written below.
                request.Method = "PUT";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // The json text is the full replacement body.
                streamWriter.Write(json);
                // Closing completes the body before the response is requested.
                streamWriter.Close();

                // HTTP errors throw here and are rethrown from the catch as a fault.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // Only a 2xx reply is read, using the same integer-division test as the
                        // create operations.
                        if ((int)response.StatusCode / 100 == 2)
                        {
                            responseText = streamReader.ReadToEnd();
                            streamReader.Close();
                            request.GetResponse().Close();
                        }
                    }

                    // A 2xx reply with no body returns the fixed update error text rather than
                    // throwing.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao realizar alteração do produto. Não foi possivel realizar a alteração da publicação na Vtex.";
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the original message, dropping the original exception object.
                throw new System.Exception("Falha ao alterar publicação na Plataforma " + ex.Message);
            }
        }

        /// <summary>
        /// Replaces a SKU with a PUT of json to the SKU path for CodigoSkuPublicado and returns the
        /// updated SKU JSON. Errors rethrow as a fault.
        /// </summary>
        [WebMethod]
        public String UpdateSKU(string urlAuth, string keyToken, string token, int CodigoSkuPublicado, string json)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                string url = string.Empty;

                // For example, SKU 310 gives /api/catalog/pvt/stockkeepingunit/310.
                url = urlAuth + "/api/catalog/pvt/stockkeepingunit/" + CodigoSkuPublicado;

                //Configurando a requisição do tipo PUT
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Accept = "application/json";
                request.ContentType = "application/json";
                // The verb is set before the request stream is opened.
                request.Method = "PUT";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // Writes the full replacement SKU JSON.
                streamWriter.Write(json);
                // Closes the stream so the PUT can be sent.
                streamWriter.Close();

                // Non-success replies throw and surface as a SOAP fault.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // 200 divided by 100 is 2, so a normal update reply is read. Any other
                        // class leaves the text empty.
                        if ((int)response.StatusCode / 100 == 2)
                        {
                            responseText = streamReader.ReadToEnd();
                            streamReader.Close();
                            request.GetResponse().Close();
                        }
                    }

                    // An empty result returns the SKU update error text to the caller.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao realizar alteração do produto: Não foi possivel realizar a alteração do SKU na publicação da Vtex.";
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is kept in the new exception.
                throw new System.Exception("Falha ao alterar publicação do SKU na Plataforma " + ex.Message);
            }
        }

        #endregion

        #region stock
        /// <summary>
        /// Sets a SKU's inventory in one warehouse by PUTting json to the logistics inventory path.
        /// Returns the reply text and rethrows failures as a fault.
        /// </summary>
        [WebMethod]
        public String UpdateProductStock(string urlAuth, string keyToken, string token, string CodigoSkuPublicado, string CodigoArmazem, string json)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                string url = string.Empty;

                // Both ids are strings joined without escaping. For example, SKU "15" and
                // warehouse "1_1" give /api/logistics/pvt/inventory/skus/15/warehouses/1_1, so any
                // reserved URL characters reach the path as they are.
                url = urlAuth + "/api/logistics/pvt/inventory/skus/" + CodigoSkuPublicado + "/warehouses/" + CodigoArmazem;

                //Configurando a requisição do tipo PUT
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Accept = "application/json";
                request.ContentType = "application/json";
                // PUT replaces the stock record for that SKU and warehouse pair.
                request.Method = "PUT";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // The json carries the stock values; nothing here checks them.
                streamWriter.Write(json);
                // Closing completes the body before GetResponse.
                streamWriter.Close();

                // An unknown SKU or warehouse throws here and becomes a fault.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The body is read only on a 2xx reply.
                        if ((int)response.StatusCode / 100 == 2)
                        {
                            responseText = streamReader.ReadToEnd();
                            streamReader.Close();
                            request.GetResponse().Close();
                        }
                    }

                    // A successful update with an empty body also returns this error text, so an
                    // empty reply cannot be told apart from a failed one.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao realizar alteração do estoque. Não foi possivel realizar a alteração do estoque da publicação.";
                }
            }
            catch (Exception ex)
            {
                // Rethrown with only the original message.
                throw new System.Exception("Falha ao alterar estoque na Plataforma " + ex.Message);
            }
        }

        /// <summary>
        /// Lists the configured warehouses. Returns their JSON, or a single-quoted error object
        /// string in the same shape as RequestToken's errors.
        /// </summary>
        [WebMethod]
        public String SearchWarehouse(string urlAuth, string keyToken, string token)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                String url = String.Empty;

                // This path keeps a trailing slash and takes no id.
                url = urlAuth + "/api/logistics/pvt/configuration/warehouses/";

                //Forçando o header a ser utilizando em tipo json
                var request = (HttpWebRequest)WebRequest.Create(url);

                //montando a requisição
                request.Method = "GET";
                request.ContentType = "application/json";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                // The logistics private endpoints use the same key and token headers.
                request.Headers.Add("X-VTEX-API-AppToken", token);

                // HTTP failures throw and are turned into the returned error object string.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The whole warehouse list is returned as one string.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }
                    // An empty reply yields the error object form rather than "Erro:" text.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "{ 'Erro': { 'erro': 'não houve retorno: ao solicitar os armazens na plataforma.'} }";
                }
            }
            catch (Exception ex)
            {
                // The exception message is placed inside the quoted error field.
                return "{ 'Erro': { 'erro ': 'ao buscar lista de armazens " + ex.Message + "'} }";
            }
        }
        #endregion

        #region pedido

        /// <summary>
        /// Issues a GET to urlAuth exactly as passed, with no path appended. The caller must supply
        /// the full order-list endpoint, including any filter or paging query. Returns the JSON or
        /// an error string.
        /// </summary>
        [WebMethod]
        public String SearchAllOrders(string urlAuth, string keyToken, string token)
        {
            // A malformed full URL is caught here and returned as text.
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //Forçando o header a ser utilizando em tipo json
                var request = (HttpWebRequest)WebRequest.Create(urlAuth);

                //montando a requisição
                request.Method = "GET";
                request.ContentType = "application/json";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                // Credentials are added the same way even though the path comes entirely from the
                // caller.
                request.Headers.Add("X-VTEX-API-AppToken", token);

                // Error statuses throw and are reported through the catch.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The full order page is read into memory at once.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }
                    // An empty reply produces the order-list error text.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: não houve retorno: ao solicitar os pedidos na plataforma.";
                }

            }
            catch (Exception ex)
            {
                // Errors are returned, not thrown.
                return "Erro: ao buscar lista de pedidos na plataforma " + ex.Message;
            }
        }

        /// <summary>
        /// Fetches one order by its code and returns the order JSON or an error string.
        /// </summary>
        [WebMethod]
        public String SearchOrder(string urlAuth, string keyToken, string token, string CodigoPedidoVtex)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                String url = String.Empty;

                // The order code is a string joined without escaping, so it must already be a
                // valid path segment.
                url = urlAuth + "/api/oms/pvt/orders/" + CodigoPedidoVtex;

                //Forçando o header a ser utilizando em tipo json
                var request = (HttpWebRequest)WebRequest.Create(url);

                //montando a requisição
                request.Method = "GET";
                request.ContentType = "application/json";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                // The order management private path requires both headers.
                request.Headers.Add("X-VTEX-API-AppToken", token);

                // An unknown order code throws here and is reported as text.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The complete order JSON is returned unparsed.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }
                    // An empty body yields the single-order error text.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: não houve retorno: ao solicitar o pedido na plataforma.";
                }
            }
            catch (Exception ex)
            {
                // Failures are returned as text with the exception message appended.
                return "Erro: ao buscar pedido na plataforma " + ex.Message;
            }
        }

        /// <summary>
        /// Sends the start-handling action for an order and returns a short status text instead of
        /// the reply body. Failures are returned as text.
        /// </summary>
        [WebMethod]
        public String UpdateStatusOrder(string urlAuth, string keyToken, string token, string CodigoPedidoVtex)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                String url = String.Empty;

                // For example, order "ABC-1" gives /api/oms/pvt/orders/ABC-1/start-handling.
                url = urlAuth + "/api/oms/pvt/orders/" + CodigoPedidoVtex + "/start-handling";

                //Forçando o header a ser utilizando em tipo json
                var request = (HttpWebRequest)WebRequest.Create(url);

                //montando a requisição
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                // No request stream is opened, so this POST goes out without a body.
                using (var response = (HttpWebResponse)request.GetResponse())
                {

                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        if (response.StatusCode.ToString() == "204")
                        {
                            return "Sucesso";
                        }
                        else if (response.StatusCode.ToString() == "401")
                        {
                            return "Acesso não autorizado";
                        }
                        else if (response.StatusCode.ToString() == "403")
                        {
                            return "Proibido";
                        }
                        else if (response.StatusCode.ToString() == "404")
                        {
                            return "Não Encontrado";
                        }
                        else if (response.StatusCode.ToString() == "409")
                        {
                            return "O status do pedido deve estar pronto para processamento para executar esta ação";
                        }
                        else if (response.StatusCode.ToString() == "429")
                        {
                            return "Muitos pedidos";
                        }
                        else
                        {
                            streamReader.Close();
                            request.GetResponse().Close();
                            // Whatever status reaches this branch is reported as "Sucesso". The
                            // reader and response are closed first.
                            return "Sucesso";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including error statuses thrown by GetResponse, ends up in this
                // returned text.
                return "Erro: ao atualizar status do pedido para Manuseio na plataforma " + ex.Message;
            }

        }

        /// <summary>
        /// Attaches invoice data to an order by posting bodyInvoice to the order's invoice path and
        /// returns the reply JSON. Failures rethrow as a fault.
        /// </summary>
        [WebMethod]
        public String OrderInvoice(string urlAuth, string keyToken, string token, string CodigoPedidoVtex, string bodyInvoice)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                String url = String.Empty;

                // The order code goes into the path unescaped, followed by /invoice.
                url = urlAuth + "/api/oms/pvt/orders/" + CodigoPedidoVtex + "/invoice";

                //Configurando a requisição do tipo POST
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.ContentType = "application/json";
                // POST creates the invoice entry; the invoice number itself travels in
                // bodyInvoice.
                request.Method = "POST";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // Writes the invoice JSON unchanged.
                streamWriter.Write(bodyInvoice);
                // Closing completes the body before the reply is requested.
                streamWriter.Close();

                // Rejected invoices, with 4xx statuses, throw here and become a fault.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // Unlike the product updates, the body is read without a 2xx check, since
                        // non-2xx replies have already thrown.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }
                    // An empty reply returns the fixed invoice error text.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro : não foi possivel vincular a nota fiscal e fatura no pedido da plataforma";
                }
            }
            catch (Exception ex)
            {
                // The rethrow keeps only the message text.
                throw new System.Exception("Falha ao registrar nota fiscal no pedido da plataforma " + ex.Message);
            }
        }

        /// <summary>
        /// Updates an existing invoice on an order with a PATCH of bodyTrackingNumber to that
        /// invoice's path. Returns the reply JSON and rethrows failures as a fault.
        /// </summary>
        [WebMethod]
        public String UpdateInvoiceSendTrackingNumber(string urlAuth, string keyToken, string token, string CodigoPedidoVtex, String NotaFiscal, string bodyTrackingNumber)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                String url = String.Empty;

                // For example, order "ABC-1" and invoice "5501" give
                // /api/oms/pvt/orders/ABC-1/invoice/5501; neither value is escaped.
                url = urlAuth + "/api/oms/pvt/orders/" + CodigoPedidoVtex + "/invoice/" + NotaFiscal;

                //Configurando a requisição do tipo PATCH
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.ContentType = "application/json";
                // HttpWebRequest accepts PATCH as a custom method string and allows a request body
                // with it.
                request.Method = "PATCH";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // Writes the tracking data JSON as given.
                streamWriter.Write(bodyTrackingNumber);
                // Must close before GetResponse so the body is sent.
                streamWriter.Close();

                // An unknown order or invoice throws here and leads to the fault.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // Reads whatever body the server sends back.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }
                    // An empty reply returns the tracking error text.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro : não foi possivel vincular os dados de coleta pedido da plataforma";
                }
            }
            catch (Exception ex)
            {
                // Rethrown with only the original message.
                throw new System.Exception("Falha ao registrar dados de coleta no pedido da plataforma " + ex.Message);
            }
        }

        /// <summary>
        /// Sends delivery tracking events for one invoice of an order with a PUT to that invoice's
        /// tracking path. Returns the reply JSON and rethrows failures as a fault.
        /// </summary>
        [WebMethod]
        public String UpdateOrderTrackingStatus(string urlAuth, string keyToken, string token, string CodigoPedidoVtex, string NotaFiscal, string bodyTrackingStatus)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                String url = String.Empty;

                // For example, order "ABC-1" and invoice "5501" give
                // .../orders/ABC-1/invoice/5501/tracking. The invoice must already exist, which
                // OrderInvoice handles.
                url = urlAuth + "/api/oms/pvt/orders/" + CodigoPedidoVtex + "/invoice/" + NotaFiscal + "/tracking";

                //Configurando a requisição do tipo PUT
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.ContentType = "application/json";
                // PUT replaces the tracking status held for that invoice.
                request.Method = "PUT";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // Writes the tracking status JSON unchanged.
                streamWriter.Write(bodyTrackingStatus);
                // Closing completes the PUT body.
                streamWriter.Close();

                // Error statuses throw and surface as a fault.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The whole reply is read without a status-class check.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }
                    // An empty reply returns the delivery-data error text.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro : não foi possivel vincular os dados de entrega ao pedido da plataforma";
                }
            }
            catch (Exception ex)
            {
                // Only the message is carried into the new exception.
                throw new System.Exception("Falha ao registrar dados de entrega no pedido da plataforma " + ex.Message);
            }
        }

        #endregion

        #region KIT

        /// <summary>
        /// Creates a kit component link by posting bodyKitSku to the SKU kit endpoint and returns
        /// the reply JSON. Failures rethrow as a fault.
        /// </summary>
        [WebMethod]
        public String CreateKitSku(string urlAuth, string keyToken, string token, string bodyKitSku)
        {
            // The parameter urlAuth is overwritten with the full endpoint. This only changes the
            // local copy, not the caller's value.
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                urlAuth = urlAuth + "/api/catalog/pvt/stockkeepingunitkit";

                //Configurando a requisição do tipo POST
                var request = (HttpWebRequest)WebRequest.Create(urlAuth);
                // JSON content type, as for the other catalog creates.
                request.ContentType = "application/json";
                request.Method = "POST";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                // Same app key and token headers.
                request.Headers.Add("X-VTEX-API-AppToken", token);

                //montando o body da requisição
                var streamWriter = new StreamWriter(request.GetRequestStream());
                // The kit JSON is sent exactly as supplied.
                streamWriter.Write(bodyKitSku);
                // Closing completes the request body.
                streamWriter.Close();

                // Rejected kits throw here and become a fault.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // Reads the reply without a 2xx check, as with the other unconditional
                        // reads.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }
                    // An empty reply returns the kit error text instead of throwing.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao publicar kit: Não foi possivel publicar o kit na Vtex.";
                }
            }
            catch (Exception ex)
            {
                // The new exception keeps only the message.
                throw new System.Exception("Falha ao publicar kit " + ex.Message);
            }

        }

        #endregion

        #region consultas

        /// <summary>
        /// Reads a SKU's inventory across all warehouses and returns the JSON. Failures rethrow as
        /// a fault, unlike SearchWarehouse.
        /// </summary>
        [WebMethod]
        public String SearchStockSku(string urlAuth, string keyToken, string token, string CodigoSkuPublicado)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                string url = string.Empty;

                // Compared with UpdateProductStock, the path stops after the SKU id, so every
                // warehouse's balance comes back. The string id is not escaped.
                url = urlAuth + "/api/logistics/pvt/inventory/skus/" + CodigoSkuPublicado;

                //Configurando a requisição do tipo GET
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Accept = "application/json";
                request.ContentType = "application/json";
                // The GET is set after the headers; no body is written for it.
                request.Method = "GET";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                // An unknown SKU throws here and becomes a fault.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The full inventory JSON is returned as one string.
                        responseText = streamReader.ReadToEnd();
                        streamReader.Close();
                        request.GetResponse().Close();
                    }
                    // An empty reply returns the stock error text.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao solicitar estoque do produto na plataforma.";
                }
            }
            catch (Exception ex)
            {
                // Rethrown with the original message only.
                throw new System.Exception("Falha ao solicitar estoque na Plataforma " + ex.Message);
            }
        }

        /// <summary>
        /// Reads one SKU by its numeric id and returns the SKU JSON. An empty or non-2xx reply
        /// gives error text; exceptions become a fault.
        /// </summary>
        [WebMethod]
        public String SearchSku(string urlAuth, string keyToken, string token, int CodigoSkuPublicado)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                string url = string.Empty;

                // For example, SKU 310 gives /api/catalog/pvt/stockkeepingunit/310.
                url = urlAuth + "/api/catalog/pvt/stockkeepingunit/" + CodigoSkuPublicado;

                //Configurando a requisição do tipo GET
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Accept = "application/json";
                request.ContentType = "application/json";
                // GET with JSON Accept; Content-Type has no body to describe here.
                request.Method = "GET";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                // A missing SKU throws here and is rethrown as a fault.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // Only 2xx replies are read: 200 divided by 100 is 2.
                        if ((int)response.StatusCode / 100 == 2)
                        {
                            responseText = streamReader.ReadToEnd();
                            streamReader.Close();
                            request.GetResponse().Close();
                        }
                    }

                    // An empty result returns the reference-code error text.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao buscar código de referencia do SKU na plataforma da Vtex.";
                }
            }
            catch (Exception ex)
            {
                // The fault message keeps only the original exception text.
                throw new System.Exception("Falha ao buscar código de referencia da publicação na Plataforma " + ex.Message);
            }
        }

        /// <summary>
        /// Looks up a SKU by its reference code through a query string and returns the SKU JSON.
        /// Error handling matches SearchSku.
        /// </summary>
        [WebMethod]
        public String SearchSkuByRefId(string urlAuth, string keyToken, string token, string CodigoRefId)
        {
            try
            {
                //forçando a utilizar o certificado Tls 1.2
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //monta a url com o endpoint para conexão
                string url = string.Empty;

                // This is the only operation that escapes a caller value. For example, refId "A
                // B/1" becomes "A%20B%2F1", so spaces and slashes cannot break the query. A null
                // CodigoRefId makes EscapeDataString throw, which ends in the catch.
                url = urlAuth + "/api/catalog/pvt/stockkeepingunit?refId=" + Uri.EscapeDataString(CodigoRefId);

                //Configurando a requisição do tipo GET
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Accept = "application/json";
                request.ContentType = "application/json";
                // GET with JSON Accept; no body is written.
                request.Method = "GET";
                request.Headers.Add("X-VTEX-API-AppKey", keyToken);
                request.Headers.Add("X-VTEX-API-AppToken", token);

                // An unknown reference code throws here when the server answers with an error
                // status.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseText = "";
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The same 2xx filter as the other SKU lookups.
                        if ((int)response.StatusCode / 100 == 2)
                        {
                            responseText = streamReader.ReadToEnd();
                            streamReader.Close();
                            request.GetResponse().Close();
                        }
                    }

                    // An empty or skipped body returns the lookup error text.
                    if (!String.IsNullOrEmpty(responseText))
                        return responseText;
                    else
                        return "Erro: ao buscar o SKU pelo código de referencia do SKU na plataforma da Vtex.";
                }
            }
            catch (Exception ex)
            {
                // Rethrown as a fault carrying only the message.
                throw new System.Exception("Falha ao buscar o SKU pelo código de referencia da publicação na Plataforma " + ex.Message);
            }
        }

        #endregion
    }
}
