// Stand-in for the AI server (chat/complete, session/complete) that Raldero.ai.Desktop's
// DesktopAiService calls. It needs a Bearer token, works the text by plain rules per function instead
// of a language model, and appends every accepted request to the file named by --Requests.
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

var app = WebApplication.CreateBuilder(args).Build();
var requestsFile = app.Configuration["Requests"];
var writeLock = new object();

bool Authorized(HttpRequest request)
    => request.Headers.Authorization.ToString() is var header
       && header.StartsWith("Bearer ", StringComparison.Ordinal) && header.Length > "Bearer ".Length;

void Record(string path, JsonNode body)
{
    if (string.IsNullOrEmpty(requestsFile))
        return;
    lock (writeLock)
        File.AppendAllText(requestsFile, new JsonObject { ["path"] = path, ["body"] = body.DeepClone() }.ToJsonString() + "\n");
}

app.MapPost("/chat/complete", async (HttpRequest request) =>
{
    if (!Authorized(request))
        return Results.Unauthorized();

    var body = await JsonNode.ParseAsync(request.Body) ?? new JsonObject();
    var input = body["userInput"]?.GetValue<string>() ?? string.Empty;
    var sentences = Regex.Split(input.Trim(), @"(?<=[.!?])\s+").Where(s => s.Length > 0).ToList();
    string? text = body["function"]?.GetValue<string>() switch
    {
        "summarize" or "shorten" => sentences.FirstOrDefault() ?? string.Empty,
        "expand" => string.Join("\n", sentences),
        "proofread" => Regex.Replace(input.Trim(), @"\s+", " "),
        "translate" or "ask-ai" => input,
        _ => null
    };
    if (text is null)
        return Results.Problem("Unbekannte Funktion.", statusCode: 400);

    Record("chat/complete", body);
    return Results.Json(new { id = Guid.NewGuid().ToString(), texts = new[] { text } },
        new JsonSerializerOptions(JsonSerializerDefaults.Web));
});

app.MapPost("/session/complete", async (HttpRequest request) =>
{
    if (!Authorized(request))
        return Results.Unauthorized();

    Record("session/complete", await JsonNode.ParseAsync(request.Body) ?? new JsonObject());
    return Results.NoContent();
});

app.Run();
