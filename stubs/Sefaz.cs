// Stand-in for the tax authority's (SEFAZ) NF-e 4.00 and CT-e 4.00 SOAP services. A service is
// known by the namespace of its message element (nfeDadosMsg, nfeDadosMsgZip, cteDadosMsg); each
// answer is computed from the request and from the documents this stand-in has authorized.
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Text;
using System.Xml.Linq;

namespace Stubs;

static class Sefaz
{
    static readonly XNamespace Nfe = "http://www.portalfiscal.inf.br/nfe";
    static readonly XNamespace Cte = "http://www.portalfiscal.inf.br/cte";
    const string VerAplic = "STUB_4.00";
    const string NaoConsta = "Rejeicao: Documento nao consta na base de dados da SEFAZ";

    static readonly ConcurrentDictionary<string, List<string>> Receipts = new();
    static readonly ConcurrentDictionary<string, XElement> NfeProtocols = new();
    static readonly ConcurrentDictionary<string, XElement> CteProtocols = new();
    static long sequence;

    static readonly Dictionary<string, string> CteResults = new()
    {
        ["CTeRecepcaoSincV4"] = "cteRecepcaoSincResult",
        ["CTeStatusServicoV4"] = "cteStatusServicoCTResult",
        ["CTeConsultaV4"] = "cteConsultaCTResult",
        ["CTeRecepcaoEventoV4"] = "cteRecepcaoEventoResult",
    };

    public static void Map(IEndpointRouteBuilder app)
    {
        foreach (var route in new[] { "/ws/{**path}", "/nfe/{**path}", "/NFeRecepcaoEvento4/{**path}" })
            app.MapPost(route, Handle);
    }

    static async Task<IResult> Handle(HttpRequest request)
    {
        var envelope = await Soap.ReadEnvelope(request);
        var message = Soap.Body(envelope);
        var service = message.Name.NamespaceName.Split('/').Last();
        var data = message.HasElements ? message.Elements().First() : XElement.Parse(Unzip(message.Value.Trim()));
        var path = request.Path.Value.ToLowerInvariant();
        var ambiente = path.Contains("homologacao") ? "2" : path.Contains("producao") ? "1" : null;
        XElement answer = service switch
        {
            "NFeStatusServico4" => Status(Nfe, "retConsStatServ", data),
            "NFeAutorizacao4" => Autorizacao(data),
            "NFeRetAutorizacao4" => RetAutorizacao(data),
            "NFeConsultaProtocolo4" => Consulta(Nfe, "retConsSitNFe", "chNFe", NfeProtocols, data),
            "NFeInutilizacao4" => Inutilizacao(data),
            "NFeRecepcaoEvento4" => X(Nfe, "retEnvEvento", new XAttribute("versao", "1.00"), ("idLote", V(data, "idLote")),
                ("tpAmb", V(data, "tpAmb")), ("verAplic", VerAplic), ("cOrgao", V(data, "cOrgao")), ("cStat", "128"),
                ("xMotivo", "Lote de Evento Processado"),
                Elements(data, "infEvento").Select(e => Evento(Nfe, "retEvento", "1.00", "chNFe", NfeProtocols, e, null))),
            "CadConsultaCadastro4" => Cadastro(data),
            "CTeRecepcaoSincV4" => RecepcaoCte(data),
            "CTeStatusServicoV4" => Status(Cte, "retConsStatServCte", data),
            "CTeConsultaV4" => Consulta(Cte, "retConsSitCTe", "chCTe", CteProtocols, data),
            "CTeRecepcaoEventoV4" => Evento(Cte, "retEventoCTe", "4.00", "chCTe", CteProtocols, Elements(data, "infEvento").First(), ambiente),
            _ => null,
        };
        if (answer == null)
            return Soap.Fault(envelope.Name.Namespace, "Servico desconhecido: " + service);
        var result = CteResults.TryGetValue(service, out var name) ? name : "nfeResultMsg";
        return Soap.Reply(envelope.Name.Namespace, new XElement(message.Name.Namespace + result, answer));
    }

