/*
 * Appends tagged, timestamped status lines to a .installstate file beside the package and writes
 * exception text to a .installerror file. Start truncates the state file, while Running, Finished
 * and Error append to it. InstallStateMonitor matches each line by its leading tag, and the
 * monitor created lazily here reads the same path. A lock serializes writes, and shared read/write
 * access lets a reader tail the file while writes go on.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Priletra.Setup.Helper.Installer;

  /// <summary>
  /// Writes installation state and error logs directly to the filesystem.
  /// Specifically tailored for and tightly coupled with InstallStateMonitor
  /// </summary>
  public sealed class InstallStateLogger : IDisposable
  {
    // ------------------------------------------------------------
    // Tags
    // ------------------------------------------------------------
    public const String StartTag = "START";
    public const String RunningTag = "RUNNING";
    public const String FinishedTag = "FINISHED";
    /// <summary>
    /// FINISHED and ERROR are terminal: the monitor stops reading at the first line that starts
    /// with either.
    /// </summary>
    public const String ErrorTag = "ERROR";

    // ------------------------------------------------------------
    // Paths
    // ------------------------------------------------------------
    private String StatePath { get; }
    public String ErrorPath { get; }

    // ------------------------------------------------------------
    // Thread safety
    // ------------------------------------------------------------
    private readonly Lock LockObject = new();

    // ------------------------------------------------------------
    // Nested monitor
    // ------------------------------------------------------------
    private readonly Lazy<InstallStateMonitor> StateMonitor;

    // ------------------------------------------------------------
    // Constructor
    // ------------------------------------------------------------
    public InstallStateLogger(String baseFilePath)
    {
      // E.g. C:\pkg\app.msi maps to C:\pkg\app.installstate; the monitor applies the same mapping
      // again, which leaves this path unchanged.
      this.StatePath = GetInstallStatePath(baseFilePath);
      this.ErrorPath = Path.ChangeExtension(baseFilePath, ".installerror");

      // A bare file name has no directory part, so creation is skipped.
      String? dir = Path.GetDirectoryName(StatePath);
      if (!String.IsNullOrEmpty(dir))
        Directory.CreateDirectory(dir);

      // Monitor always references the exact same file paths -> impossible to desync
      this.StateMonitor = new Lazy<InstallStateMonitor>(() => new InstallStateMonitor(this.StatePath), LazyThreadSafetyMode.ExecutionAndPublication);
    }

    // ------------------------------------------------------------
    // Accessor
    // ------------------------------------------------------------
    public InstallStateMonitor GetMonitor() => this.StateMonitor.Value;

    // ------------------------------------------------------------
    // Public API
    // Source defaults to caller (ex: PackageInstaller.InstallPackage)
    // ------------------------------------------------------------
    public void Start(String message = "Installation started", [CallerMemberName] String? source = null)
      => this.WriteLine(StartTag, message + " [" + source + "]", overwrite: true);
    public void Running(String message = "Installation running", [CallerMemberName] String? source = null)
      => this.WriteLine(RunningTag, message + " [" + source + "]");

    public void Finished(String message = "Installation finished", [CallerMemberName] String? source = null)
      => this.WriteLine(FinishedTag, message + " [" + source + "]");

    /// <summary>
    /// Details go inside the brackets, e.g. "Installation failed [X - ExitCode: 1603]", and
    /// WaitForFinishedAsync parses that ExitCode text back into its result.
    /// </summary>
    public void Error(String message = "Installation failed", String? details = null, [CallerMemberName] String? source = null)
    {
      var fullMessage = (details is { Length: > 0 }) ? $"{message} [{source} - {details}]" : message + " [" + source + "]";
      this.WriteLine(ErrorTag, fullMessage);
    }

    /// <summary>
    /// Writes the full exception to the error file first, then one ERROR line that names only that
    /// file.
    /// </summary>
    public void Error(Exception ex, [CallerMemberName] String? source = null)
    {
      this.WriteFullErrorFile(ex);

      var fileName = Path.GetFileName(ErrorPath);
      var errorDetails = "ErrorFile: " + fileName;
      this.Error("Installation failed", errorDetails, source);
    }

    // ------------------------------------------------------------
    // Private helpers
    // ------------------------------------------------------------
    private void WriteFullErrorFile(Exception ex)
    {
      var dir = Path.GetDirectoryName(this.ErrorPath);
      if (!String.IsNullOrEmpty(dir))
        Directory.CreateDirectory(dir);

      // Appending after a blank line keeps the exceptions from earlier runs for the same package.
      if (File.Exists(this.ErrorPath))
        File.AppendAllText(this.ErrorPath, $"{Environment.NewLine}{Environment.NewLine}{ex}", Encoding.UTF8);
      else
        File.WriteAllText(this.ErrorPath, ex.ToString(), Encoding.UTF8);
    }

    /// <summary>
    /// Newlines become spaces because the monitor reads one entry per line; a split message would
    /// leave lines without a leading tag.
    /// </summary>
    private void WriteLine(String prefix, String message, Boolean overwrite = false)
    {
      // file format: "PREFIX: <message with source> D/T"
      var cleaned = message.Replace('\r', ' ').Replace('\n', ' ');
      var line = $"{prefix}: {cleaned} {DateTime.Now}{Environment.NewLine}";
      using (LockObject.EnterScope())
      {
        // ReadWrite sharing lets the monitor keep its read handle open; overwrite selects
        // FileMode.Create, which truncates, and otherwise Append, which creates a missing file.
        using var fs = new FileStream(this.StatePath, overwrite ? FileMode.Create : FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        var bytes = Encoding.UTF8.GetBytes(line);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
      }
    }

    public void Dispose() { }

    public static String GetInstallStatePath(String baseFilePath) => Path.ChangeExtension(baseFilePath, ".installstate");
  }
