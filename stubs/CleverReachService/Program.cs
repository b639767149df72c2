// Stand-in for the CleverReach REST API v2: only the endpoints that Priletra.cleverReach calls for
// login/token, groups, receivers and reports, with the state kept in memory for one account.
// Start: dotnet CleverReachService.dll --urls http://127.0.0.1:PORT --Account:Id=1 --Account:Login=me --Account:Password=pw
// Every call but login needs ?token= with a token that login, refresh or clients/{id}/token handed out.
// The stand-in sends a mailing as soon as it is created (to the active receivers of its groups), and
// that send is the mailing's report.
using System.Net.Mail;
using System.Text.Json;
using CleverReachService;

var builder = WebApplication.CreateBuilder(args);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();
var account = app.Configuration.GetSection("Account");
var store = new Store(account.GetValue<int>("Id"), account["Login"] ?? "", account["Password"] ?? "");

static IResult Error(int code, string message) => Results.Json(new { error = new { code, message } }, statusCode: code);

app.MapPost("/v2/login.json", (LoginRequest r) =>
    r.account_client_id == store.AccountId && r.login == store.Login && r.password == store.Password
        ? Results.Json(store.NewToken()) : Error(401, "Unauthorized: wrong login"));

var api = app.MapGroup("/v2").AddEndpointFilter(async (ctx, next) =>
    store.IsValid(ctx.HttpContext.Request.Query["token"]) ? await next(ctx) : Error(401, "Unauthorized: invalid token"));

api.MapPost("/login/refresh.json", (string token) => Results.Json(store.Refresh(token)));

// Answers with only id and name, where name is the login. The service's whoami answer carries
// further account details.
api.MapGet("/clients/whoami.json", () => new { id = store.AccountId, name = store.Login });

api.MapGet("/clients.json/{id:int}/token", (int id) =>
    id == store.AccountId ? Results.Json(store.NewToken()) : Error(404, "Not Found: unknown client"));

api.MapGet("/groups.json", (string? order_by) => store.Groups(order_by));

api.MapPost("/groups.json", (NameRequest r) =>
    string.IsNullOrWhiteSpace(r.name) ? Error(400, "Bad Request: name is required") : Results.Json(store.AddGroup(r.name)));

api.MapGet("/groups.json/{id:int}", (int id) =>
    store.Group(id) is { } g ? Results.Json(g) : Error(404, "Not Found: unknown group"));

api.MapDelete("/groups.json/{id:int}", (int id) => store.DeleteGroup(id) ? Results.Json(true) : Error(404, "Not Found: unknown group"));

api.MapGet("/groups.json/{id:int}/receivers", (int id, int? pagesize, int? page, bool? activeonly) =>
    store.Receivers(id, activeonly == true) is { } list
        ? Results.Json(list.Skip((page ?? 0) * (pagesize ?? 50)).Take(pagesize ?? 50))
        : Error(404, "Not Found: unknown group"));

api.MapPost("/groups.json/{id:int}/receivers", (int id, AddReceiversRequest r) =>
    store.AddReceivers(id, r.receivers ?? []) is { } results ? Results.Json(results) : Error(404, "Not Found: unknown group"));

api.MapPost("/groups.json/{id:int}/receivers/deletemultiple", (int id, DeleteRequest r) =>
    store.DeleteReceivers(id, r.ids ?? []) is { } results ? Results.Json(results) : Error(404, "Not Found: unknown group"));

api.MapPost("/mailings.json", (MailingRequest r) =>
    r.mailing is not { name.Length: > 0 } m ? Error(400, "Bad Request: name is required")
    : store.SendMailing(m) is { } sent ? Results.Json(sent) : Error(400, "Bad Request: unknown group"));

api.MapGet("/reports.json", (int? pagesize, int? page, int? group_id) =>
    store.Reports(group_id).Skip((page ?? 0) * (pagesize ?? 50)).Take(pagesize ?? 50));

api.MapGet("/reports.json/{id:int}", (int id) =>
    store.Report(id) is { } r ? Results.Json(r) : Error(404, "Not Found: unknown report"));

