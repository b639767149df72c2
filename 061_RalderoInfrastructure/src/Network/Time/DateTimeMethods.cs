using System;
using System.Net;
using System.Net.Sockets;

namespace Raldero.Infrastructure.Network.Time
{
    /// <summary>
    /// Server time over SNTP (RFC 4330). NtpServer names the time server; while it is not set,
    /// GetServerTime returns null and QlDataContext asks the database instead.
    /// </summary>
    public static class DateTimeMethods
    {
        public static string NtpServer { get; set; }

        /// <summary>
        /// Local time from one SNTP request, or null without a server. Socket errors and timeouts
        /// are thrown to the caller.
        /// </summary>
        public static DateTime? GetServerTime(int SendTimeout, int ReceiveTimeout)
        {
            if (string.IsNullOrEmpty(NtpServer))
            {
                return null;
            }
            var request = new byte[48];
            // LI = 0, version 3, mode 3 (client)
            request[0] = 0x1B;
            var address = Dns.GetHostAddresses(NtpServer)[0];
            using var socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            socket.SendTimeout = SendTimeout;
            socket.ReceiveTimeout = ReceiveTimeout;
            socket.Connect(new IPEndPoint(address, 123));
            socket.Send(request);
            var reply = new byte[48];
            socket.Receive(reply);
            // transmit timestamp: seconds and fraction since 1900-01-01, big endian, at offset 40
            ulong seconds = (ulong)reply[40] << 24 | (ulong)reply[41] << 16 | (ulong)reply[42] << 8 | reply[43];
            ulong fraction = (ulong)reply[44] << 24 | (ulong)reply[45] << 16 | (ulong)reply[46] << 8 | reply[47];
            var milliseconds = seconds * 1000 + fraction * 1000 / 0x100000000UL;
            return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds).ToLocalTime();
        }
    }
}
