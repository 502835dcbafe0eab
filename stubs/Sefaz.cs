// Stand-in for the tax authority's (SEFAZ) NF-e 4.00 and CT-e 4.00 SOAP services. A service is
// known by the namespace of its message element (nfeDadosMsg, nfeDadosMsgZip, cteDadosMsg); each
// answer is computed from the request, from the documents this stand-in has authorized, cancelled
// and voided, and from the taxpayers seeded under "Cadastro" in appsettings.json.
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Stubs;

static class Sefaz
{
    static readonly XNamespace Nfe = "http://www.portalfiscal.inf.br/nfe";
    static readonly XNamespace Cte = "http://www.portalfiscal.inf.br/cte";
    const string VerAplic = "STUB_4.00";
    const string NaoConsta = "Rejeicao: Documento nao consta na base de dados da SEFAZ";
    const string AmbienteDiverge = "Rejeicao: Ambiente informado diverge do Ambiente de recebimento";

    static readonly ConcurrentDictionary<string, List<XElement>> Receipts = new();
    static readonly ConcurrentDictionary<string, XElement> NfeProtocols = new();
    static readonly ConcurrentDictionary<string, XElement> CteProtocols = new();
    static readonly ConcurrentDictionary<string, string> Cancelled = new();
    static readonly List<(string Cnpj, int Mod, int Serie, int Ini, int Fin)> Voided = new();
    static IConfigurationSection[] taxpayers;
    static long sequence;

    static readonly Dictionary<string, string> CteResults = new()
    {
        ["CTeRecepcaoSincV4"] = "cteRecepcaoSincResult",
        ["CTeStatusServicoV4"] = "cteStatusServicoCTResult",
        ["CTeConsultaV4"] = "cteConsultaCTResult",
        ["CTeRecepcaoEventoV4"] = "cteRecepcaoEventoResult",
    };

    public static void Map(WebApplication app)
    {
        taxpayers = app.Configuration.GetSection("Cadastro").GetChildren().ToArray();
        foreach (var route in new[] { "/ws/{**path}", "/nfe/{**path}", "/NFeRecepcaoEvento4/{**path}" })
            app.MapPost(route, Handle);
    }

