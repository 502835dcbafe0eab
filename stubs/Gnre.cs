// Stand-in for the GNRE web services (SOAP 1.1): GnreConfigUF answers the configuration of the UF and
// receita asked; GnreResultadoLote answers the processing state of the batch whose recibo is asked,
// from the batches seeded under "Gnre" in appsettings.json (recibo, ambiente, situation).
using System.Xml.Linq;

namespace Stubs;

static class Gnre
{
    static readonly XNamespace Ns = "http://www.gnre.pe.gov.br";
    static readonly string[] Ufs = "AC AL AM AP BA CE DF ES GO MA MG MS MT PA PB PE PI PR RJ RN RO RR RS SC SE SP TO".Split(' ');
    static IConfigurationSection[] lotes;

    public static void Map(WebApplication app)
    {
        lotes = app.Configuration.GetSection("Gnre").GetChildren().ToArray();
        // Any caller is answered here, while the real GNRE services accept only connections that
        // present a client digital certificate.
        app.MapPost("/gnreWS/services/{servico}", Handle);
    }

    static async Task<IResult> Handle(HttpRequest request, string servico)
    {
        var envelope = await Soap.ReadEnvelope(request);
        var message = Soap.Body(envelope);
        if (Soap.Header(envelope, message.Name.Namespace + "gnreCabecMsg")?.Element(message.Name.Namespace + "versaoDados")?.Value != "1.00")
            return Soap.Fault(envelope.Name.Namespace, "gnreCabecMsg/versaoDados 1.00 ausente");
        var consulta = message.Elements().First();
        string V(string name) => consulta.Element(Ns + name)?.Value;
        XElement answer;
        if (servico == "GnreConfigUF")
        {
            var habilitada = Ufs.Contains(V("uf"));
            answer = new XElement(Ns + "TConfigUf", new XElement(Ns + "ambiente", V("ambiente")), new XElement(Ns + "uf", V("uf")),
                new XElement(Ns + "situacaoConsulta", new XElement(Ns + "codigo", habilitada ? "450" : "451"),
                    new XElement(Ns + "descricao", habilitada ? "Consulta da configuracao da UF realizada com sucesso" : "UF nao habilitada")),
                habilitada && V("receita") != null ? new XElement(Ns + "receita", new XAttribute("courier", "N"), V("receita")) : null);
        }
        else if (servico == "GnreResultadoLote")
        {
            var lote = lotes.FirstOrDefault(l => l["numeroRecibo"] == V("numeroRecibo") && l["ambiente"] == V("ambiente"));
            answer = new XElement(Ns + "TResultLote_GNRE", new XElement(Ns + "ambiente", V("ambiente")),
                new XElement(Ns + "numeroRecibo", V("numeroRecibo")),
                new XElement(Ns + "situacaoProcess", new XElement(Ns + "codigo", lote?["codigo"] ?? "603"),
                    new XElement(Ns + "descricao", lote?["descricao"] ?? "Numero do recibo nao encontrado no ambiente")));
        }
        else
            return Results.NotFound();
        return Soap.Reply(envelope.Name.Namespace, new XElement(message.Name.Namespace + "gnreRespostaMsg", answer));
    }
}
