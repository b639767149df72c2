/*
 * Touches the updater's instance, then talks to it over a named pipe as another program would. The
 * only pipe under SetApp.ID gets a "CanStart" call, then the product name, and it replies "true"
 * or "false".
 */
using Raldero.InterCom;
using Raldero.InterCom.Client;
using Raldero.Update;

namespace BackEnd.Tests.Part005;

public class SetAppTests
{
    /// <summary>
    /// Calls the updater's "CanStart" as another program does.
    /// </summary>
    private class Caller : ClientBase
    {
        private Caller(string PipeName) : base(PipeName) { }

        public static string CanStart(string Product)
        {
            using ComProxy Pipe = new Caller(GetPipeNames(Raldero.InterCom.Client.SetApp.ID).Single()).Call("CanStart", "1.0");
            Pipe.WriteMessage(Product);
            return Pipe.ReadMessage();
        }
    }

    [Theory]
    [InlineData("Priletra.life", "true")]
    [InlineData(" ", "false")]
    public void RunningUpdater_IsFoundAndAnswersCanStart(string product, string expected)
    {
        // Read only for its side effect; afterwards exactly one client must be listed.
        _ = Raldero.Update.SetApp.Instance;

        Assert.Single(Raldero.InterCom.Client.SetApp.GetClients());
        Assert.Equal(expected, Caller.CanStart(product));
    }
}
