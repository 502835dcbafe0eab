/*
 * SOAP 1.2 client for the NFe authorization service that callers can hold through
 * INfeServicoAutorizacao. The constructor sets the endpoint, timeout and client certificate for
 * the life of the instance. ExecuteZip then posts one compressed batch message and returns the
 * reply element.
 */
using System.Security.Cryptography.X509Certificates;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace NFe.Wsdl.Autorizacao
{
    [WebServiceBinding(Name = "NFeAutorizacao4Soap12", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")]
    public class NFeAutorizacao4 : SoapHttpClientProtocol, INfeServicoAutorizacao
    {
        public NFeAutorizacao4(string url, X509Certificate2 certificado, int timeOut)
        {
            SoapVersion = SoapProtocolVersion.Soap12;
            Url = url;
            // Timeout is in milliseconds, as HttpWebClientProtocol expects.
            Timeout = timeOut;
            // The certificate goes into the client certificate collection used for TLS on every
            // call this instance makes.
            ClientCertificates.Add(certificado);
        }

        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4/nfeAutorizacaoLoteZip", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")]
        public XmlNode ExecuteZip([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")] string nfeDadosMsgZip)
        {
            var results = Invoke("ExecuteZip", new object[] { nfeDadosMsgZip });
            // Invoke returns the deserialized return values in order, and index 0 is the
            // nfeResultMsg element named by the return attribute.
            return (XmlNode)results[0];
        }
    }
}
