// Stand-in for the data access server (REST part) of Raldero.connect.core's QlSpecialDataClient:
// licence info, remote log and customer messages, and the public e-invoice preview and validation (below). Every call
// but the public ones needs a bearer token. Log entries and messages are appended as JSON lines to the file named by the setting "Store" (default: received.jsonl),
// one object {"kind":..., "body":...} a line. The licence endpoint always answers "no licence".
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var store = app.Configuration["Store"] ?? "received.jsonl";
var gate = new object();

app.Use(async (context, next) =>
{
    // the e-invoice preview and validation are public
    if (context.Request.Path.StartsWithSegments("/e-invoice/public"))
    {
        await next();
        return;
    }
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

// e-invoice (CII XML): an HTML view of the invoice, and a check of the fields EN 16931 requires (BR-02, -03, -05, -06,
// -07 and the grand total); the report is HTML, the assessment "reject" when a field is missing, else "accept".
string[] Missing(XDocument xml)
{
    string? Text(params string[] path) => path.Aggregate((IEnumerable<XElement>)[xml.Root!], (nodes, name) => nodes.Elements().Where(e => e.Name.LocalName == name))
        .Select(e => e.Value.Trim()).FirstOrDefault(v => v != "");
    var fields = new (string Rule, string? Value)[]
    {
        ("BR-02 Rechnungsnummer", Text("ExchangedDocument", "ID")),
        ("BR-03 Rechnungsdatum", Text("ExchangedDocument", "IssueDateTime", "DateTimeString")),
        ("BR-05 Währung", Text("SupplyChainTradeTransaction", "ApplicableHeaderTradeSettlement", "InvoiceCurrencyCode")),
        ("BR-06 Verkäufer", Text("SupplyChainTradeTransaction", "ApplicableHeaderTradeAgreement", "SellerTradeParty", "Name")),
        ("BR-07 Käufer", Text("SupplyChainTradeTransaction", "ApplicableHeaderTradeAgreement", "BuyerTradeParty", "Name")),
        ("Gesamtbetrag", Text("SupplyChainTradeTransaction", "ApplicableHeaderTradeSettlement", "SpecifiedTradeSettlementHeaderMonetarySummation", "GrandTotalAmount")),
    };
    return fields.Where(f => f.Value is null).Select(f => f.Rule).ToArray();
}

XDocument? ReadInvoice(string? content)
{
    try { return content is null ? null : XDocument.Parse(content) is { Root.Name.LocalName: "CrossIndustryInvoice" } doc ? doc : null; }
    catch (System.Xml.XmlException) { return null; }
}

app.MapPost("/e-invoice/public/preview/HTML", async (HttpRequest r) =>
{
    var form = await r.ReadFormAsync();
    if (ReadInvoice(form["FileContent"]) is not { } xml)
        return Results.UnprocessableEntity("Keine CII-Rechnung.");
    var rows = xml.Descendants().Where(e => !e.HasElements && e.Value.Trim() != "")
        .Select(e => $"<tr><td>{System.Net.WebUtility.HtmlEncode(e.Name.LocalName)}</td><td>{System.Net.WebUtility.HtmlEncode(e.Value.Trim())}</td></tr>");
    return Results.Content($"<html><body><table>{string.Concat(rows)}</table></body></html>", "text/html");
});

app.MapPost("/e-invoice/public/validate", async (HttpRequest r) =>
{
    string? content;
    try { content = await JsonSerializer.DeserializeAsync<string>(r.Body); }
    catch (JsonException) { return Results.BadRequest(); }
    if (ReadInvoice(content) is not { } xml)
        return Results.UnprocessableEntity("Keine CII-Rechnung.");
    var missing = Missing(xml);
    var report = missing.Length == 0 ? "<p>Keine Fehler.</p>" : "<ul>" + string.Concat(missing.Select(m => $"<li>Fehlt: {m}</li>")) + "</ul>";
    return Results.Json(new { result = $"<html><body>{report}</body></html>", assessment = missing.Length == 0 ? "accept" : "reject" });
});

app.Run();
