using System.Net.Sockets;

namespace Priletra.life.Ziele;

internal static class InternetConnections
{
    /// <summary>
    /// True when a TCP connection to the host's port opens within the timeout.
    /// </summary>
    internal static bool PingHost(string Host, int Port, int TimeoutMs = 3000)
    {
        try
        {
            using var client = new TcpClient();
            return client.ConnectAsync(Host, Port).Wait(TimeoutMs) && client.Connected;
        }
        catch (System.Exception)
        {
            return false;
        }
    }
}
