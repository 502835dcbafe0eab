using System.Text.Json;
using System.Xml.Linq;

namespace ConexaoNfe4.Tests;

/// <summary>ConexaoSalesForce against the CRM stand-in, seeded from stubs/crm-seed.json.</summary>
public class CrmTests
{
    static readonly HttpClient Http = new();

    /// <summary>
    /// The three credential pairs come before the caller's pairs, so each method runs as the seeded
    /// integration user, and the answer comes back as raw text.
    /// </summary>
    static string Call(string method, params (string, object)[] args) =>
        Soap.Text("ConexaoSalesForce", method,
            [("username", "integracao@lormero.example"), ("password", "senha-crm"), ("token", "TKN0123456789"), .. args]);

    static XElement Xml(string method, params (string, object)[] args) => XElement.Parse(Call(method, args));

    /// <summary>
    /// Reads every record of the type, parses the answer as a JSON array and returns the one record
    /// whose field, as text, equals the value. Single throws when there is no match or more than
    /// one, which fails the test. .Result blocks until the request finishes.
    /// </summary>
    static JsonElement CrmRecord(string type, string field, string value) =>
        JsonDocument.Parse(Http.GetStringAsync("http://127.0.0.1:8091/crm/records/" + type).Result).RootElement.EnumerateArray()
            .Single(r => r.TryGetProperty(field, out var v) && v.ToString() == value);

