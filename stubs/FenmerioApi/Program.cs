// Stand-in for the app's LoopBack-style REST server (not available here): login, filtered model queries and static files from a data folder.
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.Extensions.FileProviders;

// The first argument that is not an option (nor an option's value) is the data folder.
var options = new List<string>();
string dataDir = null;
for (int i = 0; i < args.Length; i++)
{
    if (args[i].StartsWith("--"))
    {
        options.Add(args[i]);
        if (!args[i].Contains('=') && i + 1 < args.Length)
        {
            options.Add(args[++i]);
        }
    }
    else
    {
        dataDir ??= args[i];
    }
}
dataDir = Path.GetFullPath(dataDir ?? Path.Combine(ProjectDir(), "data"));
Directory.CreateDirectory(Path.Combine(dataDir, "files"));

var builder = WebApplication.CreateBuilder(options.ToArray());
builder.Logging.ClearProviders();
if (builder.Configuration["urls"] == null)
{
    builder.WebHost.UseUrls("http://localhost:5080");
}
var app = builder.Build();

const int Ttl = 1209600;
var tokens = new ConcurrentDictionary<string, DateTime>();

app.Use(async (ctx, next) =>
{
    await next();
    Console.WriteLine($"{ctx.Request.Method} {ctx.Request.Path}{Uri.UnescapeDataString((ctx.Request.QueryString.Value ?? "").Replace('+', ' '))} -> {ctx.Response.StatusCode}");
});

app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(dataDir, "files")),
    RequestPath = "/files",
    ServeUnknownFileTypes = true
});

app.MapPost("/api/CustomUsers/login", async (HttpRequest request) =>
{
    var body = await JsonNode.ParseAsync(request.Body);
    var users = Load("CustomUsers") ?? new JsonArray();
    var user = users.FirstOrDefault(u => (string)u?["username"] == (string)body?["username"] && (string)u?["password"] == (string)body?["password"]);
    if (user == null)
    {
        return Error(401, "login failed");
    }
    var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
    var created = DateTime.UtcNow;
    tokens[token] = created;
    return Results.Json(new JsonObject
    {
        ["id"] = token,
        ["ttl"] = Ttl,
        ["created"] = created.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
        ["userId"] = user["id"]?.DeepClone()
    });
});

app.MapGet("/api/{model}", (string model, string access_token, string filter) =>
{
    if (access_token == null || !tokens.TryGetValue(access_token, out var created) || DateTime.UtcNow > created.AddSeconds(Ttl))
    {
        return Error(401, "Authorization Required");
    }
    var records = Regex.IsMatch(model, "^[A-Za-z]+$") ? Load(model) : null;
    if (records == null)
    {
        return Error(404, $"Unknown model {model}");
    }
    var f = string.IsNullOrEmpty(filter) ? new JsonObject() : JsonNode.Parse(filter).AsObject();
    IEnumerable<JsonNode> result = records;

    // where: { field: { nlike: "pattern" } } keeps records whose field text does not match the SQL LIKE pattern.
    foreach (var (field, condition) in f["where"]?.AsObject() ?? new JsonObject())
    {
        // Any other where condition, such as a plain field equality or a gt, is ignored here and
        // keeps every record, while LoopBack would filter by it.
        if (condition?["nlike"] is JsonNode pattern)
        {
            var like = new Regex("^" + string.Concat(((string)pattern).Select(c => c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString()))) + "$", RegexOptions.Singleline);
            result = result.Where(r => !like.IsMatch(Text(r[field])));
        }
    }

    // order: "field ASC|DESC" or a list of them; the first is the main key.
    var orders = f["order"] is JsonArray list ? list.Select(o => (string)o) : f["order"] != null ? new[] { (string)f["order"] } : Enumerable.Empty<string>();
    foreach (var order in orders.Reverse())
    {
        var parts = order.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var descending = parts.Length > 1 && parts[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
        var comparer = Comparer<JsonNode>.Create(Compare);
        result = descending ? result.OrderByDescending(r => r[parts[0]], comparer) : result.OrderBy(r => r[parts[0]], comparer);
    }

    if (f["skip"] != null)
    {
        result = result.Skip(Number(f["skip"]));
    }
    if (f["limit"] != null)
    {
        result = result.Take(Number(f["limit"]));
    }

    // include: "news" (or a list) embeds the News record whose id is the record's newsId under "news".
    var includes = f["include"] is JsonArray inc ? inc.Select(i => (string)i) : f["include"] != null ? new[] { (string)f["include"] } : Enumerable.Empty<string>();
    var output = new JsonArray(result.Select(r => r.DeepClone()).ToArray());
    foreach (var relation in includes)
    {
        // The related model is found by capitalising the relation name, so "news" reads News.json;
        // LoopBack instead resolves include through the relations declared on the model.
        var related = Load(char.ToUpperInvariant(relation[0]) + relation.Substring(1)) ?? new JsonArray();
        foreach (var record in output)
        {
            var match = related.FirstOrDefault(x => x?["id"] != null && Text(x["id"]) == Text(record[relation + "Id"]));
            if (match != null)
            {
                record[relation] = match.DeepClone();
            }
        }
    }
    return Results.Json(output);
});

app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine($"FenmerioApi listening on {string.Join(", ", app.Urls)}, data from {dataDir}"));
app.Run();

JsonArray Load(string model)
{
    var path = Path.Combine(dataDir, model + ".json");
    return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsArray() : null;
}

static IResult Error(int status, string message)
{
    return Results.Json(new JsonObject { ["error"] = new JsonObject { ["statusCode"] = status, ["message"] = message } }, statusCode: status);
}

static string Text(JsonNode node)
{
    return node == null ? "" : node.GetValueKind() == System.Text.Json.JsonValueKind.String ? (string)node : node.ToJsonString();
}

static int Number(JsonNode node)
{
    return node.GetValueKind() == System.Text.Json.JsonValueKind.String ? int.Parse((string)node) : (int)node;
}

static int Compare(JsonNode a, JsonNode b)
{
    if (a == null || b == null)
    {
        return (a == null ? 0 : 1) - (b == null ? 0 : 1);
    }
    if (a.GetValueKind() == System.Text.Json.JsonValueKind.Number && b.GetValueKind() == System.Text.Json.JsonValueKind.Number)
    {
        return ((double)a).CompareTo((double)b);
    }
    return string.CompareOrdinal(Text(a), Text(b));
}

static string ProjectDir([CallerFilePath] string path = "")
{
    return Path.GetDirectoryName(path);
}
