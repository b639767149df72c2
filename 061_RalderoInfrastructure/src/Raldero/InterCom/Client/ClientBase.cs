using System.IO;
using System.IO.Pipes;

namespace Raldero.InterCom.Client;

/// <summary>
/// Calls a service of another program (see Server.ServerBase): one client per program that offers
/// the service.
/// </summary>
public abstract class ClientBase
{
    /// <summary>
    /// How long a call waits for the program to take it.
    /// </summary>
    private const int Timeout = 1000;

    private readonly string PipeName;

    protected ClientBase(string PipeName)
    {
        this.PipeName = PipeName;
    }

    /// <summary>
    /// Starts the call of an action: the conversation to go on with, or IOException/TimeoutException
    /// when the program is gone.
    /// </summary>
    protected ComProxy Call(string Action, string Version)
    {
        var Stream = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut);
        try
        {
            Stream.Connect(Timeout);
        }
        catch
        {
            Stream.Dispose();
            throw;
        }
        var Pipe = new ComProxy(Stream);
        Pipe.WriteMessage(Action);
        Pipe.WriteMessage(Version);
        return Pipe;
    }

    /// <summary>
    /// The pipes of the running programs that offer the service with this ID. Windows lists a
    /// pipe while its program lives; on Linux a pipe is a socket file that stays when its program
    /// is killed, so there only the pipes that take a connection count.
    /// </summary>
    protected static IEnumerable<string> GetPipeNames(string ID)
    {
        if (OperatingSystem.IsWindows())
            return Directory.GetFiles(@"\\.\pipe\").Select(Path.GetFileName).Where(x => x.StartsWith(ID + ".")).ToArray();
        return Directory.GetFiles(Path.GetTempPath(), "CoreFxPipe_" + ID + ".*").Select(x => Path.GetFileName(x).Substring("CoreFxPipe_".Length)).Where(IsListening).ToArray();
    }

    private static bool IsListening(string PipeName)
    {
        using var Stream = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut);
        try
        {
            // a socket takes or refuses a connection at once
            Stream.Connect(0);
            return true;
        }
        catch (Exception ex) when (ex is IOException or TimeoutException or UnauthorizedAccessException)
        {
            return false;
        }
    }
}