api.MapGet("/reports.json/{id:int}/receivers", (int id, string? state, int? number, int? page) =>
    store.Report(id) is not { } r ? Error(404, "Not Found: unknown report")
    // The stand-in tracks no opens, clicks, bounces or unsubscribes: only "sent" has receivers.
    : Results.Json((state is null or "sent" ? r.Sent : []).Skip((page ?? 0) * (number ?? 50)).Take(number ?? 50)));

app.Run();

namespace CleverReachService
{
    public record LoginRequest(int account_client_id, string? login, string? password);
    public record NameRequest(string? name);
    public record AddReceiversRequest(List<ReceiverData>? receivers);
    public record DeleteRequest(List<JsonElement>? ids);
    public record GroupRef(int id, string name);
    public record MailingRequest(MailingData? mailing);
    public record MailingData(string? name, string? type, string? subject, string? sender_name, string? sender_email,
        List<int>? group_ids, string? content_html, string? content_text);

    public class GroupData
    {
        public int id { get; set; }
        public string name { get; set; } = "";
        public long stamp { get; set; }
        public long? last_mailing { get; set; }
        public long? last_changed { get; set; }
        public bool isLocked { get; set; }
    }

    /// <summary>Receiver as the service sends and takes it; dates are epoch seconds.</summary>
    public class ReceiverData
    {
        public int? id { get; set; }
        public string? email { get; set; }
        public int? groups_id { get; set; }
        public string? source { get; set; }
        public long? imported { get; set; }
        public long? registered { get; set; }
        public long? activated { get; set; }
        public long? deactivated { get; set; }
        public bool active => activated is > 0 && deactivated is null or 0;
        public Dictionary<string, string>? attributes { get; set; }
        public Dictionary<string, string>? global_attributes { get; set; }
    }

    public class ReportData
    {
        public int id { get; set; }
        public string? name { get; set; }
        public string? subject { get; set; }
        public string? sender_name { get; set; }
        public string? sender_email { get; set; }
        public long date { get; set; }
        public long ready { get; set; }
        public long started { get; set; }
        public long finished { get; set; }
        public List<GroupRef> groups_id { get; set; } = [];
        public int reciver_count { get; set; }
        public int total_reciver_count { get; set; }
        public string? html { get; set; }
        public string? text { get; set; }
        public bool is_html { get; set; }
        public bool is_text { get; set; }
        internal List<ReceiverData> Sent = [];
    }

    /// <summary>In-memory state of the one account; every member locks it.</summary>
    public class Store(int accountId, string login, string password)
    {
        public int AccountId => accountId;
        public string Login => login;
        public string Password => password;
        private readonly HashSet<string> tokens = [];
        private readonly List<GroupData> groups = [];
        private readonly Dictionary<int, List<ReceiverData>> receivers = [];
        private readonly List<ReportData> reports = [];
        private int nextId = 1000;

        private static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        /// <summary>
        /// A token is a random GUID string kept in a set. It stays valid until Refresh removes it
        /// and never expires, unlike the service's tokens, which run out after a time.
        /// </summary>
        public string NewToken() { lock (this) { var t = Guid.NewGuid().ToString("N"); tokens.Add(t); return t; } }
        public bool IsValid(string? token) { lock (this) return token is not null && tokens.Contains(token); }
        /// <summary>The refreshed token replaces the old one, which is refused from then on.</summary>
        public string Refresh(string token) { lock (this) tokens.Remove(token); return NewToken(); }

