/*
 * Drives Conexao jobs whose code targets fixed https hosts: NF-e batch submission for PR, a
 * recipient event, GNRE UF configuration and batch queries, and boleto registration and change
 * through ConexaoBB and ConexaoItau. NF-e and GNRE answers are parsed as XML in their own
 * namespaces. ConexaoBB answers are JSON carrying StatusCode and Conteudo, and Conteudo is itself
 * another JSON document. ConexaoItau answers carry status and result instead. Campos turns
 * name/value pairs into elements, nesting arrays of elements for sub-objects such as pagador.
 * Configuracao builds the client configuration, and its secret decides whether registration
 * succeeds.
 */
using System.Text.Json;
using System.Xml.Linq;

namespace ConexaoNfe4.Tests;

/// <summary>Jobs whose code names a fixed https host, which this machine maps to the stand-in.</summary>
public class FixedHostTests
{
    static readonly XNamespace Nfe = "http://www.portalfiscal.inf.br/nfe";
    static readonly XNamespace Gnre = "http://www.gnre.pe.gov.br";
    static readonly XNamespace Lormero = "http://www.lormero.net/";

    static XElement X(string name, params object[] content) => Site.Xml(Nfe, name, content);

    /// <summary>
    /// With indSinc set to 0 the answer asserted is a receipt carrying nRec rather than a protocol.
    /// </summary>
    static XElement Lote(string chave) =>
        X("enviNFe", new XAttribute("versao", "4.00"), ("idLote", "7"), ("indSinc", "0"),
            X("NFe", X("infNFe", new XAttribute("Id", "NFe" + chave), new XAttribute("versao", "4.00"), X("ide", ("cUF", "41"), ("tpAmb", "2")))));

    [Fact]
    public void AutorizacaoParamPR_sends_the_zipped_batch_to_the_PR_host()
    {
        // Apart from the token, only Ambiente and the batch node are passed; no URL is given, so
        // the host comes from the job itself.
        var ret = XElement.Parse(Soap.Text("Conexao", "AutorizacaoParamPR", ("Token", Soap.Token), ("Ambiente", 0), ("objNode", Lote(Site.NovaChave("41")))));

        Assert.Equal("103", ret.Element(Nfe + "cStat").Value);
        Assert.Equal("41", ret.Element(Nfe + "cUF").Value);
        Assert.NotEmpty(ret.Descendants(Nfe + "nRec").Single().Value);
    }

    [Fact]
    public void RecepcaoEventoDestinatario_posts_the_envelope_and_returns_the_answer()
    {
        var chave = Site.NovaChave("41");
        // The batch is sent first so the key exists when the event refers to it; the result of
        // this call is not checked.
        Soap.Text("Conexao", "AutorizacaoParam", ("Token", Soap.Token), ("strURL", Site.Sefaz + "NFeAutorizacao4"), ("XML", Lote(chave)));
        // The SOAP 1.2 envelope is built by hand, with nfeDadosMsg in the event service's
        // namespace, and is handed over whole as soapEnv.
        XNamespace soap12 = "http://www.w3.org/2003/05/soap-envelope";
        var envelope = new XElement(soap12 + "Envelope", new XElement(soap12 + "Body",
            new XElement((XNamespace)"http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4" + "nfeDadosMsg",
                X("envEvento", new XAttribute("versao", "1.00"), ("idLote", "1"), X("evento", new XAttribute("versao", "1.00"),
                    X("infEvento", ("cOrgao", "91"), ("tpAmb", "2"), ("CNPJ", "12345678000195"), ("chNFe", chave),
                        ("dhEvento", "2026-12-13T10:00:00-03:00"), ("tpEvento", "210200"), ("nSeqEvento", "1"), ("verEvento", "1.00")))))));

        var ret = Soap.Call("Conexao", "RecepcaoEventoDestinatario", ("Token", Soap.Token), ("soapEnv", envelope));

        var retEvento = ret.Descendants(Nfe + "retEvento").Single();
        Assert.Equal(("135", "210200"), (retEvento.Descendants(Nfe + "cStat").Single().Value, retEvento.Descendants(Nfe + "tpEvento").Single().Value));
    }

