/*
 * Tests the e-commerce and marketplace jobs ConexaovTex, ConexaoNuvemShop, ConexaoWoocommerce,
 * ConexaoJet and ConexaoAnyMarket against a local REST server. Each test seeds or reads
 * platform-side state directly with Plataforma, then calls the job through Soap.Text or Soap.Call
 * and checks the JSON or message text it returns. VtexCall, NuvemCall and Woo put the URL and
 * valid credentials ahead of every argument list, so a test passes only its own arguments. The
 * error cases instead build the argument list by hand with wrong credentials. Most failures come
 * back as message text, while a malformed body in CreateProduct surfaces as a SoapFault.
 */
using System.Text;
using System.Text.Json;

namespace ConexaoNfe4.Tests;

/// <summary>The e-commerce and marketplace services against the REST stand-in (keys in stubs/appsettings.json).</summary>
public class LojaTests
{
    const string Stubs = "http://127.0.0.1:8091/";
    /// <summary>
    /// One HttpClient is shared by every Plataforma call in the class rather than created per
    /// request.
    /// </summary>
    static readonly HttpClient Http = new();
    static string Vtex => Stubs + "vtex";
    static readonly (string, object)[] VtexKeys = [("keyToken", "vtexappkey-lormero"), ("token", "TOKEN-VTEX-LORMERO")];
    /// <summary>
    /// Nuvem ends in a slash so callers append resource paths such as products, orders or
    /// categories.
    /// </summary>
    static string Nuvem => Stubs + "nuvemshop/v1/4242/";
    static readonly (string, object)[] NuvemKeys = [("appToken", "bearer tok-nuvemshop"), ("yourAppName", "lormero (ti@lormero.example)")];

    /// <summary>What the platform itself does (a customer's order, the shop's setup), straight at the stand-in.</summary>
    static JsonElement Plataforma(string method, string path, string json, params (string, string)[] headers)
    {
        // The body is always sent as UTF-8 JSON, even for the GET in the WooCommerce test where it
        // is empty.
        var request = new HttpRequestMessage(new HttpMethod(method), Stubs + path) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
        // Headers go on each request, not on the shared client, so credentials set by one call
        // never stay on the client for the next.
        foreach (var (name, value) in headers) request.Headers.Add(name, value);
        // Send is synchronous and the body is read through .Result, so the helper blocks the test
        // thread until the answer arrives.
        var response = Http.Send(request);
        // A non-success status throws HttpRequestException, so a failed setup stops the test
        // before the job under test is called.
        response.EnsureSuccessStatusCode();
        return JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement;
    }

    static JsonElement Json(string text) => JsonDocument.Parse(text).RootElement;

    /// <summary>
    /// The spread places urlAuth, keyToken and token ahead of the caller's arguments.
    /// </summary>
    static string VtexCall(string method, params (string, object)[] args) => Soap.Text("ConexaovTex", method, [("urlAuth", Vtex), .. VtexKeys, .. args]);

    /// <summary>
    /// The URL is taken per call because each job here is pointed at a different resource path
    /// under Nuvem.
    /// </summary>
    static string NuvemCall(string method, string url, params (string, object)[] args) => Soap.Text("ConexaoNuvemShop", method, [("urlAuth", url), .. NuvemKeys, .. args]);

    /// <summary>
    /// CodigoProdutoPublicado is empty because these calls create rather than update, and the
    /// integer codes are fixed at 1.
    /// </summary>
    static (string, object)[] Publicacao(string json) =>
        [("codigoIntegracao", 1), ("codigoProduto", 1), ("CodigoProdutoPublicado", ""), ("codigoProdutoDadoIntegracao", 1), ("json", json)];