    /// <summary>
    /// Parses with the invariant culture so "12.5" reads as 12.5 under any machine locale. ToString
    /// gives the raw text of a JSON number and the contents of a JSON string, so both forms parse.
    /// </summary>
    static double Number(JsonElement record, string field) => double.Parse(record.GetProperty(field).ToString(), System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// Returns null when the group element is missing or no order in it has the number, so the
    /// tests can assert absence with Assert.Null. Two orders with the same number make
    /// SingleOrDefault throw.
    /// </summary>
    static XElement Pedido(XElement pedidos, string grupo, string numero) =>
        pedidos.Element(grupo)?.Elements("Pedido").SingleOrDefault(p => (string)p.Element("idPedidoSalesForce") == numero);

    [Fact]
    public void ImportarPedidoVenda_splits_orders_with_and_without_items()
    {
        // 01/01/2026 is the cutoff date: an order closed before it is left out, as the last
        // assertion below checks for PV-0005.
        var pedidos = Xml("ImportarPedidoVenda", ("DataImportacao", "01/01/2026"));

        var comItens = Pedido(pedidos, "PedidoVendaImportado", "PV-0001");
        Assert.Equal(["SKU-001", "SKU-002"], comItens.Elements("ProdutoPedido").Select(p => (string)p.Element("SKU")));
        Assert.Equal("123.456.789-09", (string)comItens.Element("cpf"));
        // Casting an element gives null when the element is missing, so expecting "" requires the
        // cnpj element to be present but empty for a CPF customer.
        Assert.Equal("", (string)comItens.Element("cnpj"));
        Assert.Equal("ana@lormero.example", (string)comItens.Element("nomeVendedor"));
        Assert.Equal("Entregar pela manhã [portaria 2]", (string)comItens.Element("observacao"));

        var semItens = Pedido(pedidos, "PedidoNaoImportados", "PV-0002");
        Assert.Contains("Não possui produtos", (string)semItens.Element("erro"));
        // With ?. a missing order gives null, so this fails both when PV-0006 is absent and when
        // it carries no erro.
        Assert.NotNull(Pedido(pedidos, "PedidoNaoImportados", "PV-0006")?.Element("erro"));
        // already in the ERP, or closed before the date asked
        Assert.DoesNotContain(pedidos.Descendants("idPedidoSalesForce"), e => e.Value is "PV-0004" or "PV-0005");
    }

    [Fact]
    public void ExportarPedidoVenda_fills_the_ERP_number_and_the_order_is_no_longer_imported()
    {
        // This is a precondition: PV-0003 must still be importable before the export below marks
        // it with an ERP number.
        var antes = Pedido(Xml("ImportarPedidoVenda", ("DataImportacao", "01/01/2026")), "PedidoVendaImportado", "PV-0003");
        Assert.Equal("12.345.678/0001-95", (string)antes.Element("cnpj"));

        var resultado = Call("ExportarPedidoVenda", ("json",
            """{"Pedidos_Venda":{"pedido_venda":[{"cd_pedido_venda":"9001","cd_pedido_venda_site":"PV-0003","dt_sincronizacao":"13/12/2026 10:00:00","dt_faturamento":"14/12/2026"}]}}"""));

        Assert.Contains("Pedido 'PV-0003' teve suas informações atualizadas", resultado);
        var oportunidade = CrmRecord("Opportunity", "NumeroPedido__c", "PV-0003");
        Assert.Equal("9001", oportunidade.GetProperty("No_Pedido_ERPFlex__c").GetString());
        Assert.StartsWith("2026-12-14", oportunidade.GetProperty("Data_de_faturamento__c").GetString());
        // Once it has an ERP number, PV-0003 must drop out of the imported group on the next
        // import.
        Assert.Null(Pedido(Xml("ImportarPedidoVenda", ("DataImportacao", "01/01/2026")), "PedidoVendaImportado", "PV-0003"));
    }

    [Fact]
    public void ExportarProdutos_updates_an_existing_SKU_and_creates_a_new_one_both_in_grams()
    {
        // The random suffix makes the second product's SKU new in most runs, so the test can check
        // that it is created and not updated.
        var sku = "SKU-N" + Random.Shared.Next(100000);
        static string Produto(string sku, string nome, string peso) =>
            $$"""{"ds_sku":"{{sku}}","ds_produto":"{{nome}}","ds_codigo_barra":"789","nr_peso_embalagem":"{{peso}}","nr_quantidade":"10","vlr_preco_venda":"19.90","cd_ncm":"33049910","vlr_custo_total":"7.25","nr_codigo_especificacao_st":"1"}""";

        var resultado = Call("ExportarProdutos", ("json",
            $$$"""{"Produtos":{"produto":[{{{Produto("SKU-001", "Creme Hidratante 200g", "0.25")}}},{{{Produto(sku, "Tônico", "1.5")}}}]}}"""));

        Assert.Contains("Produto: Creme Hidratante 200g Atualizado", resultado);
        Assert.Contains("Produto: Tônico Criado", resultado);
        var existente = CrmRecord("Product2", "CodProd_ERP__c", "SKU-001");
        // The weight is sent in kilograms and stored in grams: 0.25 becomes 250. vlr_custo_total
        // 7.25 is stored as CMV__c.
        Assert.Equal(("Creme Hidratante 200g", 250, 7.25), (existente.GetProperty("Name").GetString(), Number(existente, "Peso_em_gramas__c"), Number(existente, "CMV__c")));
        var novo = CrmRecord("Product2", "CodProd_ERP__c", sku);
        // 1.5 kg becomes 1500 g. ProductCode takes the SKU sent.
        Assert.Equal((sku, 1500), (novo.GetProperty("ProductCode").GetString(), Number(novo, "Peso_em_gramas__c")));
    }

    [Fact]
    public void ImportarRepresentante_lists_each_owner_with_only_its_own_values()
    {
        // Each content element holds one owner's dadorepresentante. The order of the list is part
        // of what is asserted.
        var representantes = Xml("ImportarRepresentante").Elements("content").Select(c => c.Element("dadorepresentante")).ToList();

        Assert.Equal(["Ana Vendas", "Bruno Vendas"], representantes.Select(r => (string)r.Element("nome")));
        Assert.Equal(("Rua das Flores 10", "01001000", "55 11 99999-0001"),
            ((string)representantes[0].Element("rua"), (string)representantes[0].Element("cep"), (string)representantes[0].Element("telefone")));
        // Empty strings, and not null, mean the elements are present but empty, so the second
        // owner gets none of the first owner's address or phone.
        Assert.Equal(("", ""), ((string)representantes[1].Element("rua"), (string)representantes[1].Element("telefone")));
    }

    [Fact]
    public void ImportarClientes_exports_complete_accounts_and_an_erro_for_the_others()
    {
        var clientes = Xml("ImportarClientes");

        // Single throws when a content element holds no razaosocial or more than one, so each
        // exported client must have exactly one.
        var razoes = clientes.Elements("content").Select(c => (string)c.Descendants("razaosocial").Single()).ToList();
        Assert.Contains("Clínica Sol", razoes);
        Assert.Contains("Estética Lua", razoes);
        Assert.DoesNotContain("Conta Excluída", razoes);
        var erros = clientes.Elements("erro").Select(e => e.Value).ToList();
        Assert.Contains(erros, e => e.Contains("Sem Endereço pois o endereço do cliente não estava preenchido"));
        // the account after it has no street of its own and takes none from the accounts before
        Assert.Contains(erros, e => e.Contains("Endereço Incompleto as informações não estão preenchidas"));
        // no postal code in the address nor in CEP__c
        Assert.Contains(erros, e => e.Contains("Sem CEP as informações não estão preenchidas"));
    }

    [Fact]
    public void ExportarContasReceber_writes_the_receivables_on_the_account()
    {
        // Only the first client's results are asserted. The second one, with document 0001, is
        // sent along with it but nothing about it is checked.
        var resultado = Call("ExportarContasReceber", ("json", """
            {"Clientes":{"cliente":[{"ds_documento":"12.345.678/0001-95","total_dias_atraso":"12","vlr_total_titulos_a_vencer":"300.10",
            "vlr_total_titulos_vencidos":"1500.50","qtd_total_titulos_aberto":"3","ds_informacoes":"NF 10","ds_informacoes_a_vencer":"NF 11",
            "ds_informacoes_12_meses":"","fg_credito_aprovado":"true","vlr_credito_cliente":"5000","vlr_saldo":"3199.40","vlr_total_titulos_aberto":"1500.50"},
            {"ds_documento":"0001","total_dias_atraso":"99","vlr_total_titulos_a_vencer":"1","vlr_total_titulos_vencidos":"1","qtd_total_titulos_aberto":"1",
            "ds_informacoes":"","ds_informacoes_a_vencer":"","ds_informacoes_12_meses":"","fg_credito_aprovado":"false","vlr_credito_cliente":"1","vlr_saldo":"1","vlr_total_titulos_aberto":"1"}]}}
            """));

        Assert.Contains("Cliente: 'Estética Lua' teve a informação do contas a receber atualizada", resultado);
        var conta = CrmRecord("Account", "CPF_CNPJ__c", "12.345.678/0001-95");
        // The expected used limit, 3199.4, is the vlr_saldo that was sent, and it also equals 5000
        // − 1500.50 − 300.10.
        Assert.Equal((12, 1500.5, 300.1, 3199.4), (Number(conta, "Dias_em_atraso__c"), Number(conta, "Total_em_atraso__c"),
            Number(conta, "Total_de_titulos_a_vencer__c"), Number(conta, "Limite_de_Cr_dito_Total_Utilizado__c")));
        // Neither of these fields is in the JSON sent, so the account must end up with these
        // values after the update.
        Assert.Equal(("S", "Pro Skin"), (conta.GetProperty("Venda_no_boleto__c").GetString(), conta.GetProperty("Empresa_de_Faturamento__c").GetString()));
    }

    [Fact]
    public void ExportarSaldoEstoque_writes_the_stock_of_the_company_given()
    {
        // The empresa value TALSAVAN selects the account's stock field Estoque_Talsavan__c, which
        // the next assertions read.
        var resultado = Call("ExportarSaldoEstoque", ("json",
            """{"NewDataSet":{"Table":[{"empresa":"TALSAVAN","ds_sku":"SKU-002","nr_quantidade":"12.5","nr_estoque_minimo":"3"}]}}"""));

        Assert.Contains("Produto: 'Sérum Facial' teve sua informação de estoque atualizada", resultado);
        var produto = CrmRecord("Product2", "CodProd_ERP__c", "SKU-002");
        Assert.Equal(12.5, Number(produto, "Estoque_Talsavan__c"));
        // The minimum stock has no numeric field of its own and is written into Description as
        // text.
        Assert.Equal("Quantidade de estoque minimo: 3", produto.GetProperty("Description").GetString());
    }

    [Fact]
    public void TestarAlteracao_returns_the_history_rows_it_read()
    {
        // The expected values are the seeded history rows that TestarAlteracao reads back.
        var pedido = Xml("TestarAlteracao").Element("Pedidos");

        Assert.Equal(("0063m00000hU703AAC", "4990", "5001"),
            (pedido.Element("IdOportunidade").Value, pedido.Element("ValorAntigo").Value, pedido.Element("ValorAtual").Value));
    }

    [Fact]
    public void A_wrong_password_comes_back_as_erro()
    {
        // Soap.Text is called directly rather than through Call, so the wrong password takes the
        // place of the seeded one.
        var resultado = Soap.Text("ConexaoSalesForce", "ImportarClientes", ("username", "integracao@lormero.example"),
            ("password", "errada"), ("token", "TKN0123456789"));

        // A failed login comes back in-band as an erro element in the text answer, with no client
        // list.
        Assert.StartsWith("<erro>", resultado);
        Assert.DoesNotContain("<clientes>", resultado);
    }
}
