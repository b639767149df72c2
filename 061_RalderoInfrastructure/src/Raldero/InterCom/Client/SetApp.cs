using System.IO;

namespace Raldero.InterCom.Client;

/// <summary>
/// The updater's service (Raldero.Update.SetApp): one client per running updater.
/// </summary>
public class SetApp : ClientBase
{
    public const string ID = "Raldero.InterCom.SetApp";

    private SetApp(string PipeName) : base(PipeName)
    {
    }

    public static IEnumerable<SetApp> GetClients() => GetPipeNames(ID).Select(x => new SetApp(x));

    /// <summary>
    /// Asks the updater to close; one that has ended meanwhile is left be.
    /// </summary>
    public void Close()
    {
        try
        {
            Call("Close", "1.0").Dispose();
        }
        catch (Exception ex) when (ex is IOException or TimeoutException)
        {
        }
    }
}
