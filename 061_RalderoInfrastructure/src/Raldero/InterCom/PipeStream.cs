using System.Text;

namespace Raldero.InterCom;

/// <summary>
/// How a conversation is sent on the pipe. Pipes on Linux carry bytes only, so a
/// <see cref="PipeStream"/> always sends messages by putting the length before each one.
/// </summary>
public enum PipeTransmissionMode
{
    Byte,
    Message,
}

/// <summary>
/// One end of a pipe conversation: text messages (UTF-8), each sent as its length (4 bytes) and
/// its bytes.
/// </summary>
public class PipeStream : IDisposable
{
    private readonly System.IO.Pipes.PipeStream Stream;

    public PipeStream(System.IO.Pipes.PipeStream Stream)
    {
        this.Stream = Stream;
    }

    /// <summary>
    /// The next message, or null when the other end has closed the pipe.
    /// </summary>
    public string ReadMessage()
    {
        var Length = new byte[4];
        if (Stream.ReadAtLeast(Length, 4, false) < 4)
            return null;
        var Data = new byte[BitConverter.ToInt32(Length)];
        Stream.ReadExactly(Data);
        return Encoding.UTF8.GetString(Data);
    }

    /// <summary>
    /// The next message; a message is one line of the conversation, whatever it holds.
    /// </summary>
    public string ReadLine() => ReadMessage();

    public void WriteMessage(string Message)
    {
        var Data = Encoding.UTF8.GetBytes(Message);
        Stream.Write(BitConverter.GetBytes(Data.Length));
        Stream.Write(Data);
        Stream.Flush();
    }

    public void Dispose() => Stream.Dispose();
}
