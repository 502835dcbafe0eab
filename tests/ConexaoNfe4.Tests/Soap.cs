/*
 * Wraps a service method call in a SOAP 1.1 envelope and posts it to Site + service + ".asmx". It
 * returns the method's Result element, or throws SoapFault when the reply holds a Fault. Namespace
 * picks one namespace per service, used both for the body elements and the SOAPAction header. Text
 * returns that element's string value.
 */
using System.Text;
using System.Xml.Linq;

namespace ConexaoNfe4.Tests;

/// <summary>Calls the started site over SOAP 1.1, as the ERP does.</summary>
public static class Soap
{
    /// <summary>
    /// Concatenated directly with the service name, so the URL must end in a slash.
    /// </summary>
    public static readonly string Site = Environment.GetEnvironmentVariable("CONEXAO_URL") ?? "http://127.0.0.1:8090/";
    public const string Token = "<API_TOKEN>";
    static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly HttpClient Http = new() { Timeout = TimeSpan.FromMinutes(5) };

    /// <summary>
    /// For example, "ConexaovTex" maps to the lormero.example namespace, and any unlisted service
    /// falls to lormero.net.
    /// </summary>
    static string Namespace(string service) => service switch
    {
        "Conexao" => "http://www.conexao.example/",
        "ConexaoWoocommerce" or "ConexaovTex" => "http://www.lormero.example/",
        _ => "http://www.lormero.net/",
    };

    /// <summary>Calls service.method with the given parameters (strings, bools, ints or XElements)
    /// and returns the method's result element; a SOAP fault throws SoapFault.</summary>
    public static XElement Call(string service, string method, params (string Name, object Value)[] args)
    {
        XNamespace ns = Namespace(service);
        var body = new XElement(ns + method, args.Select(a => new XElement(ns + a.Name,
            a.Value is bool b ? (b ? "true" : "false") : a.Value)));
        var envelope = new XDocument(new XElement(Env + "Envelope", new XElement(Env + "Body", body)));
        var request = new HttpRequestMessage(HttpMethod.Post, Site + service + ".asmx")
        {
            Content = new StringContent(envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml"),
        };
        request.Headers.Add("SOAPAction", "\"" + ns.NamespaceName + method + "\"");
        // The HTTP status isn't checked. A fault is detected from the body alone.
        var response = Http.Send(request);
        var xml = XDocument.Parse(response.Content.ReadAsStringAsync().Result);
        var fault = xml.Descendants(Env + "Fault").FirstOrDefault();
        if (fault != null)
            throw new SoapFault(fault.Element("faultstring")?.Value ?? fault.ToString());
        // For example, DescompactarResult. Single throws if none or several are present.
        return xml.Descendants(ns + method + "Result").Single();
    }

    public static string Text(string service, string method, params (string, object)[] args) =>
        Call(service, method, args).Value;
}

public class SoapFault(string message) : Exception(message);
