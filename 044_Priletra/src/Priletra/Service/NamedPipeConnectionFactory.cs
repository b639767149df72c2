/*
 * Supplies the connections behind a SocketsHttpHandler, over a local named pipe instead of TCP, so
 * the gRPC channel's HTTP/2 traffic reaches the local service. ConnectAsync creates a new pipe
 * stream for each call. Connect reuses the single stream built in the constructor. Dispose and
 * DisposeAsync release only that constructor stream, never the streams handed out by ConnectAsync,
 * which belong to the HTTP handler.
 */
using System.IO.Pipes;
using System.Security.Principal;

namespace Priletra.Service;

public class NamedPipeConnectionFactory : IDisposable
{
    public readonly string ServerName = ".";
    private const string PipeName = "PriletraCommunicationServicePipe";
    private const int ConnectionTimeout = 5000; // Timeout after 5 seconds

    private readonly NamedPipeClientStream _clientStream;

    public NamedPipeConnectionFactory()
    {
        _clientStream = CreateClientStream();
    }

    /// <summary>
    /// On Windows the bare pipe name is used. On other systems .NET backs pipes with Unix domain
    /// sockets, so an absolute path in the temp directory fixes where the socket lives. Anonymous
    /// impersonation stops the server from acting with the client's identity.
    /// </summary>
    private NamedPipeClientStream CreateClientStream() => new NamedPipeClientStream(
        ServerName,
        OperatingSystem.IsWindows() ? PipeName : Path.Combine(Path.GetTempPath(), PipeName + ".tmp"),
        PipeDirection.InOut,
        PipeOptions.WriteThrough | PipeOptions.Asynchronous, impersonationLevel: TokenImpersonationLevel.Anonymous);

    public Stream Connect(
        System.Net.Http.SocketsHttpConnectionContext _,
        CancellationToken cancellationToken = default)
    {
        try
        {      
            // Blocks for up to ConnectionTimeout, 5000 ms; a timeout or other failure propagates
            // unchanged to the caller.
            _clientStream.Connect(ConnectionTimeout);
            return _clientStream;
        }
        catch
        {
            throw;
        }
    }

    public async ValueTask<Stream> ConnectAsync(
        System.Net.Http.SocketsHttpConnectionContext _,
        CancellationToken cancellationToken = default)
    {
        var clientStream = CreateClientStream();
        try
        {
            // The wait ends on success, after 5000 ms, or on cancellation. On any failure the new
            // stream is disposed before the exception is rethrown, so a failed attempt leaves no
            // open handle.
            await clientStream.ConnectAsync(ConnectionTimeout, cancellationToken)
                               .ConfigureAwait(false);
            return clientStream;
        }
        catch 
        {
            await clientStream.DisposeAsync().ConfigureAwait(false);
            throw;
        }
    }

    public void Dispose() => _clientStream.Dispose();

    public ValueTask DisposeAsync() => _clientStream.DisposeAsync();
}
