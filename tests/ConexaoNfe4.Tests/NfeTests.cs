/*
 * Exercises the NF-e operations of the Conexao service. It queries service status from the
 * configured endpoint and from a given URL, and voids a number range. It runs a registry lookup
 * with the client certificate and follows one note through batch submission, receipt, protocol
 * query, cancellation event and a second query. Result puts the token first in every call and
 * parses the text answer as XML, and V reads the first matching descendant in the NF-e namespace.
 * In the life-cycle test each answer feeds the next call: nRec from the submission, then the key
 * and nProt from the receipt.
 */
using System.Xml.Linq;

namespace ConexaoNfe4.Tests;

public class NfeTests
{
    static readonly XNamespace Nfe = "http://www.portalfiscal.inf.br/nfe";

    static XElement X(string name, params object[] content) => Site.Xml(Nfe, name, content);

    /// <summary>
    /// The answer must be well-formed XML text, otherwise XElement.Parse throws and the test fails
    /// there.
    /// </summary>
    static XElement Result(string method, params (string, object)[] args) =>
        XElement.Parse(Soap.Text("Conexao", method, [("Token", Soap.Token), .. args]));

    static string V(XElement xml, string name) => xml.Descendants(Nfe + name).First().Value;

    /// <summary>
    /// The event Id joins 110111, the key and the two-digit sequence 01, matching nSeqEvento 1.
    /// </summary>
    static XElement Evento(string chave, string nProt) =>
        X("envEvento", new XAttribute("versao", "1.00"), ("idLote", "1"),
            X("evento", new XAttribute("versao", "1.00"), X("infEvento", new XAttribute("Id", "ID110111" + chave + "01"),
                ("cOrgao", "41"), ("tpAmb", "2"), ("CNPJ", "12345678000195"), ("chNFe", chave), ("dhEvento", "2026-12-13T10:00:00-03:00"),
                ("tpEvento", "110111"), ("nSeqEvento", "1"), ("verEvento", "1.00"),
                X("detEvento", new XAttribute("versao", "1.00"), ("descEvento", "Cancelamento"), ("nProt", nProt), ("xJust", "Pedido cancelado pelo cliente")))));

    static XElement ConsSitNFe(string chave) =>
        X("consSitNFe", new XAttribute("versao", "4.00"), ("tpAmb", "2"), ("xServ", "CONSULTAR"), ("chNFe", chave));

    [Fact]
    public void StatusServico_answers_from_the_configured_endpoint()
    {
        // No arguments are passed, so the endpoint and the cUF of 35 asserted come from the
        // service's own configuration.
        var ret = XElement.Parse(Soap.Text("Conexao", "StatusServico"));

        Assert.Equal("107", V(ret, "cStat"));
        Assert.Equal("35", V(ret, "cUF"));
    }

    [Fact]
    public void StatusServicoParam_answers_from_the_url_given()
    {
        var ret = Result("StatusServicoParam", ("strURL", Site.Sefaz + "NFeStatusServico4"),
            ("XML", X("consStatServ", new XAttribute("versao", "4.00"), ("tpAmb", "2"), ("cUF", "41"), ("xServ", "STATUS"))));

        Assert.Equal("107", V(ret, "cStat"));
        Assert.Equal("41", V(ret, "cUF"));
        Assert.Equal("2", V(ret, "tpAmb"));
    }

