/*
 * Exercises the gRPC communication service through ServiceCom connections. Calls through
 * ServiceCom must succeed, while a raw channel without a valid bearer token is refused. Concurrent
 * token registration and listing must lose no entries. Commands must reach only the subscribers
 * their Receiver chooses. Subscribers open a duplex call through Abonnieren, Naechstes reads the
 * next command from such a call, and completing the request stream ends the subscription. Origins
 * built with Herkunft name an app and a process id, which the receivers are matched against.
 */
using System.Net.Sockets;
using Grpc.Core;
using Grpc.Net.Client;
using Priletra.Service;
using Priletra.Service.Model;
using static BackEnd.Tests.Part032.CommunicationService;

namespace BackEnd.Tests.Part032;

[Collection(nameof(CommunicationService))]
public class CommunicationServiceTests
{
    /// <summary>
    /// Process ids used only as values in origins and receivers.
    /// </summary>
    private const int LifePid = 932001, TextPid = 932002, ShellPid = 932003;

    [Fact]
    public async Task ServiceAnswersServiceComAndRefusesCallsWithoutItsBearerToken()
    {
        using var Com = new ServiceCom();
        // The same request through ServiceCom's client succeeds, so the refusals below come from
        // the missing or wrong token alone.
        var Antwort = await Com.Client.RequestTokensAsync(new TokenListRequest { Origin = Herkunft("Priletra.shell", ShellPid), WindowsUserSID = "S-1-5-21-032" });
        Assert.True(Antwort.Success);

        // First no Authorization header at all, then a bearer token the service did not issue.
        foreach (var Kopf in new[] { null, "Bearer abc.def.ghi" })
        {
            // Every connection goes to the service's Unix socket at SocketPfad. The callback
            // ignores the address, so the host in the channel URL is never resolved.
            using var Handler = new SocketsHttpHandler
            {
                ConnectCallback = async (_, ct) =>
                {
                    var Verbindung = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
                    await Verbindung.ConnectAsync(new UnixDomainSocketEndPoint(SocketPfad), ct);
                    // The stream owns the socket and closes it when it is disposed.
                    return new NetworkStream(Verbindung, true);
                }
            };
            using var Kanal = GrpcChannel.ForAddress("http://localhost", new GrpcChannelOptions { HttpHandler = Handler });
            // null sends the call with no extra headers.
            var Kopfzeilen = Kopf == null ? null : new Metadata { { "Authorization", Kopf } };
            var Fehler = await Assert.ThrowsAsync<RpcException>(() =>
                new AppService.AppServiceClient(Kanal).RequestTokensAsync(new TokenListRequest { Origin = Herkunft("Priletra.shell", ShellPid) }, Kopfzeilen).ResponseAsync);
            Assert.Equal(StatusCode.Unauthenticated, Fehler.StatusCode);
        }
    }

    /// <summary>
    /// Apps register tokens while others list them; every call answers and every token is listed.
    /// </summary>
    [Fact]
    public async Task TokensRegisteredWhileOthersListThemAreAllListed()
    {
        using var Com = new ServiceCom();
        const string Sid = "S-1-5-21-032-2";
        // Four tasks register 250 tokens each, all with the same name and value, while four other
        // tasks list them.
        var Anmelden = Enumerable.Range(0, 4).Select(_ => Task.Run(async () =>
        {
            for (var i = 0; i < 250; i++)
                await Com.Client.RegisterTokenAsync(new TokenInfoRequest
                {
                    Origin = Herkunft("Priletra.text", TextPid),
                    Token = new TokenInfo { Name = "Kurs", Token = "abc", WindowsUserSID = Sid, ValidTo = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(DateTime.UtcNow.AddHours(1)) },
                });
        }));
        var Auflisten = Enumerable.Range(0, 4).Select(_ => Task.Run(async () =>
        {
            for (var i = 0; i < 250; i++)
                Assert.True((await Com.Client.RequestTokensAsync(new TokenListRequest { Origin = Herkunft("Priletra.shell", ShellPid), WindowsUserSID = Sid })).Success);
        }));
        // Any failed call fails WhenAll and with it the test.
        await Task.WhenAll(Anmelden.Concat(Auflisten));

        var Liste = await Com.Client.RequestTokensAsync(new TokenListRequest { Origin = Herkunft("Priletra.shell", ShellPid), WindowsUserSID = Sid });
        // 4 × 250 = 1000, so every registration is kept as its own entry and none is merged or
        // lost.
        Assert.Equal(1000, Liste.Tokens.Count);
    }

