/*
 * Exercises the package installer from several sides. A local run starts the package as a process
 * and writes START and then FINISHED or ERROR into a .installstate file next to it. A delegated
 * run signs a request that the delegation service checks before it starts the shell. MsiLogParser
 * follows a growing msiexec log and turns it into progress and exit-code entries.
 * InstallStateLogger writes the state file and InstallStateMonitor reads it. Shell scripts in a
 * temporary folder act as the installers and save their arguments to a .args file.
 */
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Priletra.Setup.Helper.Installer;
using Priletra.Setup.Helper.Installer.Backends;
using Priletra.Setup.Helper.Installer.Enums;
using Priletra.Setup.Helper.MSI;
using Priletra.Setup.Helper.MSI.Enums;
using Priletra.Setup.Helper.MSI.Models;
using Priletra.WindowsService.Delegation.Services;

namespace BackEnd.Tests.Part018;

public class InstallerTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own temporary
    /// folder.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory("part018").FullName;

    // A stand-in installer: a shell script that records its arguments and exits with the given code.
    string Script(string name, int exitCode)
    {
        var path = Path.Combine(dir, name);
        // The script writes all its arguments on one line to <path>.args, so a test can read back
        // exactly what the installer received.
        File.WriteAllText(path, $"#!/bin/sh\necho \"$@\" > \"{path}.args\"\nexit {exitCode}\n");
        // The script cannot be started without the execute bit, and SetUnixFileMode throws on
        // Windows, so these tests need a Unix host.
        File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        return path;
    }

    [Theory]
    [InlineData(0, true, InstallLogType.Finish)]
    [InlineData(5, false, InstallLogType.Error)]
    public async Task LocalInstallRunsThePackageAndReportsItsEnd(int exitCode, bool success, InstallLogType last)
    {
        // The package path becomes the base for the state file: setup.sh leads to
        // setup.installstate.
        var package = Script("setup.sh", exitCode);
        var entries = new List<InstallLogEntry>();

        // A local run passes null for the shell path because it does not use it. Entries are added
        // under a lock in case callbacks arrive on more than one thread.
        var result = await new PackageInstaller(null, e => { lock (entries) entries.Add(e); })
            .InstallPackageAsync(package, "/quiet", ExecutionKind.Local);

        // Exit code 0 counts as success, and 5 counts as failure with the code passed through
        // unchanged.
        Assert.Equal((success, exitCode), (result.Success, result.ExitCode));
        Assert.Equal("/quiet", File.ReadAllText(package + ".args").Trim());
        Assert.Equal(last, entries[^1].Type);
        var state = File.ReadAllLines(Path.ChangeExtension(package, ".installstate"));
        Assert.StartsWith("START", state[0]);
        Assert.StartsWith(success ? "FINISHED" : "ERROR", state[^1]);
    }

    // An msiexec command line's own "/l*v <log>" gives way to the state log: its path goes with it,
    // the switches around it stay.
    [Theory]
    [InlineData("/qn /l*v old.log /norestart")]
    [InlineData("/qn /l*v \"C:\\old logs\\setup.log\" /norestart")]
    [InlineData("/l*v /qn /norestart")]
    public void MsiLogSwitchIsReplacedWithItsPath(string commandLine)
    {
        var psi = new ProcessStartInfo();
        // The backend type is internal and its method is private static, so both are found by name
        // through reflection; a rename breaks this test at run time, not at compile time.
        typeof(PackageInstaller).Assembly.GetType("Priletra.Setup.Helper.Installer.Backends.LocalInstallerBackend")!
            .GetMethod("ConfigureMsiProcessInfo", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, ["setup.msi", commandLine, "setup.installstatelog", psi]);

        // Runs of whitespace are collapsed first. Then /i with the package comes first, the other
        // switches keep their order and the state log is appended last. In the third case /l*v is
        // followed by a switch and has no path, so /qn stays.
        Assert.Equal("/i \"setup.msi\" /qn /norestart /l*v \"setup.installstatelog\"", Regex.Replace(psi.Arguments, @"\s+", " "));
    }

    // The delegated request as ServiceInstallerBackend signs it (key from PRILETRA_DELEGATION_HMAC_KEY),
    // run through the delegation service (002), which starts the shell with the install command line.
    [Fact]
    public async Task DelegatedRequestIsAcceptedByTheDelegationService()
    {
        Environment.SetEnvironmentVariable("PRILETRA_DELEGATION_HMAC_KEY", "key-of-this-test");
        var shell = Script("priletra-shell", 0);
        var package = Path.Combine(dir, "package.msi");
        // BuildShellCommand makes the shell command line from the package path and the switches;
        // the spaces around " /qn " are not in the text the shell finally receives.
        var commandLine = (string)typeof(PackageInstaller).GetMethod("BuildShellCommand", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, [package, " /qn "])!;
        // The round-trip "o" timestamp is the first field of the signed text.
        var timestamp = DateTime.UtcNow.ToString("o");
        // The signed text is timestamp;INSTALL;shell path;command line. The service is given the
        // same values as arguments, so its own HMAC matches only if the fields and the key from
        // the environment variable agree.
        var hmac = (string)typeof(ServiceInstallerBackend).GetMethod("ComputeHmac", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, [$"{timestamp};INSTALL;{shell};{commandLine}"])!;

        using var host = Host.CreateDefaultBuilder()
            .ConfigureAppConfiguration(config =>
            {
                // The other configuration sources are removed, so the service sees only these five
                // arguments.
                config.Sources.Clear();
                config.AddCommandLine(["timestamp=" + timestamp, "hmac=" + hmac, "command=INSTALL", "path=" + shell, "commandline=" + commandLine]);
            })
            .ConfigureLogging(logging => logging.ClearProviders())
            .ConfigureServices(services => services.AddHostedService<PriletraShellService>())
            .Build();
        await host.StartAsync();
        // ExecuteTask is awaited so the service has finished with the request before the host
        // stops.
        await host.Services.GetServices<IHostedService>().OfType<BackgroundService>().Single().ExecuteTask!;
        await host.StopAsync();

        // The shell may still be running after the service returns. The loop polls up to 50 times
        // at 100 ms, which is five seconds, until the .args file exists and ends with the newline
        // that echo writes.
        for (int i = 0; i < 50 && !(File.Exists(shell + ".args") && File.ReadAllText(shell + ".args").EndsWith('\n')); i++) await Task.Delay(100);
        Assert.Equal($"/install {package} /qn", File.ReadAllText(shell + ".args").Trim());
    }

    [Fact]
    public async Task DelegatedInstallWithoutTheWindowsServiceIsAnInternalError()
    {
        var package = Path.Combine(dir, "package.msi");

        // Delegated execution fails here without the Windows service. The failure becomes an
        // internal-error result, and the state file's last line points to a .installerror file
        // that holds the exception.
        var result = await new PackageInstaller(Script("priletra-shell", 0), null).InstallPackageAsync(package, "/qn", ExecutionKind.Delegated);

        Assert.Equal("Interner Fehler", result.GetExitCodeMessage());
        Assert.Contains("ErrorFile: package.installerror", File.ReadAllLines(Path.ChangeExtension(package, ".installstate"))[^1]);
        Assert.Contains("PlatformNotSupportedException", File.ReadAllText(Path.ChangeExtension(package, ".installerror")));
    }

    [Theory]
    [InlineData("MainEngineThread is returning 0", InstallLogType.InstallationSuccess, "Die Installation wurde erfolgreich abgeschlossen")]
    [InlineData("MainEngineThread is returning 3010", InstallLogType.InstallationSuccess, "Installation erfolgreich – Ein Neustart ist erforderlich")]
    [InlineData("MainEngineThread is returning 1602", InstallLogType.InstallationFailed, "Installation fehlgeschlagen – Installation durch Benutzer abgebrochen (1602)")]
    public async Task MsiLogIsFollowedToItsExitCode(string lastLine, InstallLogType type, string message)
    {
        var log = Path.Combine(dir, "setup.installstatelog");
        var parser = new MsiLogParser(log, TimeSpan.FromSeconds(5));
        var entries = new List<InstallLogEntry>();
        // Monitoring starts before the log exists, so the parser has to wait for the file to
        // appear.
        var monitor = parser.MonitorAsync(entries.Add, CancellationToken.None);
        // Written whole and moved into place, so the parser never reads a half-written line.
        File.WriteAllLines(log + ".tmp", [
            "Action 10:00:00: CostInitialize. Doing action: CostInitialize",
            "Doing action: RemoveExistingProducts",
            "Doing action: InstallFiles",
            "Action ended: Return value 1603.",
            lastLine,
            "Doing action: CreateShortcuts"]);
        File.Move(log + ".tmp", log);
        await monitor;

        // The first two entries report progress 2 and then 10 as the early actions are read.
        Assert.Equal([2, 10], entries.Take(2).Select(e => e.Progress));
        // "Return value 1603" on an action end gives an Error entry with that code, but monitoring
        // goes on.
        Assert.Contains(entries, e => e.Type == InstallLogType.Error && e.ExitCode == 1603);
        // The engine's return line gives the last entry with progress 100, even though another
        // action line follows it.
        Assert.Equal((type, message, 100), (entries[^1].Type, entries[^1].Message, entries[^1].Progress));
    }

    // msiexec writes its log in pieces: a line counts only once it is whole, so an exit code cut off
    // where the writing stopped is not taken for the result.
    [Fact]
    public async Task MsiLogLineIsReadWhenWhole()
    {
        var log = Path.Combine(dir, "setup.installstatelog");
        var parser = new MsiLogParser(log, TimeSpan.FromSeconds(5));
        var entries = new List<InstallLogEntry>();

        var monitor = parser.MonitorAsync(entries.Add, CancellationToken.None);
        // The exit line is written without its line end; read on its own, "30" would be taken for
        // a different code.
        File.WriteAllText(log, "Doing action: InstallFiles\r\nMainEngineThread is returning 30");
        // The pause gives the parser time to see the unfinished line before the rest arrives.
        await Task.Delay(1000);
        // The remaining digits and the CRLF complete the code to 3010.
        File.AppendAllText(log, "10\r\n");
        // WaitAsync limits the wait to ten seconds, so a parser that never ends makes the test
        // fail instead of hang.
        await monitor.WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal((InstallLogType.InstallationSuccess, 3010), (entries[^1].Type, entries[^1].ExitCode));
    }

    /// <summary>
    /// A file with no START line ends as StartTimeout once the two-second limit passes, an ERROR
    /// line gives Error and a FINISHED line gives Finished.
    /// </summary>
    [Theory]
    [InlineData(new[] { "RUNNING: x" }, InstallMonitorResultType.StartTimeout)]
    [InlineData(new[] { "START: x", "RUNNING: x", "ERROR: Installation failed [src - ExitCode: 1603]" }, InstallMonitorResultType.Error)]
    [InlineData(new[] { "START: x", "FINISHED: x" }, InstallMonitorResultType.Finished)]
    public async Task StateFileDecidesTheMonitorResult(string[] lines, InstallMonitorResultType expected)
    {
        var package = Path.Combine(dir, "app.exe");
        // GetInstallStatePath gives the path the logger writes to, so the state of a finished or
        // stalled run can be prepared in advance.
        File.WriteAllLines(InstallStateLogger.GetInstallStatePath(package), lines);

        var (result, _) = await new InstallStateMonitor(package, TimeSpan.FromSeconds(2)).WaitForEndAsync();

        Assert.Equal(expected, result);
    }

    [Fact]
    public async Task ErrorLineCarriesTheExitCodeIntoTheResult()
    {
        var package = Path.Combine(dir, "app.msi");
        using var logger = new InstallStateLogger(package);
        logger.Start();
        // The exit code travels in the detail text "ExitCode: 1603", and the monitor reads it back
        // out of the ERROR line.
        logger.Error("Installation failed", "ExitCode: 1603");

        // GetMonitor reads the same state file the logger has just written.
        var result = await logger.GetMonitor().WaitForFinishedAsync();

        Assert.Equal((false, "Allgemeiner schwerwiegender Fehler bei der Installation"), (result.Success, result.GetExitCodeMessage()));
    }

    // The file-system driver's setup: a failed install is logged and answered with 1; removing an absent driver does nothing.
    [Fact]
    public void DriverSetupLogsAFailedInstallAndSkipsRemovingAnAbsentDriver()
    {
        var log = new List<string>();
        // Install reports failure as 1 and logs the error text. After both calls the log holds two
        // lines, so skipping the removal still writes one line.
        var driver = new Priletra.Setup.Helper.QDriver();

        Assert.Equal(1, driver.Install("driver.cab", (text, kind) => log.Add(text)));
        Assert.Equal("Fehler bei der Installation des Priletra.drive-Dateisystemtreibers", log[0]);
        Assert.Equal(0, driver.Uninstall("driver.cab", (text, kind) => log.Add(text)));
        Assert.Equal(2, log.Count);
    }
}
