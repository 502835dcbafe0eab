// Stand-in for the bank's OAuth and v2 boleto APIs: issues tokens to the client registered in
// appsettings.json (Banco section), keeps the boletos registered with such a token and the app key,
// and changes them by PATCH.
using System.Collections.Concurrent;
using System.Text;
using System.Text.Json.Nodes;

namespace Stubs;

static class BancoBrasil
{
    static readonly string[] Obrigatorios = ["numeroConvenio", "numeroCarteira", "numeroVariacaoCarteira", "codigoModalidade",
        "dataEmissao", "dataVencimento", "valorOriginal", "codigoAceite", "codigoTipoTitulo", "numeroTituloCliente", "pagador"];
    static readonly ConcurrentDictionary<string, bool> Tokens = new();
    static readonly ConcurrentDictionary<string, JsonObject> Boletos = new();

    public static void Map(WebApplication app)
    {
        var banco = app.Configuration.GetSection("Banco");
        app.MapPost("/oauth/token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            var basic = request.Headers.Authorization.ToString();
            var credenciais = basic.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(basic[6..])) : "";
            if (credenciais != banco["ClientId"] + ":" + banco["ClientSecret"])
                return Results.Json(new { error = "invalid_client" }, statusCode: 401);
            if (form["grant_type"] != "client_credentials")
                return Results.Json(new { error = "unsupported_grant_type" }, statusCode: 400);
            var token = Guid.NewGuid().ToString("N");
            // Tokens are never dropped, so each stays accepted for as long as the process runs,
            // whereas the expires_in of 600 seconds tells the client that it lapses after ten
            // minutes, as OAuth access tokens do.
            Tokens[token] = true;
            return Results.Json(new { access_token = token, token_type = "Bearer", expires_in = 600 });
        });
        app.MapPost("/cobrancas/v2/boletos", async (HttpRequest request) =>
        {
            if (Recusa(request, banco) is { } recusa) return recusa;
            var boleto = (await JsonNode.ParseAsync(request.Body)).AsObject();
            var faltam = Obrigatorios.Where(c => boleto[c] == null).ToList();
            if (faltam.Count > 0)
                return Results.Json(new { erros = faltam.Select(c => new { codigo = "4678420", mensagem = "Campo obrigatorio nao informado: " + c }) }, statusCode: 400);
            var numero = "000" + boleto["numeroConvenio"] + boleto["numeroTituloCliente"]?.ToString().PadLeft(10, '0');
            boleto["numero"] = numero;
            Boletos[numero] = boleto;
            return Results.Json(boleto, statusCode: 201);
        });
        app.MapPatch("/cobrancas/v2/boletos/{id}", async (HttpRequest request, string id) =>
        {
            if (Recusa(request, banco) is { } recusa) return recusa;
            if (!Boletos.TryGetValue(id, out var boleto))
                return Results.Json(new { erros = new[] { new { codigo = "4874915", mensagem = "Boleto nao encontrado: " + id } } }, statusCode: 404);
            var alteracao = (await JsonNode.ParseAsync(request.Body)).AsObject();
            if (alteracao["numeroConvenio"]?.ToString() != boleto["numeroConvenio"]?.ToString())
                return Results.Json(new { erros = new[] { new { codigo = "4678421", mensagem = "Convenio nao corresponde ao boleto" } } }, statusCode: 400);
            if (alteracao["indicadorAlterarSeuNumero"]?.ToString() == "S")
                boleto["numeroTituloBeneficiario"] = alteracao["alteracaoSeuNumero"]?["codigoSeuNumero"]?.DeepClone();
            return Results.Json(boleto);
        });
    }

    /// <summary>401 unless the call carries a token this stand-in issued and the registered app key.</summary>
    static IResult Recusa(HttpRequest request, IConfiguration banco)
    {
        var token = request.Headers.Authorization.ToString().Replace("Bearer ", "");
        var appKey = request.Query["gw-dev-app-key"].FirstOrDefault() ?? request.Query["gw-app-key"].FirstOrDefault();
        return Tokens.ContainsKey(token) && appKey == banco["AppKey"] ? null
            : Results.Json(new { erros = new[] { new { codigo = "401", mensagem = "Token ou chave de aplicacao invalidos" } } }, statusCode: 401);
    }
}
