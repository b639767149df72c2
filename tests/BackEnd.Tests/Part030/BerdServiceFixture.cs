using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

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
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { UseShellExecute = false };
        foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, "BerdService.dll"), "--urls", $"http://127.0.0.1:{port}",
            "--Client:Id=<client-id>", "--Client:Secret=<client-secret>" })
            start.ArgumentList.Add(arg);
        start.Environment["Logging__LogLevel__Default"] = "Warning";
        process = Process.Start(start)!;

        for (var waited = Stopwatch.StartNew(); ; Thread.Sleep(100))
        {
            if (process.HasExited || waited.Elapsed > TimeSpan.FromSeconds(30))
                throw new InvalidOperationException("BERD stand-in did not start");
            try
            {
                using var probe = new TcpClient();
                probe.Connect(IPAddress.Loopback, port);
                break;
            }
            catch (SocketException) { }
        }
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
