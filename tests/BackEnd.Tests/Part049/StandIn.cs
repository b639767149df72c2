using System.Diagnostics;

namespace BackEnd.Tests.Part049;

/// <summary>
/// Starts a stand-in server (stubs/...) from the test output folder on 127.0.0.1 with a free port.
/// </summary>
public sealed class StandIn : IDisposable
{
    private readonly Process process;

    public string Url { get; }

    public StandIn(string dll, params string[] settings)
    {
        var port = StandInProcess.FreePort();
        Url = $"http://127.0.0.1:{port}";
        process = StandInProcess.StartDotnet(port, [dll, "--urls", Url, .. settings]);
    }

    public void Dispose()
    {
        process.Kill(true);
        process.Dispose();
    }
}
