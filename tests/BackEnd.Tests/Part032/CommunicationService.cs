/*
 * Starts the built communication service with dotnet exec and waits until its Unix socket file
 * appears. One instance serves a whole xUnit collection through the collection fixture. Herkunft,
 * Abonnieren and Naechstes are shared helpers: they build a request origin, subscribe the way the
 * apps do and read the next command with a time limit. Dispose kills the process and removes the
 * socket file so the next run starts clean.
 */
using System.Diagnostics;
using Grpc.Core;
using Priletra.Service;
using Priletra.Service.Model;

namespace BackEnd.Tests.Part032;

/// <summary>
/// The built communication service (dotnet exec) on its unix socket in the temp folder, where
/// ServiceCom looks for it on Linux.
/// </summary>
public sealed class CommunicationService : IDisposable
{
    /// <summary>
    /// Fixed path in the temp folder, so only one service instance per machine can use it at a
    /// time.
    /// </summary>
    public static readonly string SocketPfad = Path.Combine(Path.GetTempPath(), "PriletraCommunicationServicePipe.tmp");
    /// <summary>
    /// Limits both the wait for start-up and each single read of a command.
    /// </summary>
    public static readonly TimeSpan Frist = TimeSpan.FromSeconds(20);
    private readonly Process Dienst;

    public CommunicationService()
    {
        // Removes a leftover socket first, so the existence check below only passes once the new
        // process has created it.
        File.Delete(SocketPfad);
        Dienst = Process.Start(new ProcessStartInfo("dotnet", ["exec", Path.Combine(AppContext.BaseDirectory, "Priletra.WindowsService.Communication.dll")])
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        })!;
        // Output is redirected and read with handlers that do nothing. This drains both pipes so
        // the child never blocks on a full buffer.
        Dienst.OutputDataReceived += (_, _) => { };
        Dienst.ErrorDataReceived += (_, _) => { };
        Dienst.BeginOutputReadLine();
        Dienst.BeginErrorReadLine();
        var Ende = DateTime.UtcNow + Frist;
        // Polls every 100 ms and stops early if the process exits, so a crash fails quickly
        // instead of after the full 20 seconds.
        while (!File.Exists(SocketPfad) && !Dienst.HasExited && DateTime.UtcNow < Ende)
            Thread.Sleep(100);
        if (!File.Exists(SocketPfad))
            throw new InvalidOperationException("communication service did not start");
    }

    /// <summary>
    /// Every origin claims version 1.0. The name and process id are what routing looks at.
    /// </summary>
    public static RequestOrigin Herkunft(string Name, int ProcessId) => new() { Name = Name, Version = "1.0", ProcessId = ProcessId };

    /// <summary>
    /// Subscribes as the apps do and checks the greeting that comes first.
    /// </summary>
    public static async Task<AsyncDuplexStreamingCall<SubscribeRequest, CommandResponse>> Abonnieren(ServiceCom Com, RequestOrigin Origin)
    {
        // The greeting is read before the call is returned, so callers' first Naechstes sees only
        // commands sent after subscribing.
        var Call = Com.Client.Subscribe();
        await Call.RequestStream.WriteAsync(new SubscribeRequest { Origin = Origin });
        var Gruss = await Naechstes(Call);
        Assert.Equal(Commands.Hello, Gruss.Id);
        return Call;
    }

    public static async Task<Command> Naechstes(AsyncDuplexStreamingCall<SubscribeRequest, CommandResponse> Call)
    {
        // Each read has its own 20-second token, so a missing command fails the test instead of
        // hanging it.
        using var Abbruch = new CancellationTokenSource(Frist);
        Assert.True(await Call.ResponseStream.MoveNext(Abbruch.Token));
        Assert.True(Call.ResponseStream.Current.Success);
        return Call.ResponseStream.Current.Command;
    }

    /// <summary>
    /// Killing is needed because the service does not stop by itself. The socket file is removed
    /// afterwards so a later start does not find a stale one.
    /// </summary>
    public void Dispose()
    {
        Dienst.Kill();
        Dienst.WaitForExit();
        Dienst.Dispose();
        File.Delete(SocketPfad);
    }
}

/// <summary>
/// Every test class marked with this collection shares one service process and runs one after
/// another.
/// </summary>
[CollectionDefinition(nameof(CommunicationService))]
public class CommunicationServiceCollection : ICollectionFixture<CommunicationService> { }
