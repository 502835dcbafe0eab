// Stand-in for the e-commerce and marketplace REST APIs (vTex, NuvemShop, WooCommerce, Jet,
// AnyMarket), under /{platform}/...: one JSON document store by path. POST to a collection keeps the
// body (with an id when it has none) and answers 201 Created (vTex's catalog: 200 OK), GET answers a
// document or a collection (filtered by the query, and paged and cut to the fields asked by per_page,
// page and fields), PUT and PATCH merge into a document,
// nested objects included (PUT makes it where it is missing, but makes nothing more inside a
// collection's document), DELETE removes. Each call must carry its platform's credentials, as set
// in appsettings.json (Plataformas section). GET /cdn/... serves the same documents without
// credentials, as a platform's public file host does.
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Stubs;

static class Lojas
{
    static readonly JsonObject Store = new();
    static readonly object Gate = new();
    static int sequence;
    static readonly string[] NotFilters = ["per_page", "page", "fields"];

    // Collections that a platform reads under another path than the one it writes them to.
    static readonly Dictionary<string, (Regex From, string To)[]> Aliases = new()
    {
        ["vtex"] =
        [
            (new("^/api/catalog_system/pvt/brand/list$"), "/api/catalog/pvt/brand"),
            (new("^/api/catalog_system/pvt/brand/(.+)$"), "/api/catalog/pvt/brand/$1"),
            (new(@"^/api/catalog_system/pub/category/tree/\d+$"), "/api/catalog/pvt/category"),
            (new("^/api/catalog_system/pub/products/variations/(.+)$"), "/api/catalog/pvt/stockkeepingunit?ProductId=$1"),
        ],
        ["nuvemshop"] =
        [
            (new("^(.*)/metafields/orders$"), "$1/metafields?owner_resource=Order"),
            (new(@"^(.*/products/\d+)/(\d+)$"), "$1/variants/$2"),
        ],
    };

    // POST {document}/{action}: what the platforms do to a document instead of adding to a collection.
    static readonly Dictionary<string, Func<JsonNode, JsonObject, IResult>> Actions = new()
    {
        ["start-handling"] = (order, _) => { order["status"] = "handling"; return Results.NoContent(); },
        ["pack"] = (order, _) => { order["shipping_status"] = "packed"; return Ok(order); },
        ["stock"] = (variants, body) =>
        {
            foreach (var variant in variants.AsArray().OfType<JsonObject>().Where(v => body["id"] == null || IdOf(v) == body["id"].ToString()))
                variant["stock"] = (body["action"]?.ToString() == "variation" ? (int?)variant["stock"] ?? 0 : 0) + (int)body["value"];
            return Ok(variants);
        },
    };

    public static void Map(WebApplication app)
    {
        var keys = app.Configuration.GetSection("Plataformas");
        foreach (var platform in keys.GetChildren())
            app.MapMethods("/" + platform.Key + "/{**path}", ["GET", "POST", "PUT", "PATCH", "DELETE"],
                (HttpRequest request, string path) => Handle(request, platform.Key, "/" + path, platform));
        app.MapGet("/cdn/{**path}", (string path) => { lock (Gate) return Find(path.Split('/', StringSplitOptions.RemoveEmptyEntries)) is { } node ? Ok(node) : Results.NotFound(); });
    }

    static async Task<IResult> Handle(HttpRequest request, string platform, string path, IConfigurationSection keys)
    {
        var body = await new StreamReader(request.Body).ReadToEndAsync();
        JsonNode json = null;
        try
        {
            if (body.Trim().Length > 0) json = JsonNode.Parse(body);
        }
        catch (JsonException e)
        {
            return Results.Json(new { error = "JSON invalido: " + e.Message }, statusCode: 400);
        }
        if (platform == "vtex" && path == "/api/vtexid/apptoken/login")
            return json?["appkey"]?.ToString() == keys["X-VTEX-API-AppKey"] && json?["apptoken"]?.ToString() == keys["X-VTEX-API-AppToken"]
                ? Results.Json(new { authStatus = "Success", token = Guid.NewGuid().ToString("N"), expires = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds() })
                : Results.Json(new { authStatus = "WrongCredentials" }, statusCode: 401);
        foreach (var key in keys.GetChildren())
            if ((request.Headers[key.Key].FirstOrDefault() ?? request.Query[key.Key].FirstOrDefault()) != key.Value)
                return Results.Json(new { error = "Unauthorized", message = "Credencial ausente ou invalida: " + key.Key }, statusCode: 401);

        var filters = request.Query.Where(q => !keys.GetSection(q.Key).Exists() && !q.Key.Contains('[') && !NotFilters.Contains(q.Key))
            .ToDictionary(q => q.Key, q => q.Value.ToString());
        foreach (var (from, to) in Aliases.GetValueOrDefault(platform, []))
        {
            if (!from.IsMatch(path)) continue;
            var rewritten = from.Replace(path, to).Split('?');
            path = rewritten[0];
            foreach (var pair in rewritten.Skip(1).Select(q => q.Split('=')))
                filters[pair[0]] = pair[1];
            break;
        }
        var segments = (platform + path).Split('/', StringSplitOptions.RemoveEmptyEntries);
        lock (Gate)
        {
            return request.Method switch
            {
                "GET" => Get(segments, filters, request.Query),
                "POST" => Post(segments, json as JsonObject ?? new JsonObject(), platform),
                "PUT" => Put(segments, json as JsonObject),
                "PATCH" => Find(segments) is JsonObject document && json is JsonObject changes ? Ok(Merge(document, changes)) : NotFound(segments),
                _ => Delete(segments),
            };
        }
    }

