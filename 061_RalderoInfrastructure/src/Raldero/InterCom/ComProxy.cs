namespace Raldero.InterCom;

/// <summary>
/// The conversation of one call: the client sends the action's name and its version, then both
/// sides exchange what the action reads and writes.
/// </summary>
public class ComProxy : PipeStream
{
    public ComProxy(System.IO.Pipes.PipeStream Stream) : base(Stream)
    {
    }
}
