using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace BackEnd.Tests.Part056;

/// <summary>
/// Starts the job-portal stand-in (stubs/RenvarenService) on 127.0.0.1 with a free port, knowing the
/// users of Configuration.GetNewClient (demo-ws) and of the demo start (crm-ws), and points
/// RENVAREN_URL at it.
/// </summary>
public sealed class RenvarenServiceFixture : IDisposable
{
    private readonly Process process;

    public string Url { get; }

    public string Storage { get; } = Directory.CreateTempSubdirectory("renvaren-tests-").FullName;

    public RenvarenServiceFixture()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { UseShellExecute = false };
        foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, "RenvarenService.dll"), "--urls", $"http://127.0.0.1:{port}",
            "--Users:demo-ws=<PASSWORD>", "--Users:crm-ws=<password>", $"--Storage:Root={Storage}" })
            start.ArgumentList.Add(arg);
        start.Environment["Logging__LogLevel__Default"] = "Warning";
        process = Process.Start(start)!;

        for (var waited = Stopwatch.StartNew(); ; Thread.Sleep(100))
        {
            if (process.HasExited || waited.Elapsed > TimeSpan.FromSeconds(30))
                throw new InvalidOperationException("job-portal stand-in did not start");
            try
            {
                using var probe = new TcpClient();
                probe.Connect(IPAddress.Loopback, port);
                break;
            }
            catch (SocketException) { }
        }
        Url = $"http://127.0.0.1:{port}/crm-ws/";
        Environment.SetEnvironmentVariable("RENVAREN_URL", Url);
    }

    public void Dispose()
    {
        process.Kill(true);
        process.Dispose();
        Directory.Delete(Storage, true);
    }
}

[CollectionDefinition("Renvaren")]
public class RenvarenCollection : ICollectionFixture<RenvarenServiceFixture> { }
