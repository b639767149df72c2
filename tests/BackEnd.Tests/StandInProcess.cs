using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace BackEnd.Tests;

/// <summary>
/// Starts a service stand-in of stubs/ as a process on 127.0.0.1 and waits until it accepts connections.
/// </summary>
internal static class StandInProcess
{
    /// <summary>The dotnet host that runs the tests.</summary>
    public static string Dotnet => Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet";

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Starts a stand-in program copied into the test output (its dll name first in <paramref name="args"/>).</summary>
    public static Process StartDotnet(int port, params string[] args) =>
        Start(Dotnet, [Path.Combine(AppContext.BaseDirectory, args[0]), .. args[1..]], port);

    public static Process Start(string program, IEnumerable<string> args, int port)
    {
        var start = new ProcessStartInfo(program) { UseShellExecute = false };
        foreach (var arg in args)
            start.ArgumentList.Add(arg);
        start.Environment["Logging__LogLevel__Default"] = "Warning";
        var process = Process.Start(start)!;

        for (var waited = Stopwatch.StartNew(); ; Thread.Sleep(100))
        {
            if (process.HasExited || waited.Elapsed > TimeSpan.FromSeconds(30))
                throw new InvalidOperationException($"stand-in {string.Join(' ', args)} did not start");
            try
            {
                using var probe = new TcpClient();
                probe.Connect(IPAddress.Loopback, port);
                return process;
            }
            catch (SocketException) { }
        }
    }

    /// <summary>Finds stubs/&lt;path&gt; above the test output or above this source file.</summary>
    public static string FindStub(string path, [CallerFilePath] string source = "")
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
}
