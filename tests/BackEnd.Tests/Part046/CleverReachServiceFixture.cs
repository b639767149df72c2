using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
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
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { UseShellExecute = false };
        foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, "CleverReachService.dll"), "--urls", $"http://127.0.0.1:{port}",
            $"--Account:Id={AccountId}", $"--Account:Login={Login}", $"--Account:Password={Password}" })
            start.ArgumentList.Add(arg);
        start.Environment["Logging__LogLevel__Default"] = "Warning";
        process = Process.Start(start)!;

        for (var waited = Stopwatch.StartNew(); ; Thread.Sleep(100))
        {
            if (process.HasExited || waited.Elapsed > TimeSpan.FromSeconds(30))
                throw new InvalidOperationException("CleverReach stand-in did not start");
            try
            {
                using var probe = new TcpClient();
                probe.Connect(IPAddress.Loopback, port);
                break;
            }
            catch (SocketException) { }
        }
        Connector.API_URL = $"http://127.0.0.1:{port}";
    }

    public void Dispose()
    {
        process.Kill(true);
        process.Dispose();
    }
}

[CollectionDefinition("CleverReach")]
public class CleverReachCollection : ICollectionFixture<CleverReachServiceFixture> { }
