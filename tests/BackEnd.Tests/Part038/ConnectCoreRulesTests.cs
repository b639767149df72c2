/*
 * Tests rules of a connect core library: service addresses chosen by a dev switch and environment
 * variables, database names reduced to a number, users built from token claims, licence answers
 * mapped to modules, and an HTTP handler that retries, rethrows and keeps a route cookie. The HTTP
 * tests use Serve, a raw TCP listener on loopback that records each request head and lets the test
 * write the answer, so the exact headers the handler sent can be checked. Every test runs in one
 * non-parallel collection because these classes change process-wide statics.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using Raldero.connect.core;
using Raldero.connect.core.DataModels;
using Raldero.connect.core.Identity;

namespace BackEnd.Tests.Part038;

/// <summary>
/// ServiceUrlManager and WebProxyHandler keep process-wide statics (environment variables, proxy,
/// route cookie), so every test that touches them runs in this one collection.
/// </summary>
[CollectionDefinition("connect.core statics", DisableParallelization = true)]
public class ConnectCoreStatics { }

[Collection("connect.core statics")]
public class ConnectCoreRulesTests
{
    [Fact]
    public void Service_addresses_follow_the_dev_switch_and_the_local_setting()
    {
        // Both overrides are cleared first so the defaults apply, and finally clears the data
        // override again.
        Environment.SetEnvironmentVariable("RALDERO_URL_ACCOUNT", null);
        Environment.SetEnvironmentVariable("RALDERO_URL_DATA", null);
        try
        {
            Assert.Equal("https://account.platform.example", ServiceUrlManager.IdentityServerUrl);
            // The dev switch moves the data and account hosts to their dev names and rewrites a
            // core-host anchor URL to the dev core host, keeping path and query.
            ServiceUrlManager.UseDevUrls = true;
            Assert.Equal("https://devdata.platform.example/odata", ServiceUrlManager.ODataUrl);
            Assert.Equal("https://devcore.platform.example/api/x?y=1", ServiceUrlManager.FixDynamicAnchorUrl("https://core.platform.example/api/x?y=1"));

            // A set environment variable replaces the data address even with the dev switch on,
            // and "/odata" is appended to it. The account address still follows the switch.
            Environment.SetEnvironmentVariable("RALDERO_URL_DATA", "http://127.0.0.1:5999");
            Assert.Equal("http://127.0.0.1:5999/odata", ServiceUrlManager.ODataUrl);
            Assert.Equal("https://devaccount.platform.example", ServiceUrlManager.IdentityServerUrl);
        }
        finally
        {
            // Restored so later tests in the collection start from the defaults.
            ServiceUrlManager.UseDevUrls = false;
            Environment.SetEnvironmentVariable("RALDERO_URL_DATA", null);
        }
    }

    /// <summary>
    /// With the switch off, the dev core host is rewritten back to the core host. Other hosts and
    /// relative paths pass through unchanged.
    /// </summary>
    [Theory]
    [InlineData("https://devcore.platform.example/a", "https://core.platform.example/a")]
    [InlineData("https://core.platform.example/a", "https://core.platform.example/a")]
    [InlineData("https://data.platform.example/a", "https://data.platform.example/a")]
    [InlineData("/relative/path", "/relative/path")]
    public void FixDynamicAnchorUrl_moves_only_anchor_urls_to_the_active_host(string url, string expected)
        => Assert.Equal(expected, ServiceUrlManager.FixDynamicAnchorUrl(url));

    [Theory]
    [InlineData("Priletra_17-life", "17")]
    [InlineData("db-42", "42")]
    [InlineData("ql_Demo3", "DEMO3")]
    [InlineData("SEMINARADMIN5", "SEMINARADMIN5")]
    [InlineData("ql_test", "TEST")]
    [InlineData("Kunde", "Kunde")]
    public void GetDatabaseNo_reduces_a_database_name_to_its_number(string name, string expected)
        => Assert.Equal(expected, Common.GetDatabaseNo(name));

    [Fact]
    public void GetDatabaseNo_refuses_an_empty_name()
        => Assert.Throws<ArgumentNullException>(() => Common.GetDatabaseNo(""));

    /// <summary>
    /// The identity gets the authentication type "test", so it counts as authenticated.
    /// </summary>
    static ClaimsPrincipal Principal(params (string Type, string Value)[] claims)
        => new(new ClaimsIdentity(claims.Select(c => new Claim(c.Type, c.Value)), "test"));

    [Fact]
    public void QlUser_is_built_from_token_claims()
    {
        var id = Guid.NewGuid();
        // The part of sub before '@' is parsed as a Guid. Lastname wins over family_name.
        // ClientAccess is split into pairs by '|' and into id and admin flag by ';'.
        var user = new QlUser(Principal(
            ("sub", id + "@account"), ("UserName", "anna@11111.users.example"), ("given_name", "Anna"),
            ("Lastname", "Ahrens"), ("family_name", "Ignored"), (QlScopes.QlDbConnectionString, "Server=x;Database=y"),
            ("UserId", "12"), ("DbId", "3"), ("Type", "Participant"), ("IsSeltaniaSupport", "True"),
            ("ClientAccess", "5;true|8;false"), ("Gender", "2")));

        Assert.Equal(id, user.ExternalUserId);
        Assert.Equal(("Anna", "Ahrens"), (user.Firstname, user.Lastname));
        Assert.Equal("Server=x;Database=y".Length, user.CN.Length);
        Assert.Equal((12, 3, UserType.Participant, 2), (user.UserId, user.DbId, user.Type, user.Gender));
        Assert.True(user.IsSeltaniaDevDb && user.IsDeploymentAllowed);
        Assert.False(user.IsSeltaniaCrmDb);
        Assert.Equal(new[] { (5, true), (8, false) }, user.ClientAccess.Select(c => (c.Id, c.IsUserAdmin)));
    }

    [Fact]
    public void ApplicationUser_takes_the_connection_string_claim_when_CN_is_missing()
    {
        // A UserId that is not a number gives 0 instead of an exception, and a missing
        // ClientAccess claim leaves the list null.
        var user = new ApplicationUser(Principal(("sub", "u1"), (QlScopes.QlDbConnectionString, "cs"), ("UserId", "x")));
        Assert.Equal(("u1", "cs", 0), (user.Id, user.CN, user.UserId));
        Assert.Null(user.ClientAccess);
    }

    /// <summary>
    /// A pair without a flag, or with a flag that is not a boolean, aborts construction. ThrowsAny
    /// accepts any exception derived from SystemException.
    /// </summary>
    [Theory]
    [InlineData("5;true|8")]
    [InlineData("5;ja")]
    public void A_malformed_client_access_claim_aborts_the_user(string clientAccess)
        => Assert.ThrowsAny<SystemException>(() => new QlUser(Principal(("ClientAccess", clientAccess))));

    [Fact]
    public void ExternalUserId_refuses_an_id_that_is_no_guid()
        => Assert.Throws<FormatException>(() => new QlUser(Principal(("sub", "abc@account"))).ExternalUserId);

    [Fact]
    public void Licensed_modules_are_read_from_a_licence_answer()
    {
        // Module names match regardless of case ("CASH" gives Cash), and a numeric name maps too
        // ("13" gives Ai). Case-insensitive property matching is needed because the answer uses
        // lower-case keys.
        var answer = """{"databaseId":7,"status":true,"modules":[{"modulename":"note"},{"modulename":"CASH"},{"modulename":"13"}]}""";
        var info = JsonSerializer.Deserialize<LicenseInfo>(answer, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        Assert.Equal(new[] { LicenseModule.Note, LicenseModule.Cash, LicenseModule.Ai }, info.GetLicensedModules());

        info.Modules.Add(new LicenseInfoModule("unknown", 0, 0));
        // ToList enumerates the whole sequence, so the unknown module is reached whether or not
        // the result is built lazily.
        Assert.Throws<ArgumentException>(() => info.GetLicensedModules().ToList());
    }

    /// <summary>
    /// A tiny HTTP server on 127.0.0.1: each accepted connection is handed to <paramref name="serve"/>
    /// with its number (0, 1, ...) and the request head it sent.
    /// </summary>
    static (int Port, Task Done) Serve(int connections, Func<int, string, NetworkStream, Task> serve)
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint after
        // Start.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var done = Task.Run(async () =>
        {
            try
            {
                // Connections are served one after another. The task ends after the given count,
                // and finally stops the listener even if serve throws.
                for (var i = 0; i < connections; i++)
                {
                    using var client = await listener.AcceptTcpClientAsync();
                    var stream = client.GetStream();
                    var head = new StringBuilder();
                    var buffer = new byte[4096];
                    // Reads until the blank line that ends the head. Any body is not read.
                    while (!head.ToString().Contains("\r\n\r\n"))
                        head.Append(Encoding.ASCII.GetString(buffer, 0, await stream.ReadAsync(buffer)));
                    // After serve returns, the using disposes the client and closes the
                    // connection, so a connection whose serve writes nothing is closed without an
                    // answer.
                    await serve(i, head.ToString(), stream);
                }
            }
            finally { listener.Stop(); }
        });
        return (((IPEndPoint)listener.LocalEndpoint).Port, done);
    }

    /// <summary>
    /// A fixed Content-Length of 2 matches the "ok" body, and Connection: close makes the client
    /// open a new connection for every request.
    /// </summary>
    static Task Answer(NetworkStream stream, string extraHeader = "")
        => stream.WriteAsync(Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\n{extraHeader}Content-Length: 2\r\nConnection: close\r\n\r\nok")).AsTask();

    [Fact]
    public async Task WebProxyHandler_retries_a_connection_the_server_closed_early()
    {
        WebProxyHandler.UserAgent = "Tests/1.0";
        var heads = new List<string>();
        // Two connections are expected, since one request is sent and the handler has to try again
        // after the unanswered first connection.
        var (port, done) = Serve(2, async (i, head, stream) =>
        {
            heads.Add(head);
            if (i == 1) await Answer(stream);   // the first connection is closed without an answer
        });
        using var client = new HttpClient(new WebProxyHandler());

        var response = await client.GetAsync($"http://127.0.0.1:{port}/ping");

        Assert.Equal("ok", await response.Content.ReadAsStringAsync());
        await done;
        Assert.Equal(2, heads.Count);
        // Both attempts carry the configured user agent, so the retry sends the same headers.
        Assert.All(heads, h => Assert.Contains("User-Agent: Tests/1.0", h));
    }

    [Fact]
    public async Task WebProxyHandler_rethrows_a_refused_connection()
    {
        WebProxyHandler.UserAgent = "Tests/1.0";
        // The listener is stopped once it has a free port, so nothing listens there and the
        // connection attempt is refused.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        using var client = new HttpClient(new WebProxyHandler());

        var ex = await Assert.ThrowsAsync<HttpRequestException>(() => client.GetAsync($"http://127.0.0.1:{port}/"));
        // The handler passes the socket error through as the inner exception instead of retrying
        // it away.
        Assert.Equal(SocketError.ConnectionRefused, Assert.IsType<SocketException>(ex.InnerException).SocketErrorCode);
    }

    [Fact]
    public async Task WebProxyHandler_keeps_the_account_route_cookie()
    {
        // The account host is reached only through a proxy on 127.0.0.1, so no name is resolved.
        WebProxyHandler.UserAgent = "Tests/1.0";
        var heads = new List<string>();
        // Three requests need three connections because every answer closes its connection. Only
        // the first answer sets the route cookie.
        var (port, done) = Serve(3, (i, head, stream) =>
        {
            heads.Add(head);
            return Answer(stream, i == 0 ? "Set-Cookie: ARRAffinity=node7; path=/\r\n" : "");
        });
        WebProxyHandler.WebProxy = new WebProxy($"http://127.0.0.1:{port}");
        // No cookie name is known before the first request. The assertions show the cookie from
        // the first account answer being sent on the second account request and not to the data
        // host.
        WebProxyHandler.RouteIdCookieName = null;
        try
        {
            using var client = new HttpClient(new WebProxyHandler());
            await client.GetAsync("http://account.platform.example/connect/userinfo");
            await client.GetAsync("http://account.platform.example/connect/userinfo");
            await client.GetAsync("http://data.platform.example/log");
            await done;
        }
        finally
        {
            WebProxyHandler.WebProxy = null;
            // Clears both the cookie name and its stored content so no route cookie carries over
            // into later tests.
            WebProxyHandler.RouteIdCookieName = WebProxyHandler.RouteIdCookieContent = null;
        }

        Assert.DoesNotContain("Cookie:", heads[0]);
        Assert.Contains("Cookie: ARRAffinity=node7", heads[1]);
        Assert.DoesNotContain("Cookie:", heads[2]);
    }
}
