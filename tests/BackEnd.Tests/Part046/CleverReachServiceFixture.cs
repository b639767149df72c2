/*
 * Starts the service process on a free local port with one fixed account and points the static
 * Connector.API_URL at it. All tests in the CleverReach collection share this one process and log
 * in with the public constants.
 */
using System.Diagnostics;
using Priletra.cleverReach.Model;

namespace BackEnd.Tests.Part046;

/// <summary>
/// Starts the CleverReach stand-in (stubs/CleverReachService) on 127.0.0.1 with a free port and points
/// Connector.API_URL at it.
/// </summary>
public sealed class CleverReachServiceFixture : IDisposable
{
    public const int AccountId = 4711;
    public const string Login = "agentur";
    public const string Password = "geheim";

    private readonly Process process;

    public CleverReachServiceFixture()
    {
        var port = StandInProcess.FreePort();

        process = StandInProcess.StartDotnet(port, "CleverReachService.dll", "--urls", $"http://127.0.0.1:{port}",
            $"--Account:Id={AccountId}", $"--Account:Login={Login}", $"--Account:Password={Password}");
        Connector.API_URL = $"http://127.0.0.1:{port}";
    }

    public void Dispose()
    {
        // Kill(true) also ends child processes, so the port is released when the collection
        // finishes.
        process.Kill(true);
        process.Dispose();
    }
}

[CollectionDefinition("CleverReach")]
public class CleverReachCollection : ICollectionFixture<CleverReachServiceFixture> { }