    static IResult Get(string[] segments, Dictionary<string, string> filters, IQueryCollection query)
    {
        var node = Find(segments);
        if (node is not JsonArray list)
            return node == null ? NotFound(segments) : Ok(node);
        var documents = list.OfType<JsonObject>().Where(d => filters.All(f =>
            string.Equals(d.FirstOrDefault(p => p.Key.Equals(f.Key, StringComparison.OrdinalIgnoreCase)).Value?.ToString(), f.Value,
                StringComparison.OrdinalIgnoreCase)));
        if (int.TryParse(query["per_page"], out var perPage))
            documents = documents.Skip(((int.TryParse(query["page"], out var page) ? page : 1) - 1) * perPage).Take(perPage);
        var fields = query["fields"].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries);
        return Ok(new JsonArray(documents.Select(d => fields.Length == 0 ? d.DeepClone()
            : new JsonObject(d.Where(p => fields.Contains(p.Key)).Select(p => KeyValuePair.Create(p.Key, p.Value?.DeepClone())))).ToArray()));
    }

    static IResult Post(string[] segments, JsonObject body, string platform)
    {
        if (Actions.TryGetValue(segments[^1], out var action))
            return Find(segments[..^1]) is { } target ? action(target, body) : NotFound(segments);
        if (Ensure(segments, () => new JsonArray()) is not JsonArray collection)
            return NotFound(segments);
        if (IdOf(body) == null)
            body[platform == "vtex" ? "Id" : "id"] = Interlocked.Increment(ref sequence);
        collection.Add(body);
        return platform == "vtex" ? Ok(body) : Results.Text(body.ToJsonString(), "application/json", statusCode: 201);
    }

    static IResult Put(string[] segments, JsonObject body)
    {
        if (body == null)
            return Results.Json(new { error = "corpo JSON ausente" }, statusCode: 400);
        if (Find(segments) is JsonObject document)
            return Ok(Merge(document, body));
        return Ensure(segments, () => body) is { } created ? Ok(created) : NotFound(segments);
    }

    static IResult Delete(string[] segments)
    {
        var parent = Find(segments[..^1]);
        var removed = parent switch
        {
            JsonArray list => Child(list, segments[^1]) is { } element && list.Remove(element),
            JsonObject document => document.Remove(segments[^1]),
            _ => false,
        };
        return removed ? Results.Json(new { }) : NotFound(segments);
    }

    static JsonObject Merge(JsonObject document, JsonObject changes)
    {
        foreach (var (key, value) in changes)
            if (document[key] is JsonObject inner && value is JsonObject innerChanges)
                Merge(inner, innerChanges);
            else
                document[key] = value?.DeepClone();
        return document;
    }

    static JsonNode Child(JsonNode node, string segment) => node switch
    {
        JsonObject document => document[segment],
        JsonArray list => list.OfType<JsonObject>().FirstOrDefault(d => IdOf(d) == segment),
        _ => null,
    };

    static string IdOf(JsonObject document) => (document["id"] ?? document["Id"] ?? document["orderId"] ?? document["invoiceNumber"])?.ToString();

    static JsonNode Find(IEnumerable<string> segments)
    {
        JsonNode node = Store;
        foreach (var segment in segments)
            if ((node = Child(node, segment)) == null) return null;
        return node;
    }

    /// <summary>The node at the path, made (with the documents above it) where it is missing; null
    /// where the path goes through a missing element of a collection, or through a missing document
    /// below one of a collection's elements.</summary>
    static JsonNode Ensure(string[] segments, Func<JsonNode> make)
    {
        JsonNode node = Store;
        var inCollection = false;
        for (var i = 0; i < segments.Length; i++)
        {
            inCollection |= node is JsonArray;
            var child = Child(node, segments[i]);
            if (child == null)
            {
                if (node is not JsonObject document || inCollection && i < segments.Length - 1) return null;
                child = document[segments[i]] = i == segments.Length - 1 ? make() : new JsonObject();
            }
            node = child;
        }
        return node;
    }

    static IResult Ok(JsonNode node) => Results.Text(node.ToJsonString(), "application/json");

    static IResult NotFound(string[] segments) =>
        Results.Json(new { error = "Not Found", message = "Documento nao encontrado: /" + string.Join('/', segments) }, statusCode: 404);
}
