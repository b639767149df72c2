/*
 * Serves one connected client over its own pair of named pipes. The constructor registers handlers
 * for settings and calendar requests, then starts StartCommunication in the background. That task
 * waits for both pipes, exchanges keys through RSA and then listens. Settings messages start,
 * replace or stop SyncPair instances, one per SyncID, and those pairs report back through
 * SynchronisationStopped and SynchronisationDone. Disposal goes through the owning ComSystem,
 * which uses Status to decide whether the client may be removed.
 */
using Priletra.OutlookSync.Client;
using Priletra.OutlookSync.Client.Messages;
using Priletra.OutlookSync.Synchronisierung;
using System.Diagnostics;
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using static Raldero.OutlookSync.App;

namespace Priletra.OutlookSync.Systems.Com
{
    internal class ClientConnected : ComBase
    {
        /// <summary>
        /// Set from each received SyncSettings; while it is present, IsConnected can check this
        /// process instead of pinging the client.
        /// </summary>
        public int? ParentProcessID;

        private ComSystem? Parent;
        private bool disposed;
        /// <summary>
        /// Initialised at construction, so for the first 30 minutes IsConnected relies on the
        /// process check before any ping is needed.
        /// </summary>
        private DateTime LastCheckWithPing = DateTime.Now;

        public ClientConnected(ComSystem Parent, NamedPipeServerStream Read, NamedPipeServerStream Write, CancellationTokenSource CancelSource) : base(Read /* InProtocol */, Write /* OutProtocol */, CancelSource)
        {
            this.Parent = Parent;
            

            // The settings are processed only when no earlier handler has marked them handled, and
            // the reply is true either way.
            AddRequestHandler<SyncSettings, bool>(async (setting, handled) =>
            {
                if (!handled)
                {
                    await SettingsChanged(setting);
                }

                return true;
            });

            // The request content is ignored; the reply is the full calendar list, or null when
            // none is available.
            AddRequestHandler<CalendarDataRequest, CalendarData?[]?>((request, _) =>
            {
                return CalendarDataRequestRecieved(request);
            });

            // Not awaited, so the constructor returns while the pipes still wait for the client;
            // the handlers above are already registered by then.
            Task.Run(async () =>
            {
                await StartCommunication(Read, Write, CancelSource.Token);
            });
        }

        /// <summary>
        /// Active synchronisations keyed by SyncID, at most one per ID; every access locks the
        /// dictionary itself.
        /// </summary>
        private Dictionary<int, Priletra.OutlookSync.Synchronisierung.SyncPair> Synchronisierung = new Dictionary<int, Priletra.OutlookSync.Synchronisierung.SyncPair>();

        private CalendarData?[]? CalendarDataRequestRecieved(CalendarDataRequest CalendarDataRequest)
        {
            Log.Debug("ClientConnected::CalendarDataRequestRecieved()");
            var cal = Raldero.OutlookSync.Synchronisierung.CalendarManager.GetCalendarList();
            if (cal == null)
            {
                Log.Debug("ClientConnected::CalendarDataRequestRecieved() - Calendars null");
            }
            else
            {
                Log.Debug("ClientConnected::CalendarDataRequestRecieved() - Calendars count: " + cal.Length);
            }
            return cal;
        }
        public async Task SettingsChanged(SyncSettings Settings)
        {
            var r = JsonSerializer.Serialize(Settings);
            Log.Debug(r);
            ParentProcessID = Settings.ParentProcessID;
            // Empty settings mean stop: no pair is created, and the branch below removes any pair
            // stored under Settings.SyncID.
            var SyncData = Settings.IsEmpty() ? null : await SyncPair.CreateSynchronisation(this, Settings);
            if (SyncData != null)
            {
                Log.Info($"Neue Synchronisierungsanfrage #{SyncData.ID} ({SyncData.SyncID})");
            }
            // The removed or replaced pair is only picked up inside the lock and stopped after it,
            // so StopSyncLoop runs without holding the dictionary.
            SyncPair? StopSync = null;
            lock (Synchronisierung)
            {
                if (SyncData == null)
                {
                    if (Synchronisierung.ContainsKey(Settings.SyncID))
                    {
                        StopSync = Synchronisierung[Settings.SyncID];
                        Synchronisierung.Remove(Settings.SyncID);
                    }
                }
                else
                {
                    if (Synchronisierung.ContainsKey(SyncData.SyncID))
                    {
                        StopSync = Synchronisierung[SyncData.SyncID];
                        Synchronisierung[SyncData.SyncID] = SyncData;
                    }
                    else
                    {
                        Synchronisierung.Add(SyncData.SyncID, SyncData);
                    }
                }
            }
            if (StopSync != null)
            {
                Log.Info($"Alte Synchronisierungsanfrage #{StopSync.ID} {(SyncData != null ? "ersetzt" : "gestoppt")}");
                StopSync.StopSyncLoop();
            }
            if (SyncData != null)
            {
                // Not awaited, so SettingsChanged returns as soon as the new loop is launched.
                _ = SyncData.Synchronize();
                Log.Info($"Synchronisierungsanfrage #{SyncData.ID} gestartet");
            }
        }

