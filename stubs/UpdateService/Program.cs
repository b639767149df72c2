// Stand-in for the update servers that Priletra.update.client (016) calls: the core endpoints
// document, the allowed workstation properties, the update service and the package downloads.
// Start: dotnet UpdateService.dll --urls http://127.0.0.1:PORT --Catalog=catalog.json --Files=DIR
// catalog.json: { "Allowed": [AllowedWorkstationProperty...], "Updates": [UpdateEntryModel...] }
// (web JSON names). Files in DIR are served under /files/<name>; the endpoints document points at
// this server itself.
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var catalog = JsonNode.Parse(File.ReadAllText(app.Configuration["Catalog"]!))!;
var files = app.Configuration["Files"] ?? AppContext.BaseDirectory;
string Base(HttpRequest r) => $"{r.Scheme}://{r.Host}";

app.MapGet("/endpoints/", (HttpRequest r) => Results.Json(new
{
    UpdateService = Base(r) + "/updates",
    AllowedWorkstationPropsUrl = Base(r) + "/allowed",
    ValidThumbPrints = Array.Empty<string>(),
    RssFeeds = new { UpdateNews = Base(r) + "/files/news.rss" },
}, new JsonSerializerOptions()));

app.MapGet("/allowed", () => Results.Text(catalog["Allowed"]!.ToJsonString(), "application/json"));

// The client posts its workstation answers (one per allowed property) and names its products in
// Product[i]/Version[i]; offered are the catalogue entries of a product asked for with a higher
// version, or with a registry condition, whose update mode is not above the requested Mode.
app.MapPost("/updates", async (HttpRequest r) =>
{
    var answers = await JsonNode.ParseAsync(r.Body) as JsonArray;
    if (answers == null || answers.Count != catalog["Allowed"]!.AsArray().Count)
        return Results.BadRequest("workstation properties missing");
    var mode = int.Parse(r.Query["Mode"].ToString());
    var asked = new Dictionary<string, Version>();
    for (var i = 0; r.Query.ContainsKey($"Product[{i}]"); i++)
        asked[r.Query[$"Product[{i}]"].ToString()] = Version.Parse(r.Query[$"Version[{i}]"].ToString());
    var offered = catalog["Updates"]!.AsArray().Where(u =>
        (u!["updateMode"]?.GetValue<int>() ?? 0) <= mode &&
        (u["registryCondition"] != null ||
         asked.TryGetValue(u["product"]!.GetValue<string>(), out var have) && Version.Parse(u["version"]!.GetValue<string>()) > have));
    return Results.Text(new JsonArray([.. offered.Select(u => u!.DeepClone())]).ToJsonString(), "application/json");
});

app.MapGet("/files/{name}", (string name) =>
    File.Exists(Path.Combine(files, Path.GetFileName(name))) ? Results.File(Path.Combine(files, Path.GetFileName(name))) : Results.NotFound());

app.Run();
