/*
 * Implements a framed request/response protocol over a pair of pipe streams. Each request writes a
 * 0xFF marker and a response slot index, then the object as a type-name buffer and a JSON buffer;
 * each buffer is preceded by a 7-bit variable-length size. A reply writes the echoed slot index
 * and a response object. ListenOn uses the first byte to tell incoming requests, which run through
 * registered handler chains, from replies, which fire the callback waiting in that slot. Once keys
 * are set, every byte passes through a self-modifying XOR keystream, so both ends must process
 * bytes in exactly the same order.
 */
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Priletra.OutlookSync.Client {
    public abstract class ComBase:IDisposable {
        protected CancellationTokenSource? CancelTokenSource;
        protected PipeStream? WriteStream;
        protected PipeStream? ReadStream;

        /// <summary>
        /// Bounds how many requests can await a reply at once. A permit is returned when the reply
        /// arrives, or immediately when cancellation prevents the send.
        /// </summary>
        public SemaphoreSlim SendMessageSemaphore = new SemaphoreSlim(255,255);
        /// <summary>
        /// Running counter whose low byte picks the next response slot.
        /// </summary>
        private int index=0;
        /// <summary>
        /// Reply callbacks indexed by slot. SendRequest fills a slot and the listener empties it
        /// when the matching reply arrives.
        /// </summary>
        private Func<object,Task>?[] WaitingOnResponse= new Func<object,Task>?[255];

        /// <summary>
        /// Serializes whole frames, so the marker, index and object bytes of concurrent senders
        /// never interleave and the write keystream advances in send order.
        /// </summary>
        public SemaphoreSlim SendSemaphore = new SemaphoreSlim(1,1);
        /// <summary>
        /// Keystream state for each direction. While a key is null, bytes pass through unchanged,
        /// as during the key exchange.
        /// </summary>
        protected int WriteCryptPos = 0;
        protected byte[]? WriteCryptKey = null;
        protected int ReadCryptPos = 0;
        protected byte[]? ReadCryptKey = null;
        /// <summary>
        /// For each request type, an ordered chain of handlers in which each handler receives the
        /// previous handler's result.
        /// </summary>
        private Dictionary<Type,List<Func<object,object?,Task<object?>>>> RequestHandler = new Dictionary<Type,List<Func<object, object?,Task<object?>>>>();
        private SemaphoreSlim CancelTokenOnlyOnWaiting=new SemaphoreSlim(1,1);

        protected ComBase(PipeStream readstream,PipeStream writestream, CancellationTokenSource cancelListenerTokenSource){
            ReadStream=readstream;
            WriteStream=writestream;
            CancelTokenSource=cancelListenerTokenSource;

            // Registers an echo handler for bool requests, so a peer that sends a bool gets the
            // same value back.
            AddRequestHandler((bool data, bool _) => data, true);
        }

        /// <summary>
        /// Does not wait for the reply. The reply still clears its slot and returns the permit when
        /// it arrives.
        /// </summary>
        public async Task SendMessage(object message){
            await SendRequest<object,object?>(message,null,false);
        }  
        public async Task<Recieve?> SendRequest<Send,Recieve> (Send request,bool AWaitOnAnswer){
            return await SendRequest<Send,Recieve>(request,null,AWaitOnAnswer);
        }      
        /// <summary>
        /// Reserves a response slot, writes the request frame and optionally waits for the reply.
        /// The slot callback stores the reply in result only if it is a Recieve, runs Callback, and
        /// then releases WaitSemaphore. With AWaitOnAnswer the returned value is therefore the
        /// reply, or default if the reply had another type. Without it, the method usually returns
        /// default before the reply arrives.
        /// </summary>
        public async Task<Recieve?> SendRequest<Send,Recieve> (Send request,Func<Recieve?,Task>? Callback,bool AWaitOnAnswer=false){
            if(request is null)
                throw new ArgumentNullException("request");
            var token= CancelTokenSource!.Token;
            Recieve? result=default(Recieve?);
            var WaitSemaphore= new SemaphoreSlim(0,1);
            // Blocks while every slot is taken. It throws OperationCanceledException if the
            // connection is cancelled meanwhile.
            await SendMessageSemaphore.WaitAsync(token);
            // If cancellation arrives after the permit was taken, the permit is given back and
            // default is returned without sending anything.
            if(!token.IsCancellationRequested) {
                int nextindex;
                while(true)
                {
                    // Takes the low byte of the counter. For example, counter 511 gives 255, which
                    // is skipped because 0xFF marks an incoming request on the wire; counter 512
                    // wraps to 0.
                    nextindex=(Interlocked.Increment(ref index))& 0xFF;
                    if(nextindex==255) continue;
                    if(WaitingOnResponse[nextindex] is null) {
                        // CompareExchange claims the slot only if it is still empty, so two
                        // senders that picked the same index cannot overwrite each other's
                        // callback; the loser keeps searching.
                        if(Interlocked.CompareExchange(ref WaitingOnResponse[nextindex],async (object obj) => {
                            try{
                                if(obj is Recieve ret) result=(Recieve?)ret;
                                if(Callback is not null) await Callback(result);
                            } finally {
                                WaitSemaphore.Release();
                            }
                        }, null) is null) break;
                    }
                }
                await SendSemaphore.WaitAsync(token);
                if(WriteStream is not null) try {
                    // The frame header is the request marker followed by the slot index, and the
                    // peer puts that index at the head of its reply.
                    await WriteBytes([(byte)0xFF,(byte)nextindex], 2,token);
                    await SendObject(request, token);
                } catch (Exception e) {
                    // A failed write leaves the stream and keystream position unknown, so the
                    // whole connection is cancelled, which also ends the listener.
                    CancelTokenSource.Cancel();
                    throw new Exception("Fehler beim Senden der Nachricht",e);
                } finally {
                    SendSemaphore.Release();
                }
                // Returns only after the listener has run the slot callback, which releases this
                // semaphore even if Callback throws.
                if(AWaitOnAnswer)
                    await WaitSemaphore.WaitAsync(token);
            }else
                SendMessageSemaphore.Release();
            return result;
        }        

        /// <summary>
        /// Adapts a handler that has no result into a request handler that always answers true.
        /// </summary>
        public void AddMessageHandler<T1>(Action<T1> Handler) 
            => AddRequestHandler<T1,bool>(async (T1 request, bool last_result) => await Task.Run(()=>{
                Handler(request);
                return true;
            }),false);

        public void AddMessageHandler<T1>(Func<T1,Task> Handler) 
            => AddRequestHandler<T1,bool>(async (T1 request, bool last_result) => {
                await Handler(request);
                return true;
            },false);


        /// <summary>
        /// Runs the synchronous handler on a pool thread and otherwise behaves like the async
        /// overload.
        /// </summary>
        public void AddRequestHandler<T1, T2>(Func<T1, T2?, T2> Handler,T2? startResult=default) 
            => AddRequestHandler<T1,T2>(
                async (T1 request, T2? last_result) => 
                    await Task.Run(()=>Handler(request, last_result))
                , startResult
            );

        /// <summary>
        /// Appends to the chain for T1, and handlers run in registration order. startResult
        /// replaces a null previous result, both for the first handler and after any handler that
        /// returned null. Handlers are matched by exact runtime type, not by base type.
        /// </summary>
        public void AddRequestHandler<T1, T2>(Func<T1, T2?, Task<T2>> Handler,T2? startResult=default) {
            lock (RequestHandler) {
                if (!RequestHandler.ContainsKey(typeof(T1)) )
                    RequestHandler.Add(typeof(T1), new List<Func<object, object?,Task<object?>>>());
                RequestHandler[typeof(T1)].Add(async (object Request, object? ResultOfPreviousHandler) => await Handler((T1)Request, (T2?)(ResultOfPreviousHandler ?? startResult))!);
            }
        }

        /// <summary>
        /// Removes the entire chain for T1, including handlers registered by constructors, such as
        /// the bool echo.
        /// </summary>
        public void ClearRequestHandlers<T1>() {
            lock (RequestHandler) {
                RequestHandler.Remove(typeof(T1));
            }
        }


        /// <summary>
        /// Runs until the peer closes the read stream or the token is cancelled. A request is read
        /// completely on this loop and then handled on a pool thread, so a slow handler does not
        /// block reading. On exit, the method waits for running handlers, closes both streams, and
        /// rethrows the last recorded error wrapped in an Exception.
        /// </summary>
        protected async Task ListenOn (PipeStream? Readstream) {
            List<CancellationToken> RunningHandles=new();
            var token=CancelTokenSource!.Token;
            Exception? ErrorHappened=null;
            try {
                if(WriteStream is not null && Readstream is not null) {
                    byte[] buffer =new byte[1];
                    // ReadBytes returns false when the peer closes the pipe, which ends the loop
                    // without an error.
                    while(!token.IsCancellationRequested && await ReadBytes(buffer,1,token) && !token.IsCancellationRequested) {
                        if(buffer[0]==0xFF){ // incoming request
                                
                            await ReadBytes(buffer,1,token);
                            if(!token.IsCancellationRequested) {
                                // The index is copied so the handler task keeps it while buffer is
                                // reused for the next marker byte.
                                var index= buffer.ToArray();
                                var obj=await RecieveObject(token);
                                // Each handler gets its own token, and cancelling it in finally
                                // marks the handler as finished for the shutdown wait below.
                                CancellationTokenSource HandleToken=new();
                                lock(RunningHandles) RunningHandles.Add(HandleToken.Token);
                                _=Task.Run(async()=>{
                                    try{
                                        await handleRequest(obj, index, HandleToken.Token);
                                    } catch(Exception e) {
                                        ErrorHappened=e;
                                    } finally {
                                        lock(RunningHandles) RunningHandles.Remove(HandleToken.Token);
                                        HandleToken.Cancel();
                                    }
                                });
                            }
                        }else { // response to a sent request
                            // Any first byte other than 0xFF is the slot index of a reply to one
                            // of this end's requests.
                            int i =buffer[0];
                            var OnRespondes=WaitingOnResponse[i];
                            WaitingOnResponse[i]=null;
                            // The permit is returned as soon as the slot is cleared, before the
                            // reply body is read.
                            SendMessageSemaphore.Release();
                            // A fresh token that is never cancelled is used, so the reply body is
                            // read completely even while shutting down.
                            var obj =await RecieveObject(new CancellationTokenSource().Token);
                            // The callback runs on a pool thread, so neither the waiting sender
                            // nor a slow Callback stalls the read loop.
                            _=Task.Run(async()=>{
                                await OnRespondes!(obj!);
                            });
                        }    
                    }
                }
            } catch (OperationCanceledException) {
            } catch (Exception e) {
                ErrorHappened=e;
            } finally {
                CancellationToken[] handles;
                lock(RunningHandles) handles=RunningHandles.ToArray();
                // A handler token's wait handle becomes set when its finally block cancels it, so
                // this blocks until in-flight handlers are done.
                foreach(CancellationToken h in handles)
                    h.WaitHandle.WaitOne();
                await Task.WhenAll([
                    Task.Run(async() => {
                        // Taking SendSemaphore lets any frame currently being written finish
                        // before the stream is closed.
                        await SendSemaphore.WaitAsync();
                        try {
                            WriteStream?.Flush();
                            // WaitForPipeDrain is supported only on Windows; on other systems the
                            // flush is the last step before closing.
                            if(OperatingSystem.IsWindows())
                                WriteStream?.WaitForPipeDrain();
                            WriteStream?.Close();
                        } catch (Exception) {
                        }finally {
                            SendSemaphore.Release();
                            WriteStream?.Dispose();
                            // Setting WriteStream to null makes later writes in SendRequest and
                            // handleRequest skip the stream.
                            WriteStream=null;
                        }
                    }),
                    Task.Run(() => {
                        try {
                            // Reads and discards remaining bytes until the stream ends or a zero
                            // byte arrives, then closes it.
                            while(Readstream!.ReadByte()>0){}
                            Readstream.Close();
                        } catch (Exception) {
                        }finally {
                            Readstream!.Dispose();
                            Readstream=null!;
                        }
                    })
                ]);

                //now we throw the exception since stream and handle are seemingly not in use
                if(ErrorHappened is not null)
                    throw new Exception("Fehler beim Empfangen einer Nachricht!",ErrorHappened);
            }
        }

        /// <summary>
        /// Runs every handler registered for the request's exact runtime type in order, passing
        /// each one the previous result, and sends the final result under the request's slot index.
        /// An unknown type, or a null request from an unresolvable type name, is still answered
        /// with a null object, so the sender's slot is freed.
        /// </summary>
        private async Task handleRequest(object? Request,byte[] index,CancellationToken HandleToken) {
            object? response=null;
            if(Request is not null && RequestHandler.ContainsKey(Request.GetType())) {
                foreach(var d in RequestHandler[Request.GetType()]){
                    response=await d(Request,response);
                }
            }
            // The wait uses no token, so the reply is attempted as soon as the write lock is free.
            await SendSemaphore.WaitAsync();
            if(WriteStream is not null) {
                try {
                    // Starting the frame with the echoed index instead of 0xFF is what marks it as
                    // a reply.
                    await WriteBytes(index,index.Length,HandleToken);
                    await SendObject(response,HandleToken);
                } finally {
                    SendSemaphore.Release();
                }  
            }      
        }

        private JsonSerializerOptions? _options=null;
        /// <summary>
        /// The options are created on first use and reused afterwards. The converters let Type and
        /// Exception values cross the pipe.
        /// </summary>
        private JsonSerializerOptions options {
            get{
                if(_options is null) {
                    _options=new JsonSerializerOptions();
                    _options.Converters.Add(new TypeConverter());
                    _options.Converters.Add(new ExceptionConverter());
                }
                return _options;
            }
        }
//######################################### object sending and recieving

        private async Task SendObject(object? obj,CancellationToken token) {
            // Null goes out as a single empty buffer with no JSON buffer after it, which
            // RecieveObject recognizes.
            if(obj is null) {
                await SendBuffer(new byte[0], token);
                return;
            }
            // The full type name lets the receiver choose the target type, and the JSON body
            // follows in a second buffer.
            await SendBuffer(Encoding.ASCII.GetBytes(obj.GetType().FullName!), token);
            await SendBuffer(new UTF8Encoding(false).GetBytes(JsonSerializer.Serialize(obj,options)), token);
        }
        
        private async Task<object?> RecieveObject(CancellationToken token) {
            var type=await RecieveBuffer(token);
            // An empty type buffer means null, and no body follows it.
            if(type!.Any()) {
                var t=Encoding.ASCII.GetString(type).ToLower();
                
                // get the content of the type message:
                var utf8 =new UTF8Encoding(false);
                var objBytes= await RecieveBuffer(token);
                // The name was lowercased, so the lookup ignores case. When Type.GetType cannot
                // resolve the name, the types in ComBase's own assembly are searched. The body has
                // already been read, so an unmatched type yields null without leaving bytes in the
                // stream.
                var objType= Type.GetType(t,false,true)??typeof(ComBase).Assembly.GetTypes().FirstOrDefault((x)=> x.FullName!.ToLower() == t);
                return objType is not null ? JsonSerializer.Deserialize(utf8.GetString(objBytes!),objType,options) :null;
            }
            return null;
        }

//#########################################buffer based read and write to pipe

        protected async Task WriteBytes(byte[] data,int length,CancellationToken token) {
            // Encryption rewrites data in place, so the caller's array holds the encrypted bytes
            // afterwards.
            if( length>0 ) {
                if(WriteCryptKey is not null)
                    for(int i=0;i<length;++i) 
                        encrypt(ref data[i]);
                await WriteStream!.WriteAsync(data,0,length,token);
            }
        }
        /// <summary>
        /// Processes one byte in either direction: the output is the input XOR the key byte, and
        /// the key byte then becomes (plain + cipher) mod 256, which both ends compute identically.
        /// For example, plain 0x10 with key 0x05 gives cipher 0x15, and the key becomes 0x25. The
        /// position wraps at 122, the key length.
        /// </summary>
        private void crypt(ref byte data,byte[] CryptKey,ref int CryptKeyPos){
            var t=data;
            data=(byte)(t^CryptKey[CryptKeyPos]);
            CryptKey[CryptKeyPos]=(byte)((data+t)&0xFF);
            CryptKeyPos=(CryptKeyPos+1)%122;
        }
        private void encrypt(ref byte data){
            crypt(ref data,WriteCryptKey!,ref WriteCryptPos);
        }
        private void decrypt(ref byte data){
            crypt(ref data,ReadCryptKey!,ref ReadCryptPos);
        }
        /// <summary>
        /// Fills exactly length bytes, looping over partial reads, and returns false if the stream
        /// ends first. Decryption runs only after all bytes have arrived, so a short read leaves
        /// the keystream untouched.
        /// </summary>
        protected async Task<bool> ReadBytes(byte[] data,int length,CancellationToken token) {
            if( length>0 ) {
                int index=0;
                while(index<length) {
                    var t= await ReadStream!.ReadAsync(data,index,length-index,token);
                    if(t==0) return false;
                    index+=t;
                }
                if(ReadCryptKey is not null)
                    for(int i=0;i<length;++i)
                        decrypt(ref data[i]);
            }
            return true;
        }

        protected async Task SendBuffer(byte[] buffer,CancellationToken token) {
            // The length prefix comes first so the receiver knows how many bytes follow. An empty
            // buffer is just the single prefix byte 0x80.
            await WriteLength((ulong)buffer.Length, token);
            await WriteBytes(buffer,buffer.Length,token);
        }

        protected async Task<byte[]?> RecieveBuffer(CancellationToken token) {
            var length= await ReadLength(token);
            if (length is not null) {
                // A zero length gives an empty array, because ReadBytes does nothing for length 0.
                int len=(int)length.Value;
                var buffer= new byte[len];
                var worked=await ReadBytes(buffer,len,token);
                if (worked) return buffer;
            }
            return null;
        }

        /// <summary>
        /// Writes the value in 7-bit groups, lowest first, with the high bit clear; the final byte
        /// has the high bit set to end the number. For example, 300 (0x12C) is written as 0x2C
        /// followed by 0x02|0x80 = 0x82. After eight groups, which is 56 bits, a ninth byte carries
        /// the remaining 8 bits without a marker.
        /// </summary>
        private async Task WriteLength(ulong length,CancellationToken token) {
            if(length<0) throw new ArgumentException("die Länge muss Positiv sein");
            int index=0;
            var bytes=new byte[9];
            // 7F is only 7 bits so 0111 1111
            while ((length > 0x7F) && index<8) {
                bytes[index++]=(byte)(length&0x7F);
                length>>=7;
            }
            // 80 is only the first bit so 1000 0000
            if(index<8) bytes[index++]= (byte)(((byte)length)|0x80);
            else bytes[index++]= (byte)length;
            await WriteBytes(bytes, index, token);
        }

        /// <summary>
        /// Mirrors WriteLength: bytes below 128 are continuation groups, and the first byte with
        /// the high bit set ends the number. At shift 56, the ninth byte is taken whole. For
        /// example, 0x2C then 0x82 gives 44 | (2 &lt;&lt; 7) = 300. Returns null if the stream ends
        /// in the middle of a number.
        /// </summary>
        private async Task<ulong?> ReadLength (CancellationToken token) {
            int shift=0;
            ulong value=0;
            var buffer=new byte[1];
            if(!await ReadBytes(buffer,1,token)) return null;
            while(buffer[0]<128 && shift<56) {
                value|= ((ulong)buffer[0]) <<shift;
                shift+=7;
                if(!await ReadBytes(buffer,1,token)) return null;                
            }
            // handle last byte
            if(shift<56) value|=(ulong)(buffer[0]&127)<<shift;
            // after eight 7-bit groups the last byte uses all 8 bits
            else value|=(ulong)buffer[0]<<shift;
            return value;
        }

//#####################################################################

        public void CancelListening() {
            // Cancels the shared token, which ends ListenOn and makes waits on pending sends
            // throw.
            CancelTokenSource?.Cancel();
        }
        public virtual void Dispose(){
            // Cancels only once, then drops the source, so a repeated Dispose or a later
            // CancelListening does nothing.
            if(!(CancelTokenSource?.IsCancellationRequested??true)) CancelTokenSource?.Cancel();//close stream and task
            CancelTokenSource=null;
        }
//#######################
        public class TypeConverter:JsonConverter<Type> {
            /// <summary>
            /// Only the full name is written, so reading resolves the type by name through
            /// Type.GetType, and an unresolvable name yields null.
            /// </summary>
            public override Type? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) {
                return Type.GetType(reader.GetString()!,false);
            }
            public override void Write(Utf8JsonWriter writer, Type value, JsonSerializerOptions options) {
                writer.WriteStringValue(value.FullName);
            }
        }
        /// <summary>
        /// Carries an exception's type name, HResult, message, source, stack trace, inner exception
        /// and target method as JSON. Reading always produces a DeserializedException rather than
        /// the original type, with ExceptionType holding the resolved original type.
        /// </summary>
        public class ExceptionConverter : JsonConverter<Exception> {
            /// <summary>
            /// StackTrace and TargetSite return the sender's values instead of any captured where
            /// this object was built.
            /// </summary>
            public class DeserializedException : Exception {
                private string? _StackTrace;
                public override string? StackTrace => _StackTrace;
                public Type ExceptionType{get;internal set;}
                public DeserializedException(Type exceptionType, int hResult, string? message,string? source, DeserializedMethodBase? method, string? stackTrace, Exception? innerException) : base(message, innerException) {
                    _StackTrace=stackTrace;
                    ExceptionType=exceptionType;
                    HResult=hResult;
                    Source=source;
                    _TargetSite=method;
                }
                private DeserializedMethodBase? _TargetSite;
                public new DeserializedMethodBase? TargetSite=>_TargetSite;
                /// <summary>
                /// Holds method details only as strings. ToString returns the sender's method
                /// description text.
                /// </summary>
                public class DeserializedMethodBase {
                    public override string ToString()=>AsString;
                    public string Name{get;internal set;}
                    public string DeclaringType{get;internal set;}
                    internal string AsString{private get;set;}
                }
            }
            /// <summary>
            /// Accepts properties in any order and skips unknown names whose values are scalars. It
            /// returns at the matching EndObject and throws if the input ends first.
            /// </summary>
            public override Exception Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) {
                if (reader.TokenType != JsonTokenType.StartObject) { throw new JsonException(); }
                int HResult=0;
                string? ExceptionMessage=null,stackTrace=null,Source=null;
                Type? type=null;
                Exception? innerException=null;
                DeserializedException.DeserializedMethodBase? DMB=null;
                while (reader.Read()) {
                    if (reader.TokenType == JsonTokenType.EndObject) return new DeserializedException(type!,HResult, ExceptionMessage, Source,DMB, stackTrace,innerException);
                    if (reader.TokenType != JsonTokenType.PropertyName) { throw new JsonException(); }
                    string? propertyName = reader.GetString();
                    reader.Read();
                    switch (propertyName) {
                        case "HResult":
                            if (reader.TokenType != JsonTokenType.Number) { throw new JsonException(); }
                            // Deserialize with a ref reader consumes the current value token, so
                            // the next Read lands on the following property.
                            HResult=JsonSerializer.Deserialize<int>(ref reader,options);
                            break;
                        case "ExceptionType":
                            if (reader.TokenType != JsonTokenType.String) { throw new JsonException(); }
                            // The type is resolved ignoring case, and an unknown type name leaves
                            // ExceptionType null.
                            type=Type.GetType(JsonSerializer.Deserialize<string>(ref reader,options)!,false,true);
                            break;
                        case "Message":
                            if (reader.TokenType != JsonTokenType.String) { throw new JsonException(); }
                            ExceptionMessage=JsonSerializer.Deserialize<string>(ref reader,options);
                            break;
                        case "Source":
                            if (reader.TokenType != JsonTokenType.String && reader.TokenType != JsonTokenType.Null) { throw new JsonException(); }
                            Source=JsonSerializer.Deserialize<string>(ref reader,options);
                            break;
                        case "StackTrace":
                            if (reader.TokenType != JsonTokenType.String && reader.TokenType != JsonTokenType.Null) { throw new JsonException(); }
                            stackTrace=JsonSerializer.Deserialize<string>(ref reader,options);
                            break;
                        case "InnerException":
                            if (reader.TokenType != JsonTokenType.StartObject) { throw new JsonException(); }
                            // Recurses for the nested exception, and the inner call returns
                            // positioned on the inner EndObject.
                            innerException=Read(ref reader,typeToConvert,options);
                            break;
                        case "TargetSite":
                            // TargetSite must be a non-empty object in which every value is a
                            // string.
                            if(reader.TokenType != JsonTokenType.StartObject || !reader.Read() || reader.TokenType != JsonTokenType.PropertyName) {
                                throw new JsonException();
                            }
                            DMB=new DeserializedException.DeserializedMethodBase();
                            do {
                                propertyName = reader.GetString();
                                if(!reader.Read() || reader.TokenType!=JsonTokenType.String) { 
                                    throw new JsonException(); 
                                }
                                switch (propertyName) {
                                    case "DeclaringType":
                                        DMB.DeclaringType=JsonSerializer.Deserialize<string>(ref reader,options)!;
                                        break;
                                    case "Name":
                                        DMB.Name=JsonSerializer.Deserialize<string>(ref reader,options)!;
                                        break;
                                    case "MethodBase":
                                        DMB.AsString=JsonSerializer.Deserialize<string>(ref reader,options)!;
                                        break;                                        
                                }
                            } while(reader.Read() && reader.TokenType==JsonTokenType.PropertyName);
                            if(reader.TokenType != JsonTokenType.EndObject) { 
                                throw new JsonException(); 
                            }
                            break;
                    }
                }
                throw new JsonException();
            }

            /// <summary>
            /// Source and StackTrace may be null and are then written as JSON null, which Read
            /// accepts. InnerException and TargetSite are left out when absent.
            /// </summary>
            public override void Write(Utf8JsonWriter writer, Exception value, JsonSerializerOptions options) {
                writer.WriteStartObject();
                writer.WriteString("ExceptionType",value.GetType().FullName!);
                writer.WriteNumber("HResult",value.HResult);
                writer.WriteString("Message",value.Message);
                writer.WriteString("Source",value.Source);
                writer.WriteString("StackTrace",value.StackTrace);
                if(value.InnerException is not null) {
                    writer.WritePropertyName("InnerException");
                    Write(writer,value.InnerException,options);
                }
                if(value.TargetSite is not null) {
                    writer.WritePropertyName("TargetSite");
                    writer.WriteStartObject();
                    writer.WriteString("DeclaringType",value.TargetSite.DeclaringType!.FullName);
                    writer.WriteString("Name",value.TargetSite.Name);
                    writer.WriteString("MethodBase",value.TargetSite.ToString());
                    writer.WriteEndObject();
                }
                writer.WriteEndObject();
            }
        }
    }
}
