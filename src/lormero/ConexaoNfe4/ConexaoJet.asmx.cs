/*
 * Two web methods forward HTTP calls to caller-supplied URLs, passing the caller's token as the
 * authorization header. BuscaPedido returns the response text, or an error string that begins with
 * "Erro:". AlterarStatusPedido writes a body and reports only success or failure.
 */
using System.Web.Services;
using System;
using System.IO;
using System.Net;

namespace lormero.ConexaoNfe4
{
    /// <summary>
    /// Descrição resumida de ConexaoJet
    /// </summary>
    [WebService(Namespace = "http://www.lormero.net/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]

    public class ConexaoJet : System.Web.Services.WebService
    {
        /// <summary>
        /// Returns the response text as is. An empty reply yields a fixed message, and any
        /// exception yields a message that includes its text.
        /// </summary>
        [WebMethod]
        public string BuscaPedido(string url, string method, object body, string token)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
                httpWebRequest.Method = method;
                httpWebRequest.ContentType = "application/json";
                // The token is passed verbatim, so the caller must include any scheme prefix the
                // target expects.
                httpWebRequest.Headers.Add("authorization", token);

                // HttpWebRequest throws WebException for error status codes, so those replies end
                // in the catch branch and return an error string.
                using (HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    string result = "";
                    using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        result = streamReader.ReadToEnd();
                        streamReader.Close();
                        httpWebRequest.GetResponse().Close();
                    }

                    if (!string.IsNullOrEmpty(result))
                        return result;

                    return "Erro: não houve retorno: ao solicitar o pedido na plataforma.";
                }

            }
            catch (Exception ex)
            {
                return "Erro: ao buscar pedido na plataforma " + ex.Message;
            }
        }
        /// <summary>
        /// Returns true once a response arrives without an exception, and its text is read and
        /// discarded. Any exception, including a WebException raised by an error status, returns
        /// false.
        /// </summary>
        [WebMethod]
        public bool AlterarStatusPedido(string url, string method, string body, string token)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
                httpWebRequest.Method = method;
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Accept = "application/json";
                httpWebRequest.Headers.Add("authorization", token);

                // The StreamWriter uses UTF-8 by default, and it has to be closed before
                // GetResponse so the body is complete when the request is sent.
                StreamWriter minhaSW = new StreamWriter(httpWebRequest.GetRequestStream());
                minhaSW.Write(body);
                minhaSW.Close();

                using (HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    string result = "";
                    using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        result = streamReader.ReadToEnd();
                        streamReader.Close();
                        httpWebRequest.GetResponse().Close();
                    }

                    return true;
                }

            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
