using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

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
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = $"http://127.0.0.1:{port}";

        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { UseShellExecute = false };
        foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, dll), "--urls", Url }.Concat(settings))
            start.ArgumentList.Add(arg);
        start.Environment["Logging__LogLevel__Default"] = "Warning";
        process = Process.Start(start)!;

        for (var waited = Stopwatch.StartNew(); ; Thread.Sleep(100))
        {
            if (process.HasExited || waited.Elapsed > TimeSpan.FromSeconds(30))
                throw new InvalidOperationException(dll + " did not start");
            try
            {
                using var probe = new TcpClient();
                probe.Connect(IPAddress.Loopback, port);
                break;
            }
            catch (SocketException) { }
        }
    }

    public void Dispose()
    {
        process.Kill(true);
        process.Dispose();
    }
}
