/*
 * Contract for a backend that installs a package file by command line, optionally starting a state
 * log.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Priletra.Setup.Helper.Installer.Interfaces;

internal interface IInstallerBackend
{
  Task<InstallResult> InstallAsync(
        String filePath,
        String commandLine,
        Boolean startInstallStateLog,
        CancellationToken ct);
}