    [Fact]
    public void An_authorized_note_has_its_result_its_protocol_and_is_cancelled_by_an_event()
    {
        var chave = Site.NovaChave("41");
        var lote = X("enviNFe", new XAttribute("versao", "4.00"), ("idLote", "1"), ("indSinc", "0"),
            X("NFe", X("infNFe", new XAttribute("Id", "NFe" + chave), new XAttribute("versao", "4.00"),
                X("ide", ("cUF", "41"), ("nNF", "1"), ("tpAmb", "2")))));

        // Submission answers 103 with nRec; the note's own result appears only through the receipt
        // query that follows.
        var enviado = Result("AutorizacaoParam", ("strURL", Site.Sefaz + "NFeAutorizacao4"), ("XML", lote));
        Assert.Equal("103", V(enviado, "cStat"));

        var recibo = Result("RetornoAutorizacaoParam", ("strURL", Site.Sefaz + "NFeRetAutorizacao4"),
            ("XML", X("consReciNFe", new XAttribute("versao", "4.00"), ("tpAmb", "2"), ("nRec", V(enviado, "nRec")))));
        Assert.Equal("104", V(recibo, "cStat"));
        // Single fails unless the receipt holds exactly one protocol.
        var protocolo = recibo.Descendants(Nfe + "infProt").Single();
        Assert.Equal(chave, V(protocolo, "chNFe"));
        Assert.Equal("100", V(protocolo, "cStat"));

        var consulta = Result("ConsultaNFParam", ("strURL", Site.Sefaz + "NFeConsultaProtocolo4"), ("XML", ConsSitNFe(chave)));
        Assert.Equal("100", V(consulta, "cStat"));
        Assert.Equal(V(protocolo, "nProt"), V(consulta, "nProt"));

        var evento = Result("RecepcaoEventoParam", ("strURL", Site.Sefaz + "NFeRecepcaoEvento4"), ("XML", Evento(chave, V(protocolo, "nProt"))));
        // The answer for the event batch (128) and the answer for the event itself inside
        // retEvento (135) are checked separately.
        Assert.Equal("128", V(evento, "cStat"));
        var retEvento = evento.Descendants(Nfe + "retEvento").Single();
        Assert.Equal("135", V(retEvento, "cStat"));
        Assert.Equal("110111", V(retEvento, "tpEvento"));

        var cancelada = Result("ConsultaNFParam", ("strURL", Site.Sefaz + "NFeConsultaProtocolo4"), ("XML", ConsSitNFe(chave)));
        // The same query now reports 101 but keeps the authorization's nProt.
        Assert.Equal("101", V(cancelada, "cStat"));
        Assert.Equal(V(protocolo, "nProt"), V(cancelada, "nProt"));
    }

    [Fact]
    public void InutilizacaoParam_voids_the_range_asked()
    {
        // The upper bound keeps inicio + 10 within nine digits, since the Id formats both numbers
        // with D9. For example, inicio 123 gives 000000123 and 000000133, and the largest draw of
        // 999998999 gives 999999009.
        var inicio = Random.Shared.Next(1, 999_999_000);
        var (nNFIni, nNFFin) = (inicio.ToString(), (inicio + 10).ToString());
        // The Id is a fixed prefix followed by the two padded numbers. A random range keeps runs
        // from voiding the same numbers twice.
        var ret = Result("InutilizacaoParam", ("strURL", Site.Sefaz + "NFeInutilizacao4"),
            ("XML", X("inutNFe", new XAttribute("versao", "4.00"), X("infInut", new XAttribute("Id", $"ID41261234567800019555001{inicio:D9}{inicio + 10:D9}"),
                ("tpAmb", "2"), ("xServ", "INUTILIZAR"), ("cUF", "41"), ("ano", "26"), ("CNPJ", "12345678000195"), ("mod", "55"),
                ("serie", "1"), ("nNFIni", nNFIni), ("nNFFin", nNFFin), ("xJust", "Falha na numeracao do sistema")))));

        Assert.Equal("102", V(ret, "cStat"));
        Assert.Equal(("12345678000195", nNFIni, nNFFin), (V(ret, "CNPJ"), V(ret, "nNFIni"), V(ret, "nNFFin")));
    }

    [Fact]
    public void ConsultaCadastroParam_opens_the_client_certificate_and_answers_the_registry()
    {
        // CaminhoCliente here is the certificate folder rather than a .pfx file as in the CT-e
        // tests, and the encrypted password goes in codigo.
        var ret = Result("ConsultaCadastroParam", ("strURL", Site.Sefaz + "CadConsultaCadastro4"),
            ("XML", X("ConsCad", new XAttribute("versao", "2.00"), X("infCons", ("xServ", "CONS-CAD"), ("UF", "PR"), ("CNPJ", "12345678000195")))),
            ("CaminhoCliente", Site.Certificados), ("codigo", Site.Encrypt(Site.SenhaCliente)));

        Assert.Equal("111", V(ret, "cStat"));
        var cadastro = ret.Descendants(Nfe + "infCad").Single();
        Assert.Equal(("12345678000195", "PR", "9012345678", "Comercial Sucupira Ltda"),
            (V(cadastro, "CNPJ"), V(cadastro, "UF"), V(cadastro, "IE"), V(cadastro, "xNome")));
    }
}