    [Fact]
    public void Vtex_token_is_issued_for_the_app_key_and_token_posted()
    {
        var url = Vtex + "/api/vtexid/apptoken/login";

        // The first call posts the valid app key and token as raw JSON. The second changes
        // apptoken and gets the job's error text back instead of an exception.
        var token = Json(Soap.Text("ConexaovTex", "RequestToken", ("url", url), ("bodyRequest", """{"appkey":"vtexappkey-lormero","apptoken":"TOKEN-VTEX-LORMERO"}""")));
        var recusado = Soap.Text("ConexaovTex", "RequestToken", ("url", url), ("bodyRequest", """{"appkey":"vtexappkey-lormero","apptoken":"outro"}"""));

        Assert.Equal("Success", token.GetProperty("authStatus").GetString());
        Assert.NotEmpty(token.GetProperty("token").GetString());
        Assert.Contains("ao gerar token de acesso Vtex", recusado);
    }

    [Fact]
    public void Vtex_categories_and_brands_are_created_and_found()
    {
        var categoria = Json(VtexCall("CreateCategory", ("bodyRequest", """{"Name":"Cosméticos","FatherCategoryId":null,"IsActive":true}""")));
        var id = categoria.GetProperty("Id").GetInt32();
        Assert.Equal("Cosméticos", Json(VtexCall("SearchCategory", ("codigoCategoria", id))).GetProperty("Name").GetString());
        // With int.MinValue as the code, SearchCategory answers a whole array rather than one
        // object, which lets the second assert look for the new id in the list.
        Assert.Contains(Json(VtexCall("SearchCategory", ("codigoCategoria", int.MinValue))).EnumerateArray(), c => c.GetProperty("Id").GetInt32() == id);

        var marca = Json(VtexCall("CreateBrand", ("bodyRequest", """{"Name":"Lormero","Active":true}""")));
        var idMarca = marca.GetProperty("Id").GetInt32();
        Assert.Equal("Lormero", Json(VtexCall("SearchBrand", ("codigoMarca", idMarca))).GetProperty("Name").GetString());
        Assert.Contains(Json(VtexCall("SearchBrand", ("codigoMarca", int.MinValue))).EnumerateArray(), m => m.GetProperty("Id").GetInt32() == idMarca);
    }

    [Fact]
    public void Vtex_products_and_skus_are_published_found_and_changed()
    {
        var produto = Json(VtexCall("CreateProduct", Publicacao("""{"Name":"Creme Hidratante","CategoryId":1,"BrandId":1}""")));
        var idProduto = produto.GetProperty("Id").GetInt32();
        var refId = "REF-" + idProduto;
        // The $$ raw string uses double braces for interpolation, so the single braces of the JSON
        // stay literal.
        var sku = Json(VtexCall("CreateSKU", Publicacao($$"""{"ProductId":{{idProduto}},"Name":"Creme 200g","RefId":"{{refId}}"}""")));
        var idSku = sku.GetProperty("Id").GetInt32();
        // The update results are not checked; the searches below verify their effect.
        VtexCall("UpdateProduct", ("CodigoProdutoPublicado", idProduto), ("json", """{"Name":"Creme Hidratante 200g","CategoryId":1,"BrandId":1}"""));
        VtexCall("UpdateSKU", ("CodigoSkuPublicado", idSku), ("json", $$"""{"ProductId":{{idProduto}},"Name":"Creme 200g","RefId":"{{refId}}","IsActive":true}"""));
        VtexCall("CreateFileSKU", ("bodyRequest", """{"Name":"frente","Url":"https://imagens.example/creme.jpg","IsMain":true}"""), ("SkuId", idSku));

        Assert.Equal("Creme Hidratante 200g", Json(VtexCall("SearchProduct", ("codigoProduto", idProduto))).GetProperty("Name").GetString());
        Assert.True(Json(VtexCall("SearchSku", ("CodigoSkuPublicado", idSku))).GetProperty("IsActive").GetBoolean());
        // SearchSkuByRefId answers an array. The RefId is built from the product id, so it differs
        // on every run.
        Assert.Equal(idSku, Json(VtexCall("SearchSkuByRefId", ("CodigoRefId", refId)))[0].GetProperty("Id").GetInt32());
        var variacoes = Json(VtexCall("SearchProductSku", ("codigoProduto", idProduto)));
        // Single requires exactly one SKU under the product, and its file array must hold the
        // image attached by CreateFileSKU.
        Assert.Equal("frente", variacoes.EnumerateArray().Single().GetProperty("file")[0].GetProperty("Name").GetString());
    }