    static XElement Status(XNamespace ns, string root, XElement consulta) =>
        X(ns, root, new XAttribute("versao", "4.00"), ("tpAmb", V(consulta, "tpAmb")), ("verAplic", VerAplic), ("cStat", "107"),
            ("xMotivo", "Servico em Operacao"), ("cUF", V(consulta, "cUF")), ("dhRecbto", Now()), ("tMed", "1"));

    static XElement Autorizacao(XElement enviNFe)
    {
        var tpAmb = V(enviNFe, "tpAmb");
        var cUF = V(enviNFe, "cUF");
        var keys = new List<string>();
        foreach (var infNFe in Elements(enviNFe, "infNFe"))
        {
            var key = infNFe.Attribute("Id").Value.Replace("NFe", "");
            keys.Add(key);
            NfeProtocols[key] = Protocolo(Nfe, "protNFe", "chNFe", key, tpAmb, "Autorizado o uso da NF-e");
        }
        var nRec = cUF + Next(13);
        Receipts[nRec] = keys;
        return X(Nfe, "retEnviNFe", new XAttribute("versao", "4.00"), ("tpAmb", tpAmb), ("verAplic", VerAplic), ("cStat", "103"),
            ("xMotivo", "Lote recebido com sucesso"), ("cUF", cUF), ("dhRecbto", Now()), X(Nfe, "infRec", ("nRec", nRec), ("tMed", "1")));
    }

    static XElement RetAutorizacao(XElement consReciNFe)
    {
        var nRec = V(consReciNFe, "nRec");
        var known = Receipts.TryGetValue(nRec, out var keys);
        return X(Nfe, "retConsReciNFe", new XAttribute("versao", "4.00"), ("tpAmb", V(consReciNFe, "tpAmb")), ("verAplic", VerAplic),
            ("nRec", nRec), ("cStat", known ? "104" : "106"), ("xMotivo", known ? "Lote processado" : "Lote nao localizado"),
            ("cUF", nRec.Length > 2 ? nRec[..2] : null), ("dhRecbto", Now()), known ? keys.Select(k => new XElement(NfeProtocols[k])) : null);
    }

    static XElement Consulta(XNamespace ns, string root, string keyName, ConcurrentDictionary<string, XElement> protocols, XElement consulta)
    {
        var key = V(consulta, keyName);
        var known = protocols.TryGetValue(key, out var protocolo);
        return X(ns, root, new XAttribute("versao", "4.00"), ("tpAmb", V(consulta, "tpAmb")), ("verAplic", VerAplic),
            ("cStat", known ? "100" : "217"), ("xMotivo", known ? "Autorizado o uso do documento" : NaoConsta),
            ("cUF", key.Length > 2 ? key[..2] : null), ("dhRecbto", Now()), (keyName, key), known ? new XElement(protocolo) : null);
    }

    static XElement Inutilizacao(XElement inutNFe) =>
        X(Nfe, "retInutNFe", new XAttribute("versao", "4.00"), X(Nfe, "infInut", ("tpAmb", V(inutNFe, "tpAmb")), ("verAplic", VerAplic),
            ("cStat", "102"), ("xMotivo", "Inutilizacao de numero homologado"), ("cUF", V(inutNFe, "cUF")), ("ano", V(inutNFe, "ano")),
            ("CNPJ", V(inutNFe, "CNPJ")), ("mod", V(inutNFe, "mod")), ("serie", V(inutNFe, "serie")), ("nNFIni", V(inutNFe, "nNFIni")),
            ("nNFFin", V(inutNFe, "nNFFin")), ("dhRecbto", Now()), ("nProt", Next(15))));

