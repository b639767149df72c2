// Stand-in for the identity server of Raldero.connect.core (QlIdentityClient): a small OpenID Connect
// provider with discovery, signing keys, a login form (authorize, answered by form_post with code and
// id_token), the token endpoint (authorization code with PKCE, refresh token), user info and end session.
// One user, given by the settings User, Password and (optional) ClientId, DbId; client "Priletra.AppServer".
// The user's further claims come from the settings under Claims (--Claims:given_name=Anna, --Claims:Acronym=AAH,
// ...); DbName defaults to the database's name for DbId, Type to Employee.
// Access tokens live for the setting TokenSeconds (default 3600).
using System.Collections.Concurrent;
using System.Net;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var config = app.Configuration;
const string ClientId = "Priletra.AppServer";
var userName = config["User"] ?? "anna";
var password = config["Password"] ?? "geheim";
var tokenSeconds = int.Parse(config["TokenSeconds"] ?? "3600");
var subject = Guid.NewGuid() + "@account";
var rsa = RSA.Create(2048);
var key = new RsaSecurityKey(rsa) { KeyId = Guid.NewGuid().ToString("N") };
var credentials = new SigningCredentials(key, SecurityAlgorithms.RsaSha256);
var handler = new JsonWebTokenHandler();
var codes = new ConcurrentDictionary<string, (string Challenge, string RedirectUri, string Nonce)>();
var refreshTokens = new ConcurrentDictionary<string, bool>();
var accessTokens = new ConcurrentDictionary<string, DateTime>();

