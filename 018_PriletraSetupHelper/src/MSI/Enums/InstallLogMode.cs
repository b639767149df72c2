using System;

namespace Priletra.Setup.Helper.MSI.Enums;

/// <summary>
/// Specifies the verbosity and behavior flags for Windows Installer (MSI) logging via `/l[option] logfile`.
/// This enum is decorated with [Flags], allowing combination of multiple options using bitwise OR.
/// </summary>
[Flags]
public enum InstallLogMode : UInt32
{
  /// <summary>
  /// 'x' — Fatal exit information. Logs the exact location where the installer exited unexpectedly
  /// (e.g. due to a bug or unhandled exception). Uses the most verbose flush level (0).
  /// </summary>
  FataExit = 0x00000001,

  /// <summary>
  /// 'e' — All error messages. Always enabled by MSI regardless of logging flags.
  /// </summary>
  Error = 0x00000002,

  /// <summary>
  /// 'w' — Non-critical warnings, e.g. file loss in FILEINSTALL errors. Always enabled.
  /// </summary>
  Warning = 0x00000004,

  /// <summary>
  /// 'u' — User information, such as modal dialog box text content (e.g. localized CustomActions).
  /// Messages localized with action data will be prefixed with "MSI (u)".
  /// </summary>
  User = 0x00000008,

  /// <summary>
  /// 'i' — Status messages (non-error). Always enabled.
  /// </summary>
  Info = 0x00000010,

  /// <summary>
  /// 'd' — Prints the final source resolution decision (e.g. "app changed drives from U:\ to M:\"),
  /// or "Resolving source aborted, error 0x%08lx" if no stream exists or the path is invalid.
  /// </summary>
  ResolveSource = 0x00000040,

  /// <summary>
  /// 'q' — Predictive out-of-disk warning if available disk space is less than required space.
  /// The install may still succeed as cost estimates are predictive only.
  /// </summary>
  OutOfDiskSpace = 0x00000080,

  /// <summary>
  /// 'm' — Memory out messages. Logged as "Out of memory. Shut down other applications..." with error 2.
  /// </summary>
  ActionStart = 0x00000100,

  /// <summary>
  /// 'p' — Terminal properties settings and values. Logged as "Property(S): PropName = PropVal".
  /// Not always visible; depends on which properties are defined as SecureCustomProperties in the Property table.
  /// </summary>
  ActionData = 0x00000200,

  /// <summary>
  /// '+' — Appends to the existing log file instead of overwriting it.
  /// </summary>
  CommonData = 0x00000800,

  /// <summary>
  /// 'v' — Turns on verbose logging including output to the VerboseLogging table. Sets interest bits 4096, 16384, 5 and 8192.
  /// </summary>
  PropertyDump = 0x00000400,

  /// <summary>
  /// 'x' — Extra debugging information added manually into MSI/MSP stream and database.
  /// Resolve source is logged without '!' or '*' or enclosing [] characters if FileSource property is set.
  /// </summary>
  Verbose = 0x00001000,

  /// <summary>
  /// '*' — Equivalent to `/l*v logfile`. Verbose, append mode (sets interest bits 4094, 16385, 5, 8192 and append flag).
  /// Note: This flag cannot be combined with others in `/l*vx` syntax; `/l*vx` becomes egregiously verbose.
  /// </summary>
  ExtraDebug = 0x00002000,

  /// <summary>
  /// '!' — Flushes log at the end of each line — useful if installation is hung or killed via Task Manager.
  /// </summary>
  LogOnlyOnError = 0x00004000,

  /// <summary>
  /// Progress information. This is the same as the PropertyDump flag already defined above.
  /// </summary>
  Progress = PropertyDump,

  /// <summary>
  /// Initialization. This is the same as the Verbose flag already defined above.
  /// </summary>
  Initialize = Verbose,

  /// <summary>
  /// Termination. This is the same as the ExtraDebug flag already defined above.
  /// </summary>
  Terminate = ExtraDebug,

  /// <summary>
  /// Show. This is the same as the LogOnlyOnError flag already defined above.
  /// </summary>
  ShowDialog = LogOnlyOnError,

  /// <summary>
  /// 'f' — Logs controls with missing/no text information in actiondata text streams.
  /// Shows "File in Use" dialog with Ignore/Retry/Exit buttons and error code 1618.
  /// Button changes to "Close" and source message changes when no process holds the locks.
  /// </summary>
  FilesInUse = 0x00000020,
}
