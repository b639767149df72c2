/*
 * Carries an installation's success flag and exit code and offers factory shortcuts for both
 * cases; -1 marks an internal error, which GetExitCodeMessage reports without a table lookup.
 */
using Priletra.Setup.Helper.MSI;

namespace Priletra.Setup.Helper.Installer;

public class InstallResult(Boolean success, Int32 exitCode)
{
  public Boolean Success { get; } = success;

  public Int32 ExitCode { get; } = exitCode;

  public static InstallResult SuccessResult(Int32 exitCode) => new InstallResult(true, exitCode);

  public static InstallResult ErrorResult(Int32 exitCode) => new InstallResult(false, exitCode);

  public static InstallResult InternalErrorResult() => new InstallResult(false, -1);

  public String GetExitCodeMessage()
  {
    // Other codes, e.g. 3010, are looked up in MsiLogParser.ExitCodeMessages, and codes missing
    // there become "Unbekannter Fehler: <code>".
    if (this.ExitCode == -1)
      return "Interner Fehler";
    else
      return MsiLogParser.ExitCodeMessages.TryGetValue(this.ExitCode, out String? message) ? message : $"Unbekannter Fehler: {this.ExitCode}";
  }

}