    /// <summary>One event's answer: 135 for an authorized document, 217 for an unknown one, and 252
    /// where the service's environment (homologação 2, produção 1) differs from the event's tpAmb.</summary>
    static XElement Evento(XNamespace ns, string root, string versao, string keyName, ConcurrentDictionary<string, XElement> protocols,
        XElement infEvento, string ambiente)
    {
        var key = V(infEvento, keyName);
        var tpAmb = V(infEvento, "tpAmb");
        var (cStat, xMotivo) = ambiente != null && ambiente != tpAmb ? ("252", "Rejeicao: Ambiente informado diverge do Ambiente de recebimento")
            : protocols.ContainsKey(key) ? ("135", "Evento registrado e vinculado ao documento") : ("217", NaoConsta);
        return X(ns, root, new XAttribute("versao", versao), X(ns, "infEvento", ("tpAmb", tpAmb), ("verAplic", VerAplic),
            ("cOrgao", V(infEvento, "cOrgao")), ("cStat", cStat), ("xMotivo", xMotivo), (keyName, key), ("tpEvento", V(infEvento, "tpEvento")),
            ("nSeqEvento", V(infEvento, "nSeqEvento")), ("dhRegEvento", Now()), ("nProt", cStat == "135" ? Next(15) : null)));
    }

    static XElement Cadastro(XElement consCad)
    {
        var ids = new[] { "IE", "CNPJ", "CPF" }.Select(n => (n, V(consCad, n))).Where(t => t.Item2 != null).Cast<object>().ToArray();
        var uf = V(consCad, "UF");
        return X(Nfe, "retConsCad", new XAttribute("versao", "2.00"), X(Nfe, "infCons", ("verAplic", VerAplic), ("cStat", "111"),
            ("xMotivo", "Consulta cadastro com uma ocorrencia"), ("UF", uf), ids, ("dhCons", Now()),
            X(Nfe, "infCad", ids, ("UF", uf), ("cSit", "1"), ("indCredNFe", "1"), ("indCredCTe", "4"))));
    }

    static XElement RecepcaoCte(XElement cte)
    {
        var key = Elements(cte, "infCte").First().Attribute("Id").Value.Replace("CTe", "");
        var tpAmb = V(cte, "tpAmb");
        var protocolo = CteProtocols[key] = Protocolo(Cte, "protCTe", "chCTe", key, tpAmb, "Autorizado o uso do CT-e");
        return X(Cte, "retCTe", new XAttribute("versao", "4.00"), ("tpAmb", tpAmb), ("cUF", V(cte, "cUF")), ("verAplic", VerAplic),
            ("cStat", "100"), ("xMotivo", "Autorizado o uso do CT-e"), new XElement(protocolo));
    }

    static XElement Protocolo(XNamespace ns, string root, string keyName, string key, string tpAmb, string xMotivo) =>
        X(ns, root, new XAttribute("versao", "4.00"), X(ns, "infProt", ("tpAmb", tpAmb), ("verAplic", VerAplic), (keyName, key),
            ("dhRecbto", Now()), ("nProt", Next(15)), ("cStat", "100"), ("xMotivo", xMotivo)));

    /// <summary>An element in ns whose (name, value) tuples become child elements (left out when the value is null).</summary>
    static XElement X(XNamespace ns, string name, params object[] content) =>
        new(ns + name, content.SelectMany(c => c is object[] many ? many : new[] { c })
            .Select(c => c is ValueTuple<string, string> t ? (t.Item2 == null ? null : new XElement(ns + t.Item1, t.Item2)) : c));

    static IEnumerable<XElement> Elements(XElement root, string localName) => root.DescendantsAndSelf().Where(e => e.Name.LocalName == localName);

    static string V(XElement root, string localName) => Elements(root, localName).FirstOrDefault()?.Value;

    static string Next(int digits) => Interlocked.Increment(ref sequence).ToString("D" + digits);

    static string Now() => DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

    static string Unzip(string base64)
    {
        using var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(base64)), CompressionMode.Decompress);
        using var reader = new StreamReader(gzip, Encoding.UTF8);
        return reader.ReadToEnd();
    }
}
