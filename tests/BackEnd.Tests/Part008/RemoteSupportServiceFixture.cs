using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Raldero.RemoteSupport.Providers;

namespace BackEnd.Tests.Part008;

/// <summary>
/// Starts the XML-RPC stand-in (stubs/RemoteSupportService) on 127.0.0.1 with a free port and
/// points FastViewerClient.EndpointAddress at it.
/// </summary>
public sealed class RemoteSupportServiceFixture : IDisposable
{
    private readonly Process process;

    public string BaseUrl { get; }

    public RemoteSupportServiceFixture()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var start = new ProcessStartInfo("python3") { UseShellExecute = false };
        foreach (var arg in new[] { FindStub("RemoteSupportService/remote_support_service.py"), "--port", port.ToString(),
            "--license-no", FastViewerClient.LicenseNo, "--license-password", FastViewerClient.LicenseSec })
            start.ArgumentList.Add(arg);
        process = Process.Start(start)!;

        for (var waited = Stopwatch.StartNew(); ; Thread.Sleep(100))
        {
            if (process.HasExited || waited.Elapsed > TimeSpan.FromSeconds(30))
                throw new InvalidOperationException("Remote support stand-in did not start");
            try
            {
                using var probe = new TcpClient();
                probe.Connect(IPAddress.Loopback, port);
                break;
            }
            catch (SocketException) { }
        }
        BaseUrl = $"http://127.0.0.1:{port}";
        FastViewerClient.EndpointAddress = BaseUrl + "/xmlrpcsecure";
    }

    /// <summary>Finds stubs/&lt;path&gt; above the test output or above this source file.</summary>
    internal static string FindStub(string path, [CallerFilePath] string source = "")
    {
        foreach (var from in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(source)! })
            for (var dir = new DirectoryInfo(from); dir != null; dir = dir.Parent)
            {
                var candidate = Path.Combine(dir.FullName, "stubs", path);
                if (File.Exists(candidate))
                    return candidate;
            }
        throw new FileNotFoundException("stand-in not found", path);
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
        process.Dispose();
    }
}

[CollectionDefinition("RemoteSupport")]
public class RemoteSupportCollection : ICollectionFixture<RemoteSupportServiceFixture> { }