string Issuer(HttpRequest r) => $"{r.Scheme}://{r.Host}";
string Random() => Base64UrlEncoder.Encode(RandomNumberGenerator.GetBytes(32));
Claim[] UserClaims()
{
    var dbId = config["DbId"] ?? "1";
    var claims = new Dictionary<string, string>
    {
        ["sub"] = subject, ["UserName"] = userName, ["ClientId"] = config["ClientId"] ?? "1", ["DbId"] = dbId,
        ["DbName"] = $"Priletra-{dbId}-LIFE", ["Type"] = "Employee"
    };
    foreach (var claim in config.GetSection("Claims").GetChildren())
        claims[claim.Key] = claim.Value ?? "";
    return claims.Select(c => new Claim(c.Key, c.Value)).ToArray();
}
string Hash(string value) => Base64UrlEncoder.Encode(SHA256.HashData(Encoding.ASCII.GetBytes(value))[..16]);
string IdToken(HttpRequest r, string nonce, string? code, string? accessToken)
{
    var claims = new Dictionary<string, object> { ["sub"] = subject, ["auth_time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
    if (!string.IsNullOrEmpty(nonce)) claims["nonce"] = nonce;
    if (code != null) claims["c_hash"] = Hash(code);
    if (accessToken != null) claims["at_hash"] = Hash(accessToken);
    return handler.CreateToken(new SecurityTokenDescriptor
    {
        Issuer = Issuer(r), Audience = ClientId, Claims = claims, SigningCredentials = credentials,
        IssuedAt = DateTime.UtcNow, NotBefore = DateTime.UtcNow, Expires = DateTime.UtcNow.AddMinutes(5)
    });
}
IResult Tokens(HttpRequest r, string? nonce)
{
    var accessToken = Random();
    accessTokens[accessToken] = DateTime.UtcNow.AddSeconds(tokenSeconds);
    var refreshToken = Random();
    refreshTokens[refreshToken] = true;
    var answer = new Dictionary<string, object>
    {
        ["access_token"] = accessToken, ["token_type"] = "Bearer", ["expires_in"] = tokenSeconds, ["refresh_token"] = refreshToken
    };
    if (nonce != null) answer["id_token"] = IdToken(r, nonce, null, accessToken);
    return Results.Json(answer);
}
IResult Refuse(string error, int status = 400) => Results.Json(new { error }, statusCode: status);
string FormPost(string action, IEnumerable<KeyValuePair<string, string>> fields)
    => $"<html><body onload=\"document.forms[0].submit()\"><form method=\"post\" action=\"{WebUtility.HtmlEncode(action)}\">"
       + string.Concat(fields.Select(f => $"<input type=\"hidden\" name=\"{f.Key}\" value=\"{WebUtility.HtmlEncode(f.Value)}\"/>"))
       + "</form></body></html>";

app.MapGet("/.well-known/openid-configuration", (HttpRequest r) => Results.Json(new Dictionary<string, object>
{
    ["issuer"] = Issuer(r),
    ["authorization_endpoint"] = Issuer(r) + "/connect/authorize",
    ["token_endpoint"] = Issuer(r) + "/connect/token",
    ["userinfo_endpoint"] = Issuer(r) + "/connect/userinfo",
    ["end_session_endpoint"] = Issuer(r) + "/connect/endsession",
    ["jwks_uri"] = Issuer(r) + "/.well-known/jwks",
    ["response_types_supported"] = new[] { "code", "code id_token" },
    ["response_modes_supported"] = new[] { "form_post", "query" },
    ["subject_types_supported"] = new[] { "public" },
    ["id_token_signing_alg_values_supported"] = new[] { "RS256" },
    ["code_challenge_methods_supported"] = new[] { "S256" }
}));

app.MapGet("/.well-known/jwks", () =>
{
    var p = rsa.ExportParameters(false);
    return Results.Json(new { keys = new[] { new { kty = "RSA", use = "sig", alg = "RS256", kid = key.KeyId, n = Base64UrlEncoder.Encode(p.Modulus), e = Base64UrlEncoder.Encode(p.Exponent) } } });
});

// The login form carries every authorize parameter on to the POST below.
app.MapGet("/connect/authorize", (HttpRequest r) =>
{
    if (r.Query["client_id"] != ClientId) return Results.BadRequest("unknown client");
    var hidden = string.Concat(r.Query.Select(q => $"<input type=\"hidden\" name=\"{q.Key}\" value=\"{WebUtility.HtmlEncode(q.Value.ToString())}\"/>"));
    return Results.Content($"<html><body><form method=\"post\" action=\"/connect/authorize\">{hidden}"
        + "<input name=\"username\"/><input name=\"password\" type=\"password\"/><button>Anmelden</button></form></body></html>", "text/html");
});

app.MapPost("/connect/authorize", async (HttpRequest r) =>
{
    var form = await r.ReadFormAsync();
    string F(string name) => form[name].ToString();
    var answer = new List<KeyValuePair<string, string>> { new("state", F("state")) };
    if (F("username") != userName || F("password") != password)
        answer.Add(new("error", "access_denied"));
    else
    {
        var code = Random();
        codes[code] = (F("code_challenge"), F("redirect_uri"), F("nonce"));
        answer.Add(new("code", code));
        if (F("response_type").Split(' ').Contains("id_token"))
            answer.Add(new("id_token", IdToken(r, F("nonce"), code, null)));
    }
    return Results.Content(FormPost(F("redirect_uri"), answer), "text/html");
});

app.MapPost("/connect/token", async (HttpRequest r) =>
{
    var form = await r.ReadFormAsync();
    string F(string name) => form[name].ToString();
    if (F("client_id") != ClientId) return Refuse("invalid_client", 401);
    switch (F("grant_type"))
    {
        case "authorization_code":
            if (!codes.TryRemove(F("code"), out var grant) || grant.RedirectUri != F("redirect_uri")
                || Base64UrlEncoder.Encode(SHA256.HashData(Encoding.ASCII.GetBytes(F("code_verifier")))) != grant.Challenge)
                return Refuse("invalid_grant");
            return Tokens(r, grant.Nonce);
        case "refresh_token":
            if (!refreshTokens.TryRemove(F("refresh_token"), out _)) return Refuse("invalid_grant");
            return Tokens(r, null);
        default:
            return Refuse("unsupported_grant_type");
    }
});

app.MapGet("/connect/userinfo", (HttpRequest r) =>
{
    var token = r.Headers.Authorization.ToString().Replace("Bearer ", "");
    if (!accessTokens.TryGetValue(token, out var expires) || expires < DateTime.UtcNow)
        return Results.Json(new { error = "invalid_token" }, statusCode: 401);
    return Results.Json(UserClaims().ToDictionary(c => c.Type, c => c.Value));
});

// Ends the session: every token handed out so far stops working.
app.MapGet("/connect/endsession", () =>
{
    accessTokens.Clear();
    refreshTokens.Clear();
    return Results.Content("<html><body>Abgemeldet</body></html>", "text/html");
});

app.Run();
