// Stand-in for the BERD REST API (course reports, participants, special events, teacher attendance)
// and its OAuth2 client-credentials token endpoint: only what Raldero.bamf.berd's clients call, with
// the state kept in memory. Errors are RFC 7807 problem bodies (application/problem+json).
// Start: dotnet BerdService.dll --urls http://127.0.0.1:PORT --Client:Id=ID --Client:Secret=SECRET
// Point the code at it: BERD_TOKEN_URL=http://127.0.0.1:PORT/oauth2/rest/token BERD_URL=http://127.0.0.1:PORT/
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

// The token route hands out random hex tokens and keeps each one with its scope. A filter on every
// other route checks the bearer token and a Person or UserId header, then runs the handler under a
// one-slot semaphore, because the plain lists and dictionaries it changes are not thread-safe. A
// report starts as draft, takes participants only while it is draft, and its transitions move it
// between draft and accepted. Attendance is kept under a course/year/week key. Every read returns
// deep clones, so callers cannot change the stored JSON.
var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var clientId = app.Configuration["Client:Id"] ?? "";
var clientSecret = app.Configuration["Client:Secret"] ?? "";
var tokens = new ConcurrentDictionary<string, string>();
var meldungen = new List<JsonObject>();
var teilnehmer = new Dictionary<Guid, List<JsonObject>>();
var anwesenheiten = new Dictionary<string, List<JsonObject>>();
var nextBesonderheit = 0;
var gate = new SemaphoreSlim(1);
var kursPattern = new Regex(@"^(20[0-9]{2}-[0-9]{5}|[0-9]{1,5}-[0-9]{1,5}-[0-9]{1,5}-[0-9]+-[0-9]+)$");

static IResult Problem(int status, string title, string detail, params (string field, string message)[] violations)
{
    var body = new JsonObject { ["type"] = "about:blank", ["title"] = title, ["status"] = status, ["detail"] = detail };
    if (violations.Length > 0)
        body["violations"] = new JsonArray(violations.Select(v => (JsonNode)new JsonObject { ["field"] = v.field, ["message"] = v.message }).ToArray());
    return Results.Text(body.ToJsonString(), "application/problem+json", statusCode: status);
}

static string Now() => DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture);

// Dates travel as yyyy-MM-dd; returns the violations for missing or malformed fields.
static (string, string)[] Check(JsonObject body, string[] required, string[] dates) =>
    required.Where(f => body[f] is null || body[f]!.GetValueKind() == System.Text.Json.JsonValueKind.String && body[f]!.GetValue<string>().Length == 0)
        .Select(f => (f, "must not be empty"))
        .Concat(dates.Where(f => body[f] is not null && !DateOnly.TryParseExact(body[f]!.ToString(), "yyyy-MM-dd", out _))
        .Select(f => (f, "must be a date yyyy-MM-dd"))).ToArray();

app.MapPost("/oauth2/rest/token", (HttpRequest request) =>
{
    var form = request.Form;
    if (string.IsNullOrEmpty(request.Headers["X-OAuth-Identity-Domain-Name"]))
        return Results.Json(new { error = "invalid_request", error_description = "identity domain missing" }, statusCode: 400);
    if (form["grant_type"] != "client_credentials")
        return Results.Json(new { error = "unsupported_grant_type" }, statusCode: 400);
    if (form["client_id"] != clientId || form["client_secret"] != clientSecret)
        return Results.Json(new { error = "invalid_client" }, statusCode: 401);
    var scope = form["scope"].ToString();
    if (!scope.StartsWith("berd.st_"))
        return Results.Json(new { error = "invalid_scope" }, statusCode: 400);
    var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
    tokens[token] = scope;
    return Results.Json(new { access_token = token, token_type = "Bearer", expires_in = 3600, scope });
});

