/*
 * Error record copied from a server message. Its setters are internal, so only this assembly, for
 * example ServerMessageEventArgs.Error, fills it.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.sql;

public class SqlError
{
    public byte Class { get; internal set; }
    public int LineNumber { get; internal set; }
    public string Message { get; internal set; }
    public int Number { get; internal set; }
    public string Procedure { get; internal set; }
    public string Server { get; internal set; }
    public string Source { get; internal set; }
    public byte State { get; internal set; }
}