    [Fact]
    public void WsConsultaUf_answers_the_configuration_of_the_uf()
    {
        // AmbienteProducao false comes back as ambiente 2, while WsConsultaGuias with true comes
        // back as ambiente 1.
        var ret = XElement.Parse(Soap.Text("Conexao", "WsConsultaUf", ("uf", "PR"), ("receita", "100099"), ("Caminho", Site.Folder), ("AmbienteProducao", false)));

        Assert.Equal(("2", "PR", "100099"), (ret.Element(Gnre + "ambiente").Value, ret.Element(Gnre + "uf").Value, ret.Element(Gnre + "receita").Value));
        Assert.Equal("450", ret.Descendants(Gnre + "codigo").Single().Value);
    }

    [Fact]
    public void WsConsultaUf_refuses_what_fails_the_schema()
    {
        // The receita 10A fails XSD validation. The job returns text starting with "erro: " that
        // names the field, instead of throwing.
        var ret = Soap.Text("Conexao", "WsConsultaUf", ("uf", "PR"), ("receita", "10A"), ("Caminho", Site.Folder), ("AmbienteProducao", true));

        Assert.StartsWith("erro: ", ret);
        Assert.Contains("validação XSD", ret);
        Assert.Contains("receita", ret);
    }

    [Fact]
    public void WsConsultaGuias_answers_the_batch_asked()
    {
        var ret = XElement.Parse(Soap.Text("Conexao", "WsConsultaGuias", ("numeroRecibo", "2600000001"), ("Caminho", Site.Folder), ("AmbienteProducao", true)));

        Assert.Equal(("2600000001", "1"), (ret.Element(Gnre + "numeroRecibo").Value, ret.Element(Gnre + "ambiente").Value));
        Assert.Equal(("402", "Lote processado com sucesso"), (ret.Descendants(Gnre + "codigo").Single().Value, ret.Descendants(Gnre + "descricao").Single().Value));
    }

    /// <summary>
    /// Each pair becomes one element in the Lormero namespace. A value that is itself an array of
    /// elements becomes nested children.
    /// </summary>
    static XElement[] Campos(params (string Nome, object Valor)[] campos) =>
        campos.Select(c => new XElement(Lormero + c.Nome, c.Valor)).ToArray();

    /// <summary>
    /// Token is sent empty and only the secret varies, so one helper serves both the accepted and
    /// the rejected configuration.
    /// </summary>
    static XElement[] Configuracao(string segredo) =>
        Campos(("Homologacao", "true"), ("ClientID", "cliente-erp"), ("ClientSecret", segredo), ("AppKey", "chave-app-erp"), ("Token", ""));

    static JsonElement CriarBoleto(string numeroTitulo, string segredo) =>
        JsonDocument.Parse(Soap.Text("ConexaoBB", "CriarBoleto", ("boleto", Campos(("numeroConvenio", "3128557"), ("numeroCarteira", "17"),
            ("numeroVariacaoCarteira", "35"), ("codigoModalidade", "1"), ("dataEmissao", "13.12.2026"), ("dataVencimento", "13.01.2027"),
            ("valorOriginal", "123.45"), ("codigoAceite", "A"), ("codigoTipoTitulo", "2"), ("indicadorPermissaoRecebimentoParcial", "N"),
            ("numeroTituloCliente", numeroTitulo), ("pagador", Campos(("tipoInscricao", "1"), ("numeroInscricao", "97965940132"),
                ("nome", "Odorico Paraguassu"), ("endereco", "Avenida Dias Gomes 1970"), ("cep", "77458000"), ("cidade", "Sucupira"),
                ("bairro", "Centro"), ("uf", "TO"))))), ("objConfig", Configuracao(segredo)))).RootElement;

