using System;

namespace Priletra.Setup.Helper.MSI.Enums;

/// <summary>
/// Defines the standard message categories used in a Windows Installer (MSI) log file.
/// Each value represents a fixed-width log line prefix that identifies the type of message emitted
/// by the installer during execution. These map to text like "Error 1001", "Warning 1013", etc.
/// <para>
/// These message types correspond to the message body prefixes found in MSI install logs,
/// e.g. "Error 1001", "Warning 1013", or "Internal Message: DIFMX.EX_ProfileCreateDir:".
/// Windows Installer formats them as: MessageType + Space + ErrorCode + SomeMessageParameters (e.g. COLONCOLONBRACKETPROCESS).
/// </para>
/// </summary>
public enum InstallMessage : UInt32
{
  /// <summary>
  /// "Fatal error:" — Installer terminated abnormally. All further messages are skipped.
  /// </summary>
  FATALEXIT = 0x00000000,

  /// <summary>
  /// "Error" followed by a digit (e.g. "Error 1001: Out of disk space.") — Used to log error messages.
  /// </summary>
  ERROR = 0x01000000,

  /// <summary>
  /// "Warning" followed by a digit (e.g. "Warning 1013: Cannot destroy component state file: D:\Program Files\...") —
  /// Used to log warning messages. The digit indicates warning type (1=deferred premature close, 2=defer commit failure,
  /// 3=register CSDM failure, 4=defer first phase failure, 11=deferred remove fileassociation rollback failed).
  /// </summary>
  WARNING = 0x02000000,

  /// <summary>
  /// "User" followed by a digit or "ERROR" (e.g. "User 1005: Source file 0=SpanningFile"
  /// or "User ERROR 1638: Another version of this product is already installed.") —
  /// Used to log user-initiated actions and display dialog questions. 
  /// The digit indicates message type (0=source file info, 1=dialog display with ILLEGALCOLONCOLONBRACKETPROCESS,
  /// 2=0x4000 error bit set).
  /// </summary>
  USER = 0x03000000,

  /// <summary>
  /// "Info" followed by a digit (e.g. "Info 1101: File: ..." or "Info 1719: Windows Installer cannot access
  /// the MSI file...") — Used to log informational messages like assembly installations and repair prompts.
  /// </summary>
  INFO = 0x04000000,

  /// <summary>
  /// "FilesInUse:" followed by a digit (e.g. "FilesInUse: 1=Product")
  /// — Used to show the "Files in Use" modal dialog box and its sequence ID.
  /// </summary>
  FILESINUSE = 0x05000000,

  /// <summary>
  /// "Resolving source for product %{" (e.g. "Resolving source for product {C69778DC-...}
  /// from file X: \\server\installer\...") — Used to log details about resolving an installation package source.
  /// </summary>
  RESOLVESOURCE = 0x06000000,

  /// <summary>
  /// "Out of disk space:" (e.g. "Out of disk space: D:\Program Files\Microsoft ADFS Proxy/2.0\...")
  /// — Used to log about insufficient disk space during install progress.
  /// </summary>
  OUTOFDISKSPACE = 0x07000000,

  /// <summary>
  /// "Action start %{" (e.g. "Action start 11:38:24: SetBOOTSTRAPPERACTIONTODISPLAY.") — Used to record the start of each action.
  /// </summary>
  ACTIONSTART = 0x08000000,

  /// <summary>
  /// By itself in the log this header doesn't provide any information — action data messages are a listing of
  /// information prefixed by context-dependent headers. Every action is preceded by its record format string message,
  /// and then followed by request(s) from windows installer for information about the action via this message type.
  /// </summary>
  ACTIONDATA = 0x09000000,

  /// <summary>
  /// "Progress" followed by the current segment completion percentage (e.g. "Progress: 11813030")
  /// — Used to communicate progress with the associated UI message "Opening installation package".
  /// </summary>
  PROGRESS = 0x0A000000,

  /// <summary>
  /// "Binding to CLSID:" followed by {CLSID} (e.g. "Binding to CLSID: {18B0B9E9-14FB-412F-9062-9C8264F7DA21}")
  /// — Used to log binding to the registered CLSID and acquiring a pointer to the server via CoCreateInstance
  /// during the launch of out-of-process servers. May also be named "COMMONDATA".
  /// </summary>
  COMMONDATA = 0x0B000000,

  /// <summary>
  /// "Initializing" followed by the execution mode of the installer
  /// (e.g. "Initializing install... Running Deferred and Rollback scripts.")
  /// — Used to log messages regarding installer initialization information.
  /// </summary>
  INITIALIZE = 0x0C000000,

  /// <summary>
  /// "Terminating install..." — Used to log installer termination information.
  /// </summary>
  TERMINATE = 0x0D000000,

  /// <summary>
  /// "Displaying dialog: Locale=LCID,Dialog=DialogName" (e.g. "Displaying dialog: Locale=1033,
  /// Dialog=WelcomeDlg [WINDOW=82A50 CID=0]") — Used to log display timing information for each dialog box.
  /// </summary>
  SHOWDIALOG = 0x0E000000,
}
