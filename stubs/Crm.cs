// Stand-in for the CRM's SOAP API (enterprise WSDL shape): login checks the seed user of
// crm-seed.json and issues a session; query evaluates the SOQL that ConexaoSalesForce sends over the
// records seeded from that file; create and update keep what they receive; logout ends the session.
// GET /crm/records/{type} shows the records as they stand.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Stubs;

static class Crm
{
    static readonly XNamespace Ent = "urn:enterprise.soap.sforce.com";
    static readonly XNamespace Sob = "urn:sobject.enterprise.soap.sforce.com";
    static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
    const StringComparison Ignore = StringComparison.OrdinalIgnoreCase;

    // Child relationships: name -> (child object, its lookup to the parent); parent relationships
    // whose object is not named after them.
    static readonly Dictionary<string, (string Type, string ForeignKey)> Children = new(StringComparer.OrdinalIgnoreCase)
    {
        ["OpportunityLineItems"] = ("OpportunityLineItem", "OpportunityId"),
        ["Contacts"] = ("Contact", "AccountId"),
    };
    static readonly Dictionary<string, string> Parents = new(StringComparer.OrdinalIgnoreCase) { ["Owner"] = "User" };
    static readonly Dictionary<string, string> IdPrefixes = new()
    {
        ["Account"] = "001", ["Contact"] = "003", ["User"] = "005", ["Opportunity"] = "006", ["Product2"] = "01t", ["OpportunityLineItem"] = "00k",
    };

    static JsonObject login;
    static readonly Dictionary<string, List<JsonObject>> Records = new(StringComparer.OrdinalIgnoreCase);
    static readonly ConcurrentDictionary<string, bool> Sessions = new();
    static readonly object Gate = new();
    static long sequence;

    record Soql(List<object> Fields, string From, List<(string Path, string Op, string Value)> Where, string GroupBy);
    record Count(string Field);