    [Fact]
    public void Vtex_kit_is_published()
    {
        // Only the echoed Quantity and a positive Id are checked for the kit.
        var kit = Json(VtexCall("CreateKitSku", ("bodyKitSku", """{"StockKeepingUnitParent":7,"StockKeepingUnitId":1,"Quantity":2,"UnitPrice":50}""")));

        Assert.Equal(2, kit.GetProperty("Quantity").GetInt32());
        Assert.True(kit.GetProperty("Id").GetInt32() > 0);
    }

    [Fact]
    public void Vtex_stock_is_written_per_warehouse_and_read_back()
    {
        // The warehouse is created on the platform first, with the app key and token as headers,
        // so stock can then be written to it.
        Plataforma("POST", "vtex/api/logistics/pvt/configuration/warehouses", """{"Id":"1_1","name":"Central"}""",
            ("X-VTEX-API-AppKey", "vtexappkey-lormero"), ("X-VTEX-API-AppToken", "TOKEN-VTEX-LORMERO"));

        VtexCall("UpdateProductStock", ("CodigoSkuPublicado", "77"), ("CodigoArmazem", "1_1"), ("json", """{"unlimitedQuantity":false,"quantity":15}"""));

        // Stock is read back under warehouses keyed by warehouse id, so the 15 written to 1_1
        // appears at warehouses.1_1.quantity.
        Assert.Equal(15, Json(VtexCall("SearchStockSku", ("CodigoSkuPublicado", "77"))).GetProperty("warehouses").GetProperty("1_1").GetProperty("quantity").GetInt32());
        Assert.Contains(Json(VtexCall("SearchWarehouse")).EnumerateArray(), w => w.GetProperty("Id").GetString() == "1_1");
    }

    [Fact]
    public void Vtex_orders_are_listed_handled_invoiced_and_tracked()
    {
        // A random order id keeps this order apart from those left by earlier runs.
        var pedido = "V" + Random.Shared.Next(100000) + "-01";
        Plataforma("POST", "vtex/api/oms/pvt/orders", $$"""{"orderId":"{{pedido}}","status":"ready-for-handling","value":25100}""",
            ("X-VTEX-API-AppKey", "vtexappkey-lormero"), ("X-VTEX-API-AppToken", "TOKEN-VTEX-LORMERO"));

        // SearchAllOrders gets the full orders URL as urlAuth instead of the base URL that
        // VtexCall would pass.
        Assert.Contains(Json(Soap.Text("ConexaovTex", "SearchAllOrders", [("urlAuth", Vtex + "/api/oms/pvt/orders"), .. VtexKeys])).EnumerateArray(),
            o => o.GetProperty("orderId").GetString() == pedido);
        // UpdateStatusOrder answers the literal Sucesso. The final read shows the order moved from
        // ready-for-handling to handling.
        Assert.Equal("Sucesso", VtexCall("UpdateStatusOrder", ("CodigoPedidoVtex", pedido)));
        // The tracking calls refer to the invoice by the number 4521 sent here, and the final read
        // finds both the tracking number and the status on invoice[0].
        VtexCall("OrderInvoice", ("CodigoPedidoVtex", pedido), ("bodyInvoice", """{"type":"Output","invoiceNumber":"4521","invoiceValue":25100,"issuanceDate":"2026-12-13"}"""));
        VtexCall("UpdateInvoiceSendTrackingNumber", ("CodigoPedidoVtex", pedido), ("NotaFiscal", "4521"), ("bodyTrackingNumber", """{"trackingNumber":"BR123","courier":"Correios"}"""));
        VtexCall("UpdateOrderTrackingStatus", ("CodigoPedidoVtex", pedido), ("NotaFiscal", "4521"), ("bodyTrackingStatus", """{"isDelivered":false,"events":[]}"""));

        var lido = Json(VtexCall("SearchOrder", ("CodigoPedidoVtex", pedido)));
        Assert.Equal("handling", lido.GetProperty("status").GetString());
        var nota = lido.GetProperty("invoice")[0];
        Assert.Equal(("BR123", false), (nota.GetProperty("trackingNumber").GetString(), nota.GetProperty("tracking").GetProperty("isDelivered").GetBoolean()));
    }

