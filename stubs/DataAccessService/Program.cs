// Stand-in for the data access server (REST part) of Raldero.connect.core's QlSpecialDataClient:
// licence info, remote log and customer messages. Every call needs a bearer token. Log entries and
// messages are appended as JSON lines to the file named by the setting "Store" (default: received.jsonl),
// one object {"kind":..., "body":...} a line. The licence endpoint always answers "no licence".
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var store = app.Configuration["Store"] ?? "received.jsonl";
var gate = new object();

app.Use(async (context, next) =>
{
    var auth = context.Request.Headers.Authorization.ToString();
    if (!auth.StartsWith("Bearer ") || auth.Length <= "Bearer ".Length)
    {
        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
        return;
    }
    await next();
});

async Task<IResult> Keep(string kind, HttpRequest request, bool isArray)
{
    JsonNode? body;
    try { body = await JsonNode.ParseAsync(request.Body); }
    catch (JsonException) { return Results.BadRequest(); }
    if (body is null || (isArray ? body is not JsonArray : body is not JsonObject))
        return Results.BadRequest();
    var entries = isArray ? body.AsArray().Select(x => x!.DeepClone()).ToArray() : new[] { body };
    lock (gate)
        File.AppendAllLines(store, entries.Select(x => new JsonObject { ["kind"] = kind, ["body"] = x }.ToJsonString()));
    return Results.Ok();
}

app.MapGet("/license/info", (string? Appname, string? AppVersion) => Results.Json(new
{
    DatabaseId = 0,
    Status = false,
    StatusMessage = $"Für {Appname} {AppVersion} liegt keine Lizenz vor.",
    Modules = Array.Empty<object>(),
    MinDbVersion = 0,
    MaxDbVersion = 0
}));
app.MapPost("/log", (HttpRequest r) => Keep("log", r, false));
app.MapPost("/log/batch", (HttpRequest r) => Keep("log", r, true));
app.MapPost("/ErrorMessage/send", (HttpRequest r) => Keep("error", r, false));
app.MapPost("/MrfMessage/send", (HttpRequest r) => Keep("mrf", r, false));

app.Run();
