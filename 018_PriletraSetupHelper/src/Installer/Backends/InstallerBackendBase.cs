namespace Priletra.Setup.Helper.Installer.Backends;

/// <summary>
/// Base class for installer backends that encapsulates the shared installation workflow,
/// ensuring consistent logging, monitoring, and result reporting across local and delegated execution modes.
/// </summary>
public abstract class InstallerBackendBase
{
  /// <summary>
  /// Implementations write the state file through the logger and report failures as an
  /// InstallResult.
  /// </summary>
  public abstract Task<InstallResult> InstallAsync(
        String filePath,
        String commandLine,
        InstallStateLogger logger,
        CancellationToken ct);

}