    [Fact]
    public void Vtex_errors_come_back_as_its_texts()
    {
        // With a wrong token the job returns text carrying the 401 instead of throwing. A body
        // that is not valid JSON in CreateProduct raises a SoapFault instead.
        var semCredencial = Soap.Text("ConexaovTex", "SearchProduct", ("urlAuth", Vtex), ("keyToken", "vtexappkey-lormero"), ("token", "errado"), ("codigoProduto", 1));
        var recusado = Assert.Throws<SoapFault>(() => VtexCall("CreateProduct", Publicacao("{ Name: sem aspas")));

        Assert.StartsWith("Erro: ao buscar publicação Vtex", semCredencial);
        Assert.Contains("401", semCredencial);
        Assert.Contains("Falha ao publicar produto", recusado.Message);
    }

    [Fact]
    public void NuvemShop_products_variants_images_and_stock()
    {
        // The product starts without variants. Two are added so that one can be deleted and the
        // final read can check that exactly one remains.
        var produto = Json(NuvemCall("CreateProduct", Nuvem + "products", ("bodyProduct", """{"name":{"pt":"Sérum Facial"},"variants":[]}""")));
        var id = produto.GetProperty("id").GetInt32();
        var variante = Json(NuvemCall("CreateVariants", Nuvem + $"products/{id}/variants", ("bodyProductVariants", """{"sku":"SKU-002","price":"50.00","stock":1}""")));
        var idVariante = variante.GetProperty("id").GetInt32();
        var outra = Json(NuvemCall("CreateVariants", Nuvem + $"products/{id}/variants", ("bodyProductVariants", """{"sku":"SKU-003","price":"60.00"}""")));

        Assert.Equal("Produto alterado com sucesso na Nuvem Shop.", NuvemCall("UpdateProduct", Nuvem + $"products/{id}", ("bodyUpdateProduct", """{"name":{"pt":"Sérum Facial 30ml"}}""")));
        Assert.Equal("Variante alterado com sucesso na Nuvem Shop.", NuvemCall("UpdateVariants", Nuvem + $"products/{id}/variants/{idVariante}", ("bodyUpdateVariants", """{"sku":"SKU-002","price":"55.00"}""")));
        Assert.Equal("Imagem vinculada ao produto com sucesso na Nuvem Shop.", NuvemCall("CreateImageProduct", Nuvem + "products", ("codigoProduto", id), ("jsonImage", """{"src":"https://imagens.example/serum.jpg","position":1}""")));
        // UpdateStock takes the base URL and the product id separately. The body targets the first
        // variant by id and replaces its stock with 12.
        Assert.Equal("Estoque atualizado com sucesso.", NuvemCall("UpdateStock", Nuvem, ("codigoProduto", id.ToString()), ("bodyStock", $$"""{"action":"replace","value":12,"id":{{idVariante}}}""")));
        // Deleting the second variant leaves only the first, whose price of 55.00 and stock of 12
        // the read below checks.
        Assert.Equal("Variante deletado com sucesso na Nuvem Shop.", NuvemCall("DeleteVariants", Nuvem + "products", ("codigoProduto", id), ("codigoVariante", outra.GetProperty("id").GetInt32())));

        // SearchProducts is given the product id as codigoSKU and answers the product with its
        // name, variants and images.
        var lido = Json(NuvemCall("SearchProducts", Nuvem + "products", ("codigoSKU", id.ToString())));
        Assert.Equal("Sérum Facial 30ml", lido.GetProperty("name").GetProperty("pt").GetString());
        var variantes = lido.GetProperty("variants");
        Assert.Equal(1, variantes.GetArrayLength());
        Assert.Equal(("55.00", 12), (variantes[0].GetProperty("price").GetString(), variantes[0].GetProperty("stock").GetInt32()));
        Assert.Equal("https://imagens.example/serum.jpg", lido.GetProperty("images")[0].GetProperty("src").GetString());

        Assert.Equal("Produto deletado com sucesso na Nuvem Shop.", NuvemCall("DeleteProduct", Nuvem + "products", ("codigoProduto", id)));
        // After DeleteProduct the same search returns the job's error text, which confirms the
        // deletion.
        Assert.StartsWith("Erro: ao buscar SKU na Nuvem Shop.", NuvemCall("SearchProducts", Nuvem + "products", ("codigoSKU", id.ToString())));
    }

