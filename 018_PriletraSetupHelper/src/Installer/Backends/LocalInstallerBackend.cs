using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Priletra.Setup.Helper.Installer.Backends;

/// <summary>
/// Installer backend that executes installations locally in the current process
/// using msiexec for MSI packages or direct execution for EXE installers.
/// Supports live progress monitoring and updates the state log during execution.
/// </summary>
internal sealed class LocalInstallerBackend : InstallerBackendBase
{
  private const String LogCommand = "/l*v";
    
  public override async Task<InstallResult> InstallAsync(String filePath, String commandLine, InstallStateLogger logger, CancellationToken ct)
  {
    try
    {
      // The extension alone decides the path taken: .msi and .msp run through msiexec, and any
      // other file is started directly.
      var isMsiMsp = filePath.EndsWith(".msi", StringComparison.OrdinalIgnoreCase) || filePath.EndsWith(".msp", StringComparison.OrdinalIgnoreCase);
      var psi = new ProcessStartInfo { UseShellExecute = false, CreateNoWindow = true };
      if (isMsiMsp)
      {
        ConfigureMsiProcessInfo(filePath, commandLine, PackageInstaller.GetMsiStateLogPath(filePath), psi);
      }
      else
      {
        psi.FileName = filePath;
        psi.Arguments = commandLine;
      }
      // Running is logged only after the process has started. If starting fails, the catch block
      // logs an error instead.
      var proc = Process.Start(psi) ?? throw new InvalidOperationException(psi.FileName + " konnte nicht gestartet werden.");
      logger.Running("Installation running", nameof(LocalInstallerBackend) + "::" + nameof(LocalInstallerBackend.InstallAsync));

      // When ct is canceled the wait throws and the catch reports an internal error; the started
      // process keeps running.
      await proc.WaitForExitAsync(ct);

      // Exit code 0 counts as success, and for msiexec also 1641 and 3010 (success, restart
      // initiated or required); any other code is reported as an error.
      var success = proc.ExitCode == 0 || (isMsiMsp && (proc.ExitCode == 1641 || proc.ExitCode == 3010));
      if (success)
        logger.Finished("Installation finished", nameof(LocalInstallerBackend) + "::" + nameof(LocalInstallerBackend.InstallAsync));
      else
        logger.Error("Installation failed", $"ExitCode: {proc.ExitCode}", nameof(LocalInstallerBackend) + "::" + nameof(LocalInstallerBackend.InstallAsync));

      return new InstallResult(success, proc.ExitCode);
    }
    catch (Exception ex)
    {
      logger.Error(ex, nameof(LocalInstallerBackend) + "::" + nameof(LocalInstallerBackend.InstallAsync));
      return InstallResult.InternalErrorResult();
    }
  }

  private static void ConfigureMsiProcessInfo(String filePath, String commandLine, String logFilePath, ProcessStartInfo psi)
  {
    // Path to MSIEXEC
    var msiExecPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "msiexec.exe");
    // If msiexec.exe is not in the system folder, the bare name is used and resolved through the
    // search path.
    if (!File.Exists(msiExecPath))
      msiExecPath = "msiexec.exe";

    psi.FileName = msiExecPath;

    // Install or patch
    var operation = filePath.EndsWith(".msi", StringComparison.OrdinalIgnoreCase) ? "/i" : "/p";

    // check if the commandLine is to use the installerstate logfile that needs to be setup
    var useStateMonitor = GetMsiUseProgressReport(commandLine);
    if (useStateMonitor)
    {
      // Extend commandLine by logging argument using the Extension we use for all state log related files - e.g. .installstatelog file
      // NOTE of caution: Remove the log command as this will be replaced by our own log command that always only points to New state log file per install!
      commandLine = Regex.Replace(commandLine, Regex.Escape(LocalInstallerBackend.LogCommand) + @"(\s*(""[^""]*""|[^\s/-]\S*))?", String.Empty);
      psi.Arguments = $"{operation} \"{filePath}\" {commandLine} {LocalInstallerBackend.LogCommand} \"{logFilePath}\"";
    }
    else
      psi.Arguments = $"{operation} \"{filePath}\" {commandLine}";

  }
  
  /// <summary>
  /// The text is matched exactly and case-sensitively; other variants like "/L*V" or "/l*vx" do not
  /// turn on progress reporting.
  /// </summary>
  public static Boolean GetMsiUseProgressReport(String commandLine) => commandLine.Contains(LocalInstallerBackend.LogCommand);
}
