/*
 * Starts Priletra.shell with `dotnet exec` in a new temporary working folder. It then judges what
 * the shell did by whether, and with what lines, the script placed there as Priletra.life.exe left
 * argv.txt behind. The first test expects the shell to exit with 0 and launch that script with
 * exactly one argument. The theory expects every listed argument set to leave argv.txt absent;
 * where it gives a message, the shell's standard error must contain that text.
 */
using System.Diagnostics;

namespace BackEnd.Tests.Part001;

/// <summary>
/// Runs the built Priletra.shell in a temp working folder that holds a stand-in
/// Priletra.life.exe script writing the arguments it got to argv.txt.
/// </summary>
public class ShellTests
{
    private static (string Ordner, string Argv) Arbeitsordner(bool MitLife)
    {
        var Ordner = Directory.CreateTempSubdirectory("shell001").FullName;
        if (MitLife)
        {
            var Life = Path.Combine(Ordner, "Priletra.life.exe");
            // The script writes to argv.tmp and only then renames it to argv.txt, so a test that
            // sees argv.txt appear never reads a half-written list.
            File.WriteAllText(Life, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$(dirname \"$0\")/argv.tmp\"\nmv \"$(dirname \"$0\")/argv.tmp\" \"$(dirname \"$0\")/argv.txt\"\n");
            // The script has no extension meaning and runs only through its shebang and the
            // owner's execute bit, so these tests depend on a Unix system.
            File.SetUnixFileMode(Life, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        }
        return (Ordner, Path.Combine(Ordner, "argv.txt"));
    }

    private static (int Code, string Fehler) Shell(string Ordner, params string[] Args)
    {
        var Info = new ProcessStartInfo("dotnet", ["exec", Path.Combine(AppContext.BaseDirectory, "Priletra.shell.dll"), .. Args])
        {
            WorkingDirectory = Ordner,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        using var Prozess = Process.Start(Info)!;
        // Standard error is read in the background while standard output is drained, so neither
        // pipe can fill up and block the shell before it exits.
        var Fehler = Prozess.StandardError.ReadToEndAsync();
        Prozess.StandardOutput.ReadToEnd();
        Prozess.WaitForExit();
        return (Prozess.ExitCode, Fehler.Result);
    }

    [Fact]
    public void NewInstanceStartsLifeWithLink()
    {
        var (Ordner, Argv) = Arbeitsordner(true);
        var (Code, Fehler) = Shell(Ordner, "priletra://app.priletra.life/Auftrag/m1/a2?titel=Test", "/cni:true");
        Assert.True(Code == 0, Fehler);

        // The shell may exit before the script it launched has written anything, so this polls
        // every 100 ms for up to 20 seconds.
        var Ende = DateTime.UtcNow.AddSeconds(20);
        while (!File.Exists(Argv) && DateTime.UtcNow < Ende)
            Thread.Sleep(100);
        // The link is passed on as a single /link: argument, and /cni:true is not forwarded to the
        // script.
        Assert.Equal(["/link:priletra://app.priletra.life/Auftrag/m1/a2?titel=Test"], File.ReadAllLines(Argv));
    }

    [Theory]
    [InlineData(true, "no arguments")]
    [InlineData(true, "Is not a valid parameter.", "priletra://app.priletra.life/Auftrag", "/bogus")]
    [InlineData(true, "invalid parameters", "/cni:true")]
    [InlineData(false, "FileNotFoundException", "priletra://app.priletra.life/Auftrag", "/cni:true")]
    [InlineData(true, null, "priletra://app.priletra.life/Auftrag", "/CreateNewInstance:false")]
    public void ShellStartsNothing(bool MitLife, string? Meldung, params string[] Args)
    {
        var (Ordner, Argv) = Arbeitsordner(MitLife);
        var (_, Fehler) = Shell(Ordner, Args);
        // A null message skips the error-text check; only the absence of argv.txt is asserted, as
        // for /CreateNewInstance:false.
        if (Meldung != null)
            Assert.Contains(Meldung, Fehler);
        // This gives a script that was launched anyway time to write argv.txt before its absence
        // is asserted.
        Thread.Sleep(500);
        Assert.False(File.Exists(Argv));
    }
}