        /// <summary>order_by is "created" or "changed", then ASC or DESC; ties go by id in the same direction.</summary>
        public IEnumerable<GroupData> Groups(string? orderBy)
        {
            lock (this)
            {
                var parts = (orderBy ?? "created ASC").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Func<GroupData, long> key = parts[0] == "changed" ? g => g.last_changed ?? g.stamp : g => g.stamp;
                var desc = parts.Length > 1 && parts[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
                return (desc ? groups.OrderByDescending(key).ThenByDescending(g => g.id) : groups.OrderBy(key).ThenBy(g => g.id)).ToList();
            }
        }

        public GroupData AddGroup(string name)
        {
            lock (this)
            {
                var g = new GroupData { id = ++nextId, name = name, stamp = Now(), last_changed = Now() };
                groups.Add(g);
                receivers[g.id] = [];
                return g;
            }
        }

        public GroupData? Group(int id) { lock (this) return groups.Find(g => g.id == id); }

        public bool DeleteGroup(int id) { lock (this) return receivers.Remove(id) && groups.RemoveAll(g => g.id == id) > 0; }

        public List<ReceiverData>? Receivers(int groupId, bool activeOnly)
        {
            lock (this)
                return receivers.TryGetValue(groupId, out var list) ? list.Where(r => !activeOnly || r.active).ToList() : null;
        }

        /// <summary>
        /// Upserts by e-mail address within the group: "insert" for a new address, "update" for a known
        /// one (which keeps its id); an address that is no valid e-mail gets "invalid email" and no id.
        /// </summary>
        public List<object>? AddReceivers(int groupId, List<ReceiverData> range)
        {
            lock (this)
            {
                if (!receivers.TryGetValue(groupId, out var list))
                    return null;
                var results = new List<object>();
                foreach (var r in range)
                {
                    var email = r.email?.Trim().ToLowerInvariant();
                    if (email is null || !MailAddress.TryCreate(email, out var parsed) || parsed.Address != email)
                    {
                        results.Add(new { status = "invalid email" });
                        continue;
                    }
                    var known = list.Find(x => x.email == email);
                    var stored = known ?? new ReceiverData { id = ++nextId, email = email, groups_id = groupId, imported = Now() };
                    stored.source = r.source ?? stored.source;
                    stored.registered = r.registered ?? stored.registered ?? Now();
                    stored.activated = r.activated ?? stored.activated;
                    stored.deactivated = r.deactivated ?? stored.deactivated;
                    stored.attributes = r.attributes ?? stored.attributes ?? [];
                    stored.global_attributes = r.global_attributes ?? stored.global_attributes ?? [];
                    if (known is null)
                        list.Add(stored);
                    results.Add(new { status = known is null ? "insert" : "update", id = stored.id });
                }
                groups.Find(g => g.id == groupId)!.last_changed = Now();
                return results;
            }
        }

        public List<string>? DeleteReceivers(int groupId, List<JsonElement> ids)
        {
            lock (this)
            {
                if (!receivers.TryGetValue(groupId, out var list))
                    return null;
                var results = ids.Select(i => i.ValueKind == JsonValueKind.Number && list.RemoveAll(r => r.id == i.GetInt32()) > 0
                    ? $"{i} deleted" : $"{i} not found").ToList();
                groups.Find(g => g.id == groupId)!.last_changed = Now();
                return results;
            }
        }

        /// <summary>Sends the mailing at once to the active receivers of its groups; null for an unknown group.</summary>
        public object? SendMailing(MailingData m)
        {
            lock (this)
            {
                var targets = (m.group_ids ?? []).Select(id => groups.Find(g => g.id == id)).ToList();
                if (targets.Count == 0 || targets.Contains(null))
                    return null;
                var all = targets.SelectMany(g => receivers[g!.id]).ToList();
                var now = Now();
                var report = new ReportData
                {
                    id = ++nextId, name = m.name, subject = m.subject, sender_name = m.sender_name, sender_email = m.sender_email,
                    date = now, ready = now, started = now, finished = now,
                    groups_id = targets.Select(g => new GroupRef(g!.id, g.name)).ToList(),
                    html = m.content_html, text = m.content_text, is_html = m.content_html is not null, is_text = m.content_text is not null,
                    Sent = all.Where(r => r.active).ToList(),
                };
                report.reciver_count = report.Sent.Count;
                report.total_reciver_count = all.Count;
                reports.Add(report);
                foreach (var g in targets)
                    g!.last_mailing = now;
                return new
                {
                    report.id, report.name, report.subject, report.sender_name, report.sender_email, stamp = now, started = now, finished = now,
                    report.is_html, report.is_text, body_html = report.html, body_text = report.text,
                };
            }
        }

        public List<ReportData> Reports(int? groupId)
        {
            lock (this)
                return reports.Where(r => groupId is null || r.groups_id.Any(g => g.id == groupId)).ToList();
        }

        public ReportData? Report(int id) { lock (this) return reports.Find(r => r.id == id); }
    }
}
