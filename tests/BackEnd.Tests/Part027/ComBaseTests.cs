/*
 * Exercises the pipe messaging shared by the sync client and its helper. Gegenstelle plays the
 * helper's side on named pipe servers, and Verbinden lets Client.TryConnect find it through the
 * session's discovery pipe. After the RSA-protected key exchange, each side sends typed requests
 * that the other answers through registered handlers, and can also send one-way messages. The
 * tests cover answer matching under load, message lengths, handler chaining, exceptions carried as
 * JSON, and shutdown through CancelListening or Dispose.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Priletra.OutlookSync.Client;
using Priletra.OutlookSync.Client.Messages;

namespace BackEnd.Tests.Part027;

/// <summary>
/// The sync helper's end of the pipes, as its ClientConnected does it: waits for both pipes, sends
/// the stream keys under the client's RSA key, then listens.
/// </summary>
internal sealed class Gegenstelle : ComBase
{
    /// <summary>
    /// Completes when the handshake and the listen loop have ended; tests await it to see the
    /// server shut down.
    /// </summary>
    public readonly Task Lauf;

    /// <summary>
    /// The private overload lets a single CancellationTokenSource go both to the base class and to
    /// the handshake task below.
    /// </summary>
    public Gegenstelle(NamedPipeServerStream Read, NamedPipeServerStream Write) : this(Read, Write, new CancellationTokenSource()) { }

    private Gegenstelle(NamedPipeServerStream Read, NamedPipeServerStream Write, CancellationTokenSource Cancel) : base(Read, Write, Cancel)
    {
        Lauf = Task.Run(async () =>
        {
            // The read pipe is awaited before the write pipe, so nothing is exchanged until the
            // client has opened both.
            await Read.WaitForConnectionAsync(Cancel.Token);
            await Write.WaitForConnectionAsync(Cancel.Token);
            var Rsa = RSA.Create();
            // The first buffer from the client is its RSA key as ASCII XML, and that key encrypts
            // the session key.
            Rsa.FromXmlString(Encoding.ASCII.GetString((await RecieveBuffer(Cancel.Token))!));
            var Key = new byte[245];
            RandomNumberGenerator.Fill(Key);
            // The random bytes are encrypted with PKCS#1 padding and written to the client with
            // length 256.
            await WriteBytes(Rsa.Encrypt(Key, RSAEncryptionPadding.Pkcs1), 256, Cancel.Token);
            // The 245 bytes are split as follows: bytes 0–121 form the write key and bytes 122–243
            // the read key. Byte 244 gives both start positions, the low four bits for writing and
            // the high four for reading; 0x3A, for example, gives write position 10 and read
            // position 3.
            WriteCryptKey = Key.Take(122).ToArray();
            ReadCryptKey = Key.Skip(122).Take(122).ToArray();
            WriteCryptPos = Key[244] & 0xF;
            ReadCryptPos = Key[244] >> 4;
            // Listening starts only after all four values are set, so the keys are in place before
            // any message is read.
            await ListenOn(Read);
        });
    }
}

/// <summary>
/// Tests sharing this collection name run one after another, never in parallel with each other.
/// </summary>
[Collection("connect.core statics")]
public class ComBaseTests
{
    /// <summary>
    /// Upper bound for each wait, so a stuck pipe fails the test instead of hanging it.
    /// </summary>
    private static readonly TimeSpan Frist = TimeSpan.FromSeconds(20);

    /// <summary>
    /// Opens the session's discovery pipe and one in/out pair, hands the pair's id to the client
    /// and lets Client.TryConnect do the rest.
    /// </summary>
    private static async Task<(Client Client, Gegenstelle Server, List<Exception> Fehler)> Verbinden()
    {
        // Eight uppercase hex characters from a new GUID give each test's in/out pipe pair its own
        // names.
        var Id = Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();
        // The discovery pipe name depends only on the session ID and allows one instance; the
        // client connects here first to learn which pair to use.
        using var Erkennung = new NamedPipeServerStream($"Priletra.OutlookSync.v1_{Process.GetCurrentProcess().SessionId}", PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        var Server = new Gegenstelle(
            new NamedPipeServerStream("Priletra.OutlookSync.v1_in_" + Id, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous),
            new NamedPipeServerStream("Priletra.OutlookSync.v1_out_" + Id, PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous));
        // Writes the ID as ASCII once the client has connected; this runs beside TryConnect, which
        // waits for it.
        var IdSenden = Task.Run(async () =>
        {
            await Erkennung.WaitForConnectionAsync();
            await Erkennung.WriteAsync(Encoding.ASCII.GetBytes(Id));
        });
        var Fehler = new List<Exception>();
        // The error callback can be called from pipe tasks, so additions to the list are guarded
        // by a lock.
        var Kunde = await Client.TryConnect(e => { lock (Fehler) Fehler.Add(e); return Task.CompletedTask; });
        await IdSenden;
        Assert.NotNull(Kunde);
        return (Kunde!, Server, Fehler);
    }

    [Fact]
    public async Task Client_and_server_talk_over_the_pipes()
    {
        var (Kunde, Server, Fehler) = await Verbinden();
        Server.AddRequestHandler<CalendarDataRequest, CalendarData[]>((_, _) => [new CalendarData("E1", "\\\\Postfach\\Kalender", "Kalender")]);
        SyncSettings? Erhalten = null;
        Server.AddRequestHandler<SyncSettings, bool>((s, _) => { Erhalten = s; return true; });
        // RunContinuationsAsynchronously keeps the awaiting test code off the thread that raises
        // RecievedSync.
        var Sync = new TaskCompletionSource<SyncData>(TaskCreationOptions.RunContinuationsAsynchronously);
        Kunde.RecievedSync += d => Sync.TrySetResult(d);
        Kunde.TokenRequested += r => Task.FromResult<string?>("Token-" + r.SessionID);

        var Kalender = Assert.Single(await Kunde.GetCalendarListAsync());
        // The ID is the entry ID followed by the path of the calendar the server handler returned.
        Assert.Equal("E1\\\\Postfach\\Kalender", Kalender.CalendarID);
        Assert.True(await Kunde.SendRequest<SyncSettings, bool>(new SyncSettings { SyncID = 4, CalendarID = Kalender.CalendarID, AccessToken = "a", ResourceID = 9 }, true));
        Assert.Equal((4, "E1\\\\Postfach\\Kalender", true), (Erhalten!.SyncID, Erhalten.CalendarID, Erhalten.OneTime));
        // Requests also run from server to client: the client's TokenRequested handler answers
        // with the session ID 5 appended.
        Assert.Equal("Token-5", await Server.SendRequest<RequestToken, string>(new RequestToken(5), true));

        Exception Ausnahme;
        // The exception is thrown and caught so that it carries a stack trace.
        try { throw new InvalidOperationException("Outlook antwortet nicht", new IOException("Pipe")); }
        catch (Exception e) { Ausnahme = e; }
        await Server.SendMessage(new SyncData { SyncID = 4, Exception = Ausnahme, SyncedEntryCount = 3 });
        var Daten = await Sync.Task.WaitAsync(Frist);
        Assert.Equal((4, 3), (Daten.SyncID, Daten.SyncedEntryCount));
        // The exception arrives as a DeserializedException that records the original type and
        // keeps the message and the inner exception.
        var Fehlerbild = Assert.IsType<ComBase.ExceptionConverter.DeserializedException>(Daten.Exception);
        Assert.Equal((typeof(InvalidOperationException), "Outlook antwortet nicht", "Pipe"), (Fehlerbild.ExceptionType, Fehlerbild.Message, Fehlerbild.InnerException!.Message));
        // a round trip after the message, so the client's answer to it is written before the pipes close
        Assert.True(await Server.SendRequest<bool, bool>(true, true));

        Server.CancelListening();
        // Cancelling the server's listening must also end the client's run.
        await Kunde.RunTask.WaitAsync(Frist);
        await Server.Lauf.WaitAsync(Frist);
        Assert.Empty(Fehler);
    }

    [Fact]
    public async Task Many_requests_in_flight_get_their_own_answers()
    {
        var (Kunde, Server, Fehler) = await Verbinden();
        // A delay of x mod 7 ms makes answers finish out of order; 7, for example, waits 0 ms and
        // returns before 6, which waits 6 ms.
        Server.AddRequestHandler<int, int>(async (x, _) => { await Task.Delay(x % 7); return x * 2; });

        // All 600 requests are sent before any answer is awaited, so each answer must be matched
        // to its own request.
        var Antworten = await Task.WhenAll(Enumerable.Range(1, 600).Select(x => Kunde.SendRequest<int, int>(x, true))).WaitAsync(Frist);

        Assert.Equal(Enumerable.Range(1, 600).Select(x => x * 2), Antworten);
        Kunde.Dispose();
        await Kunde.RunTask.WaitAsync(Frist);
        await Server.Lauf.WaitAsync(Frist);
        Assert.Empty(Fehler);
    }

    [Fact]
    public async Task Messages_of_any_length_arrive_whole()
    {
        var (Kunde, Server, _) = await Verbinden();
        Server.AddRequestHandler<string, string>((s, _) => s);

        // The echo handler must return every length unchanged, from empty through 127 and 128
        // characters up to 300,000.
        foreach (var Länge in new[] { 0, 127, 128, 20_000, 300_000 })
        {
            var Text = new string('ä', Länge);
            Assert.Equal(Text, await Kunde.SendRequest<string, string>(Text, true));
        }
        Server.CancelListening();
        await Kunde.RunTask.WaitAsync(Frist);
    }

    [Fact]
    public async Task Handlers_chain_and_unhandled_requests_answer_null()
    {
        var (Kunde, Server, _) = await Verbinden();
        // The first handler starts from the seed ">" and the second receives the first one's
        // result, giving ">A" and then ">A|A".
        Server.AddRequestHandler<CalendarData, string>((c, vorher) => vorher + c.Name, ">");
        Server.AddRequestHandler<CalendarData, string>((c, vorher) => vorher + "|" + c.Name);

        Assert.Equal(">A|A", await Kunde.SendRequest<CalendarData, string>(new CalendarData("E", "\\P", "A"), true));
        // No handler is registered for SyncInfo, so the request is answered with null instead of
        // failing.
        Assert.Null(await Kunde.SendRequest<SyncInfo, string>(new SyncInfo(), true));
        Server.ClearRequestHandlers<CalendarData>();
        Assert.Null(await Kunde.SendRequest<CalendarData, string>(new CalendarData("E", "\\P", "A"), true));
        Server.CancelListening();
        await Kunde.RunTask.WaitAsync(Frist);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Exceptions_survive_json_thrown_or_not(bool Geworfen)
    {
        Exception Ausnahme = new ArgumentException("Falsch", new FormatException("innen"));
        if (Geworfen)
            try { throw Ausnahme; } catch (Exception e) { Ausnahme = e; }
        var Optionen = new JsonSerializerOptions { Converters = { new ComBase.TypeConverter(), new ComBase.ExceptionConverter() } };

        // Serializes with ComBase's TypeConverter and ExceptionConverter and reads the result back
        // as a plain Exception, which yields a DeserializedException.
        var Zurück = (ComBase.ExceptionConverter.DeserializedException)JsonSerializer.Deserialize<Exception>(JsonSerializer.Serialize(Ausnahme, Optionen), Optionen)!;

        Assert.Equal((typeof(ArgumentException), "Falsch", Ausnahme.HResult), (Zurück.ExceptionType, Zurück.Message, Zurück.HResult));
        Assert.Equal((Ausnahme.StackTrace, Ausnahme.Source), (Zurück.StackTrace, Zurück.Source));
        Assert.Equal("innen", Zurück.InnerException!.Message);
    }

    [Theory]
    [InlineData("E1\\\\Postfach\\Kalender", "E1", "\\\\Postfach\\Kalender", "Kalender")]
    [InlineData("\\\\Postfach\\Kalender\\", "", "\\\\Postfach\\Kalender", "Kalender")]
    [InlineData("E1", "E1", "", "")]
    public void Calendar_ids_split_into_entry_path_and_name(string Id, string EntryID, string Path, string Name)
    {
        // The ID E1\\Postfach\Kalender splits before the double backslash into entry E1, path
        // \\Postfach\Kalender and name Kalender. A trailing backslash is dropped from the path,
        // and an ID without backslashes is all entry ID.
        var Kalender = new CalendarData(Id);

        Assert.Equal((EntryID, Path, Name), (Kalender.EntryID, Kalender.Path, Kalender.Name));
    }

    [Theory]
    [InlineData("K", "T", 1, false)]
    [InlineData(" ", "T", 1, true)]
    [InlineData("K", null, 1, true)]
    [InlineData("K", "T", 0, true)]
    public void Empty_settings_stop_the_sync(string? CalendarID, string? AccessToken, int ResourceID, bool Leer)
    {
        // A blank CalendarID, a null AccessToken or a ResourceID of 0 each make the settings count
        // as empty.
        Assert.Equal(Leer, new SyncSettings { CalendarID = CalendarID, AccessToken = AccessToken, ResourceID = ResourceID }.IsEmpty());
    }
}