    [Fact]
    public void NuvemShop_categories_orders_and_invoices()
    {
        // Category and order are created on the platform with the Authentication header, because
        // the jobs tested here only read and update them.
        var categoria = Plataforma("POST", "nuvemshop/v1/4242/categories", """{"name":{"pt":"Skincare"}}""", ("Authentication", "bearer tok-nuvemshop"));
        var pedido = Plataforma("POST", "nuvemshop/v1/4242/orders", """{"number":1001,"shipping_status":"unpacked"}""", ("Authentication", "bearer tok-nuvemshop"));
        var id = pedido.GetProperty("id").GetInt32().ToString();

        var lida = Json(NuvemCall("SearchCategory", Nuvem + "categories", ("codigoCategoria", categoria.GetProperty("id").GetInt32())));
        Assert.Equal((categoria.GetProperty("id").GetInt32(), "Skincare"), (lida.GetProperty("id").GetInt32(), lida.GetProperty("name").GetProperty("pt").GetString()));
        // UpdatePack takes the base URL and the order id; the following SearchOrders sees
        // shipping_status packed instead of unpacked.
        Assert.Equal("Pedido embalado com sucesso.", NuvemCall("UpdatePack", Nuvem, ("codigoPedidoVenda", id)));
        Assert.Equal("packed", Json(NuvemCall("SearchOrders", Nuvem + "orders", ("codigoPedido", id))).GetProperty("shipping_status").GetString());
        // The invoice is stored as a metafield owned by the order. SearchInvoice answers an array
        // of these, and the first one carries the value sent.
        NuvemCall("CreateInvoice", Nuvem + "metafields", ("jsonFatura", $$"""{"owner_id":"{{id}}","owner_resource":"Order","namespace":"nfe","key":"list","value":"NF 4521"}"""));
        Assert.Equal("NF 4521", Json(NuvemCall("SearchInvoice", Nuvem, ("codigoPedido", id)))[0].GetProperty("value").GetString());

        // A wrong appToken yields the job's error text for orders rather than an exception.
        var semCredencial = Soap.Text("ConexaoNuvemShop", "SearchOrders", ("urlAuth", Nuvem + "orders"), ("appToken", "bearer outro"), ("yourAppName", "lormero"), ("codigoPedido", id));
        Assert.StartsWith("Erro: ao buscar pedidos de venda na Nuvem Shop.", semCredencial);
    }

