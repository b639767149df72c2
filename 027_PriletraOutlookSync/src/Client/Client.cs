/*
 * Connects to a Manager over named pipes and sets up the encrypted channel before the background
 * listener starts. A bootstrap pipe named after the current session id supplies an 8-byte ASCII
 * id, which names a pair of pipes: the client reads from the _out_ pipe and writes to the _in_
 * pipe. The client sends an RSA public key, receives 256 bytes of RSA-encrypted key material, and
 * splits that into the per-direction keys and start positions that ComBase uses. Only then does
 * the listener run on a pool thread, and it disposes the client when it ends.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Text;
using Priletra.OutlookSync.Client.Messages;

namespace Priletra.OutlookSync.Client{
    public partial class Client : ComBase{

        /// <summary>
        /// Tries to connect to a Manager on the current Session (an existing and Authenticated one)
        /// </summary>
        /// <param name="unHandledExceptions">Exceptions that can't be returned to the Called thread comes from the listener thread</param>
        /// <returns>
        /// null when no suitable manager was found (no suitable manager means: started by the same user in the same session, authenticated through the manager's wish )
        /// otherwise a valid instance
        /// </returns>
        /// <exception cref="TimeoutException"></exception>
        public async static Task<Client> TryConnect(Action<Exception> unHandledExceptions)
            => await TryConnect(async ex => await Task.Run(()=>unHandledExceptions(ex)));
        /// <summary>
        /// Returns null when any step of the data-pipe connection or the key exchange throws. The
        /// caller learns of listener failures only through the callback.
        /// </summary>
        public async static Task<Client?> TryConnect(Func<Exception,Task> unHandledExceptions) {
            int len=0;
            var writePipeIdBytes = new byte[8];
            using (var preInit = new NamedPipeClientStream(".",$"Priletra.OutlookSync.v1_{Process.GetCurrentProcess().SessionId}",PipeDirection.In, PipeOptions.Asynchronous)) {
                // This call sits outside the try below, so a timeout here propagates as
                // TimeoutException instead of producing null.
                preInit.Connect(1000);
                try {
                    // Read may return fewer bytes than asked for, so the loop continues until all
                    // 8 id bytes have arrived.
                    while (len < 8)
                        len+=preInit.Read(writePipeIdBytes, len,8-len);
                }
                finally {
                    preInit.Close();
                }
            }

            // The 8 bytes become the suffix shared by both data pipe names.
            var writePipeId= Encoding.ASCII.GetString(writePipeIdBytes);
            var IncomingPipe= $"Priletra.OutlookSync.v1_out_"+writePipeId;
            var OutgoingPipe= $"Priletra.OutlookSync.v1_in_"+writePipeId;

            // The direction is the reverse of the server's naming: this end reads from the pipe
            // the Manager writes to.
            var ReadStream = new NamedPipeClientStream(".",IncomingPipe,PipeDirection.In, PipeOptions.Asynchronous);
            var WriteStream = new NamedPipeClientStream(".",OutgoingPipe,PipeDirection.Out, PipeOptions.Asynchronous);

            var cancelTokenSource = new CancellationTokenSource();
            // The token source is shared with ComBase, so cancelling it stops the listener and
            // makes pending sends give up.
            var Client = new Client(ReadStream, WriteStream, cancelTokenSource);

            var CancelReadingToken= cancelTokenSource.Token;
            //establish encrypted communication
            try {
                // Timeouts are in milliseconds: 5 seconds for the read pipe and 1 second for the
                // write pipe.
                await ReadStream.ConnectAsync(5000, CancelReadingToken);
                await WriteStream.ConnectAsync(1000, CancelReadingToken);
                // A 2048-bit key makes the encrypted reply exactly 256 bytes, which matches the
                // buffer read below.
                var rsa = new RSACryptoServiceProvider(2048);
                // No crypt key is set yet, so the length prefix and the XML key go out
                // unencrypted.
                await Client.SendBuffer(Encoding.ASCII.GetBytes(rsa.ToXmlString(false)), CancelReadingToken); //send public key  
                                                                                          //Now we are wating for the Manager to send the keys
                var encryptedReadAndWriteCryptKey = new byte[256];
                // ReadCryptKey is still null here, so these 256 bytes arrive undecrypted.
                await Client.ReadBytes(encryptedReadAndWriteCryptKey, 256,CancelReadingToken);

                //recive keys
                var readAndWriteCryptKey = rsa.Decrypt(encryptedReadAndWriteCryptKey, RSAEncryptionPadding.Pkcs1);
                // Bytes 0–121 key the incoming stream and bytes 122–243 key the outgoing stream.
                // Once ReadCryptKey is set, every later read is decrypted. If the decrypted data
                // has fewer than 245 bytes, the indexing below throws and the connect yields null.
                Client.ReadCryptKey = readAndWriteCryptKey.Take(122).ToArray();
                Client.WriteCryptKey = readAndWriteCryptKey.Skip(122).Take(122).ToArray();
                // Byte 244 packs both start positions: the low nibble is for reading and the high
                // nibble is for writing. For example, 0x3A gives ReadCryptPos 10 and WriteCryptPos
                // 3.
                Client.ReadCryptPos = readAndWriteCryptKey[244] & 0xF;
                Client.WriteCryptPos = (readAndWriteCryptKey[244] >> 4);
            } catch (Exception) {
                return null;
            }
            // The listener owns the client's lifetime: whether ListenOn returns or throws, an
            // error goes to the callback and the client is then disposed.
            Client.RunTask=Task.Run(async () => {
                try {
                    await Client.ListenOn(ReadStream);
                } catch (Exception e) {
                    await unHandledExceptions(e);
                }finally{
                     Client.Dispose();
                }
            });
            return Client;
        }

        /// <summary>
        /// Completes only after the listener has stopped and Dispose has run, so awaiting it
        /// observes the end of the connection.
        /// </summary>
        public Task RunTask{get;private set;}

        private Client(NamedPipeClientStream ReadStream,NamedPipeClientStream WriteStream, CancellationTokenSource CancelListenerTokenSource)
            :base(ReadStream,WriteStream,CancelListenerTokenSource)
            {
            // Each SyncData from the Manager raises RecievedSync. As a message handler, it always
            // answers true.
            AddMessageHandler((SyncData data)=>RecievedSync?.Invoke(data));
            // The chain starts with a null token, so this handler asks the TokenRequested
            // subscriber. A token already produced by an earlier handler in the chain is passed
            // through unchanged. With no subscriber, the null token is sent back.
            AddRequestHandler(async (RequestToken request,string? token)=>{
                if(string.IsNullOrWhiteSpace(token)) return await (TokenRequested?.Invoke(request) ?? Task.FromResult(token));
                return token;
            },null);
        }
    }
}
