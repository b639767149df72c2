// Stand-in for the Microsoft Graph v1.0 mail endpoints that evrilix.MailExtensions (045) calls: list messages,
// create a draft, update it, add attachments inline or through an upload session (chunks PUT to the session's
// upload URL), and send it. Every /v1.0 call needs "Authorization: Bearer <--Token>"; a wrong or missing token
// gets Graph's 401 error. Messages and their attachments are kept in memory per mailbox; GET
// /v1.0/users/{user}/messages returns them with their attachments (contentBytes in base64).
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(args).Build();
var token = app.Configuration["Token"] ?? "";
var mailboxes = new ConcurrentDictionary<string, List<JsonObject>>(StringComparer.OrdinalIgnoreCase);
var sessions = new ConcurrentDictionary<string, (JsonObject Message, JsonObject Item, MemoryStream Data)>();

List<JsonObject> Mailbox(string user) => mailboxes.GetOrAdd(user, _ => new List<JsonObject>());

JsonObject? Find(string user, string id)
{
    lock (mailboxes) return Mailbox(user).FirstOrDefault(m => (string?)m["id"] == id);
}

IResult Error(int status, string code, string message)
    => Results.Json(new JsonObject { ["error"] = new JsonObject { ["code"] = code, ["message"] = message } }, statusCode: status);

app.Use(async (context, next) =>
{
    var header = context.Request.Headers.Authorization.ToString();
    // Only the configured token string is compared here. Microsoft Graph instead validates a
    // signed access token from the Microsoft identity platform, including its audience and
    // permissions. Any other bearer token gets a 401 in this stub.
    if (context.Request.Path.StartsWithSegments("/v1.0")
        && !(header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && token.Length > 0 && header[7..] == token))
    {
        await Error(401, "InvalidAuthenticationToken", "Access token validation failure.").ExecuteAsync(context);
        return;
    }
    await next();
});

app.MapGet("/v1.0/users/{user}/messages", (string user) =>
{
    // This stub ignores query options such as $top, $filter, $select and $expand, and returns
    // every message on one page with its attachments. Microsoft Graph pages the list and includes
    // attachments only when asked with $expand=attachments.
    lock (mailboxes) return Results.Json(new JsonObject { ["value"] = new JsonArray(Mailbox(user).Select(m => (JsonNode)m.DeepClone()).ToArray()) });
});

app.MapPost("/v1.0/users/{user}/messages", async (string user, HttpRequest request) =>
{
    var message = (JsonObject?)await JsonNode.ParseAsync(request.Body) ?? new JsonObject();
    message["id"] = Guid.NewGuid().ToString("N");
    message["isDraft"] = true;
    message["attachments"] = new JsonArray();
    lock (mailboxes) Mailbox(user).Add(message);
    return Results.Json(message, statusCode: 201);
});

app.MapMethods("/v1.0/users/{user}/messages/{id}", ["PATCH"], async (string user, string id, HttpRequest request) =>
{
    var message = Find(user, id);
    if (message == null) return Error(404, "ErrorItemNotFound", "The specified object was not found in the store.");
    var changes = (JsonObject?)await JsonNode.ParseAsync(request.Body) ?? new JsonObject();
    lock (mailboxes)
        foreach (var (name, value) in changes.ToList())
            if (name is not ("id" or "attachments")) message[name] = value?.DeepClone();
    return Results.Json(message);
});

async Task<IResult> AddAttachment(string user, string id, HttpRequest request)
{
    var message = Find(user, id);
    if (message == null) return Error(404, "ErrorItemNotFound", "The specified object was not found in the store.");
    var attachment = (JsonObject?)await JsonNode.ParseAsync(request.Body) ?? new JsonObject();
    attachment["id"] = Guid.NewGuid().ToString("N");
    attachment["size"] = Convert.FromBase64String((string?)attachment["contentBytes"] ?? "").Length;
    lock (mailboxes) message["attachments"]!.AsArray().Add(attachment);
    return Results.Json(attachment, statusCode: 201);
}

app.MapPost("/v1.0/users/{user}/messages/{id}/attachments", AddAttachment);
app.MapPost("/v1.0/users/{user}/mailFolders/{folder}/messages/{id}/attachments", (string user, string folder, string id, HttpRequest request) => AddAttachment(user, id, request));

app.MapPost("/v1.0/users/{user}/messages/{id}/attachments/createUploadSession", async (string user, string id, HttpRequest request) =>
{
    var message = Find(user, id);
    if (message == null) return Error(404, "ErrorItemNotFound", "The specified object was not found in the store.");
    var body = await JsonNode.ParseAsync(request.Body);
    var item = body?["AttachmentItem"]?.AsObject() ?? body?["attachmentItem"]?.AsObject();
    if (item == null || item["size"] == null) return Error(400, "ErrorInvalidRequest", "attachmentItem with its size is required.");
    var session = Guid.NewGuid().ToString("N");
    sessions[session] = (message, (JsonObject)item.DeepClone(), new MemoryStream());
    return Results.Json(new JsonObject
    {
        ["uploadUrl"] = $"{request.Scheme}://{request.Host}/upload/{session}",
        ["expirationDateTime"] = DateTimeOffset.UtcNow.AddHours(1).ToString("o"),
        ["nextExpectedRanges"] = new JsonArray("0-"),
    }, statusCode: 201);
});

// A chunk "Content-Range: bytes FROM-TO/TOTAL"; the last one completes the attachment (201, Location).
app.MapPut("/upload/{session}", async (string session, HttpRequest request, HttpResponse response) =>
{
    if (!sessions.TryGetValue(session, out var upload)) return Error(404, "ErrorItemNotFound", "Upload session not found.");
    var range = request.Headers.ContentRange.ToString();
    var parts = range.Replace("bytes ", "").Split('-', '/');
    if (parts.Length != 3 || long.Parse(parts[0]) != upload.Data.Length) return Error(416, "InvalidRange", "Unexpected range " + range);
    await request.Body.CopyToAsync(upload.Data);
    var total = long.Parse(parts[2]);
    if (upload.Data.Length < total)
        return Results.Json(new JsonObject
        {
            ["expirationDateTime"] = DateTimeOffset.UtcNow.AddHours(1).ToString("o"),
            ["nextExpectedRanges"] = new JsonArray($"{upload.Data.Length}-"),
        });
    sessions.TryRemove(session, out _);
    var attachment = upload.Item;
    attachment["@odata.type"] = "#microsoft.graph.fileAttachment";
    attachment["id"] = Guid.NewGuid().ToString("N");
    attachment["size"] = upload.Data.Length;
    attachment["contentBytes"] = Convert.ToBase64String(upload.Data.ToArray());
    lock (mailboxes) upload.Message["attachments"]!.AsArray().Add(attachment);
    response.Headers.Location = $"{request.Scheme}://{request.Host}/v1.0/attachments/{attachment["id"]}";
    return Results.StatusCode(201);
});

app.MapPost("/v1.0/users/{user}/mailFolders/{folder}/messages/{id}/send", (string user, string folder, string id) =>
{
    var message = Find(user, id);
    if (message == null) return Error(404, "ErrorItemNotFound", "The specified object was not found in the store.");
    lock (mailboxes)
    {
        // Sending only sets isDraft to false and stamps sentDateTime here, and the message stays
        // in the same list. Microsoft Graph delivers the message and by default saves it in Sent
        // Items.
        message["isDraft"] = false;
        message["sentDateTime"] = DateTimeOffset.UtcNow.ToString("o");
    }
    return Results.Accepted();
});

app.Run();