    [Fact]
    public void NuvemShop_DownloadArquivos_writes_the_file_asked_inside_its_folder()
    {
        var produto = Plataforma("POST", "nuvemshop/v1/4242/products", """{"name":{"pt":"Catálogo"}}""", ("Authentication", "bearer tok-nuvemshop"));
        // The download URL lies under the cdn path and serves the product's JSON, which the test
        // later reads back from disk.
        var url = Stubs + "cdn/nuvemshop/v1/4242/products/" + produto.GetProperty("id");
        // A GUID file name under Site.Folder/Arquivos keeps runs apart, while the second target
        // sits in a new temp folder outside Site.Folder.
        var arquivo = Path.Combine(Site.Folder, "Arquivos", Guid.NewGuid() + ".json");
        var fora = Path.Combine(Directory.CreateTempSubdirectory().FullName, "catalogo.json");

        var resultado = Soap.Text("ConexaoNuvemShop", "DownloadArquivos", ("urlImagem", url), ("caminhoFisico", arquivo));
        // This call and the next are refused: one writes outside the folder, the other downloads
        // from a URL outside the cdn path. Both answer text starting with Ocorreu um erro and
        // leave no file.
        var foraDaPasta = Soap.Text("ConexaoNuvemShop", "DownloadArquivos", ("urlImagem", url), ("caminhoFisico", fora));
        var foraDoHost = Soap.Text("ConexaoNuvemShop", "DownloadArquivos", ("urlImagem", Stubs + "nuvemshop/v1/4242/products"), ("caminhoFisico", arquivo + ".2"));

        Assert.Equal("Arquivo/Imagem baixado com sucesso.", resultado);
        Assert.Equal("Catálogo", Json(File.ReadAllText(arquivo)).GetProperty("name").GetProperty("pt").GetString());
        Assert.StartsWith("Ocorreu um erro", foraDaPasta);
        Assert.False(File.Exists(fora));
        Assert.StartsWith("Ocorreu um erro", foraDoHost);
        Assert.False(File.Exists(arquivo + ".2"));
    }

    /// <summary>
    /// Credentials travel here as consumerkey and consumersecret arguments; the direct Plataforma
    /// calls below pass them as query parameters instead.
    /// </summary>
    static string Woo(string method, params (string, object)[] args) =>
        Soap.Text("ConexaoWoocommerce", method, [("url", Stubs + "woocommerce"), ("consumerkey", "ck_lormero"), ("consumersecret", "cs_lormero"), .. args]);

    [Fact]
    public void WooCommerce_exports_products_and_stock_and_imports_completed_orders()
    {
        // The product JSON uses single quotes, and the created id then addresses the stock update.
        var produto = Json(Woo("ExportarProduto", ("jsonProdutos", "{'product':{'title':'Creme','sku':'SKU-001','regular_price':'100.50'}}")));
        var id = produto.GetProperty("id").GetInt32().ToString();
        Woo("ExportarSaldoEstoque", ("id_produto", id), ("jsonProdutos", "{'product':{'managing_stock':true,'stock_quantity':11}}"));
        var chaves = "?consumer_key=ck_lormero&consumer_secret=cs_lormero";
        // One completed and one pending order are seeded so the import can be checked to return
        // completed orders only.
        Plataforma("POST", "woocommerce/wc-api/v2/orders" + chaves, """{"status":"completed","total":"100.50"}""");
        Plataforma("POST", "woocommerce/wc-api/v2/orders" + chaves, """{"status":"pending","total":"20.00"}""");

        // The product is read straight from the platform to confirm that the stock and title were
        // written.
        var lido = Plataforma("GET", $"woocommerce/wc-api/v2/products/{id}" + chaves, "").GetProperty("product");
        Assert.Equal((11, "Creme"), (lido.GetProperty("stock_quantity").GetInt32(), lido.GetProperty("title").GetString()));
        var pedidos = Json(Woo("ImportarPedido"));
        Assert.NotEmpty(pedidos.EnumerateArray());
        // Checking a non-empty list with Assert.All confirms that pending orders are filtered out,
        // however many orders earlier runs left.
        Assert.All(pedidos.EnumerateArray(), p => Assert.Equal("completed", p.GetProperty("status").GetString()));
    }

