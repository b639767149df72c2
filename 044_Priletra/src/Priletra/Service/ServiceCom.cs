/*
 * Wraps a gRPC AppService client whose HTTP/2 traffic runs over the named pipe from
 * NamedPipeConnectionFactory. Every call passes through an interceptor that carries a generated
 * JWT. The constructor builds the handler, then the channel, then the intercepted client, and last
 * records the current Windows user SID. RequestCommandAsync exposes the command RPC either as a
 * plain task or with a completion callback.
 */
using System.Net.Http;
using System.Security.Principal;
using Grpc.Core.Interceptors;
using Grpc.Net.Client;
using Raldero.Service.Rpc;
using Priletra.Service.Model;

namespace Priletra.Service;

public class ServiceCom : IDisposable
{
    private readonly GrpcChannel Channel;
    public readonly AppService.AppServiceClient Client;   

    public string? CurrentWindowsUserSID;

    public ServiceCom()
    {
        var connectionFactory = new NamedPipeConnectionFactory();

        var socketsHttpHandler = new SocketsHttpHandler
        {
            ConnectCallback = connectionFactory.ConnectAsync
        };

        // The host in the address has no effect on routing, because ConnectCallback replaces
        // socket dialing and every connection opens a pipe. The http scheme means HTTP/2 runs
        // without TLS over that pipe.
        Channel = GrpcChannel.ForAddress("http://localhost", new GrpcChannelOptions
        {
            HttpHandler = socketsHttpHandler
        });

        // Intercept the channel with your interceptor
        var interceptor = new AuthorizationInterceptor(JwtTokenGenerator.GenerateServiceJwtToken());
        // The JWT is generated once per ServiceCom instance and attached to every call made
        // through Client.
        Client = new AppService.AppServiceClient(Channel.Intercept(interceptor));

        // Get current Windows user when the client is initialized
        InitializeWindowsUserSID();
    }

    private void InitializeWindowsUserSID()
    {
        try
        {
            if (!OperatingSystem.IsWindows())
            {
                CurrentWindowsUserSID = null;
                return;
            }

            using var identity = WindowsIdentity.GetCurrent();
            // Holds the SID string, or null when the identity has no user. Any exception during
            // lookup also leaves null, so callers must handle a null SID on every platform.
            CurrentWindowsUserSID = identity.User?.Value;
        }
        catch
        {
            CurrentWindowsUserSID = null;
        }
    }

    /// <summary>
    /// The semantics of the call are fully asynchronous.
    /// The caller does not need to explicitly poll the RPC state until after the call has completed.
    /// </summary>
    public Task<CommandResponse> RequestCommandAsync(
        CommandRequest Message,
        CancellationToken CancellationToken = default)  => Client.RequestCommandAsync(Message, null, null, CancellationToken).ResponseAsync;

    public async Task RequestCommandAsync(
        CommandRequest Message,
        Action<Task<CommandResponse>> RequestCommandResponseHandler,
        CancellationToken CancellationToken = default)
    {
        var responseTask = RequestCommandAsync(Message, CancellationToken);

        // Awaiting first means the handler always receives an already completed task. If the RPC
        // faults or is cancelled, the await throws and the handler is never called.
        await responseTask.ConfigureAwait(false);
        RequestCommandResponseHandler(responseTask);
    }

    /// <summary>
    /// Disposing the channel shuts down its connections, so Client cannot make calls afterwards.
    /// </summary>
    public void Dispose() => Channel.Dispose();        
}