        public void SynchronisationStopped(SyncPair sync)
        {
            lock (Synchronisierung)
            {
                if (Synchronisierung.ContainsKey(sync.SyncID))
                {
                    // The entry is removed only if it is still this instance, so a pair that
                    // SettingsChanged already replaced cannot remove its successor.
                    if (Synchronisierung[sync.SyncID] == sync)
                    {
                        Synchronisierung.Remove(sync.SyncID);
                    }
                }
            }
        }

        public async Task SynchronisationDone(SyncData data)
        {
            await SendMessage(data);
        }

        public ComStatus Status { get; set; }

        public async Task StartCommunication(NamedPipeServerStream ReadStream, NamedPipeServerStream WriteStream, CancellationToken token)
        {
            try
            {
                Log.Debug("Warte auf Verbindung von Client");
                await ReadStream.WaitForConnectionAsync(token);
                await WriteStream.WaitForConnectionAsync(token);
                var Encoding = System.Text.Encoding.ASCII;
                // The first message from the client is its RSA public key as an XML string, read
                // as ASCII.
                var Initial = Encoding.GetString(await RecieveBuffer(token));

                // Create rsa wich public key
                var rsa = RSA.Create();
                rsa.FromXmlString(Initial);

                // Creating random data to share the crypt keys
                var cryptKey = new byte[245];
                RandomNumberGenerator.Fill(cryptKey);
                var cryptData = rsa.Encrypt(cryptKey, RSAEncryptionPadding.Pkcs1);
                await WriteBytes(cryptData, 256, token);

                // Bytes 0–121 become the write key and bytes 122–243 the read key. Byte 244 sets
                // the start positions: its low four bits for writing and its high four bits for
                // reading. For example, 0xA7 gives WriteCryptPos 7 and ReadCryptPos 10.
                WriteCryptKey = cryptKey.Take(122).ToArray();
                ReadCryptKey = cryptKey.Skip(122).Take(122).ToArray();
                WriteCryptPos = (cryptKey[244] & 0b1111) % 122;
                ReadCryptPos = (cryptKey[244] >> 4) % 122;
                if (!token.IsCancellationRequested)
                {
                    Log.Debug("Client-Verbindung hergestellt");
                    Status = ComStatus.ConnectionEstablished;
                    await ListenOn(ReadStream);
                }
                else
                {
                    Log.Debug("Client-Verbindung abgebrochen");
                }
            }
            catch (Exception ex)
            {
                Log?.Error(ex, "Fehler bei der Verbindung mit dem Client");
            }
            finally
            {
                // Only a connection that never reached ConnectionEstablished closes and disposes
                // its streams here.
                if (Status == ComStatus.WaitForConnection)
                {
                    ReadStream.Close();
                    ReadStream.Dispose();
                    WriteStream.Close();
                    WriteStream.Dispose();
                }
                Log.Debug("Client-Verbindung geschlossen");
                // Status must be ConnectionClosed before Dispose, because ComSystem.RemoveClient
                // removes only a closed client and refuses an established one.
                Status = ComStatus.ConnectionClosed;
                Dispose();
            }
        }

        public enum ComStatus
        {
            WaitForConnection,
            ConnectionEstablished,
            ConnectionClosed
        }

        internal async Task<bool> IsConnected()
        {
            // Within 30 minutes of the last ping, the parent process is checked instead. An exited
            // process gives false, while a missing one makes GetProcessById throw, which falls
            // through to a ping.
            if (ParentProcessID != null && LastCheckWithPing.AddMinutes(30) > DateTime.Now)
            {
                try
                {
                    return !(Process.GetProcessById(ParentProcessID.Value)?.HasExited ?? true);
                }
                catch (Exception)
                {
                }
            }

            try
            {
                // The timestamp is reset before the ping, so the next 30 minutes use the process
                // check even if this ping fails. Any failure of the request counts as
                // disconnected.
                LastCheckWithPing = DateTime.Now;
                return await SendRequest<bool, bool>(true, true);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Called by ComSystem.RemoveClient for a client still waiting. Marking it closed first
        /// lets the nested Dispose reach RemoveClient's closed branch, which removes and disposes
        /// the client.
        /// </summary>
        public bool StopWaitingTask()
        {
            switch (Status)
            {
                case ComStatus.WaitForConnection:
                    Log.Debug("Client-Verbindung abgebrochen");
                    Status = ComStatus.ConnectionClosed;
                    Dispose();
                    return Status == ComStatus.ConnectionEstablished ? false : true;
                default:
                    return Status == ComStatus.ConnectionClosed;
            }
        }

        public override void Dispose()
        {
            // disposed becomes true only once the parent confirms removal. An established client
            // therefore stays alive, and a later Dispose call tries again.
            if (!disposed)
            { 
                disposed = Parent.RemoveClient(this);
                if (disposed)
                {
                    Parent = null;
                    base.Dispose();
                }
            }
        }
    }
}
