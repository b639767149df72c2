/*
 * Starts the Python XML-RPC service script as a child process on a free local port, passing it the
 * client's license number and secret, and sends the client's static endpoint to it. xUnit creates
 * one instance for the "RemoteSupport" collection and disposes it after the collection's last
 * test, which kills the process and waits for it to exit.
 */
using System.Diagnostics;
using Raldero.RemoteSupport.Providers;

namespace BackEnd.Tests.Part008;

/// <summary>
/// Starts the XML-RPC stand-in (stubs/RemoteSupportService) on 127.0.0.1 with a free port and
/// points FastViewerClient.EndpointAddress at it.
/// </summary>
public sealed class RemoteSupportServiceFixture : IDisposable
{
    private readonly Process process;

    public string BaseUrl { get; }

    public RemoteSupportServiceFixture()
    {
        var port = StandInProcess.FreePort();

        process = StandInProcess.Start("python3", [StandInProcess.FindStub("RemoteSupportService/remote_support_service.py"), "--port", port.ToString(),
            "--license-no", FastViewerClient.LicenseNo, "--license-password", FastViewerClient.LicenseSec], port);
        BaseUrl = $"http://127.0.0.1:{port}";
        // The client posts to this path under BaseUrl; BaseUrl itself stays without it.
        FastViewerClient.EndpointAddress = BaseUrl + "/xmlrpcsecure";
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
        process.Dispose();
    }
}

[CollectionDefinition("RemoteSupport")]
public class RemoteSupportCollection : ICollectionFixture<RemoteSupportServiceFixture> { }
