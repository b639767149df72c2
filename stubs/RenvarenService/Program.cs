// Stand-in for the job portal's REST file exchange ("crm-ws"): upload, import, upload and download
// lists, download, delete, version and logs, for the routes Priletra.renvaren's Client calls under
// {base}/rest/... with {user} the provider account. It checks HTTP Basic against the configured users,
// keeps the files it is given on disk (Storage:Root, else a new temp folder) and answers gzip when asked.
// An import moves a provider's uploads to its imported files and leaves an import report to download.
// Start: dotnet RenvarenService.dll --urls http://127.0.0.1:PORT --Users:crm-ws=PASSWORD [--Storage:Root=DIR]
// Point the client at it: RENVAREN_URL=http://127.0.0.1:PORT/crm-ws/
using System.Globalization;
using System.Text;
using System.Xml;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddResponseCompression();
var app = builder.Build();
app.UseResponseCompression();

var users = app.Configuration.GetSection("Users").GetChildren().ToDictionary(u => u.Key, u => u.Value ?? "");
var root = app.Configuration["Storage:Root"] ?? Directory.CreateTempSubdirectory("renvaren-").FullName;
var logs = new Dictionary<string, List<string>>();
var gate = new SemaphoreSlim(1);
var cet = TimeSpan.FromHours(1);

string Folder(string user, string area) => Directory.CreateDirectory(Path.Combine(root, user, area)).FullName;
void Log(string user, string kind, string text)
{
    if (!logs.TryGetValue(user, out var lines))
        logs[user] = lines = [];
    lines.Add($"{DateTimeOffset.UtcNow.ToOffset(cet):yyyy-MM-dd HH:mm:ss} {kind} {text}");
}
// One listing line as the portal writes it: name,size,Sun Jan 07 07:34:43 CET 2018[,downloadUrl,deleteUrl]
static string Line(FileInfo f, string? urls) =>
    $"{f.Name},{f.Length},{new DateTimeOffset(f.LastWriteTimeUtc).ToOffset(TimeSpan.FromHours(1)).ToString("ddd MMM dd HH:mm:ss 'CET' yyyy", CultureInfo.GetCultureInfo("en-US"))}{urls}";

var api = app.MapGroup("/{app}/rest").AddEndpointFilter(async (ctx, next) =>
{
    var header = ctx.HttpContext.Request.Headers.Authorization.ToString();
    var pair = header.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(header[6..])).Split(':', 2) : [];
    if (pair.Length != 2 || !users.TryGetValue(pair[0], out var password) || password != pair[1])
        return Results.Text("Unauthorized", statusCode: 401);
    await gate.WaitAsync();
    try { return await next(ctx); }
    finally { gate.Release(); }
});

api.MapPost("/files/upload/{user}", async (string user, HttpRequest request) =>
{
    var answer = new StringBuilder();
    foreach (var file in (await request.ReadFormAsync()).Files.Where(f => f.Name == "file"))
    {
        var name = Path.GetFileName(file.FileName);
        using var buffer = new MemoryStream();
        await file.CopyToAsync(buffer);
        string? error = buffer.Length == 0 ? "the file is empty"
            : !name.EndsWith(".xml") && !name.EndsWith(".csv") ? "only .xml and .csv files are accepted" : null;
        if (error is null && name.EndsWith(".xml"))
        {
            try { new XmlDocument().Load(new MemoryStream(buffer.ToArray())); }
            catch (XmlException e) { error = "not well-formed XML: " + e.Message; }
        }
        if (error is null)
        {
            await File.WriteAllBytesAsync(Path.Combine(Folder(user, "upload"), name), buffer.ToArray());
            answer.AppendLine($"You successfully upload file {name}");
            Log(user, "UPLOAD", name);
        }
        else
        {
            answer.AppendLine($"You failed to upload file {name} => {error}");
            Log(user, "ERROR", $"{name} => {error}");
        }
    }
    return Results.Text(answer.ToString(), "text/plain");
});

IResult Import(string user)
{
    var files = new DirectoryInfo(Folder(user, "upload")).GetFiles().OrderBy(f => f.Name).ToList();
    var report = new StringBuilder();
    foreach (var f in files)
    {
        f.MoveTo(Path.Combine(Folder(user, "imported"), f.Name), true);
        report.AppendLine($"{f.Name},{f.Length},imported");
        Log(user, "IMPORT", f.Name);
    }
    var name = $"import_{DateTime.UtcNow:yyyyMMdd_HHmmssfff}.csv";
    File.WriteAllText(Path.Combine(Folder(user, "download"), name), "file,size,state\n" + report);
    return Results.Text($"OK {files.Count} files imported", "text/plain");
}
api.MapGet("/import/importFiles/{user}", (string user) => Import(user));
api.MapPost("/import/importFiles/{user}", (string user) => Import(user));

api.MapGet("/files/listUploadFiles/{user}", (string user) =>
    Results.Text("name,size,date\n" + string.Concat(new DirectoryInfo(Folder(user, "upload")).GetFiles().OrderBy(f => f.Name).Select(f => Line(f, null) + "\n")), "text/plain"));

api.MapGet("/files/listDownloadFiles/{user}", (string user, HttpRequest request, string app) =>
{
    var rest = $"{request.Scheme}://{request.Host}/{app}/rest/files";
    return Results.Text("name,size,date,download,delete\n" + string.Concat(new DirectoryInfo(Folder(user, "download")).GetFiles().OrderBy(f => f.Name)
        .Select(f => Line(f, $",{rest}/download/{user}/{Uri.EscapeDataString(f.Name)},{rest}/delete/{user}/{Uri.EscapeDataString(f.Name)}") + "\n")), "text/plain");
});

api.MapGet("/files/download/{user}/{name}", (string user, string name) =>
{
    var path = Path.Combine(Folder(user, "download"), Path.GetFileName(name));
    if (!File.Exists(path))
        return Results.Text("No such file: " + name, statusCode: 404);
    Log(user, "DOWNLOAD", name);
    return Results.File(File.ReadAllBytes(path), name.EndsWith(".xml") ? "text/xml" : "text/csv", name);
});

api.MapGet("/files/delete/{user}/{name}", (string user, string name) =>
{
    var path = Path.Combine(Folder(user, "download"), Path.GetFileName(name));
    if (!File.Exists(path))
        return Results.Text("No such file: " + name, statusCode: 404);
    File.Delete(path);
    Log(user, "DELETE", name);
    return Results.Text("OK", "text/plain");
});

api.MapGet("/version/schow/{user}", () => Results.Text("crm-ws stand-in 1.0", "text/plain"));

api.MapGet("/loging/log/{user}", (string user) =>
    Results.Text(string.Join("\n", logs.GetValueOrDefault(user) ?? []), "text/plain"));

api.MapGet("/loging/logExeption/{user}", (string user) =>
    Results.Text(string.Join("\n", (logs.GetValueOrDefault(user) ?? []).Where(l => l.Contains(" ERROR "))), "text/plain"));

app.Run();
