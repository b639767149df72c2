/*
 * Immutable entry handed to monitoring callbacks; progress defaults to 0 and exit code to null.
 */
using Priletra.Setup.Helper.MSI.Enums;
namespace Priletra.Setup.Helper.MSI.Models;
public sealed record InstallLogEntry(InstallLogType Type, string Message, Int32 Progress = 0, Int32? ExitCode = null)
{
}
