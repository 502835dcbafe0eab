// SOAP envelope reading and writing shared by the SOAP stand-ins (SOAP 1.1 and 1.2).
using System.Xml.Linq;

namespace Stubs;

static class Soap
{
    public static readonly XNamespace Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
    public static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";

    public static async Task<XElement> ReadEnvelope(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        return XElement.Parse(await reader.ReadToEndAsync());
    }

    /// <summary>The first element of the envelope's Body.</summary>
    public static XElement Body(XElement envelope) =>
        envelope.Element(envelope.Name.Namespace + "Body").Elements().First();

    /// <summary>The header element of that name, if the envelope carries one.</summary>
    public static XElement Header(XElement envelope, XName name) =>
        envelope.Element(envelope.Name.Namespace + "Header")?.Element(name);

    public static IResult Reply(XNamespace envelopeNs, XElement content) =>
        Results.Text(new XElement(envelopeNs + "Envelope", new XElement(envelopeNs + "Body", content)).ToString(SaveOptions.DisableFormatting),
            ContentType(envelopeNs));

    public static IResult Fault(XNamespace envelopeNs, string message)
    {
        XElement fault = envelopeNs == Soap12
            ? new XElement(envelopeNs + "Fault",
                new XElement(envelopeNs + "Code", new XElement(envelopeNs + "Value", "soap:Sender")),
                new XElement(envelopeNs + "Reason", new XElement(envelopeNs + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), message)))
            : new XElement(envelopeNs + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", message));
        var envelope = new XElement(envelopeNs + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", envelopeNs), new XElement(envelopeNs + "Body", fault));
        return Results.Text(envelope.ToString(SaveOptions.DisableFormatting), ContentType(envelopeNs), statusCode: 500);
    }

    static string ContentType(XNamespace envelopeNs) =>
        envelopeNs == Soap12 ? "application/soap+xml; charset=utf-8" : "text/xml; charset=utf-8";
}
