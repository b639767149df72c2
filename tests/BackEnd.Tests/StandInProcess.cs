using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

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
        // UseShellExecute must be false for ArgumentList and Environment to be usable, and
        // ArgumentList passes each argument separately without hand-made quoting.
        var start = new ProcessStartInfo(program) { UseShellExecute = false };
        foreach (var arg in args)
            start.ArgumentList.Add(arg);
        start.Environment["Logging__LogLevel__Default"] = "Warning";
        var process = Process.Start(start)!;

        // Polls every 100 ms and throws if the process has exited or 60 seconds have passed; it
        // returns on the first connect that succeeds.
        for (var waited = Stopwatch.StartNew(); ; Thread.Sleep(100))
        {
            if (process.HasExited || waited.Elapsed > TimeSpan.FromSeconds(60))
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

    /// <summary>
    /// Lazy creates the certificate only on the first StartHttps call and gives every later call
    /// the same file path.
    /// </summary>
    private static readonly Lazy<string> Certificate = new(MakeTrustedCertificate);

    /// <summary>
    /// Starts a stand-in program of the test output over HTTPS, with one self-signed certificate for
    /// 127.0.0.1 that is made once per test run and trusted by the current user's root store until the run ends.
    /// </summary>
    public static Process StartHttps(int port, string dll, params string[] args)
    {
        var packages = Environment.GetEnvironmentVariable("NUGET_PACKAGES") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nuget", "packages");
        return Start(Dotnet, ["exec", "--additionalprobingpath", packages, Path.Combine(AppContext.BaseDirectory, dll), "--urls", $"https://127.0.0.1:{port}",
            $"--Kestrel:Certificates:Default:Path={Certificate.Value}", "--Kestrel:Certificates:Default:Password=pfx", .. args], port);
    }

    private static string MakeTrustedCertificate()
    {
        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        request.CertificateExtensions.Add(names.Build());
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension([new Oid("1.3.6.1.5.5.7.3.1")], false));
        // The certificate is valid from one day before now to one day after, so it is in force at
        // once.
        using var made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
        var folder = Directory.CreateTempSubdirectory("stand-in-tls-").FullName;
        var pfx = Path.Combine(folder, "stand-in.pfx");
        // This export password must match the Kestrel password argument that StartHttps passes.
        File.WriteAllBytes(pfx, made.Export(X509ContentType.Pfx, "pfx"));
        // Because it is loaded from the raw certificate bytes, this copy carries no private key,
        // so only the public certificate goes into the root store.
        var certificate = X509CertificateLoader.LoadCertificate(made.RawData);
        using (var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
        {
            root.Open(OpenFlags.ReadWrite);
            root.Add(certificate);
        }
        AppDomain.CurrentDomain.ProcessExit += (_, _) =>
        {
            using var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            root.Open(OpenFlags.ReadWrite);
            root.Remove(certificate);
            Directory.Delete(folder, true);
        };
        return pfx;
    }

    /// <summary>Finds stubs/&lt;path&gt; above the test output or above this source file.</summary>
    public static string FindStub(string path, [CallerFilePath] string source = "")
    {
        // Searches the test output folder first and then the folder recorded at compile time for
        // this source file, walking each one up to the file system root.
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