    static async Task<IResult> Handle(HttpRequest request)
    {
        var envelope = await Soap.ReadEnvelope(request);
        var message = Soap.Body(envelope);
        var service = message.Name.NamespaceName.Split('/').Last();
        // Neither the message's XML schema nor its digital signature is checked here, so any
        // well-formed message is processed, whereas the real SEFAZ services reject an invalid or
        // unsigned message before handling it.
        var data = message.HasElements ? message.Elements().First() : XElement.Parse(Unzip(message.Value.Trim()));
        // the environment of a named host or of the path: homologação 2, produção 1; none on the loopback address
        var path = request.Host.Host + request.Path.Value.ToLowerInvariant();
        var ambiente = path.Contains("homologacao") ? "2" : path.Contains("producao") || !IPAddress.TryParse(request.Host.Host, out _) ? "1" : null;
        // The NF-e event service is passed no environment, so NF-e events are never refused with
        // 252 here, unlike the real service, which refuses an event whose tpAmb differs from its
        // own environment.
        XElement answer = service switch
        {
            "NFeStatusServico4" => Status(Nfe, "retConsStatServ", data),
            "NFeAutorizacao4" => Autorizacao(data, ambiente),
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

    /// <summary>
    /// This stub always answers 107 whatever its state, whereas the real status service can also
    /// answer 108 or 109 when it is stopped.
    /// </summary>
    static XElement Status(XNamespace ns, string root, XElement consulta) =>
        X(ns, root, new XAttribute("versao", "4.00"), ("tpAmb", V(consulta, "tpAmb")), ("verAplic", VerAplic), ("cStat", "107"),
            ("xMotivo", "Servico em Operacao"), ("cUF", V(consulta, "cUF")), ("dhRecbto", Now()), ("tMed", "1"));

    /// <summary>A batch is refused with 252 when its tpAmb is not the environment of the host it reached; otherwise
    /// each note gets its protocol, or 204 when its key is already authorized (the first protocol stays).</summary>
    static XElement Autorizacao(XElement enviNFe, string ambiente)
    {
        // indSinc is not read, so every batch gets a receipt and 103, even one sent with indSinc
        // 1; for such a request the real service returns the protocols inside retEnviNFe with 104.
        var tpAmb = V(enviNFe, "tpAmb");
        var cUF = V(enviNFe, "cUF");
        if (ambiente != null && ambiente != tpAmb)
            return X(Nfe, "retEnviNFe", new XAttribute("versao", "4.00"), ("tpAmb", tpAmb), ("verAplic", VerAplic), ("cStat", "252"),
                ("xMotivo", AmbienteDiverge), ("cUF", cUF), ("dhRecbto", Now()));
        var protocols = Elements(enviNFe, "infNFe").Select(infNFe => Autorizar(Nfe, "protNFe", "chNFe", NfeProtocols,
            infNFe.Attribute("Id").Value.Replace("NFe", ""), tpAmb, "Autorizado o uso da NF-e", "Rejeicao: Duplicidade de NF-e")).ToList();
        var nRec = cUF + Next(13);
        Receipts[nRec] = protocols;
        return X(Nfe, "retEnviNFe", new XAttribute("versao", "4.00"), ("tpAmb", tpAmb), ("verAplic", VerAplic), ("cStat", "103"),
            ("xMotivo", "Lote recebido com sucesso"), ("cUF", cUF), ("dhRecbto", Now()), X(Nfe, "infRec", ("nRec", nRec), ("tMed", "1")));
    }

    /// <summary>The protocol of a new key, which is kept; for a key already authorized, a 204 that names the first protocol.</summary>
    static XElement Autorizar(XNamespace ns, string root, string keyName, ConcurrentDictionary<string, XElement> protocols, string key,
        string tpAmb, string autorizado, string duplicidade)
    {
        var protocolo = Protocolo(ns, root, keyName, key, tpAmb, "100", autorizado);
        var first = protocols.GetOrAdd(key, protocolo);
        return first == protocolo ? protocolo
            : Protocolo(ns, root, keyName, key, tpAmb, "204", duplicidade + " [nProt:" + V(first, "nProt") + "]");
    }

    static XElement RetAutorizacao(XElement consReciNFe)
    {
        // A known receipt is always already processed (104) here, while the real service can
        // answer 105 as long as the batch is still being processed.
        var nRec = V(consReciNFe, "nRec");
        var known = Receipts.TryGetValue(nRec, out var protocols);
        return X(Nfe, "retConsReciNFe", new XAttribute("versao", "4.00"), ("tpAmb", V(consReciNFe, "tpAmb")), ("verAplic", VerAplic),
            ("nRec", nRec), ("cStat", known ? "104" : "106"), ("xMotivo", known ? "Lote processado" : "Lote nao localizado"),
            ("cUF", nRec.Length > 2 ? nRec[..2] : null), ("dhRecbto", Now()), known ? protocols.Select(p => new XElement(p)) : null);
    }

    static XElement Consulta(XNamespace ns, string root, string keyName, ConcurrentDictionary<string, XElement> protocols, XElement consulta)
    {
        var key = V(consulta, keyName);
        var known = protocols.TryGetValue(key, out var protocolo);
        var (cStat, xMotivo) = !known ? ("217", NaoConsta) : Cancelled.ContainsKey(key) ? ("101", "Cancelamento do documento homologado")
            : ("100", "Autorizado o uso do documento");
        return X(ns, root, new XAttribute("versao", "4.00"), ("tpAmb", V(consulta, "tpAmb")), ("verAplic", VerAplic),
            ("cStat", cStat), ("xMotivo", xMotivo),
            ("cUF", key.Length > 2 ? key[..2] : null), ("dhRecbto", Now()), (keyName, key), known ? new XElement(protocolo) : null);
    }

    /// <summary>Voids a range of the CNPJ, model and série: 256 when it overlaps a range already voided, 241 when it holds
    /// a number authorized here (série and nNF are read from the access keys), otherwise 102, and the range is kept.</summary>
    static XElement Inutilizacao(XElement inutNFe)
    {
        var range = (Cnpj: V(inutNFe, "CNPJ"), Mod: int.Parse(V(inutNFe, "mod")), Serie: int.Parse(V(inutNFe, "serie")),
            Ini: int.Parse(V(inutNFe, "nNFIni")), Fin: int.Parse(V(inutNFe, "nNFFin")));
        string cStat;
        lock (Voided)
        {
            cStat = Voided.Any(v => (v.Cnpj, v.Mod, v.Serie) == (range.Cnpj, range.Mod, range.Serie) && v.Ini <= range.Fin && range.Ini <= v.Fin) ? "256"
                : NfeProtocols.Keys.Any(k => k.Length == 44 && k[6..20] == range.Cnpj && int.Parse(k[20..22]) == range.Mod && int.Parse(k[22..25]) == range.Serie
                    && int.Parse(k[25..34]) is var nNF && nNF >= range.Ini && nNF <= range.Fin) ? "241" : "102";
            if (cStat == "102")
                Voided.Add(range);
        }
        var xMotivo = cStat switch
        {
            "256" => "Rejeicao: Uma NF-e da faixa ja esta inutilizada na Base de dados da SEFAZ",
            "241" => "Rejeicao: Um numero da faixa ja foi utilizado",
            _ => "Inutilizacao de numero homologado",
        };
        return X(Nfe, "retInutNFe", new XAttribute("versao", "4.00"), X(Nfe, "infInut", ("tpAmb", V(inutNFe, "tpAmb")), ("verAplic", VerAplic),
            ("cStat", cStat), ("xMotivo", xMotivo), ("cUF", V(inutNFe, "cUF")), ("ano", V(inutNFe, "ano")),
            ("CNPJ", V(inutNFe, "CNPJ")), ("mod", V(inutNFe, "mod")), ("serie", V(inutNFe, "serie")), ("nNFIni", V(inutNFe, "nNFIni")),
            ("nNFFin", V(inutNFe, "nNFFin")), ("dhRecbto", Now()), ("nProt", cStat == "102" ? Next(15) : null)));
    }

    /// <summary>One event's answer: 135 for an authorized document, 217 for an unknown one, and 252
    /// where the service's environment (homologação 2, produção 1) differs from the event's tpAmb.
    /// A cancel (110111) marks the document cancelled; it answers 573 when the document already is,
    /// and 222 when its nProt is not the document's.</summary>
    static XElement Evento(XNamespace ns, string root, string versao, string keyName, ConcurrentDictionary<string, XElement> protocols,
        XElement infEvento, string ambiente)
    {
        var key = V(infEvento, keyName);
        var tpAmb = V(infEvento, "tpAmb");
        var cancel = V(infEvento, "tpEvento") == "110111";
        var (cStat, xMotivo) = ambiente != null && ambiente != tpAmb ? ("252", AmbienteDiverge)
            : !protocols.TryGetValue(key, out var protocolo) ? ("217", NaoConsta)
            : cancel && V(infEvento, "nProt") != V(protocolo, "nProt") ? ("222", "Rejeicao: Protocolo de Autorizacao de Uso difere do cadastrado")
            : cancel && !Cancelled.TryAdd(key, V(infEvento, "nProt")) ? ("573", "Rejeicao: Duplicidade de evento")
            : ("135", "Evento registrado e vinculado ao documento");
        return X(ns, root, new XAttribute("versao", versao), X(ns, "infEvento", ("tpAmb", tpAmb), ("verAplic", VerAplic),
            ("cOrgao", V(infEvento, "cOrgao")), ("cStat", cStat), ("xMotivo", xMotivo), (keyName, key), ("tpEvento", V(infEvento, "tpEvento")),
            ("nSeqEvento", V(infEvento, "nSeqEvento")), ("dhRegEvento", Now()), ("nProt", cStat == "135" ? Next(15) : null)));
    }

    /// <summary>111 with the seeded taxpayer of the UF whose IE, CNPJ or CPF is the one asked; 259 when none is.</summary>
    static XElement Cadastro(XElement consCad)
    {
        var ids = new[] { "IE", "CNPJ", "CPF" }.Select(n => (n, V(consCad, n))).Where(t => t.Item2 != null).ToArray();
        var uf = V(consCad, "UF");
        var found = taxpayers.FirstOrDefault(t => t["UF"] == uf && ids.Length > 0 && ids.All(id => t[id.n] == id.Item2));
        return X(Nfe, "retConsCad", new XAttribute("versao", "2.00"), X(Nfe, "infCons", ("verAplic", VerAplic),
            ("cStat", found != null ? "111" : "259"),
            ("xMotivo", found != null ? "Consulta cadastro com uma ocorrencia" : "Rejeicao: CNPJ da consulta nao cadastrado como contribuinte na UF"),
            ("UF", uf), ids.Cast<object>().ToArray(), ("dhCons", Now()), found == null ? null : X(Nfe, "infCad",
                new[] { "IE", "CNPJ", "CPF", "UF", "cSit", "indCredNFe", "indCredCTe", "xNome" }.Select(n => (object)(n, found[n])).ToArray())));
    }

    static XElement RecepcaoCte(XElement cte)
    {
        var key = Elements(cte, "infCte").First().Attribute("Id").Value.Replace("CTe", "");
        var tpAmb = V(cte, "tpAmb");
        var protocolo = Autorizar(Cte, "protCTe", "chCTe", CteProtocols, key, tpAmb, "Autorizado o uso do CT-e", "Rejeicao: Duplicidade de CT-e");
        return X(Cte, "retCTe", new XAttribute("versao", "4.00"), ("tpAmb", tpAmb), ("cUF", V(cte, "cUF")), ("verAplic", VerAplic),
            ("cStat", V(protocolo, "cStat")), ("xMotivo", V(protocolo, "xMotivo")), new XElement(protocolo));
    }

    static XElement Protocolo(XNamespace ns, string root, string keyName, string key, string tpAmb, string cStat, string xMotivo) =>
        X(ns, root, new XAttribute("versao", "4.00"), X(ns, "infProt", ("tpAmb", tpAmb), ("verAplic", VerAplic), (keyName, key),
            ("dhRecbto", Now()), ("nProt", cStat == "100" ? Next(15) : null), ("cStat", cStat), ("xMotivo", xMotivo)));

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
