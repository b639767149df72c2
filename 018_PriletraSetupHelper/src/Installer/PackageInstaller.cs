using Priletra.Setup.Helper.Installer.Backends;
using Priletra.Setup.Helper.Installer.Enums;
using Priletra.Setup.Helper.MSI;

namespace Priletra.Setup.Helper.Installer;

/// <summary>
/// Hide all Logic and provides the consumer an easy to use Package-Installer
/// This class:
/// - chooses the backend
/// - Wires up monitoring for UIs
/// </summary>
public class PackageInstaller
{
  private readonly Action<MSI.Models.InstallLogEntry>? OnInstallLogLine;

  private readonly String? ShellPath;

  public PackageInstaller()
  {
  }

  public PackageInstaller(String? shellPath, Action<MSI.Models.InstallLogEntry>? onInstallLogLine)
  {
    this.ShellPath = shellPath;
    this.OnInstallLogLine = onInstallLogLine;
  }

  /// <summary>
  /// Installs a package and blocks until completion.
  /// The install to the user needs to be seen as asynchronous! 
  /// That means that the onInstallLogLine callback is emitting real-time log entries.
  /// These log entries are streamed from the nested InstallStateMonitor which reads the real-time
  /// installation status from a file that the msi installer writes to. The msi installer supports
  /// this by the use of custom actions in the msi installer file.
  /// </summary>
  public async Task<InstallResult> InstallPackageAsync(
        String packageFilePath,
        String packageCommandLine,
        ExecutionKind kind,
        Boolean startInstallStateLog = true,
        CancellationToken ct = default)
  {
    // ------------------------------------------------------------
    // Wire up agnostic monitoring for UI consumers
    // ------------------------------------------------------------
    var hasStateLoggerCallback = this.OnInstallLogLine is not null;

    Task? observeLogTask = null;
    // This token is never canceled here, so the observer task ends only when its monitor reaches
    // an end state or times out.
    var observeCts = new CancellationTokenSource();

    if (hasStateLoggerCallback)
    {
      // MSI or MSP packages whose command line has "/l*v" are followed through the msiexec log.
      // All other packages are followed through the .installstate file.
      var isMsiMsp = packageFilePath.EndsWith(".msi", StringComparison.OrdinalIgnoreCase) || packageFilePath.EndsWith(".msp", StringComparison.OrdinalIgnoreCase);
      var msiUseStateMonitor = LocalInstallerBackend.GetMsiUseProgressReport(packageCommandLine);
      if (isMsiMsp && msiUseStateMonitor)
      {
        // MSI install logging
        var msiLogParser = new MsiLogParser(PackageInstaller.GetMsiStateLogPath(packageFilePath));
        // The caller's token only keeps the observer from being scheduled; once it runs, it
        // follows observeCts.
        observeLogTask = Task.Run(() => msiLogParser.MonitorAsync(this.OnInstallLogLine!, observeCts.Token), ct);
      }
      else
      {
        // EXE install logging
        var stateMonitor = new InstallStateMonitor(packageFilePath);
        observeLogTask = Task.Run(() => stateMonitor.MonitorAsync(this.OnInstallLogLine!, observeCts.Token), ct);
      }
    }

    // ------------------------------------------------------------
    // Start state logger (optional)
    // ------------------------------------------------------------
    using var logger = new InstallStateLogger(packageFilePath);

    InstallResult result;
    // With startInstallStateLog false no START line is written, so an attached state monitor
    // relies on someone else writing START before its timeout.
    if (startInstallStateLog)
    {
      var source = $"{nameof(PackageInstaller)}::{nameof(PackageInstaller.InstallPackageAsync)} - Mode: {kind}";
      // Start truncates the state file, so any lines left from an earlier run of the same package
      // are discarded here.
      logger.Start("Installation started", source);
    }

    switch (kind)
    {
      case ExecutionKind.Local:
        {
          var local = new LocalInstallerBackend();
          result = await local.InstallAsync(packageFilePath, packageCommandLine, logger, ct).ConfigureAwait(false);
          break;
        }

      case ExecutionKind.Delegated:
        {
          var service = new ServiceInstallerBackend();
          var shellcommand = BuildShellCommand(packageFilePath, packageCommandLine);
          // In delegated mode the shell path from the constructor is used; the parameterless
          // constructor leaves it null.
          result = await service.InstallAsync(this.ShellPath!, shellcommand, logger, ct).ConfigureAwait(false);
          break;
        }

      default:
        throw new ArgumentOutOfRangeException(nameof(kind));
    }

    // Awaiting the observer makes sure every progress callback has fired before the result is
    // returned.
    if (observeLogTask is not null)
      await observeLogTask.ConfigureAwait(false);

    return result;
  }
  
  /// <summary>
  /// Build Command Line for priletra-shell.exe
  /// </summary>
  /// <param name="packageFilePath">
  /// Absolute Path of the Package/msi/msp File to be installed
  /// </param>
  /// <param name="packageCommandLine">
  /// Commandline for the package/msi/msp installer file
  /// </param>
  private static String BuildShellCommand(String packageFilePath, String packageCommandLine)
  {
    // The package path is quoted and the extra arguments are trimmed and appended, e.g. /install
    // "C:\a.msi" /qn.
    var commandline = $"/install \"{packageFilePath}\"";
    if (!String.IsNullOrWhiteSpace(packageCommandLine))
      commandline += " " + packageCommandLine.Trim();
    return commandline;
  }

  /// <summary>
  /// Gibt den Installer-Status Log Dateinamen zurück
  /// </summary>
  public static String GetMsiStateLogPath(String filePath) => Path.ChangeExtension(filePath, ".installstatelog");

}