    [Fact]
    public void WooCommerce_errors_come_back_as_its_texts()
    {
        // An empty jsonProdutos is answered with a fixed message.
        Assert.Equal("Campos necessarios não estao preenchidos", Woo("ExportarProduto", ("jsonProdutos", "")));
        var semCredencial = Soap.Text("ConexaoWoocommerce", "ImportarPedido", ("url", Stubs + "woocommerce"), ("consumerkey", "ck_lormero"), ("consumersecret", "errado"));
        // A wrong consumer secret comes back as error text, not an exception.
        Assert.Contains("ao importar produtos", semCredencial);
    }

    [Fact]
    public void Jet_order_is_fetched_and_its_status_changed()
    {
        // The order is created on the platform with the bearer token, and its id becomes part of
        // the URL used by both job calls.
        var pedido = Plataforma("POST", "jet/api/orders", """{"status":"created","total":99.9}""", ("authorization", "Bearer tok-jet"));
        var url = Stubs + "jet/api/orders/" + pedido.GetProperty("id");

        // AlterarStatusPedido returns its result as element text: true here, and false when the
        // token is refused, as the call two lines below shows.
        Assert.True(Soap.Call("ConexaoJet", "AlterarStatusPedido", ("url", url), ("method", "PATCH"), ("body", """{"status":"acknowledged"}"""), ("token", "Bearer tok-jet")).Value == "true");
        Assert.Equal("acknowledged", Json(Soap.Text("ConexaoJet", "BuscaPedido", ("url", url), ("method", "GET"), ("token", "Bearer tok-jet"))).GetProperty("status").GetString());
        Assert.Equal("false", Soap.Text("ConexaoJet", "AlterarStatusPedido", ("url", url), ("method", "PATCH"), ("body", "{}"), ("token", "Bearer outro")));
        // With a wrong token the fetch returns error text rather than throwing.
        Assert.StartsWith("Erro: ao buscar pedido na plataforma", Soap.Text("ConexaoJet", "BuscaPedido", ("url", url), ("method", "GET"), ("token", "Bearer outro")));
    }

    [Fact]
    public void AnyMarket_calls_its_api_and_finds_the_category()
    {
        var url = Stubs + "anymarket/v2/categories";
        // CallApiAnyMarket takes the URL, method and body freely; here it creates the category
        // whose id SearchCategory then reads.
        var categoria = Json(Soap.Text("ConexaoAnyMarket", "CallApiAnyMarket", ("url", url), ("token", "tok-anymarket"), ("plataforma", "lormero"), ("metodo", "POST"), ("jsonBody", """{"name":"Cosméticos"}""")));
        var id = categoria.GetProperty("id").GetInt32();

        var lida = Json(Soap.Text("ConexaoAnyMarket", "SearchCategory", ("urlAuth", url), ("token", "tok-anymarket"), ("plataforma", "lormero"), ("codigoCategoria", id)));
        var semCredencial = Soap.Text("ConexaoAnyMarket", "SearchCategory", ("urlAuth", url), ("token", "outro"), ("plataforma", "lormero"), ("codigoCategoria", id));

        // A URL under the cdn path instead of the API is answered with Erro interno. This differs
        // from the Erro da API text, naming gumgaToken, that a rejected token gets.
        var foraDaApi = Soap.Text("ConexaoAnyMarket", "CallApiAnyMarket", ("url", Stubs + "cdn/anymarket/v2/categories/" + id), ("token", "tok-anymarket"), ("plataforma", "lormero"), ("metodo", "GET"), ("jsonBody", ""));

        Assert.Equal("Cosméticos", lida.GetProperty("name").GetString());
        Assert.StartsWith("Erro da API: ", semCredencial);
        Assert.Contains("gumgaToken", semCredencial);
        Assert.StartsWith("Erro interno: ", foraDaApi);
    }
}
