using System;
using System.Net;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.Services;
using System.Configuration;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.ServiceModel;
using lormero.ConexaoNfe4.lormeRoServico;
using NFe.Servicos;
using NFe.Wsdl;
using Newtonsoft.Json;
using System.Text;
using System.IO.Compression;
using System.Web.Services.Protocols;
using lormero.ConexaoNfe4.lormeRoInutilizacao;
using lormero.ConexaoNfe4.lormeRoConsultaNFe;
using lormero.ConexaoNfe4.lormeRoConsultaCadastro;
using lormero.ConexaoNfe4.lormeRoRecepcaoEvento;
using lormero.ConexaoNfe4.lormeRoAutorizacao;
using lormero.ConexaoNfe4.lormeRoRetAutorizacao;

namespace lormero.ConexaoNfe4
{
    /// <summary>
    /// Summary description for Conexao
    /// </summary>
    [WebService(Namespace = "http://www.conexao.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class Conexao : System.Web.Services.WebService
    {
        /// <summary>
        /// Holds the latest schema-validation message. ValidarXmlComXsd clears it and
        /// ValidationEventHandler overwrites it on each error, so an empty string is the only
        /// signal that the document validated.
        /// </summary>
        string erroValidacaoXml;
        public Conexao()
        {
        }
        string ErroValidacaoXml
        {
            get{ return erroValidacaoXml;}set{erroValidacaoXml=value;}
        }
         
        /// <summary>
        /// Queries NF-e service status with a fixed request: versao 4.00, tpAmb 1, cUF 35 and xServ
        /// STATUS. It is sent through the WCF client's configured default endpoint with the
        /// RetornaCertificado certificate, and the method takes no token.
        /// </summary>
        [WebMethod]
        public string StatusServico()
        {
            // SecurityProtocol is static, so this assignment also decides the protocol for every
            // later request in the worker process, including requests from methods that never set
            // it.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            XmlDocument xmlDocument = new XmlDocument();
            // The root and each child get the namespace URI explicitly because CreateNode does not
            // inherit it from the parent. A child created without it would serialise with xmlns=""
            // and fall outside the schema's namespace.
            XmlNode eNFe = xmlDocument.CreateNode(XmlNodeType.Element, "consStatServ", "http://www.portalfiscal.inf.br/nfe");
            XmlAttribute verAmb = xmlDocument.CreateAttribute("versao");
            verAmb.InnerText = "4.00";
            eNFe.Attributes.Append(verAmb);

            XmlNode tpAmb = xmlDocument.CreateNode(XmlNodeType.Element, "tpAmb", "http://www.portalfiscal.inf.br/nfe");
            tpAmb.InnerText = "1";
            eNFe.AppendChild(tpAmb);

            XmlNode cUF = xmlDocument.CreateNode(XmlNodeType.Element, "cUF", "http://www.portalfiscal.inf.br/nfe");
            cUF.InnerText = "35";
            eNFe.AppendChild(cUF);

            XmlNode xServ = xmlDocument.CreateNode(XmlNodeType.Element, "xServ", "http://www.portalfiscal.inf.br/nfe");
            xServ.InnerText = "STATUS";
            eNFe.AppendChild(xServ);

            // No address is assigned here, so endpoint and binding come from configuration, unlike
            // the *Param methods, which override the address with the caller's URL.
            NFeStatusServico4Soap12Client n = new NFeStatusServico4Soap12Client();
            n.ClientCredentials.ClientCertificate.Certificate = RetornaCertificado();
          
            XmlNode nfeStatus = n.nfeStatusServicoNF(eNFe);
            n.Close();
            // Only the reply's markup text is returned, so the caller receives a string rather
            // than an XML node.
            return nfeStatus.OuterXml;
        }
        
        /// <summary>
        /// Forwards a caller-built SOAP envelope unchanged to the national event-reception endpoint
        /// and returns the reply as a document. soapEnv must already be the complete envelope,
        /// since nothing is wrapped around it. This method sets no SecurityProtocol of its own.
        /// </summary>
        [WebMethod]
        public XmlDocument RecepcaoEventoDestinatario(string Token, XmlDocument soapEnv)
        {
            // Every method that takes a Token starts with this exact, case-sensitive comparison.
            // On a mismatch it throws, and ASMX returns that exception to the caller as a SOAP
            // fault.
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            XmlDocument doc = new XmlDocument();
            string soapResult = string.Empty;
            X509Certificate2 certificate = RetornaCertificado();

            string _action = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4/nfeRecepcaoEventoNF";
            string _url = "https://www.nfe.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx";

            var _webRequest = (HttpWebRequest)WebRequest.Create(_url);
            // A SOAPAction header with a text/xml content type follows the SOAP 1.1 convention, so
            // soapEnv should carry a SOAP 1.1 envelope.
            _webRequest.Headers.Add("SOAPAction", _action);
            _webRequest.ContentType = "text/xml;charset=\"utf-8\"";
            _webRequest.Accept = "text/xml";
            _webRequest.Method = "POST";
            // The certificate is presented during the TLS handshake, which is how the remote
            // service authenticates this caller.
            _webRequest.ClientCertificates.Add(certificate);

            // Disposing the writer and the stream here completes the request body before
            // GetResponse is called.
            using (Stream stream = _webRequest.GetRequestStream())
            {
                using (StreamWriter streamWriter = new StreamWriter(stream))
                {
                    // A StreamWriter built without an encoding writes UTF-8 without a byte-order
                    // mark, which matches the charset in the content type.
                    streamWriter.Write(soapEnv.OuterXml);
                }
            }
            try
            {
                using (WebResponse webResponse = _webRequest.GetResponse())
                {
                    using (var rd = webResponse.GetResponseStream())
                    {
                        using (var sr = new StreamReader(rd))
                        {
                            soapResult = sr.ReadToEnd();
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // A WebException that carries a response, such as an HTTP 500 holding a SOAP
                // fault, has its body read so the fault XML is returned like a normal reply.
                // Failures with no response, such as connection errors or timeouts, are rethrown.
                var resp = (HttpWebResponse)ex.Response;
                if (resp != null)
                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        soapResult = sr.ReadToEnd();

                    }
                else
                    throw;
            }

            // LoadXml throws XmlException when the body, whether a success or a fault, is not
            // well-formed XML, for example an HTML error page.
            doc.LoadXml(soapResult);  //só retorna o xml se não der troubles
            return doc;
        }

        //Métodos lormero CTe
        [WebMethod]
        public XmlDocument CTE(string Token, XmlDocument soapEnv, string urlWS)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            string soap = string.Empty;
            XmlDocument doc = new XmlDocument();
            // Sends a CT-e to the synchronous reception service. The caller's XML is gzipped and
            // base64-encoded into cteDadosMsg, posted as SOAP 1.2 to urlWS with the
            // RetornaCertificado certificate, and the reply is returned as a document.
            string xmlBody = soapEnv.OuterXml;

            // The whole OuterXml is compressed, including any declaration it contains. Base64
            // output uses only letters, digits, +, / and =, so it can sit inside the envelope text
            // without escaping.
            string zipped = CompressToBase64(xmlBody);

            string soapEnvelope = $@"<?xml version=""1.0"" encoding=""utf-8""?>
        <soap12:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""
                            xmlns:xsd=""http://www.w3.org/2001/XMLSchema""
                            xmlns:soap12=""http://www.w3.org/2003/05/soap-envelope"">
            <soap12:Body>
                <cteDadosMsg xmlns=""http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoSincV4"">
                    {zipped}
                </cteDadosMsg>
            </soap12:Body>
        </soap12:Envelope>";

            // Parsing the envelope first fails fast with XmlException on malformed text, before
            // the certificate is loaded or anything is sent. The same doc is later reloaded with
            // the reply.
            doc.LoadXml(soapEnvelope);
            X509Certificate2 certificate = RetornaCertificado();

            // This method sets no SecurityProtocol, so the request uses the process-wide value
            // left by earlier calls.
            HttpWebRequest wp = (HttpWebRequest)HttpWebRequest.Create(urlWS);
            wp.Method = "POST";
            wp.ContentType = "application/soap+xml; charset=utf-8";
            wp.ClientCertificates.Add(certificate);

            // ContentLength must be the UTF-8 byte count, not the string length. For example, one
            // 'ç' counts as two bytes, so a character count would cut the body short whenever
            // non-ASCII text is present.
            byte[] upFileBytes = System.Text.Encoding.UTF8.GetBytes(soapEnvelope);
            wp.ContentLength = upFileBytes.Length;
            using (System.IO.Stream stm = wp.GetRequestStream())
            {
                stm.Write(upFileBytes, 0, upFileBytes.Length);
            }

            // GetResponse throws WebException for a non-success HTTP status, and nothing here
            // catches it. A SOAP fault therefore reaches the caller as an exception, unlike in
            // RecepcaoEventoDestinatario, where the fault body is returned.
            using (HttpWebResponse wr = (HttpWebResponse)wp.GetResponse())
            {
                using (StreamReader srd = new StreamReader(wr.GetResponseStream()))
                {
                    soap = srd.ReadToEnd();
                }
            }

            doc.LoadXml(soap);  //só retorna o xml se não der troubles
            return doc;
        }

        /// <summary>
        /// Gzips the UTF-8 bytes of text and base64-encodes the result. The GZipStream has to be
        /// disposed before ToArray, because disposal writes the final compressed block and the gzip
        /// trailer. MemoryStream.ToArray still works after the gzip stream has closed the
        /// MemoryStream.
        /// </summary>
        static string CompressToBase64(string text)
        {
            byte[] inputByteArray = Encoding.UTF8.GetBytes(text);

            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(inputByteArray, 0, inputByteArray.Length);
                }

                var compressedBytes = output.ToArray();
                return Convert.ToBase64String(compressedBytes);
            }
        }

        /// <summary>
        /// Sends a CT-e event through generated SOAP clients. The homologation client is used only
        /// when tpAmb is exactly "2"; any other value, including null or "1", selects the
        /// production client. The PFX password senha is used as given, without Decrypt.
        /// </summary>
        [WebMethod]
        public XmlNode EnviaEventoCTE(string Token, XmlNode soapEnv, string CaminhoCliente, string senha, string urlWS, string tpAmb)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            if (!File.Exists(CaminhoCliente))
            {
                if (File.Exists(CaminhoCliente.Replace(@"\\", @"\")))
                    CaminhoCliente = CaminhoCliente.Replace(@"\\", @"\");

                if (File.Exists(CaminhoCliente.Replace(@"C:\Inetpub\wwwroot\e-Gestao\lormero.Paginas\Empresas\", @"C:\inetpub\wwwroot\e-Gestao\Dados\Sistema\Empresas\")))
                    CaminhoCliente = CaminhoCliente.Replace(@"C:\Inetpub\wwwroot\e-Gestao\lormero.Paginas\Empresas\", @"C:\inetpub\wwwroot\e-Gestao\Dados\Sistema\Empresas\");
            }

            // If neither rewrite found a file, loading fails on the original path. A wrong
            // password also throws here. Either error reaches the caller as a SOAP fault.
            X509Certificate2 certificate = new X509Certificate2(CaminhoCliente, senha);

            if (tpAmb == "2")
            {
                CTeRecepcaoEventoHomologacao.CTeRecepcaoEventoV4 s = new CTeRecepcaoEventoHomologacao.CTeRecepcaoEventoV4();
                s.ClientCertificates.Add(certificate);

                XmlNode retorno = s.cteRecepcaoEvento(soapEnv);
                return retorno;
            }
            else
            {
                CTeRecepcaoEventoProducao.CTeRecepcaoEventoV4 s = new CTeRecepcaoEventoProducao.CTeRecepcaoEventoV4();
                s.ClientCertificates.Add(certificate);

                XmlNode retorno = s.cteRecepcaoEvento(soapEnv);
                return retorno;
            }
        }

        /// <summary>
        /// Inserts the caller's status request text verbatim into a SOAP 1.2 envelope for
        /// CTeStatusServicoV4 and posts it to urlWS. It authenticates with the client's PFX, whose
        /// password arrives encrypted and is recovered by Decrypt.
        /// </summary>
        [WebMethod]
        public XmlDocument StatusServicoParamCTe(string Token, string soapEnv, string CaminhoCliente, string senha, string urlWS)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            string soap = string.Empty;
            XmlDocument doc = new XmlDocument();

            // soapEnv is inserted as raw text, so it must be a well-formed fragment. A fragment
            // with its own XML declaration or a bare & makes the LoadXml below throw before
            // anything is sent.
            string soapEnvelope = $@"<?xml version=""1.0"" encoding=""utf-8""?>
        <soap12:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""
                            xmlns:xsd=""http://www.w3.org/2001/XMLSchema""
                            xmlns:soap12=""http://www.w3.org/2003/05/soap-envelope"">
            <soap12:Body>
                <cteDadosMsg xmlns=""http://www.portalfiscal.inf.br/cte/wsdl/CTeStatusServicoV4"">
                   {soapEnv}
                </cteDadosMsg>
            </soap12:Body>
        </soap12:Envelope>";

            doc.LoadXml(soapEnvelope);

            // Applies the same two path rewrites as EnviaEventoCTE.
            if (!File.Exists(CaminhoCliente))
            {
                if (File.Exists(CaminhoCliente.Replace(@"\\", @"\")))
                    CaminhoCliente = CaminhoCliente.Replace(@"\\", @"\");

                if (File.Exists(CaminhoCliente.Replace(@"C:\Inetpub\wwwroot\e-Gestao\lormero.Paginas\Empresas\", @"C:\inetpub\wwwroot\e-Gestao\Dados\Sistema\Empresas\")))
                    CaminhoCliente = CaminhoCliente.Replace(@"C:\Inetpub\wwwroot\e-Gestao\lormero.Paginas\Empresas\", @"C:\inetpub\wwwroot\e-Gestao\Dados\Sistema\Empresas\");
            }

            // A missing file is reported with the final, possibly rewritten, path in the message
            // rather than as a certificate-load error.
            if (File.Exists(CaminhoCliente))
            {
                // The backslash collapse is applied again at load time. senha must be base64
                // TripleDES ciphertext that Decrypt turns into the PFX password; otherwise Decrypt
                // throws or the certificate load fails.
                X509Certificate2 certificate = new X509Certificate2(CaminhoCliente.Replace(@"\\", @"\"), Decrypt(senha, "<DECRYPTION_KEY>", true));

                HttpWebRequest wp = (HttpWebRequest)HttpWebRequest.Create(urlWS);
                wp.Method = "POST";
                wp.ContentType = "application/soap+xml; charset=utf-8";
                wp.ClientCertificates.Add(certificate);

                byte[] upFileBytes = System.Text.Encoding.UTF8.GetBytes(soapEnvelope);
                wp.ContentLength = upFileBytes.Length;
                using (System.IO.Stream stm = wp.GetRequestStream())
                {
                    stm.Write(upFileBytes, 0, upFileBytes.Length);
                }

                using (HttpWebResponse wr = (HttpWebResponse)wp.GetResponse())
                {
                    using (StreamReader srd = new StreamReader(wr.GetResponseStream()))
                    {
                        soap = srd.ReadToEnd();
                    }
                }
                // This point is reached only on a successful HTTP status, since GetResponse throws
                // for the others.
                doc.LoadXml(soap);
            }
            else
                throw new Exception("Certificado não encontrado no caminho: " + CaminhoCliente);

            return doc;
        }

        /// <summary>
        /// Uses the same envelope and transport as StatusServicoParamCTe, but for CTeConsultaV4.
        /// The certificate path is used exactly as given, with no rewrites and no existence check,
        /// so a bad path fails inside the X509Certificate2 constructor.
        /// </summary>
        [WebMethod]
        public XmlDocument ConsultaCTe(string Token, string soapEnv, string CaminhoCliente, string senha, string urlWS)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            string soap = string.Empty;
            XmlDocument doc = new XmlDocument();

            string soapEnvelope = $@"<?xml version=""1.0"" encoding=""utf-8""?>
        <soap12:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""
                            xmlns:xsd=""http://www.w3.org/2001/XMLSchema""
                            xmlns:soap12=""http://www.w3.org/2003/05/soap-envelope"">
            <soap12:Body>
                <cteDadosMsg xmlns=""http://www.portalfiscal.inf.br/cte/wsdl/CTeConsultaV4"">
                   {soapEnv}
                </cteDadosMsg>
            </soap12:Body>
        </soap12:Envelope>";

            doc.LoadXml(soapEnvelope);
            X509Certificate2 certificate = new X509Certificate2(CaminhoCliente, Decrypt(senha, "<DECRYPTION_KEY>", true));

            HttpWebRequest wp = (HttpWebRequest)HttpWebRequest.Create(urlWS);
            wp.Method = "POST";
            wp.ContentType = "application/soap+xml; charset=utf-8";
            wp.ClientCertificates.Add(certificate);

            byte[] upFileBytes = System.Text.Encoding.UTF8.GetBytes(soapEnvelope);
            wp.ContentLength = upFileBytes.Length;
            using (System.IO.Stream stm = wp.GetRequestStream())
            {
                stm.Write(upFileBytes, 0, upFileBytes.Length);
            }

            using (HttpWebResponse wr = (HttpWebResponse)wp.GetResponse())
            {
                using (StreamReader srd = new StreamReader(wr.GetResponseStream()))
                {
                    soap = srd.ReadToEnd();
                }
            }
            doc.LoadXml(soap);

            return doc;
        }
        //fim Métodos lormero CTe
        [WebMethod]
        public string Descompactar(string Token, string Origem, string Destino)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            // Extracts the archive at Origem into Destino and returns the text of its 'Etiqueta de
            // envio.txt' entry, removing both known files afterwards. The pre-deletes are needed
            // because ExtractToDirectory throws IOException when a target file already exists, so
            // leftovers from an earlier call would abort extraction.
            if (System.IO.File.Exists(Destino + @"\controle.pdf"))
                System.IO.File.Delete(Destino + @"\controle.pdf");

            if (System.IO.File.Exists(Destino + @"\Etiqueta de envio.txt"))
                System.IO.File.Delete(Destino + @"\Etiqueta de envio.txt");

            System.IO.Compression.ZipFile.ExtractToDirectory(Origem, Destino);

            // File.Delete does not throw for an absent file, so an archive without controle.pdf
            // still works. Entries other than these two remain in Destino and will make a later
            // extraction of the same archive throw.
            System.IO.File.Delete(Destino + @"\controle.pdf");

            // An archive without the text entry makes this throw FileNotFoundException. The reader
            // is closed before the delete because Windows refuses to delete a file that is still
            // open.
            System.IO.StreamReader reader = new StreamReader(Destino + @"\Etiqueta de envio.txt");
            string XML = reader.ReadToEnd();
            reader.Close();

            System.IO.File.Delete(Destino + @"\Etiqueta de envio.txt");

            return XML;
        }

        /// <summary>
        /// Keeps the configured WCF client and binding but replaces the address with strURL, so the
        /// configured binding must suit any URL a caller sends. XML is forwarded as is and the
        /// reply's OuterXml is returned.
        /// </summary>
        [WebMethod]
        public string StatusServicoParam(string Token, string strURL, XmlNode XML)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            NFeStatusServico4Soap12Client n = new NFeStatusServico4Soap12Client();
            // strURL must be an absolute URI, because EndpointAddress rejects anything else.
            n.Endpoint.Address = new EndpointAddress(strURL);
            n.ClientCredentials.ClientCertificate.Certificate = RetornaCertificado();

            XmlNode ws = n.nfeStatusServicoNF(XML);
            n.Close();

            return ws.OuterXml;

        }

        /// <summary>
        /// Follows the same flow as StatusServicoParam, calling nfeInutilizacaoNF instead.
        /// </summary>
        [WebMethod]
        public string InutilizacaoParam(string Token, string strURL, XmlNode XML)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            NFeInutilizacao4Soap12Client n = new NFeInutilizacao4Soap12Client();
            n.Endpoint.Address = new EndpointAddress(strURL);
            n.ClientCredentials.ClientCertificate.Certificate = RetornaCertificado();

            XmlNode ws = n.nfeInutilizacaoNF(XML);
            n.Close();

            return ws.OuterXml;
        }

        /// <summary>
        /// Forces TLS 1.2 for the process and reports the resulting SecurityProtocol as text, so
        /// callers receive "Tls12". No request is sent.
        /// </summary>
        [WebMethod]
        public string TLS()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            XmlDocument xmlDocument = new XmlDocument();
            XmlNode eNFe = xmlDocument.CreateNode(XmlNodeType.Element, "consStatServ", "http://www.portalfiscal.inf.br/nfe");
            XmlAttribute verAmb = xmlDocument.CreateAttribute("versao");
            verAmb.InnerText = "4.00";
            eNFe.Attributes.Append(verAmb);

            XmlNode tpAmb = xmlDocument.CreateNode(XmlNodeType.Element, "tpAmb", "http://www.portalfiscal.inf.br/nfe");
            tpAmb.InnerText = "1";
            eNFe.AppendChild(tpAmb);

            XmlNode cUF = xmlDocument.CreateNode(XmlNodeType.Element, "cUF", "http://www.portalfiscal.inf.br/nfe");
            cUF.InnerText = "35";
            eNFe.AppendChild(cUF);

            XmlNode xServ = xmlDocument.CreateNode(XmlNodeType.Element, "xServ", "http://www.portalfiscal.inf.br/nfe");
            xServ.InnerText = "STATUS";
            eNFe.AppendChild(xServ);

            NFeStatusServico4Soap12Client n = new NFeStatusServico4Soap12Client();

            return ServicePointManager.SecurityProtocol.ToString();
        }

        /// <summary>
        /// Returns the text summary of the certificate RetornaCertificado loads, confirming that
        /// caminhoFisico points to a readable certificate. Nothing is sent to any service.
        /// </summary>
        [WebMethod]
        public string Certificado()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


            XmlDocument xmlDocument = new XmlDocument();
            XmlNode eNFe = xmlDocument.CreateNode(XmlNodeType.Element, "consStatServ", "http://www.portalfiscal.inf.br/nfe");
            XmlAttribute verAmb = xmlDocument.CreateAttribute("versao");
            verAmb.InnerText = "4.00";
            eNFe.Attributes.Append(verAmb);

            XmlNode tpAmb = xmlDocument.CreateNode(XmlNodeType.Element, "tpAmb", "http://www.portalfiscal.inf.br/nfe");
            tpAmb.InnerText = "1";
            eNFe.AppendChild(tpAmb);

            XmlNode cUF = xmlDocument.CreateNode(XmlNodeType.Element, "cUF", "http://www.portalfiscal.inf.br/nfe");
            cUF.InnerText = "35";
            eNFe.AppendChild(cUF);

            XmlNode xServ = xmlDocument.CreateNode(XmlNodeType.Element, "xServ", "http://www.portalfiscal.inf.br/nfe");
            xServ.InnerText = "STATUS";
            eNFe.AppendChild(xServ);

            NFeStatusServico4Soap12Client n = new NFeStatusServico4Soap12Client();
            return RetornaCertificado().ToString();
        }

        /// <summary>
        /// Loads LORMERO.CER from the folder named by the caminhoFisico appSetting;
        /// AppSettingsReader throws InvalidOperationException when that key is missing. A new
        /// certificate object is read from disk on every call, so replacing the file takes effect
        /// on the next request.
        /// </summary>
        private X509Certificate2 RetornaCertificado()
        {
            AppSettingsReader oLerConfiguracao = new AppSettingsReader();
            X509Certificate2 certificado = new X509Certificate2(oLerConfiguracao.GetValue("caminhoFisico", typeof(System.String)).ToString() + @"\LORMERO.CER");

            return certificado;
        }

        /// <summary>
        /// Loads CERTIFICADO.PFX from caminho with a fixed password and returns its text summary.
        /// Any failure is returned as the bare exception message, so callers can only tell success
        /// from error by reading the string.
        /// </summary>
        [WebMethod]
        public string RetornaCertificadoNomeString(string Token, string caminho)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            try
            {
                X509Certificate2 certificado = new X509Certificate2(caminho + @"\CERTIFICADO.PFX", "<CLIENT_CERTIFICATE_PASSWORD>");
                return certificado.ToString();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Follows the same flow as StatusServicoParam, calling nfeConsultaNF.
        /// </summary>
        [WebMethod]
        public string ConsultaNFParam(string Token, string strURL, XmlNode XML)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            NFeConsultaProtocolo4Soap12Client n = new NFeConsultaProtocolo4Soap12Client();
            n.Endpoint.Address = new EndpointAddress(strURL);
            n.ClientCredentials.ClientCertificate.Certificate = RetornaCertificado();

            XmlNode ws = n.nfeConsultaNF(XML);
            n.Close();

            return ws.OuterXml;

        }

        /// <summary>
        /// Unlike the other NF-e *Param methods, this one authenticates with the client's own
        /// CERTIFICADO.PFX under CaminhoCliente instead of RetornaCertificado. Its password is
        /// obtained by passing codigo through Decrypt.
        /// </summary>
        [WebMethod]
        public string ConsultaCadastroParam(string Token, string strURL, XmlNode XML, string CaminhoCliente, string codigo)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            CadConsultaCadastro4Soap12Client conscad = new CadConsultaCadastro4Soap12Client();
            conscad.Endpoint.Address = new EndpointAddress(strURL);

            X509Certificate2 CertConsultaCadastro = new X509Certificate2(CaminhoCliente + @"\CERTIFICADO.PFX", Decrypt(codigo, "<DECRYPTION_KEY>", true));

            conscad.ClientCredentials.ClientCertificate.Certificate = CertConsultaCadastro;

            XmlNode ws = conscad.consultaCadastro(XML);
            conscad.Close();

            return ws.OuterXml;

        }

        /// <summary>
        /// Only certificate loading is wrapped, so a missing file or config key surfaces with the
        /// 'problema na leitura do certificado' prefix. A failure of the service call itself
        /// propagates unchanged.
        /// </summary>
        [WebMethod]
        public string RecepcaoEventoParam(string Token, string strURL, XmlNode XML)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            NFeRecepcaoEvento4Soap12Client ws = new NFeRecepcaoEvento4Soap12Client();

            ws.Endpoint.Address = new EndpointAddress(strURL);

            XmlNode wsx;

            try
            {
                ws.ClientCredentials.ClientCertificate.Certificate = RetornaCertificado();
            }
            catch (Exception ex)
            {
                throw new Exception("problema na leitura do certificado:" + ex.Message);
            }

            wsx = ws.nfeRecepcaoEvento(XML);
            ws.Close();
            return wsx.OuterXml;
        }

        /// <summary>
        /// Follows the same flow as StatusServicoParam, submitting the batch through
        /// nfeAutorizacaoLote.
        /// </summary>
        [WebMethod]
        public string AutorizacaoParam(string Token, string strURL, XmlNode XML)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            NFeAutorizacao4Soap12Client n = new NFeAutorizacao4Soap12Client();
            n.Endpoint.Address = new EndpointAddress(strURL);
            n.ClientCredentials.ClientCertificate.Certificate = RetornaCertificado();

            XmlNode ws = n.nfeAutorizacaoLote(XML);
            n.Close();
            return ws.OuterXml;
        }

        /// <summary>
        /// Uses the NFe.Servicos factory, selected by Ambiente, instead of a configured WCF client.
        /// The node is serialised, compressed by NFe.Utils.Compressao.Zip, base64-encoded and sent
        /// through ExecuteZip. This method sets no SecurityProtocol of its own.
        /// </summary>
        [WebMethod]
        public string AutorizacaoParamPR(string Token, int Ambiente, XmlNode objNode)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            INfeServicoAutorizacao servico = ServicoNfeFactory.CriaWsdlAutorizacao(Ambiente, RetornaCertificado());

            string XML = objNode.OuterXml;

            XmlDocument doc = new XmlDocument();
            // LoadXml throws XmlException on malformed text before anything is compressed or sent.
            doc.LoadXml(XML);

            XmlNode resultado;
            string Zip = Convert.ToBase64String(NFe.Utils.Compressao.Zip(XML));
            resultado = servico.ExecuteZip(Zip);

            return resultado.OuterXml;
        }

        /// <summary>
        /// Turns base64 TripleDES ciphertext into UTF-8 text, using ECB mode and PKCS7 padding. The
        /// ciphertext length must be a multiple of the 8-byte block; for example, a 24-character
        /// string ending in == decodes to 16 bytes, which is two blocks. Invalid base64 throws
        /// FormatException, and a wrong key usually fails the padding check with
        /// CryptographicException.
        /// </summary>
        private string Decrypt(string toDecrypt, string key, bool useHashing)
        {
            byte[] keyArray;
            byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                // The MD5 digest is always 16 bytes, which TripleDES accepts as a two-part key.
                // Without hashing, the raw UTF-8 key must be exactly 16 or 24 bytes, or assigning
                // Key throws.
                keyArray = hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));
            }
            else
                keyArray = System.Text.Encoding.UTF8.GetBytes(key);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = tdes.CreateDecryptor();

            byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            return System.Text.Encoding.UTF8.GetString(resultArray);
        }

        /// <summary>
        /// Follows the same flow as StatusServicoParam, calling nfeRetAutorizacaoLote.
        /// </summary>
        [WebMethod]
        public string RetornoAutorizacaoParam(string Token, string strURL, XmlNode XML)
        {
            if (Token != "<API_TOKEN>")
            {
                throw new Exception("Token Invalido.");
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            NFeRetAutorizacao4Soap12Client ret = new NFeRetAutorizacao4Soap12Client();
            ret.Endpoint.Address = new EndpointAddress(strURL);
            ret.ClientCredentials.ClientCertificate.Certificate = RetornaCertificado();

            XmlNode ws = ret.nfeRetAutorizacaoLote(XML);
            ret.Close();
            return ws.OuterXml;
        }


        /// <summary>
        /// Asks the GNRE UF configuration service for the settings of one uf and receita, without a
        /// token. The request is written as TConsultaConfigUf, checked against
        /// consulta_config_uf_v1.00.xsd under Caminho\xsd, and sent only when that check passes.
        /// Every failure is caught and returned as text, so callers must inspect the prefix of the
        /// returned string.
        /// </summary>
        [WebMethod]
        public string WsConsultaUf(string uf, string receita,
    string Caminho, bool AmbienteProducao)
        {
            //apenas para executar o username e password
            X509Certificate2 certificado;

            try
            {
                certificado = this.RetornaCertificado();
            }
            catch (Exception ex)
            {
                // The message appends Caminho, although the certificate itself is read from
                // caminhoFisico.
                return "Falha verificando certificado" + ex.Message + " - " + Caminho;
            }

            try
            {
                //monta o xml com o xmlWRITER ao Stringbuilder
                System.IO.StringWriter stringWriter = new System.IO.StringWriter();
                // No WriteStartDocument is called, so no declaration is written and the loaded
                // document's FirstChild is the root element, which ValidarXmlComXsd returns on
                // success.
                XmlWriter writer = new XmlTextWriter(stringWriter);

                //elemento raiz
                writer.WriteStartElement("TConsultaConfigUf");
                //atributos da raiz do xml
                EscreverAtributo(writer, "xmlns", @"http://www.gnre.pe.gov.br");
                // The same AmbienteProducao flag chooses the endpoint below, so the ambiente value
                // ("1" for production, "2" otherwise) always matches the service being called.
                if (AmbienteProducao)
                {
                    writer.WriteElementString("ambiente", "1");
                }
                else
                {
                    writer.WriteElementString("ambiente", "2");
                }
                writer.WriteElementString("uf", uf);
                writer.WriteElementString("receita", receita);

                writer.WriteEndElement();

                //carrega numa classe xmldocument para assinar e validar xml
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringWriter.ToString());

                //valida xml com xsd

                XmlNode xmlValidar = this.ValidarXmlComXsd(xmlDoc, "consulta_config_uf_v1.00.xsd",
                                                           Caminho);

                XmlNode retorno;
                //verifica se o xmlvalidado gerou alguma inconsistencia no xsd
                System.Xml.XPath.XPathNavigator nav = xmlValidar.CreateNavigator();
                XmlNamespaceManager ns = new XmlNamespaceManager(nav.NameTable);
                ns.AddNamespace("ns1", @"http://www.gnre.pe.gov.br");

                // On success the returned node is the request root, whose children are in the GNRE
                // namespace, so the unprefixed erro query finds nothing. On failure it is the
                // erros element with no namespace, whose erro child matches. The caller then
                // receives "erro: <erro>Falha no envio do lote, validação XSD: …</erro>".
                if (xmlValidar.SelectSingleNode("erro", ns) != null)
                {
                    return
                        "erro: " + xmlValidar.SelectSingleNode("erro", ns).OuterXml;
                }

                GnreConfigUF.GnreConfigUFSoapClient gnreConfigUf =
                    new GnreConfigUF.GnreConfigUFSoapClient();
                if (AmbienteProducao)
                {
                    gnreConfigUf.Endpoint.Address =
                        new System.ServiceModel.EndpointAddress("https://www.gnre.pe.gov.br/gnreWS/services/GnreConfigUF?wsdl");
                }
                else
                {
                    gnreConfigUf.Endpoint.Address =
                        new System.ServiceModel.EndpointAddress("https://www.testegnre.pe.gov.br/gnreWS/services/GnreConfigUF?wsdl");
                }

                //grava na classe o certificado digital do emitente
                gnreConfigUf.ClientCredentials.ClientCertificate.Certificate = certificado;

                //preenche as informações de versão do nosso cabeçalho
                GnreConfigUF.gnreCabecMsg objNfeCabecMsg =
                    new GnreConfigUF.gnreCabecMsg();
                // Sets the header's data version to 1.00, which matches the version in the XSD
                // file name used above.
                objNfeCabecMsg.versaoDados = "1.00";

                try
                {
                    // Reasserts TLS 1.2 just before the call, because the setting is shared by the
                    // whole process.
                    System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    retorno = gnreConfigUf.consultar(objNfeCabecMsg, xmlDoc);
                    return retorno.OuterXml;
                }
                catch (Exception re)
                {
                    Console.Write(re.Message);
                    // re.ToString() includes the stack trace and any inner exceptions, and all of
                    // it is returned to the caller as text.
                    return "erro na consulta da GNRE: " + re.ToString();
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers writer, schema-loading and validation errors, such as a
                // missing XSD file under Caminho\xsd.
                return "Falha verificando tudo" + ex.Message;
            }
        }

        /// <summary>
        /// Writes the attribute only when valor holds a value: null writes nothing, a numeric or
        /// DateTime MinValue is treated as unset and skipped, and an empty string is skipped.
        /// Dispatch is on the runtime type name, so a bool true becomes "1", and any type not
        /// listed falls to default and uses ToString().
        /// </summary>
        [WebMethod]
        public static void EscreverAtributo(XmlWriter writer, string nomeAtributo, object valor)
        {
            if (valor != null)
            {
                switch (valor.GetType().Name)
                {
                    case "Boolean":
                        {
                            writer.WriteAttributeString(nomeAtributo,
                                                        XmlConvert.ToString(Convert.ToInt32(valor))
                                );
                        }
                        break;
                    case "Double":
                        {
                            double temp = Convert.ToDouble(valor);
                            if (temp != double.MinValue)
                            {
                                writer.WriteAttributeString(nomeAtributo, XmlConvert.ToString(temp));
                            }
                        }
                        break;
                    case "Decimal":
                        {
                            decimal temp = Convert.ToDecimal(valor);
                            if (temp != decimal.MinValue)
                            {
                                writer.WriteAttributeString(nomeAtributo, XmlConvert.ToString(temp));
                            }
                        }
                        break;
                    case "int":
                    case "Int32":
                        {
                            // Unboxing with a cast works here because this branch is reached when
                            // the type name is Int32.
                            int temp = (int)valor;
                            if (temp != int.MinValue)
                            {
                                writer.WriteAttributeString(nomeAtributo, XmlConvert.ToString(temp));
                            }
                        }
                        break;
                    case "long":
                    case "Int64":
                        {
                            long temp = Convert.ToInt64(valor);
                            if (temp != long.MinValue)
                            {
                                writer.WriteAttributeString(nomeAtributo, XmlConvert.ToString(temp));
                            }
                        }
                        break;
                    case "DateTime":
                        {
                            DateTime temp = (DateTime)valor;
                            if (temp != DateTime.MinValue)
                            {
                                // Uses second precision with no fraction and no time-zone offset,
                                // regardless of the DateTime's Kind.
                                writer.WriteAttributeString(nomeAtributo,
                                                            temp.ToString("yyyy-MM-ddTHH:mm:ss"));
                            }
                        }
                        break;
                    case "string":
                    default:
                        {
                            // Single quotes become an acute accent and double quotes become
                            // spaces, so the value a'b"c is written as a´b c.
                            string temp =
                                valor.ToString().Replace("'", @"´").Replace("\"", " ");
                            if (temp != String.Empty)
                            {
                                writer.WriteAttributeString(nomeAtributo, temp);
                            }
                        }
                        break;
                }

            }

        }

        /// <summary>
        /// Loads LORMERO.pfx from caminho with a fixed password for the GNRE result query. A
        /// failure is rethrown with a prefixed message, and since WsConsultaGuias does not catch
        /// it, it reaches that method's caller as a SOAP fault.
        /// </summary>
        public X509Certificate2 BuscaNome(string caminho)
        {
            try
            {
                X509Certificate2 certificado = new X509Certificate2(caminho + @"\LORMERO.pfx", "<CERTIFICATE_PASSWORD>");
                return certificado;
            }
            catch (Exception e)
            {
                throw new Exception("Falha retornando dados do certificado digital(1):" + e.Message);
            }

        }

        /// <summary>
        /// Queries the GNRE batch-result service for numeroRecibo, following WsConsultaUf's write,
        /// validate and send sequence but with the PFX that BuscaNome loads from Caminho. Only the
        /// service call sits inside try, so certificate, XSD or XML errors propagate as SOAP
        /// faults, while a failed call returns text starting with 'erro '.
        /// </summary>
        [WebMethod]
        public string WsConsultaGuias(string numeroRecibo,
    string Caminho,
    bool AmbienteProducao)
        {

            //apenas para executar o username e password
            X509Certificate2 certificado = this.BuscaNome(Caminho);

            //monta o xml com o xmlWRITER ao Stringbuilder
            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            XmlWriter writer = new XmlTextWriter(stringWriter);

            //elemento raiz
            writer.WriteStartElement("TConsLote_GNRE ");
            //atributos da raiz do xml
            EscreverAtributo(writer, "xmlns", @"http://www.gnre.pe.gov.br");
            if (AmbienteProducao)
            {
                writer.WriteElementString("ambiente", "1");
            }
            else
            {
                writer.WriteElementString("ambiente", "2");
            }
            writer.WriteElementString("numeroRecibo", numeroRecibo);
            writer.WriteEndElement();

            //carrega numa classe xmldocument para assinar e validar xml
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(stringWriter.ToString());

            //valida xml com xsd

            XmlNode xmlValidar = this.ValidarXmlComXsd(xmlDoc, "lote_gnre_consulta_v1.00.xsd",
                                                       Caminho);

            XmlNode retorno;

            //verifica se o xmlvalidado gerou alguma inconsistencia no xsd
            System.Xml.XPath.XPathNavigator nav = xmlValidar.CreateNavigator();
            XmlNamespaceManager ns = new XmlNamespaceManager(nav.NameTable);
            ns.AddNamespace("ns1", @"http://www.gnre.pe.gov.br");

            if (xmlValidar.SelectSingleNode("erro", ns) != null)
            {
                return "erro: " + xmlValidar.SelectSingleNode("erro", ns).OuterXml;
            }
            else
            {
                GnreResultadoLote.GnreResultadoLoteSoapClient wsGnreResultadolote =
                    new GnreResultadoLote.GnreResultadoLoteSoapClient();
                if (AmbienteProducao)
                {
                    wsGnreResultadolote.Endpoint.Address =
                        new System.ServiceModel.EndpointAddress("https://www.gnre.pe.gov.br/gnreWS/services/GnreResultadoLote?wsdl");
                }
                else
                {
                    wsGnreResultadolote.Endpoint.Address =
                        new System.ServiceModel.EndpointAddress("https://www.testegnre.pe.gov.br/gnreWS/services/GnreResultadoLote?wsdl");
                }

                //grava na classe o certificado digital do emitente
                wsGnreResultadolote.ClientCredentials.ClientCertificate.Certificate = certificado;

                // The handler is attached to a static, process-wide callback, so it applies to
                // every later HTTPS request in the process. Each call to this method adds another
                // copy of the delegate.
                System.Net.ServicePointManager.ServerCertificateValidationCallback +=
                    new System.Net.Security.RemoteCertificateValidationCallback(CustomValidation);

                //preenche as informações de versão do nosso cabeçalho
                GnreResultadoLote.gnreCabecMsg objCabecalho = new GnreResultadoLote.gnreCabecMsg();
                objCabecalho.versaoDados = "1.00";

                try
                {
                    retorno = wsGnreResultadolote.consultar(objCabecalho, xmlDoc);

                    // Each occurrence of the .#@#. marker in the reply is replaced with five
                    // spaces before returning.
                    if (retorno.OuterXml.Contains(".#@#."))
                    {
                        return retorno.OuterXml.Replace(".#@#.", "     ");
                    }

                    return retorno.OuterXml;
                }
                catch (Exception re)
                {
                    Console.Write(re.Message);
                    return "erro " + re.ToString();
                }
            }
        }

        /// <summary>
        /// Validates doc against the XSD at caminho\xsd\tipoXsd, registered for the GNRE namespace.
        /// It returns doc's first child when validation passes, or the root of a new erros document
        /// holding a single erro element when it fails. Callers depend on this shape, since they
        /// look for an unqualified erro child to decide whether to send.
        /// </summary>
        private XmlNode ValidarXmlComXsd(XmlDocument doc, string tipoXsd, string caminho)
        {
            // Schemas.Add reads and compiles the XSD from disk, so a missing or invalid file
            // throws here.
            doc.Schemas.Add(@"http://www.gnre.pe.gov.br", caminho + @"\xsd\" + tipoXsd);

            ValidationEventHandler eventHandler =
           new ValidationEventHandler(ValidationEventHandler);

            // The field is reset before validating so that a message left by an earlier validation
            // cannot be taken as a failure of this document.
            ErroValidacaoXml = string.Empty;
            // With a handler supplied, Validate reports problems through ValidationEventHandler
            // instead of throwing.
            doc.Validate(eventHandler);

            //verifica se na validação do xml deu erros então retorna classe com erro
            if (ErroValidacaoXml != string.Empty)
            {
                //monta o retorno de erro de validação no xml

                //prepara o objeto
                System.IO.StringWriter stringWriter = new System.IO.StringWriter();
                XmlWriter writer = new XmlTextWriter(stringWriter);

                //le o xml do erro
                XmlDocument xmlDoc = new XmlDocument();

                writer.WriteStartElement("erros");
                // The text always has a non-empty prefix, so EscreverElemento's string branch
                // always writes the element.
                EscreverElemento(writer, "erro",
                                 "Falha no envio do lote, validação XSD: " + ErroValidacaoXml);
                writer.WriteEndElement();

                xmlDoc.LoadXml(stringWriter.ToString());
                // No declaration was written, so FirstChild is the erros element itself.
                return xmlDoc.FirstChild;
            }

            return doc.FirstChild;

        }

        /// <summary>
        /// Element counterpart of EscreverAtributo, with the same type dispatch and the same
        /// skipping of MinValue and empty values. valor must not be null, because GetType() would
        /// throw NullReferenceException. String text is written unchanged, and XmlWriter escapes
        /// characters such as &amp; and &lt; in element content.
        /// </summary>
        public static void EscreverElemento(XmlWriter writer, string nomeElemento, object valor)
        {
            switch (valor.GetType().Name)
            {
                case "Boolean":
                    {
                        writer.WriteElementString(nomeElemento,
                                                  XmlConvert.ToString(Convert.ToInt32(valor)));
                    }
                    break;
                case "Double":
                    {
                        double temp = Convert.ToDouble(valor);
                        if (temp != double.MinValue)
                        {
                            writer.WriteElementString(nomeElemento, XmlConvert.ToString(temp));
                        }
                    }
                    break;
                case "Decimal":
                    {
                        decimal temp = Convert.ToDecimal(valor);
                        if (temp != decimal.MinValue)
                        {
                            writer.WriteElementString(nomeElemento, XmlConvert.ToString(temp));
                        }
                    }
                    break;
                case "int":
                case "Int32":
                    {
                        int temp = (int)valor;
                        if (temp != int.MinValue)
                        {
                            writer.WriteElementString(nomeElemento, XmlConvert.ToString(temp));
                        }
                    }
                    break;
                case "long":
                case "Int64":
                    {
                        long temp = Convert.ToInt64(valor);
                        if (temp != long.MinValue)
                        {
                            writer.WriteElementString(nomeElemento, XmlConvert.ToString(temp));
                        }
                    }
                    break;
                case "DateTime":
                    {
                        DateTime temp = (DateTime)valor;
                        if (temp != DateTime.MinValue)
                        {
                            writer.WriteElementString(nomeElemento,
                                                      temp.ToString("yyyy-MM-ddTHH:mm:ss"));
                        }
                    }
                    break;
                case "string":
                default:
                    {
                        string temp = valor.ToString();
                        if (temp != String.Empty)
                        {
                            writer.WriteElementString(nomeElemento, temp);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Called by Validate for each validation event. Each call overwrites the field, so only
        /// the final message survives; with two schema errors, only the second is reported.
        /// </summary>
        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            ErroValidacaoXml = e.Message;
        }

        /// <summary>
        /// Accepts a server certificate only when the platform reports no SSL policy errors. A name
        /// mismatch or an untrusted chain rejects the connection.
        /// </summary>
        private static bool CustomValidation(Object sender, X509Certificate cert, X509Chain chain,
                                     System.Net.Security.SslPolicyErrors error)
        {
            return error == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