    /// <summary>
    /// The shell's Navigate request (receiver type left unset, name and process id given) reaches
    /// Priletra.life only; a subscriber that ends its stream is dropped.
    /// </summary>
    [Fact]
    public async Task NavigateFromShellReachesLifeAndEndedStreamIsDropped()
    {
        using ServiceCom Life = new(), Text = new(), Shell = new();
        // Both subscriptions are open before any command is sent.
        var LifeCall = await Abonnieren(Life, Herkunft("Priletra.life", LifePid));
        var TextCall = await Abonnieren(Text, Herkunft("Priletra.text", TextPid));

        var Antwort = await Shell.RequestCommandAsync(new CommandRequest
        {
            Origin = Herkunft("Priletra.shell", ShellPid),
            Receiver = new Receiver { Name = "Priletra.life", ProcessId = LifePid },
            Command = new Command { Id = Commands.Navigate, CommandParameter = "priletra://app.priletra.life/Auftrag/m1/a2" },
        });
        Assert.True(Antwort.Success);
        var Empfangen = await Naechstes(LifeCall);
        Assert.Equal(Commands.Navigate, Empfangen.Id);
        Assert.Equal("priletra://app.priletra.life/Auftrag/m1/a2", Empfangen.CommandParameter);

        // Completing the request side ends the subscription. The service must then close the
        // response stream within Frist.
        await LifeCall.RequestStream.CompleteAsync();
        Assert.False(await LifeCall.ResponseStream.MoveNext(new CancellationTokenSource(Frist).Token));

        // This broadcast is sent after Life's subscription has ended.
        await Shell.RequestCommandAsync(new CommandRequest
        {
            Origin = Herkunft("Priletra.shell", ShellPid),
            Receiver = new Receiver { Type = ReceiverTypes.All },
            Command = new Command { Id = Commands.CustomCommand, CustomCommand = "Marke" },
        });
        // Text's first message is the marker, so the Navigate never reached it.
        Assert.Equal("Marke", (await Naechstes(TextCall)).CustomCommand);
        await TextCall.RequestStream.CompleteAsync();
        Assert.False(await TextCall.ResponseStream.MoveNext(new CancellationTokenSource(Frist).Token));
    }

    /// <summary>
    /// Each row holds the sender, the receiver type, a name pattern, a process id and the one
    /// subscriber expected to get the command. ^Priletra\.te matches only Priletra.text. The last
    /// row broadcasts from Life, and only Text gets it because the sender is skipped.
    /// </summary>
    public static TheoryData<string, ReceiverTypes, string?, int?, string> Auswahl => new()
    {
        { "Priletra.shell", ReceiverTypes.PriletraLife, null, null, "Priletra.life" },
        { "Priletra.shell", ReceiverTypes.PriletraNoneLife, null, null, "Priletra.text" },
        { "Priletra.shell", ReceiverTypes.CustomReceiver, "^Priletra\\.te", null, "Priletra.text" },
        { "Priletra.shell", ReceiverTypes.ProcessId, null, LifePid, "Priletra.life" },
        { "Priletra.life", ReceiverTypes.All, null, null, "Priletra.text" },
    };

    /// <summary>
    /// A command goes only to the subscribers its receiver chooses and never back to its origin;
    /// a broadcast marker sent after it shows what each subscriber got.
    /// </summary>
    [Theory]
    [MemberData(nameof(Auswahl))]
    public async Task CommandReachesOnlyChosenSubscriber(string Absender, ReceiverTypes Typ, string? Name, int? Pid, string Erwartet)
    {
        using ServiceCom Life = new(), Text = new(), Shell = new();
        var Abos = new Dictionary<string, AsyncDuplexStreamingCall<SubscribeRequest, CommandResponse>>
        {
            ["Priletra.life"] = await Abonnieren(Life, Herkunft("Priletra.life", LifePid)),
            ["Priletra.text"] = await Abonnieren(Text, Herkunft("Priletra.text", TextPid)),
        };
        var Empfaenger = new Receiver { Type = Typ };
        // Name and ProcessId are set only when the row gives them; otherwise they keep their
        // defaults.
        if (Name != null) Empfaenger.Name = Name;
        if (Pid != null) Empfaenger.ProcessId = Pid.Value;
        // Rows with Life as sender send from Life's own connection; all others send from Shell.
        var Von = Absender == "Priletra.life" ? Life : Shell;

        await Von.RequestCommandAsync(new CommandRequest
        {
            Origin = Herkunft(Absender, Absender == "Priletra.life" ? LifePid : ShellPid),
            Receiver = Empfaenger,
            Command = new Command { Id = Commands.Close },
        });
        // The marker goes to all subscribers after the command, so wherever both were sent it
        // arrives behind the command.
        await Shell.RequestCommandAsync(new CommandRequest
        {
            Origin = Herkunft("Priletra.shell", ShellPid),
            Receiver = new Receiver { Type = ReceiverTypes.All },
            Command = new Command { Id = Commands.CustomCommand, CustomCommand = "Marke" },
        });

        foreach (var (App, Call) in Abos)
        {
            // The chosen subscriber must see Close before the marker. Any other subscriber must
            // see the marker first, which shows that Close passed it by.
            if (App == Erwartet)
                Assert.Equal(Commands.Close, (await Naechstes(Call)).Id);
            Assert.Equal("Marke", (await Naechstes(Call)).CustomCommand);
            // Each subscription is ended before the connections are disposed.
            await Call.RequestStream.CompleteAsync();
        }
    }
}
