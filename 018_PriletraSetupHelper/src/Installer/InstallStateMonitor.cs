using Priletra.Setup.Helper.Installer.Enums;
using Priletra.Setup.Helper.MSI.Enums;
using Priletra.Setup.Helper.MSI.Models;
using System.Text;
using System.Text.RegularExpressions;

namespace Priletra.Setup.Helper.Installer
{
  /// <summary>
  /// Monitors installation state exclusively from the state file.
  /// Does NOT attach to processes and does NOT track ownership.
  /// Can be used safely from backends and services.
  /// </summary>
  public sealed class InstallStateMonitor
  {
    /// <summary>
    /// Full state file path. Locks are handled by InstallStateLogger
    /// </summary>
    private String StatePath { get; }

    private TimeSpan StartTimeout { get; }

    /// <summary>
    /// Monitor that observes and reports install state.
    /// </summary>
    public InstallStateMonitor(String statePath, TimeSpan? startTimeout = null)
    {
      // The path is passed through GetInstallStatePath again, so either the package path or the
      // state path may be given; both resolve to the same .installstate file.
      this.StatePath = InstallStateLogger.GetInstallStatePath(statePath);
      this.StartTimeout = startTimeout ?? TimeSpan.FromSeconds(30);
    }

    /// <summary>
    /// Continuously parses the state file and forwards normalized install log entries.
    /// 
    /// Guarantees:
    /// - Does NOT kill processes
    /// - Does NOT track ownership
    /// - Completes on FINISHED or ERROR
    /// - Emits StartTimeout if START is not seen in time
    /// 
    /// This method is the single source of truth for state-file-based monitoring.
    /// </summary>
    /// <param name="onLine">
    /// Callback invoked for every recognized install state entry
    /// </param>
    /// <param name="ct">Cancellation token</param>
    public async Task<(InstallMonitorResultType, String)> MonitorAsync(Action<InstallLogEntry>? onLine, CancellationToken ct)
    {
      // This entry is emitted before the file exists, so a UI can show a busy state right away.
      onLine?.Invoke(new InstallLogEntry(InstallLogType.StartIndeterminate, "Installation wird gestartet..."));

      // The deadline covers both waiting for the file and waiting for a START line. The default is
      // 30 seconds.
      DateTime startDeadline = DateTime.UtcNow + StartTimeout;

      Boolean sawStart = false;

      try
      {
        // ------------------------------------------------------------
        // Wait until state file exists (written by InstallStateLogger)
        // ------------------------------------------------------------
        while (!File.Exists(StatePath))
        {
          if (DateTime.UtcNow > startDeadline)
            return (InstallMonitorResultType.StartTimeout, null);

          await Task.Delay(250, ct);
        }

        // ------------------------------------------------------------
        // Open state file with shared read access
        // ------------------------------------------------------------
        await using var fs = new FileStream(StatePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        using var sr = new StreamReader(fs, Encoding.UTF8);

        // ------------------------------------------------------------
        // Read lines until terminal state (FINISHED / ERROR)
        // ------------------------------------------------------------
        while (true)
        {
          ct.ThrowIfCancellationRequested();

          // Enforce START timeout if START not yet seen
          if (!sawStart && DateTime.UtcNow > startDeadline)
            return (InstallMonitorResultType.StartTimeout, null);

          // A null result only means the writer has not appended more yet, so the loop polls every
          // 250 ms instead of ending.
          var line = await sr.ReadLineAsync(ct);
          if (line is null)
          {
            // No new data yet — poll again
            await Task.Delay(250, ct);
            continue;
          }

          // Process state lines START, RUNNING, FINISHED, ERROR
          this.ProcessLine(line, onLine);

          // Only a START line stops the start timeout. A file holding RUNNING lines but no START
          // line still times out.
          if (!sawStart && line.StartsWith(InstallStateLogger.StartTag, StringComparison.OrdinalIgnoreCase))
            sawStart = true;
          
          // Exit MonitorAsync on finished or error
          if (InstallStateMonitor.IsTerminal(line, out var result))
            return (result, line);
        }
      }
      catch (OperationCanceledException)
      {
        // Caller canceled monitoring
        return (InstallMonitorResultType.Canceled, null);
      }
    }

    private void ProcessLine(String line, Action<InstallLogEntry>? onLine)
    {
      if (onLine is null)
        return;

      // These prefixes must match the tag constants in InstallStateLogger; Monitor forwards
      // nothing if no callback is given.
      if (line.StartsWith("START", StringComparison.OrdinalIgnoreCase))
      {
        onLine(new InstallLogEntry(InstallLogType.StartIndeterminate, "Installation wurde gestartet..."));
      }
      else if (line.StartsWith("RUNNING", StringComparison.OrdinalIgnoreCase))
      {
        onLine(new InstallLogEntry(InstallLogType.Progress, "Installation wird durchgeführt..."));
      }
      else if (line.StartsWith("FINISHED", StringComparison.OrdinalIgnoreCase))
      {
        onLine(new InstallLogEntry(InstallLogType.Finish, "Installation erfolgreich"));
      }
      else if (line.StartsWith("ERROR", StringComparison.OrdinalIgnoreCase))
      {
        onLine(new InstallLogEntry(InstallLogType.Error, "Installation fehlgeschlagen"));
      }
    }

    /// <summary>
    /// Waits until the monitored installation reaches a terminal state.
    /// Terminal states are:
    /// - FINISHED
    /// - ERROR
    /// </summary>
    /// <returns>
    /// Result of the installation. The monitor returns:
    /// - Finished
    /// - Error
    /// - StartTimeout
    /// - Canceled
    /// </returns>
    public Task<(InstallMonitorResultType, String)> WaitForEndAsync(CancellationToken ct = default)
      => MonitorAsync(null, ct);

    /// <summary>
    /// Internal adapter for UI paths that only need Finished vs Error.
    /// </summary>
    public async Task<InstallResult> WaitForFinishedAsync(CancellationToken ct = default)
    {
      // Only Finished counts as success. Error, StartTimeout and Canceled all give a failed
      // result.
      var (result, line) = await this.MonitorAsync(null, ct);

      var exitCode = 0;
      // The exit code is taken from the "ExitCode: n" text that LocalInstallerBackend puts into
      // ERROR lines, and stays 0 when that text is absent.
      var match = Regex.Match(line ?? String.Empty, @"ExitCode: (\d+)", RegexOptions.IgnoreCase);
      if (match.Success)
        exitCode = Int32.Parse(match.Groups[1].Value);

      return new InstallResult(result == InstallMonitorResultType.Finished, exitCode);
    }

    private static Boolean IsTerminal(String line, out InstallMonitorResultType stateMonitorResult)
    {
      if (line.StartsWith(InstallStateLogger.FinishedTag, StringComparison.OrdinalIgnoreCase))
      {
        stateMonitorResult = InstallMonitorResultType.Finished;
        return true;
      }
      if (line.StartsWith(InstallStateLogger.ErrorTag, StringComparison.OrdinalIgnoreCase))
      {
        stateMonitorResult = InstallMonitorResultType.Error;
        return true;
      }

      // The out value is meaningless when false is returned.
      stateMonitorResult = InstallMonitorResultType.Finished;
      return false;
    }
  }
}
