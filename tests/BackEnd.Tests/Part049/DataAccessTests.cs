/*
 * Checks the data client's logging target, error report and licence calls against a local service
 * that appends every request it receives to a JSON Lines file, one object per line holding a kind
 * and a body. Each test instance gets its own file and server and points the client at it through
 * an environment variable. Dispose removes both again. Sharing the statics collection keeps these
 * tests from running in parallel with others that touch the same static settings.
 */
using System.Net;
using System.Text.Json.Nodes;
using NLog;
using NLog.Config;
using Raldero.connect.core;
using Raldero.connect.core.Clients;
using Raldero.connect.core.DataModels;
using Raldero.connect.core.Logging;

namespace BackEnd.Tests.Part049;

/// <summary>
/// The data access calls of QlSpecialDataClient against stubs/DataAccessService, which
/// RALDERO_URL_DATA points the client at.
/// </summary>
[Collection("connect.core statics")]
public sealed class DataAccessTests : IDisposable
{
    /// <summary>
    /// A fresh file name per test instance keeps one test's recorded requests apart from another's.
    /// </summary>
    private readonly string store = Path.Combine(Path.GetTempPath(), $"dataaccess-{Guid.NewGuid():N}.jsonl");
    private readonly StandIn server;

    public DataAccessTests()
    {
        server = new StandIn("DataAccessService.dll", $"--Store={store}");
        Environment.SetEnvironmentVariable("RALDERO_URL_DATA", server.Url);
        WebProxyHandler.UserAgent = "Tests/1.0";
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("RALDERO_URL_DATA", null);
        server.Dispose();
        File.Delete(store);
    }

    /// <summary>
    /// Returns the bodies of the recorded requests of one kind, in file order. It returns an empty
    /// array while the server has written nothing yet.
    /// </summary>
    private JsonNode[] Received(string kind)
        => File.Exists(store)
            ? File.ReadAllLines(store).Select(l => JsonNode.Parse(l)!).Where(n => (string)n["kind"]! == kind).Select(n => n["body"]!).ToArray()
            : [];

    [Fact]
    public async Task Log_an_event_send_an_error_message_and_ask_for_the_licence()
    {
        using var client = new QlSpecialDataClient("token-1");

        var config = new LoggingConfiguration();
        config.AddRuleForAllLevels(new DataAccessServerTarget());
        using var factory = new LogFactory().Setup().LoadConfiguration(config).LogFactory;
        var logEvent = new LogEventInfo(NLog.LogLevel.Error, "Tests", "Speichern fehlgeschlagen") { Exception = new InvalidOperationException("kaputt") };
        // DataClient hands the target the client it sends with. SessionId must be a valid number
        // or the event is dropped, as the last test checks.
        foreach (var (key, value) in new (string, object)[] { ("DataClient", client), ("SessionId", 42), ("MachineName", "PC-7"), ("ErrorNumber", "E-12"), ("EventId", 5), ("TnId", null), ("TnvId", 9) })
            logEvent.Properties[key] = value;
        factory.GetLogger("Tests").Log(logEvent);
        // Flush waits up to ten seconds for pending writes, so the request is recorded before the
        // file is read.
        factory.Flush(TimeSpan.FromSeconds(10));

        var log = Assert.Single(Received("log"));
        Assert.Equal(("Error", "Speichern fehlgeschlagen", 42, "PC-7", 9), ((string)log["Level"], (string)log["Message"], (int)log["SessionId"], (string)log["MachineName"], (int)log["TnvId"]));
        Assert.Contains("kaputt", log["Exception"]!.ToJsonString());

        var sent = await client.SendErrorReportAsync(new ErrorMessage { Title = "Absturz", SerializedException = "System.Exception: x", DbName = "DB-3" });
        Assert.Equal(HttpStatusCode.OK, sent.StatusCode);
        Assert.Equal(("Absturz", "DB-3"), ((string)Received("error").Single()["Title"], (string)Received("error").Single()["DbName"]));

        var licence = await client.GetLicenseInfoAsync("Priletra.life", "9.1");
        // A successful call without a licence is expected to come back as Status false, with no
        // error and no modules.
        Assert.False(licence.Status);
        Assert.False(licence.IsError);
        Assert.Empty(licence.GetLicensedModules());
    }

    [Fact]
    public async Task A_refused_licence_call_comes_back_as_an_error_answer()
    {
        using var client = new QlSpecialDataClient("");   // no token: the server refuses
        var licence = await client.GetLicenseInfoAsync("Priletra.life", "9.1");
        Assert.Equal((true, "Unauthorized"), (licence.IsError, licence.ErrorMessage));
    }

    /// <summary>
    /// A missing property, a zero and a non-number are each expected to keep the event from being
    /// sent.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("0")]
    [InlineData("abc")]
    public void Events_without_a_valid_session_are_not_sent(string sessionId)
    {
        using var client = new QlSpecialDataClient("token-1");
        var config = new LoggingConfiguration();
        config.AddRuleForAllLevels(new DataAccessServerTarget());
        using var factory = new LogFactory().Setup().LoadConfiguration(config).LogFactory;
        var logEvent = new LogEventInfo(NLog.LogLevel.Info, "Tests", "ohne Sitzung");
        logEvent.Properties["DataClient"] = client;
        if (sessionId != null) logEvent.Properties["SessionId"] = sessionId;
        factory.GetLogger("Tests").Log(logEvent);
        factory.Flush(TimeSpan.FromSeconds(10));

        Assert.Empty(Received("log"));
    }
}
