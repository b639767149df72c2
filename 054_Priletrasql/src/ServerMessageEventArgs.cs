/*
 * Wraps SMO server-message event data and exposes its error as the library's SqlError.
 */
namespace Priletra.sql;

public class ServerMessageEventArgs
{
    internal Microsoft.SqlServer.Management.Common.ServerMessageEventArgs Args;
    public ServerMessageEventArgs(Microsoft.SqlServer.Management.Common.ServerMessageEventArgs Args)
    {
        this.Args = Args;
    }
    public SqlError Error
    {
        get
        {
            // Builds a new SqlError on every read by copying eight fields from the wrapped error,
            // so changing one returned object never affects another.
            return new SqlError()
            {
                Class = Args.Error.Class,
                LineNumber = Args.Error.LineNumber,
                Message = Args.Error.Message,
                Number = Args.Error.Number,
                Procedure = Args.Error.Procedure,
                Server = Args.Error.Server,
                Source = Args.Error.Source,
                State = Args.Error.State
            };
        }
    }
}
