using System.Diagnostics;

namespace BackEnd.Tests.Part030;

/// <summary>
/// Starts the BERD stand-in (stubs/BerdService) on 127.0.0.1 with a free port, accepting the client
/// credentials that test.cs sends, and points BERD_URL and BERD_TOKEN_URL at it.
/// </summary>
public sealed class BerdServiceFixture : IDisposable
{
    private readonly Process process;

    public string Root { get; }

    public BerdServiceFixture()
    {
        var port = StandInProcess.FreePort();

        process = StandInProcess.StartDotnet(port, "BerdService.dll", "--urls", $"http://127.0.0.1:{port}",
            "--Client:Id=<client-id>", "--Client:Secret=<client-secret>");
        Root = $"http://127.0.0.1:{port}/";
        Environment.SetEnvironmentVariable("BERD_URL", Root);
        Environment.SetEnvironmentVariable("BERD_TOKEN_URL", Root + "oauth2/rest/token");
    }

    public void Dispose()
    {
        process.Kill(true);
        process.Dispose();
    }
}

[CollectionDefinition("Berd")]
public class BerdCollection : ICollectionFixture<BerdServiceFixture> { }
