/*
 * Accepts clients of the current session through a discovery pipe and gives each one a private
 * pipe pair. TryGetSystem creates the discovery pipe and returns null if that fails. ComTask then
 * loops: a client connects, an 8-character ID is generated, and a ClientConnected is created with
 * input and output pipes named after that ID. The ID is written back to the client, and the
 * discovery pipe is replaced by a fresh one. A watchdog task cancels the loop once no connected
 * client remains, which ends ComTask.
 */
using Priletra.OutlookSync.Systems.Com;
using System.Diagnostics;
using System.IO.Pipes;
using System.Text;

namespace Priletra.OutlookSync.Systems
{
    internal class ComSystem
    {
        private readonly List<ClientConnected> Clients = new List<ClientConnected>();
        /// <summary>
        /// A named system mutex, so creating the discovery pipe is serialised across processes as
        /// well as threads.
        /// </summary>
        private readonly Mutex PipeMutex = new Mutex(false, "Priletra.OutlookSync");
        private readonly Random random = new Random();
        /// <summary>
        /// Tells the catch blocks whether the mutex is held at the moment and must be released.
        /// </summary>
        private bool PipeMutexLocked = false;
        private readonly bool Running = true;
        private NamedPipeServerStream pipeServer;

        private ComSystem()
        {
        }

        /// <summary>
        /// Draws from 36 values, e.g. 3 gives 51 ('3') and 12 gives 12 − 10 + 65 = 67 ('C').
        /// </summary>
        private string RandomString(int length)
        {
            return new string(Enumerable.Range(0, length)
                                        .Select(_ => random.Next(36))
                                        .Select(x => x < 10 ? x + 48 : x - 10 + 65) // if value is < 10 it represent a number (0-9) otherwise it's a letter (A-Z)
                                        .Select(x => (char)x)
                                        .ToArray());
        }



        /// <summary>
        /// Returns true when the client is no longer tracked. A client not in the list counts as
        /// removed, a closed one is removed and disposed, and a waiting one is stopped. An
        /// established one is kept, which makes ClientConnected.Dispose leave it undisposed.
        /// </summary>
        public bool RemoveClient(ClientConnected client)
        {
            if (Clients.Contains(client))
            {
                switch (client.Status)
                {
                    case ClientConnected.ComStatus.ConnectionEstablished:
                        return false;
                    case ClientConnected.ComStatus.ConnectionClosed:
                        Clients.Remove(client);
                        client.Dispose();
                        return true;
                    case ClientConnected.ComStatus.WaitForConnection:
                        return client.StopWaitingTask();
                    default:
                        throw new Exception("Unbekannter Status für den Client");
                }
            }
            return true;
        }

        public async Task ComTask()
        {
            var CancelSource = new CancellationTokenSource();
            try
            {
                // The 20-second delay gives the first client time to connect. Each pass snapshots
                // the list under a lock and asks only its first client, once per second, until
                // that client reports disconnected. The outer loop repeats while any client is
                // still listed.
                var checkNoClientsExists = Task.Run(async () =>
                {
                    await Task.Delay(20000);
                    do
                    {
                        var hasClient = Clients.Any();
                        while (hasClient)
                        {
                            hasClient = false;
                            ClientConnected[] clients;
                            lock (Clients)
                            {
                                clients = Clients.ToArray();
                            }
                            foreach (var client in clients)
                            {
                                hasClient = await client.IsConnected();
                                break;
                            }

                            await Task.Delay(1000);
                        }
                    }
                    while (Clients.Any());
                    Raldero.OutlookSync.App.Log?.Info("Keine Clients mehr vorhanden!");
                    // Cancelling makes the pending WaitForConnectionAsync throw; the catch below
                    // then skips logging because cancellation was requested, and ComTask returns.
                    CancelSource.Cancel();
                });
                while (Running)
                {
                    Raldero.OutlookSync.App.Log?.Debug("Warte auf Clients");
                    await pipeServer.WaitForConnectionAsync(CancelSource.Token);
                    // Retries with a fresh ID while creating the pipes fails before a client
                    // exists, for instance when a pipe of that name is already in use by its
                    // single allowed instance.
                    while (true)
                    {
                        var ID = RandomString(8);
                        var input = "Priletra.OutlookSync.v1_in_" + ID;
                        var output = "Priletra.OutlookSync.v1_out_" + ID;
                        ClientConnected? newClient = null;
                        try
                        {
                            newClient = new ClientConnected(this, new NamedPipeServerStream(input, PipeDirection.In, 1) /* InProtocol */, new NamedPipeServerStream(output, PipeDirection.Out, 1) /* OutProtocol */, new CancellationTokenSource());
                            Clients.Add(newClient);
                            Raldero.OutlookSync.App.Log?.Debug($"Pipe-Server #{ID} angelegt");
                            var pipeid = Encoding.ASCII.GetBytes(ID);
                            // Only the ID is sent on the discovery pipe; it identifies the pipe
                            // pair created above.
                            await pipeServer.WriteAsync(pipeid, 0, pipeid.Length); // Send Client ID to Client
                            break;
                        }
                        catch
                        {
                            if (newClient != null)
                            {
                                // The pipes were created, so the discovery client is gone; drop
                                // this client and reset the discovery pipe.
                                Clients.Remove(newClient);
                                newClient.Dispose();
                                break;
                            }
                        }
                    }
                    // Erkennungs-Pipe zurücksetzen
                    // um neue Clients zu erkennen
                    PipeMutexLocked = PipeMutex.WaitOne();
                    pipeServer.Close();
                    pipeServer = new NamedPipeServerStream($"Priletra.OutlookSync.v1_{Process.GetCurrentProcess().SessionId}", PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    PipeMutex.ReleaseMutex();
                    PipeMutexLocked = false;
                }
            }
            catch (Exception ex)
            {
                // The mutex is released only if the failure happened while it was held, such as
                // during the pipe reset above.
                if (PipeMutexLocked)
                {
                    PipeMutex.ReleaseMutex();
                }
                if (!CancelSource.Token.IsCancellationRequested)
                {
                    Raldero.OutlookSync.App.Log?.Error(ex, "Fehler bei der Verbindung mit dem Client");
                }
            }
        }

        /// <summary>
        /// Creates the discovery pipe named after the current session. With a limit of one
        /// instance, creation fails if that name is already taken, and the method then releases the
        /// mutex and returns false.
        /// </summary>
        private bool TryStartServer()
        {
            try
            {
                PipeMutexLocked = PipeMutex.WaitOne();
                pipeServer = new NamedPipeServerStream($"Priletra.OutlookSync.v1_{Process.GetCurrentProcess().SessionId}", PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                PipeMutex.ReleaseMutex();
                PipeMutexLocked = false;
                return true;
            }
            catch
            {
                if (PipeMutexLocked)
                {
                    PipeMutex.ReleaseMutex();
                }
                return false;
            }
        }

        /// <summary>
        /// Callers get an instance only when the discovery pipe exists, and otherwise get null.
        /// </summary>
        public static ComSystem? TryGetSystem()
        {
            var it = new ComSystem();
            if (!it.TryStartServer()) return null;
            return it;
        }
    }
}