    public static void Map(WebApplication app)
    {
        var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "crm-seed.json")));
        login = seed["login"].AsObject();
        foreach (var (type, list) in seed["records"].AsObject())
            Records[type] = list.AsArray().Select(r => r.AsObject()).ToList();
        // new ids count on from past the seed's (prefix, 12 digits, suffix), so that none is given twice
        sequence = Records.Values.SelectMany(l => l).Select(r => r["Id"]?.ToString())
            .Select(id => id?.Length == 18 && long.TryParse(id[3..15], out var n) ? n : 0).DefaultIfEmpty(0).Max();
        app.MapPost("/services/Soap/c/{**path}", Handle);
        app.MapGet("/crm/records/{type}", (string type) => { lock (Gate) return Results.Json(Records.GetValueOrDefault(type)); });
    }

    static async Task<IResult> Handle(HttpRequest request)
    {
        var envelope = await Soap.ReadEnvelope(request);
        var call = Soap.Body(envelope);
        var env = envelope.Name.Namespace;
        if (call.Name.LocalName == "login")
        {
            if (call.Element(Ent + "username")?.Value != (string)login["username"]
                || call.Element(Ent + "password")?.Value != (string)login["password"] + (string)login["securityToken"])
                return Soap.Fault(env, "INVALID_LOGIN: Invalid username, password, security token; or user locked out.");
            var session = Guid.NewGuid().ToString("N");
            // Sessions never time out here. One ends only by logout or when the process stops,
            // while the API expires idle sessions.
            Sessions[session] = true;
            var user = Find("User", (string)login["userId"]);
            return Reply(env, "login", new XElement(Ent + "result",
                new XElement(Ent + "serverUrl", $"{request.Scheme}://{request.Host}/services/Soap/c/59.0/{login["organizationId"]}"),
                new XElement(Ent + "sessionId", session), new XElement(Ent + "userId", user["Id"]?.ToString()),
                new XElement(Ent + "userInfo", new XElement(Ent + "userEmail", user["Email"]?.ToString()),
                    new XElement(Ent + "userFullName", user["Name"]?.ToString()), new XElement(Ent + "userId", user["Id"]?.ToString()))));
        }
        var sessionId = Soap.Header(envelope, Ent + "SessionHeader")?.Element(Ent + "sessionId")?.Value;
        if (sessionId == null || !Sessions.ContainsKey(sessionId))
            return Soap.Fault(env, "INVALID_SESSION_ID: Invalid Session ID found in SessionHeader: Illegal Session");
        lock (Gate)
        {
            try
            {
                switch (call.Name.LocalName)
                {
                    case "query":
                        return Reply(env, "query", Query(call.Element(Ent + "queryString").Value));
                    case "create":
                        return Reply(env, "create", call.Elements(Ent + "sObjects").Select(Create).ToArray());
                    case "update":
                        return Reply(env, "update", call.Elements(Ent + "sObjects").Select(Update).ToArray());
                    case "logout":
                        Sessions.TryRemove(sessionId, out _);
                        return Reply(env, "logout");
                }
            }
            catch (Exception e) when (e is FormatException or ArgumentOutOfRangeException)
            {
                return Soap.Fault(env, "MALFORMED_QUERY: " + e.Message);
            }
        }
        return Soap.Fault(env, "INVALID_OPERATION: " + call.Name.LocalName);
    }

    static IResult Reply(XNamespace env, string operation, params object[] content) =>
        Soap.Reply(env, new XElement(Ent + (operation + "Response"), new XAttribute(XNamespace.Xmlns + "sf", Sob),
            new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"), content));

    static XElement Query(string soql)
    {
        var tokens = Regex.Matches(soql, @"'(?:\\.|[^'\\])*'|>=|<=|!=|<>|[=<>(),]|[^\s=<>!(),']+").Select(m => m.Value).ToList();
        var i = 0;
        var q = Parse(tokens, ref i);
        var rows = (Records.GetValueOrDefault(q.From) ?? throw new FormatException("sObject type '" + q.From + "' is not supported."))
            .Where(r => q.Where.All(c => Matches(r, q.From, c)));
        var records = q.GroupBy == null
            ? rows.Select(r => Record(Ent + "records", q.From, r, q.Fields))
            : rows.GroupBy(r => Value(r, q.From, q.GroupBy)?.ToString()).Select(g => new XElement(Ent + "records",
                new XAttribute(Xsi + "type", "sf:AggregateResult"), new XElement(Sob + Field(g.First(), q.GroupBy).Name, g.Key),
                new XElement(Sob + "expr0", g.Count())));
        return QueryResult(Ent + "result", records.ToList());
    }

    static Soql Parse(List<string> t, ref int i)
    {
        Expect(t, ref i, "SELECT");
        var fields = new List<object>();
        while (true)
        {
            if (t[i] == "(")
            {
                i++;
                fields.Add(Parse(t, ref i));
                Expect(t, ref i, ")");
            }
            else if (t[i].Equals("COUNT", Ignore) && t[i + 1] == "(")
            {
                fields.Add(new Count(t[i + 2]));
                i += 3;
                Expect(t, ref i, ")");
            }
            else
                fields.Add(t[i++]);
            if (t[i] != ",") break;
            i++;
        }
        Expect(t, ref i, "FROM");
        var from = t[i++];
        var where = new List<(string, string, string)>();
        if (i < t.Count && t[i].Equals("WHERE", Ignore))
        {
            // Only comparisons joined by AND are read, each as exactly three tokens. OR, NOT, IN
            // and parenthesised groups, which SOQL allows, are not understood here.
            for (i++; ; i++)
            {
                where.Add((t[i], t[i + 1].ToUpperInvariant(), t[i + 2]));
                i += 3;
                if (i >= t.Count || !t[i].Equals("AND", Ignore)) break;
            }
        }
        string groupBy = null;
        // Anything after WHERE and GROUP BY, such as ORDER BY, HAVING, LIMIT or OFFSET, is left
        // unread, so every matching row comes back in stored order.
        if (i + 2 < t.Count && t[i].Equals("GROUP", Ignore) && t[i + 1].Equals("BY", Ignore))
        {
            groupBy = t[i + 2];
            i += 3;
        }
        return new Soql(fields, from, where, groupBy);
    }

    static void Expect(List<string> t, ref int i, string word)
    {
        if (i >= t.Count || !t[i].Equals(word, Ignore))
            throw new FormatException("expecting '" + word + "' at token " + i);
        i++;
    }

    static bool Matches(JsonObject r, string type, (string Path, string Op, string Value) c)
    {
        var actual = Value(r, type, c.Path)?.ToString();
        if (c.Value.Equals("NULL", Ignore))
            return (c.Op == "=") == string.IsNullOrEmpty(actual);
        if (actual == null) return false;
        var expected = c.Value.StartsWith('\'') ? Regex.Replace(c.Value[1..^1], @"\\(.)", "$1") : c.Value;
        if (c.Op == "LIKE")
            return Regex.IsMatch(actual, "^" + Regex.Escape(expected).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (Regex.IsMatch(expected, @"^\d{4}-\d{2}-\d{2}$") && actual.Length > 10)
            actual = actual[..10];
        var cmp = double.TryParse(actual, CultureInfo.InvariantCulture, out var a) && double.TryParse(expected, CultureInfo.InvariantCulture, out var b)
            ? a.CompareTo(b) : string.Compare(actual, expected, Ignore);
        return c.Op switch
        {
            "=" => cmp == 0, "!=" or "<>" => cmp != 0, ">" => cmp > 0, ">=" => cmp >= 0, "<" => cmp < 0, "<=" => cmp <= 0,
            _ => throw new FormatException("unknown operator " + c.Op),
        };
    }

    /// <summary>A field path's value: "Name", "Owner.Email", or prefixed with the object's own name.</summary>
    static JsonNode Value(JsonObject r, string type, string path)
    {
        var parts = Strip(path, type).Split('.');
        for (var k = 0; k < parts.Length - 1 && r != null; k++)
            r = Parent(r, parts[k], out _);
        return r == null ? null : Field(r, parts[^1]).Value;
    }

    static string Strip(string path, string type) => path.StartsWith(type + ".", Ignore) ? path[(type.Length + 1)..] : path;

    static (string Name, JsonNode Value) Field(JsonObject r, string name)
    {
        foreach (var (key, value) in r)
            if (key.Equals(name, Ignore)) return (key, value);
        return (name, null);
    }

    static JsonObject Parent(JsonObject r, string relationship, out string type)
    {
        type = Parents.GetValueOrDefault(relationship, relationship);
        var id = Field(r, relationship + "Id").Value?.ToString();
        return id == null ? null : Find(type, id);
    }

    static JsonObject Find(string type, string id) =>
        Records.GetValueOrDefault(type)?.FirstOrDefault(x => Field(x, "Id").Value?.ToString() == id);

    /// <summary>A record as the API types it (xsi:type sf:Object), with the fields, parents and children selected.</summary>
    static XElement Record(XName name, string type, JsonObject r, IEnumerable<object> fields)
    {
        var record = new XElement(name, new XAttribute(Xsi + "type", "sf:" + type));
        var relationships = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var paths = fields.OfType<string>().Select(f => Strip(f, type)).ToList();
        foreach (var field in fields)
        {
            if (field is Soql child)
            {
                var (childType, foreignKey) = Children[child.From];
                var rows = Records[childType].Where(c => Field(c, foreignKey).Value?.ToString() == Field(r, "Id").Value?.ToString()
                    && child.Where.All(w => Matches(c, childType, w))).ToList();
                record.Add(rows.Count == 0 ? Nil(Sob + child.From)
                    : QueryResult(Sob + child.From, rows.Select(c => Record(Ent + "records", childType, c, child.Fields)).ToList()));
                continue;
            }
            if (field is not string path) continue;
            path = Strip(path, type);
            var dot = path.IndexOf('.');
            if (dot < 0)
            {
                var (key, value) = Field(r, path);
                record.Add(Element(Sob + key, value));
                continue;
            }
            var relationship = path[..dot];
            if (!relationships.Add(relationship)) continue;
            var parent = Parent(r, relationship, out var parentType);
            var parentFields = paths.Where(p => p.StartsWith(relationship + ".", Ignore)).Select(p => (object)p[(relationship.Length + 1)..]);
            record.Add(parent == null ? Nil(Sob + relationship) : Record(Sob + relationship, parentType, parent, parentFields));
        }
        return record;
    }

    static XElement Element(XName name, JsonNode value) => value switch
    {
        null => Nil(name),
        JsonObject compound => new XElement(name, compound.Select(p => new XElement(Ent + p.Key, p.Value?.ToString()))),
        // the history's values are xsd:anyType, so they carry their type as the API sends them
        _ => new XElement(name, name.LocalName is "OldValue" or "NewValue" ? new XAttribute(Xsi + "type", "xsd:string") : null, value.ToString()),
    };

    static XElement Nil(XName name) => new(name, new XAttribute(Xsi + "nil", "true"));

    /// <summary>
    /// Every query is answered whole, with done true and a nil queryLocator. The API returns large
    /// results in batches with a queryLocator for queryMore, and this stub answers queryMore as an
    /// invalid operation.
    /// </summary>
    static XElement QueryResult(XName name, List<XElement> records) =>
        new(name, new XElement(Ent + "done", "true"), Nil(Ent + "queryLocator"), records, new XElement(Ent + "size", records.Count));

    static XElement Create(XElement sObject)
    {
        var type = TypeOf(sObject);
        if (!Records.TryGetValue(type, out var list))
            return SaveResult(null, "INVALID_TYPE", "sObject type '" + type + "' is not supported.");
        // The last three characters are always AAA, while in a real 18-character Id they are
        // computed from the letter case of the first fifteen.
        var id = IdPrefixes.GetValueOrDefault(type, "a00") + Interlocked.Increment(ref sequence).ToString("D12") + "AAA";
        var record = new JsonObject { ["Id"] = id };
        Apply(record, sObject);
        list.Add(record);
        return SaveResult(id);
    }

    static XElement Update(XElement sObject)
    {
        var id = sObject.Element(Sob + "Id")?.Value;
        var record = id == null ? null : Find(TypeOf(sObject), id);
        if (record == null)
            return SaveResult(null, "INVALID_CROSS_REFERENCE_KEY", "invalid cross reference id");
        Apply(record, sObject);
        return SaveResult(id);
    }

    /// <summary>Keeps every field the sObject carries a value for (nil elements leave the field as it is).</summary>
    static void Apply(JsonObject record, XElement sObject)
    {
        foreach (var e in sObject.Elements().Where(e => e.Name.LocalName != "Id" && e.Attribute(Xsi + "nil")?.Value != "true"))
            record[Field(record, e.Name.LocalName).Name] = e.Value;
    }

    static string TypeOf(XElement sObject) => sObject.Attribute(Xsi + "type")?.Value.Split(':').Last();

    static XElement SaveResult(string id, string statusCode = null, string message = null) =>
        new(Ent + "result",
            statusCode == null ? null : new XElement(Ent + "errors", new XElement(Ent + "message", message), new XElement(Ent + "statusCode", statusCode)),
            id == null ? Nil(Ent + "id") : new XElement(Ent + "id", id), new XElement(Ent + "success", statusCode == null ? "true" : "false"));
}