var api = app.MapGroup("/").AddEndpointFilter(async (ctx, next) =>
{
    var auth = ctx.HttpContext.Request.Headers.Authorization.ToString();
    if (!auth.StartsWith("Bearer ") || !tokens.ContainsKey(auth[7..]))
        return Problem(401, "Unauthorized", "no valid bearer token");
    var headers = ctx.HttpContext.Request.Headers;
    if (string.IsNullOrEmpty(headers["Person"]) && string.IsNullOrEmpty(headers["UserId"]))
        return Problem(400, "Bad Request", "the acting person is missing");
    await gate.WaitAsync();
    try { return await next(ctx); }
    finally { gate.Release(); }
});

api.MapGet("/kurse/{kursNr}/meldungen", (string kursNr) =>
{
    var list = meldungen.Where(m => (string?)m["kursnummer"] == kursNr).Select(m => m.DeepClone()).ToArray();
    return Results.Json(new JsonObject { ["meldungen"] = new JsonArray(list), ["_pagination"] = new JsonObject { ["offset"] = 0, ["limit"] = 100 } });
});

api.MapPost("/kurse/{kursNr}/meldungen", (string kursNr, JsonObject body) =>
{
    if (!kursPattern.IsMatch(kursNr))
        return Problem(400, "Constraint Violation", "invalid course number", ("kursnummer", "does not match the pattern"));
    if (Check(body, ["art"], []) is { Length: > 0 } v)
        return Problem(400, "Constraint Violation", "invalid report", v);
    var art = (string)body["art"]!;
    if (meldungen.Any(m => (string?)m["kursnummer"] == kursNr && (string?)m["art"] == art && (string?)m["status"] == "draft"))
        return Problem(409, "Conflict", $"an open report of kind {art} exists for this course");
    var id = Guid.NewGuid();
    meldungen.Add(new JsonObject { ["id"] = id, ["status"] = "draft", ["art"] = art, ["kursnummer"] = kursNr, ["created"] = Now(), ["updated"] = Now() });
    teilnehmer[id] = [];
    return Results.Json(new { meldung_id = id }, statusCode: 201);
});

api.MapPost("/meldungen/{id:guid}/transitions", (Guid id, JsonObject body) =>
{
    var meldung = meldungen.FirstOrDefault(m => (Guid)m["id"]! == id);
    if (meldung is null)
        return Problem(404, "Not Found", "unknown report");
    var (from, to) = (string?)body["art"] switch
    {
        "EINREICHEN" => ("draft", "accepted"),
        "ZURUECKZIEHEN" => ("accepted", "draft"),
        _ => (null, null)
    };
    if (from is null)
        return Problem(400, "Constraint Violation", "unknown transition", ("art", "must be EINREICHEN or ZURUECKZIEHEN"));
    if ((string?)meldung["status"] != from)
        return Problem(409, "Conflict", $"report is {meldung["status"]}");
    meldung["status"] = to;
    meldung["updated"] = Now();
    if (to == "accepted")
        meldung["meldedatum"] = Now();
    return Results.Json(new { meldung_id = id }, statusCode: 201);
});

api.MapGet("/meldungen/{id:guid}/teilnehmer", (Guid id) =>
    teilnehmer.TryGetValue(id, out var list) ? Results.Json(new JsonArray(list.Select(t => t.DeepClone()).ToArray())) : Problem(404, "Not Found", "unknown report"));

api.MapPost("/meldungen/{id:guid}/teilnehmer", (Guid id, JsonObject body) =>
{
    var meldung = meldungen.FirstOrDefault(m => (Guid)m["id"]! == id);
    if (meldung is null)
        return Problem(404, "Not Found", "unknown report");
    if ((string?)meldung["status"] != "draft")
        return Problem(409, "Conflict", $"report is {meldung["status"]}");
    var v = Check(body, ["name", "vorname", "sprachniveau", "isced", "beschaeftigungsart", "geburtsdatum", "anmeldedatum"], ["geburtsdatum", "anmeldedatum"]).ToList();
    var (pkz, kundennummer) = ((string?)body["pkz"], (string?)body["kundennummer"]);
    if ((pkz is null) == (kundennummer is null))
        v.Add(("pkz", "exactly one of pkz and kundennummer must be given"));
    if (pkz is not null && !Regex.IsMatch(pkz, "^B[0-9]{7}$"))
        v.Add(("pkz", "must be B followed by 7 digits"));
    if (v.Count > 0)
        return Problem(400, "Constraint Violation", "invalid participant", v.ToArray());
    var tnId = Guid.NewGuid().ToString();
    var tn = (JsonObject)body.DeepClone();
    tn["teilnehmer_id"] = tnId;
    tn["besonderheiten"] = new JsonArray();
    teilnehmer[id].Add(tn);
    return Results.Json(new { teilnehmer_id = tnId }, statusCode: 201);
});

