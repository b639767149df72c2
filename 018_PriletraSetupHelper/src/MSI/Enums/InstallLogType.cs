/*
 * Kinds of progress entries passed to UI callbacks through InstallLogEntry.
 */
namespace Priletra.Setup.Helper.MSI.Enums;

public enum InstallLogType
{
  Start,
  StartIndeterminate,
  Progress,
  Error,
  Finish,
  InstallationSuccess,
  InstallationFailed
}
