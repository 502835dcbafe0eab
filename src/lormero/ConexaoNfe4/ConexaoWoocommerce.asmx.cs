/*
 * Exposes three SOAP web methods that relay calls to a store's REST API under /wc-api/v2. One
 * method POSTs new products, one GETs completed orders, and one PUTs a single product's data by
 * id. Each builds the full request URL from the base url it receives, passing the consumer key and
 * secret as query parameters. Each forces TLS 1.2 through ServicePointManager and returns the
 * response body as a string. The methods keep no state of their own, and exceptions inside their
 * try blocks become a JSON-like error string rather than being thrown, so callers must inspect the
 * returned text to tell success from error.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Services;

namespace lormero.ConexaoNfe4
{
    [WebService(Namespace = "http://www.lormero.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class ConexaoWoocommerce : System.Web.Services.WebService
    {

        [WebMethod]
        public string ExportarProduto(string url, string consumerkey, string consumersecret, string jsonProdutos)
        {

            // All four strings must be non-empty. Otherwise a plain-text message, not the
            // JSON-style error, is returned and no request is made.
            if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(consumerkey) && !string.IsNullOrEmpty(consumersecret) && !string.IsNullOrEmpty(jsonProdutos))
            {
                try
                {



                    // ServicePointManager.SecurityProtocol is static, so this setting applies to
                    // every later request made in the process, not only this one.
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    var req = (HttpWebRequest)WebRequest.Create(url + "/wc-api/v2/products?consumer_key=" + consumerkey + "&consumer_secret=" + consumersecret);
                    req.Method = "POST";
                    req.ContentType = "application/json";

                    using (var streamWriter = new StreamWriter(req.GetRequestStream()))
                    {
                        // Callers may write the JSON with single quotes. Every single quote in the
                        // payload becomes a double quote, including any inside values, so
                        // {'name':'x'} is sent as {"name":"x"}.
                        string json = jsonProdutos.Replace("'", "\"");
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }


                    // GetResponse throws a WebException for non-success HTTP status codes, so
                    // those cases end in the catch below with the exception message.
                    System.Net.HttpWebResponse wr = (System.Net.HttpWebResponse)req.GetResponse();

                    String resposta = "";
                    using (var streamReader = new StreamReader(wr.GetResponseStream()))
                    {
                        resposta = streamReader.ReadToEnd();
                    }

                    if (!String.IsNullOrEmpty(resposta))
                        return resposta.Replace("\\/", "/");
                    else
                        return "{ 'Erro': { 'erro': ' não houve retorno dos pedidos: ao pegar o json de resposta no momento de fazer a requisição, o json veio vazio'} }";



                }
                catch (Exception ex)
                {
                    return "{ 'Erro': { 'erro ': 'ao importar pedidos " + ex.Message + "'} }";
                }
            }
            else
                return "Campos necessarios não estao preenchidos";
        }


        /// <summary>
        /// Fetches completed orders with a single GET. The filter[limit] query parameter asks for
        /// up to 10000000000 orders so that all of them come back in one response. Arguments are
        /// not checked here, so an empty or malformed url shows up as an exception that is caught
        /// below.
        /// </summary>
        [WebMethod]
        public string ImportarPedido(string url, string consumerkey, string consumersecret)
        {


            try
            {
                var req = (HttpWebRequest)WebRequest.Create(url + "/wc-api/v2/orders?filter[limit]=10000000000&status=completed&consumer_key=" + consumerkey + "&consumer_secret=" + consumersecret);
                req.Method = "GET";
                req.ContentType = "application/json; charset=UTF-8";
                // Setting the protocol after the request object is created still takes effect,
                // because the connection is opened only by GetResponse.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                System.Net.HttpWebResponse wr = (System.Net.HttpWebResponse)req.GetResponse();

                String resposta = "";
                using (var streamReader = new StreamReader(wr.GetResponseStream()))
                {
                    resposta = streamReader.ReadToEnd();
                }

                // The body is returned exactly as received, without the slash unescaping done by
                // the other two methods.
                if (!String.IsNullOrEmpty(resposta))
                    return resposta;
                else
                    return "{ 'Erro': { 'erro': ' não houve retorno dos produtos: ao pegar o json de resposta no momento de fazer a requisição, o json veio vazio'} }";



            }
            catch (Exception ex)
            {
                return "{ 'Erro': { 'erro ': 'ao importar produtos " + ex.Message + "'} }";
            }




        }


        /// <summary>
        /// Sends jsonProdutos with PUT to the product whose id is appended to the path, so
        /// id_produto 42 targets /wc-api/v2/products/42. Apart from the method and the id in the
        /// path, it follows the same steps as ExportarProduto.
        /// </summary>
        [WebMethod]
        public string ExportarSaldoEstoque(string url, string consumerkey, string consumersecret, string id_produto, string jsonProdutos)
        {

            if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(consumerkey) && !string.IsNullOrEmpty(consumersecret) && !string.IsNullOrEmpty(jsonProdutos))
            {
                try
                {



                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    var req = (HttpWebRequest)WebRequest.Create(url + "/wc-api/v2/products/" + id_produto + "?consumer_key=" + consumerkey + "&consumer_secret=" + consumersecret);
                    req.Method = "PUT";
                    req.ContentType = "application/json";

                    using (var streamWriter = new StreamWriter(req.GetRequestStream()))
                    {
                        string json = jsonProdutos.Replace("'", "\"");
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }


                    System.Net.HttpWebResponse wr = (System.Net.HttpWebResponse)req.GetResponse();

                    String resposta = "";
                    using (var streamReader = new StreamReader(wr.GetResponseStream()))
                    {
                        resposta = streamReader.ReadToEnd();
                    }

                    if (!String.IsNullOrEmpty(resposta))
                        return resposta.Replace("\\/", "/");
                    else
                        return "{ 'Erro': { 'erro': ' não houve retorno dos pedidos: ao pegar o json de resposta no momento de fazer a requisição, o json veio vazio'} }";



                }
                catch (Exception ex)
                {
                    return "{ 'Erro': { 'erro ': 'ao importar pedidos " + ex.Message + "'} }";
                }
            }
            else
                return "Campos necessarios não estao preenchidos";
        }


    }
}