api.MapPost("/meldungen/{id:guid}/teilnehmer/{tnId}/besonderheiten", (Guid id, string tnId, JsonObject body) =>
{
    var tn = teilnehmer.GetValueOrDefault(id)?.FirstOrDefault(t => (string?)t["teilnehmer_id"] == tnId);
    if (tn is null)
        return Problem(404, "Not Found", "unknown report or participant");
    if (Check(body, ["besonderheit", "datum"], ["datum"]) is { Length: > 0 } v)
        return Problem(400, "Constraint Violation", "invalid special event", v);
    var besId = ++nextBesonderheit;
    var bes = (JsonObject)body.DeepClone();
    bes["besonderheit_id"] = besId;
    ((JsonArray)tn["besonderheiten"]!).Add(bes);
    return Results.Json(new { besonderheit_id = besId }, statusCode: 201);
});

// Teacher attendance of one ISO week: the weekday fields become dated entries; a PUT replaces the
// entries of the teachers it names (a teacher is known by name, first name and birth date).
string[] days = ["montag", "dienstag", "mittwoch", "donnerstag", "freitag", "samstag"];
api.MapPut("/kurse/{kursNr}/anwesenheiten/lehrkraefte/{jahr:int}/{woche:int}", (string kursNr, int jahr, int woche, JsonObject body) =>
{
    if (jahr is < 2016 or > 2099 || woche < 1 || woche > ISOWeek.GetWeeksInYear(jahr))
        return Problem(400, "Constraint Violation", "invalid week", ("woche", $"week {woche}/{jahr} does not exist"));
    if (body["anwesenheiten"] is not JsonArray items)
        return Problem(400, "Constraint Violation", "invalid attendance", ("anwesenheiten", "must not be null"));
    var key = $"{kursNr}/{jahr}/{woche}";
    var stored = anwesenheiten.TryGetValue(key, out var s) ? s : anwesenheiten[key] = [];
    foreach (var item in items.OfType<JsonObject>())
    {
        if (Check(item, ["name", "vorname", "geburtsdatum", "art"], ["geburtsdatum"]) is { Length: > 0 } v)
            return Problem(400, "Constraint Violation", "invalid teacher attendance", v);
        string Who(JsonNode n) => $"{n["name"]}|{n["vorname"]}|{n["geburtsdatum"]}";
        stored.RemoveAll(l => Who(l) == Who(item));
        var entries = new JsonArray();
        for (var d = 0; d < days.Length; d++)
            if ((string?)item[days[d]] is { Length: > 0 } status)
                entries.Add(new JsonObject { ["datum"] = ISOWeek.ToDateTime(jahr, woche, (DayOfWeek)((d + 1) % 7)).ToString("yyyy-MM-dd"), ["status"] = status });
        stored.Add(new JsonObject { ["name"] = item["name"]?.DeepClone(), ["vorname"] = item["vorname"]?.DeepClone(), ["geburtsdatum"] = item["geburtsdatum"]?.DeepClone(), ["art"] = item["art"]?.DeepClone(), ["anwesenheiten"] = entries });
    }
    return Results.NoContent();
});

api.MapGet("/kurse/{kursNr}/anwesenheiten/lehrkraefte/{jahr:int}/{woche:int}", (string kursNr, int jahr, int woche) =>
    Results.Json(new JsonObject { ["lehrkraft"] = new JsonArray((anwesenheiten.GetValueOrDefault($"{kursNr}/{jahr}/{woche}") ?? []).Select(l => l.DeepClone()).ToArray()), ["_pagination"] = new JsonObject { ["offset"] = 0, ["limit"] = 100 } }));

app.Run();
