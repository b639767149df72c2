using Priletra.Setup.Helper.Installer.Enums;
using System.Security.Cryptography;
using System.Text;
using ServiceController = System.ServiceProcess.ServiceController;

namespace Priletra.Setup.Helper.Installer.Backends;

/// <summary>
/// Installer backend that delegates installation execution to a background Windows service
/// and observes progress and completion via the shared state log.
/// </summary>
public sealed class ServiceInstallerBackend : InstallerBackendBase
{
  public const String DelegationServiceName = "Priletra.WindowsService.Delegation";

  /// <summary>
  /// The payload fields are joined with ';', so a path or command line that contains ';' makes the
  /// field borders unclear.
  /// </summary>
  public override async Task<InstallResult> InstallAsync(String filePath, String commandLine, InstallStateLogger logger, CancellationToken ct)
  {
    var timestamp = DateTime.UtcNow.ToString("o");
    var command = "INSTALL"; // e.g. "INSTALL" or other supported commands

    // UTF8 timestamp;INSTALL;path;commandline e.g. timestamp;INSTALL;c:\path\package.msi;/qn
    var payload = $"{timestamp};{command};{filePath};{commandLine}";

    // The service receives the timestamp and HMAC along with the fields, so both sides must build
    // the payload string in the same way.
    var hmac = ComputeHmac(payload);

    try
    {
      if (!OperatingSystem.IsWindows())
        throw new PlatformNotSupportedException("The delegation service requires Windows.");

      using var sc = new ServiceController(DelegationServiceName);
      if (sc.StartType == System.ServiceProcess.ServiceStartMode.Disabled)
        throw new InvalidOperationException($"Dienst {ServiceInstallerBackend.DelegationServiceName} ist deaktiviert.");

      // The service is only started when it is stopped. A running or pending service is treated as
      // an error, so two delegated installs never overlap.
      if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
      {
        sc.Start(["timestamp=" + timestamp, "hmac=" + hmac, "command=" + command, "path=" + filePath, "commandline=" + commandLine]);
        // From here it is IMPORTANT that we never again check for the service status! It will fool you when using MSI's.

        return await logger.GetMonitor().WaitForFinishedAsync(ct);
      }

      if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Running)
        throw new InvalidOperationException($"Dienst {ServiceInstallerBackend.DelegationServiceName} läuft gerade.");

      throw new InvalidOperationException($"Dienst {ServiceInstallerBackend.DelegationServiceName} ist weder gestoppt noch laufend (Status: {sc.Status}).");
    }
    catch (Exception ex)
    {
      logger.Error(ex, nameof(ServiceInstallerBackend) + "::" + nameof(ServiceInstallerBackend.InstallAsync));
      return InstallResult.InternalErrorResult();
    }
  }

  private static String ComputeHmac(String message)
  {
    using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Environment.GetEnvironmentVariable("PRILETRA_DELEGATION_HMAC_KEY") ?? ""));
    var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(message));
    return Convert.ToBase64String(hash);
  }
}
