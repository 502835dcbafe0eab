/*
 * Exercises the CT-e operations of the Conexao SOAP service end to end. A transport document is
 * sent for authorization, looked up, cancelled through events whose environment fields are varied,
 * and looked up again. Two further tests call the status service with an existing and a missing
 * client certificate. X builds elements in the CT-e namespace and V reads the first matching
 * descendant, so every assertion works on the XML the service returns. In the first test each step
 * feeds the next: the key from Site.NovaChave and the nProt from the authorization are reused by
 * every later call.
 */
using System.Xml.Linq;

namespace ConexaoNfe4.Tests;

public class CteTests
{
    static readonly XNamespace Cte = "http://www.portalfiscal.inf.br/cte";
    static readonly string Pfx = Path.Combine(Site.Certificados, "CERTIFICADO.PFX");

    static XElement X(string name, params object[] content) => Site.Xml(Cte, name, content);

    /// <summary>
    /// First() throws InvalidOperationException when no such element exists, so a missing tag fails
    /// the test instead of comparing an empty value.
    /// </summary>
    static string V(XElement xml, string name) => xml.Descendants(Cte + name).First().Value;

    static string ConsSitCTe(string chave) =>
        X("consSitCTe", new XAttribute("versao", "4.00"), ("tpAmb", "2"), ("xServ", "CONSULTAR"), ("chCTe", chave)).ToString();

    /// <summary>
    /// tpAmb inside the event is a parameter, separate from the call's own tpAmb, so a test can
    /// pair an event of one environment with a call aimed at the other.
    /// </summary>
    static XElement EventoCTe(string chave, string nProt, string tpAmb) =>
        X("eventoCTe", new XAttribute("versao", "4.00"), X("infEvento", new XAttribute("Id", "ID110111" + chave + "001"),
            ("cOrgao", "43"), ("tpAmb", tpAmb), ("CNPJ", "12345678000195"), ("chCTe", chave), ("dhEvento", "2026-12-13T10:00:00-03:00"),
            ("tpEvento", "110111"), ("nSeqEvento", "1"), X("detEvento", new XAttribute("versaoEvento", "4.00"),
                X("evCancCTe", ("descEvento", "Cancelamento"), ("nProt", nProt), ("xJust", "Frete contratado em duplicidade")))));

    /// <summary>
    /// tpAmbEvento goes into the event XML and tpAmb is a separate call argument. Here urlWS is
    /// empty and the password is passed as is, while Consulta passes it through Site.Encrypt and
    /// gives an explicit URL.
    /// </summary>
    static XElement EnviaEvento(string chave, string nProt, string tpAmbEvento, string tpAmb) =>
        Soap.Call("Conexao", "EnviaEventoCTE", ("Token", Soap.Token), ("soapEnv", EventoCTe(chave, nProt, tpAmbEvento)),
            ("CaminhoCliente", Pfx), ("senha", Site.SenhaCliente), ("urlWS", ""), ("tpAmb", tpAmb));

    static XElement Consulta(string chave) =>
        Soap.Call("Conexao", "ConsultaCTe", ("Token", Soap.Token), ("soapEnv", ConsSitCTe(chave)), ("CaminhoCliente", Pfx),
            ("senha", Site.Encrypt(Site.SenhaCliente)), ("urlWS", Site.Sefaz + "CTeConsultaV4"));

    [Fact]
    public void An_authorized_CTe_is_found_and_cancelled_by_an_event_in_either_environment()
    {
        var chave = Site.NovaChave("43");
        var cte = X("CTe", X("infCte", new XAttribute("Id", "CTe" + chave), new XAttribute("versao", "4.00"),
            X("ide", ("cUF", "43"), ("tpAmb", "2"), ("nCT", "1"))));

        var recepcao = Soap.Call("Conexao", "CTE", ("Token", Soap.Token), ("soapEnv", cte), ("urlWS", Site.Sefaz + "CTeRecepcaoSincV4"));
        var protocolo = recepcao.Descendants(Cte + "infProt").Single();
        // Comparing tuples checks key and status in one assertion and shows both values if it
        // fails.
        Assert.Equal((chave, "100"), (V(protocolo, "chCTe"), V(protocolo, "cStat")));

        Assert.Equal("100", V(Consulta(chave), "cStat"));

        // tpAmb 2 goes to the homologação service, which refuses an event of produção; any other to produção
        var nProt = V(protocolo, "nProt");
        Assert.Equal("252", V(EnviaEvento(chave, nProt, "1", "2"), "cStat"));
        // Only this pairing, with both the event and the call in produção, is asserted to return
        // 135. The next call runs after it, so its code is asserted for a key that already carries
        // an accepted event.
        Assert.Equal("135", V(EnviaEvento(chave, nProt, "1", "1"), "cStat"));
        Assert.Equal("573", V(EnviaEvento(chave, nProt, "2", "2"), "cStat"));

        // After the accepted event the query reports 101 while keeping the nProt of the
        // authorization.
        var cancelado = Consulta(chave);
        Assert.Equal(("101", nProt), (V(cancelado, "cStat"), V(cancelado, "nProt")));
    }

    [Fact]
    public void StatusServicoParamCTe_answers_with_the_client_certificate()
    {
        var ret = Soap.Call("Conexao", "StatusServicoParamCTe", ("Token", Soap.Token),
            ("soapEnv", X("consStatServCTe", new XAttribute("versao", "4.00"), ("tpAmb", "2"), ("xServ", "STATUS")).ToString()),
            ("CaminhoCliente", Pfx), ("senha", Site.Encrypt(Site.SenhaCliente)), ("urlWS", Site.Sefaz + "CTeStatusServicoV4"));

        Assert.Equal(("107", "2"), (V(ret, "cStat"), V(ret, "tpAmb")));
    }

    [Fact]
    public void StatusServicoParamCTe_without_the_certificate_faults()
    {
        // The path names a file the test never creates, so the call must raise a SoapFault whose
        // message reports the certificate as not found.
        var fault = Assert.Throws<SoapFault>(() => Soap.Call("Conexao", "StatusServicoParamCTe", ("Token", Soap.Token),
            ("soapEnv", "<consStatServCTe/>"), ("CaminhoCliente", Path.Combine(Site.Folder, "nao-existe.pfx")),
            ("senha", Site.Encrypt(Site.SenhaCliente)), ("urlWS", Site.Sefaz + "CTeStatusServicoV4")));

        Assert.Contains("Certificado não encontrado no caminho", fault.Message);
    }
}