    [Fact]
    public void CriarBoleto_registers_the_boleto_and_AlteracaoBoletoBB_changes_its_seu_numero()
    {
        // A random title number keeps repeated runs from registering the same boleto number.
        var numeroTitulo = Random.Shared.Next(1, 999_999).ToString();

        var criado = CriarBoleto(numeroTitulo, "segredo-erp");
        Assert.Equal(201, criado.GetProperty("StatusCode").GetInt32());
        var boleto = JsonDocument.Parse(criado.GetProperty("Conteudo").GetString()).RootElement;
        var numero = boleto.GetProperty("numero").GetString();
        // The boleto number is the convenio padded to 10 digits followed by the title padded to
        // 10. For example, title 4521 gives 0003128557 then 0000004521, that is
        // 00031285570000004521.
        Assert.Equal("0003128557" + numeroTitulo.PadLeft(10, '0'), numero);

        // The change is keyed by the composed number and the convenio and sets
        // numeroTituloBeneficiario to nroDoc; no objConfig is passed.
        var alterado = JsonDocument.Parse(Soap.Text("ConexaoBB", "AlteracaoBoletoBB", ("nroDoc", "NF-4521"), ("id", numero),
            ("numeroConvenio", "3128557"), ("appKey", "chave-app-erp"))).RootElement;
        Assert.Equal(200, alterado.GetProperty("StatusCode").GetInt32());
        var depois = JsonDocument.Parse(alterado.GetProperty("Conteudo").GetString()).RootElement;
        Assert.Equal((numero, "NF-4521"), (depois.GetProperty("numero").GetString(), depois.GetProperty("numeroTituloBeneficiario").GetString()));
    }

    [Fact]
    public void CriarBoleto_with_a_wrong_client_secret_returns_BadRequest()
    {
        // A wrong secret does not throw. The result has StatusCode 400, and the 401 from the bank
        // appears inside Conteudo.
        var retorno = CriarBoleto("1", "segredo-errado");

        Assert.Equal(400, retorno.GetProperty("StatusCode").GetInt32());
        Assert.Contains("401", retorno.GetProperty("Conteudo").GetString());
    }

    [Fact]
    public void CriarBoleto_calls_at_the_same_time_each_use_their_own_client()
    {
        // Sixteen calls, at most eight at a time, alternate good and wrong secrets by index. The
        // expected result is 201, 400, 201, 400 and so on; this holds only if no call picks up
        // another call's credentials.
        var status = new int[16];
        Parallel.For(0, status.Length, new ParallelOptions { MaxDegreeOfParallelism = 8 },
            i => status[i] = CriarBoleto(Random.Shared.Next(1, 999_999).ToString(), i % 2 == 0 ? "segredo-erp" : "segredo-errado").GetProperty("StatusCode").GetInt32());

        Assert.Equal(Enumerable.Range(0, status.Length).Select(i => i % 2 == 0 ? 201 : 400), status);
    }

    [Fact]
    public void Itau_CriarBoleto_without_the_certificate_of_its_folder_returns_BadRequest()
    {
        // The boleto is empty, and DsPasta names a folder without a certificate. The error text
        // names CERTIFICADO_ITAU_ followed by that folder.
        var retorno = JsonDocument.Parse(Soap.Text("ConexaoItau", "CriarBoleto", ("boleto", Campos()),
            ("objConfig", Campos(("Homologacao", "true"), ("ClientID", "cliente-erp"), ("ClientSecret", "segredo-erp"), ("Token", ""), ("DsPasta", "SEMCERT"))))).RootElement;

        Assert.Equal(400, retorno.GetProperty("status").GetInt32());
        Assert.Contains("CERTIFICADO_ITAU_SEMCERT", retorno.GetProperty("result").GetString());
    }
}
