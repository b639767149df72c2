/*
 * Each test starts its own server process on a free local port, points the AI client at it through
 * the environment, and has the server append every request it gets as one JSON line to a temp
 * file. The tests read that file back to see which paths and bodies went out and in what order.
 * Dispose kills the process tree, waits for it and deletes the file, so no test sees another's
 * requests.
 */
using System.Diagnostics;
using System.Text.Json.Nodes;
using Raldero.ai.core.Exceptions;
using Raldero.ai.core.Models;
using Raldero.ai.Desktop.Enums;
using Raldero.ai.Desktop.Extensions;
using Raldero.ai.Desktop.Services;

namespace BackEnd.Tests.Part057;

/// <summary>
/// DesktopAiService against stubs/AiService, which RALDERO_URL_AI points the client at.
/// </summary>
[Collection("connect.core statics")]
public sealed class DesktopAiServiceTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates the file empty, so a test that sends nothing finds no lines.
    /// </summary>
    private readonly string requests = Path.GetTempFileName();
    private readonly Process server;

    public DesktopAiServiceTests()
    {
        var port = StandInProcess.FreePort();
        var url = $"http://127.0.0.1:{port}";
        server = StandInProcess.StartDotnet(port, "AiService.dll", "--urls", url, $"--Requests={requests}");
        // The variable is process-wide, which is why this class sits in a collection with other
        // tests that touch these statics.
        Environment.SetEnvironmentVariable("RALDERO_URL_AI", url);
        // the program sets this at start, before any request
        Raldero.connect.core.WebProxyHandler.UserAgent = "Tests/1.0";
    }

    public void Dispose()
    {
        // Kill(true) ends the whole process tree, since the dotnet host may have started children.
        server.Kill(true);
        server.WaitForExit();
        server.Dispose();
        File.Delete(requests);
    }

    [Fact]
    public async Task Chat_step_and_session_completion_reach_the_server_with_token_and_scope()
    {
        using var service = new DesktopAiService(() => "token-1");
        var sessionId = Guid.NewGuid();

        var response = await service.CompleteChatAsync(new AiChatRequest
        {
            SessionId = sessionId,
            StepNumber = 1,
            Scope = AiScope.DokuAusbildung.ToScopeString(),
            Function = "shorten",
            UserInput = "Der Teilnehmer war pünktlich. Er hat gut mitgearbeitet."
        });
        await service.CompleteSessionAsync(new AiSessionCompletionRequest { SessionId = sessionId, Status = AiSessionCompletionStatus.Accepted, CompletedSteps = 1 });

        // The reply's text list holds one shortened sentence.
        Assert.Equal(["Der Teilnehmer war pünktlich."], response.Texts);
        var sent = File.ReadAllLines(requests).Select(line => JsonNode.Parse(line)!).ToList();
        // Requests are logged in arrival order, so the chat call comes before the session
        // completion.
        Assert.Equal(["chat/complete", "session/complete"], sent.Select(r => (string)r["path"]!));
        Assert.Equal("doku-ausbildung", (string)sent[0]["body"]!["scope"]!);
        Assert.Equal(sessionId.ToString(), (string)sent[1]["body"]!["sessionId"]!);
    }

    [Fact]
    public async Task Missing_token_fails_before_any_request()
    {
        // A token of only white space counts as missing.
        using var service = new DesktopAiService(() => " ");

        var error = await Assert.ThrowsAsync<AiServiceException>(() => service.CompleteChatAsync(new AiChatRequest { Function = "shorten", UserInput = "Text." }));

        Assert.Equal("AiNotAuthenticated", error.Code);
        // An empty request log shows the check happens before anything is sent.
        Assert.Empty(File.ReadAllLines(requests));
    }

    [Fact]
    public void Scope_without_mapping_is_refused()
    {
        // A value with no mapping throws instead of yielding a string.
        Assert.Throws<ArgumentOutOfRangeException>(() => ((AiScope)99).ToScopeString());
    }
}
