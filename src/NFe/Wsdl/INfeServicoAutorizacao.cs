/*
 * Contract for sending a compressed NFe authorization batch and getting back the service's XML
 * reply.
 */
using System.Xml;

namespace NFe.Wsdl
{
    public interface INfeServicoAutorizacao
    {
        XmlNode ExecuteZip(string nfeDadosMsgZip);
    }
}
