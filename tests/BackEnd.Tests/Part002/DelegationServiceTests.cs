/*
 * Runs PriletraShellService inside a Generic Host whose configuration comes only from key=value
 * start arguments. The arguments form an INSTALL request signed with HMAC-SHA256 over
 * "timestamp;INSTALL;path;commandline", using the key placed in an environment variable. The
 * positive test asks /bin/sh to echo a text into a marker file and checks that the marker holds
 * it. The refused cases use a different key, a timestamp three minutes old, or an empty path, and
 * they pass when no marker appears.
 */
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Priletra.WindowsService.Delegation.Services;

namespace BackEnd.Tests.Part002;

public class DelegationServiceTests
{
    const string Key = "key-of-this-test";
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own folder and marker
    /// path.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory("part002").FullName;

    // The host's part: the Generic Host that DelegationServiceHost.StartAsync builds (less the Windows
    // event log), run with the service's start arguments until PriletraShellService is done.
    static async Task RunServiceAsync(string[] args)
    {
        // This is set process-wide before the host is built, so the signing key matches Key in
        // every test.
        Environment.SetEnvironmentVariable("PRILETRA_DELEGATION_HMAC_KEY", Key);
        using var host = Host.CreateDefaultBuilder()
            .ConfigureAppConfiguration(config =>
            {
                // The default sources are removed, so only the start arguments and an optional
                // appsettings.json feed configuration.
                config.Sources.Clear();
                config.AddCommandLine(args);
                config.AddJsonFile("appsettings.json", optional: true);
            })
            .ConfigureLogging(logging => logging.ClearProviders())
            .ConfigureServices((context, services) => services.AddHostedService<PriletraShellService>())
            .Build();
        await host.StartAsync();
        // ExecuteTask exists only once the host has started. Awaiting it waits until the service
        // has finished handling the request, and Single fails if there is not exactly one
        // BackgroundService.
        await host.Services.GetServices<IHostedService>().OfType<BackgroundService>().Single().ExecuteTask!;
        await host.StopAsync();
    }

    // Start arguments as the sender (Priletra.Setup.Helper ServiceInstallerBackend) builds them.
    static string[] InstallRequest(DateTime time, string path, string commandLine, string key = Key)
    {
        // The round-trip "o" format keeps the timestamp's full precision and kind, so the signed
        // text matches what is sent.
        string timestamp = time.ToString("o");
        string payload = $"{timestamp};INSTALL;{path};{commandLine}";
        // Both the key and the payload are encoded as UTF-8 before hashing, and the MAC is sent
        // Base64-encoded. Signing with another key gives a different MAC.
        string hmac = Convert.ToBase64String(HMACSHA256.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(payload)));
        // Each entry is key=value, a form that AddCommandLine turns into a configuration key.
        return ["timestamp=" + timestamp, "hmac=" + hmac, "command=INSTALL", "path=" + path, "commandline=" + commandLine];
    }

    string Marker => Path.Combine(dir, "started");
    /// <summary>
    /// sh runs echo with its output redirected into Marker, so the marker holds "/install
    /// setup.msi" only if the program was started with this command line.
    /// </summary>
    string CommandLine => $"-c \"echo /install setup.msi > {Marker}\"";

    [Fact]
    public async Task SignedInstallRequestStartsTheProgramWithItsCommandLine()
    {
        await RunServiceAsync(InstallRequest(DateTime.UtcNow, "/bin/sh", CommandLine));

        // This polls for up to 10 seconds. The extra 100 ms after that lets the shell finish
        // writing, since the file can exist before the echo text is in it.
        for (int i = 0; i < 100 && !File.Exists(Marker); i++) await Task.Delay(100);
        await Task.Delay(100);
        Assert.Equal("/install setup.msi", File.ReadAllText(Marker).Trim());
    }

    [Theory]
    [InlineData("wrong hmac")]
    [InlineData("old timestamp")]
    [InlineData("empty path")]
    public async Task RefusedRequestStartsNothing(string fault)
    {
        string[] args = fault switch
        {
            "wrong hmac" => InstallRequest(DateTime.UtcNow, "/bin/sh", CommandLine, key: "another key"),
            "old timestamp" => InstallRequest(DateTime.UtcNow.AddMinutes(-3), "/bin/sh", CommandLine),
            _ => InstallRequest(DateTime.UtcNow, "", CommandLine),
        };

        await RunServiceAsync(args);

        // This gives a started program time to create the marker before its absence is asserted.
        await Task.Delay(500);
        Assert.False(File.Exists(Marker));
    }
}
