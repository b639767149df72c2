using System;
using System.Net;
using System.IO;
using System.Text;
using Xceed.Ftp.Engine;

namespace Xceed.Ftp
{
   /// <summary>
   /// ProxyClient that supports HTTP.
   /// </summary>
   public class HttpProxyClient : ProxyClient
   {
      #region Private Members

      private string m_userName;
      private string m_password;

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the HttpProxyClient class.
      /// </summary>
      /// <param name="hostName">The host name of the proxy we are connecting to.</param>
      public HttpProxyClient( string hostName )
         : this( hostName, 80 )
      {
      }

      /// <summary>
      /// Initializes a new instance of the HttpProxyClient class.
      /// </summary>
      /// <param name="hostName">The host name of the proxy we are connecting to.</param>
      /// <param name="userName">The user name required to access the proxy.</param>
      /// <param name="password">The password required to access the proxy.</param>
      public HttpProxyClient( string hostName, string userName, string password )
         : this( hostName, 80, userName, password )
      {
      }

      /// <summary>
      /// Initializes a new instance of the HttpProxyClient class.
      /// </summary>
      /// <param name="hostName">The host name of the proxy we are connecting to.</param>
      /// <param name="port">The port the proxy is listening to.</param>
      public HttpProxyClient( string hostName, int port )
         : base( hostName, port )
      {
      }

      /// <summary>
      /// Initializes a new instance of the HttpProxyClient class.
      /// </summary>
      /// <param name="hostName">The host name of the proxy we are connecting to.</param>
      /// <param name="port">The port the proxy is listening to.</param>
      /// <param name="userName">The user name required to access the proxy.</param>
      /// <param name="password">The password required to access the proxy.</param>
      public HttpProxyClient( string hostName, int port, string userName, string password )
         : base( hostName, port )
      {
         // With credentials, the user name must be non-empty; the password may be empty.
         if( userName == null )
            throw new System.ArgumentNullException( "userName" );

         if( userName.Length == 0 )
            throw new System.ArgumentException( "The userName cannot be empty.", "userName" );

         if( password == null )
            throw new System.ArgumentNullException( "password" );

         this.m_userName = userName;
         this.m_password = password;
      }

      /// <summary>
      /// Initializes a new instance of the HttpProxyClient class.
      /// </summary>
      /// <param name="address"></param>
      public HttpProxyClient( IPEndPoint address )
         : base( address )
      {
      }

      /// <summary>
      /// Initializes a new instance of the HttpProxyClient class.
      /// </summary>
      /// <param name="address"></param>
      /// <param name="userName">The user name required to access the proxy.</param>
      /// <param name="password">The password required to access the proxy.</param>
      public HttpProxyClient( IPEndPoint address, string userName, string password )
         : base( address )
      {
         if( userName == null )
            throw new System.ArgumentNullException( "userName" );

         if( userName.Length == 0 )
            throw new System.ArgumentException( "The userName cannot be empty.", "userName" );

         if( password == null )
            throw new System.ArgumentNullException( "password" );

         this.m_userName = userName;
         this.m_password = password;
      }
      #endregion

      #region ProxyClient Implementation

      /// <summary>
      /// Initiate the proxy handshake procedure.
      /// </summary>
      /// <param name="commandChannel">The command channel on which the Ftp handshake will take place.</param>
      /// <param name="socketStream">The socket stream to read/write to during the handshake procedure.</param>
      /// <param name="hostName">The hostname of the server the proxy will connect to.</param>
      /// <param name="port">The port of the server the proxy will connect to.</param>
      /// <returns>A byte array containing extra bytes transmitted while negotiating proxy handshake. The bytes are sometimes part of the Ftp server's greeting message.</returns>
      internal override byte[] Handshake( FtpCommandChannel commandChannel, Stream socketStream, string hostName, int port )
      {
         if( commandChannel == null )
            throw new ArgumentNullException( "commandChannel" );

         if( hostName == null )
            throw new ArgumentNullException( "hostName" );

         if( hostName.Length == 0 )
            throw new ArgumentException( "The hostName cannot be empty.", "hostName" );

         // send CONNECT command
         string connectCommand = this.BuildConnectCommand( hostName, port );

         using( StringReader reader = new StringReader( connectCommand ) )
         {
            string line = null;

            while( ( line = reader.ReadLine() ) != null )
            {
               // Credential header values are hidden in the trace; only the header name is
               // written.
               if( line.StartsWith( "Authorization:" ) || line.StartsWith( "Proxy-Authorization:" ) )
               {
                  commandChannel.Engine.Tracing.WriteLine( ">> {0} *****", line.Substring( 0, line.IndexOf( ':' ) + 1 ) );
               }
               else
               {
                  commandChannel.Engine.Tracing.WriteLine( ">> {0}", line );
               }
            }
         }

         // The request bytes are written to the socket stream directly, before any FTP traffic.
         byte[] connectCommandBytes = Encoding.UTF8.GetBytes( connectCommand );

         // initiate processing...
         ProxyProcessingState state = new ProxyProcessingState( commandChannel, socketStream );

         try
         {
            // send the connect command...
            state.SocketStream.Write( connectCommandBytes, 0, connectCommandBytes.Length );

            // receive the proxy reply
            state.AsyncReceiveState = new AsyncReceiveState();
            byte[] remainingBuffer = null;
            do
            {
            // The first read may hold the HTTP headers, part of the body, and even the start of
            // the FTP greeting.
            int bytesRead = state.SocketStream.Read( state.AsyncReceiveState.Buffer, 0, state.AsyncReceiveState.Buffer.Length );

            if( bytesRead == 0 )
               throw new FtpIOException( "An IO error occurred while receiving an HTTP proxy reply." );

            //----
            // process the headers
            //----
            if( ( state.Reply == null ) || ( state.Reply.Type == HttpReplyType.Indeterminate ) )
            {
               // cache the buffer
               state.AsyncReceiveState.AddBuffer( bytesRead, null );

               string lineContent = null;
               // Lines are parsed until the reply type is known; text that follows is kept as
               // unread bytes.
               while( ( lineContent = state.AsyncReceiveState.ReadLine() ) != null )
               {
                  state.CommandChannel.Engine.Tracing.WriteLine( "<< " + lineContent );

                  // if no reply object exists yet...
                  if( state.Reply == null )
                  {
                     // create a new one
                     state.Reply = new HttpReply();
                  }

                  // add this line to the reply object
                  state.Reply.AddLine( lineContent );

                  // if the reply type has been determined
                  if( state.Reply.Type != HttpReplyType.Indeterminate )
                  {
                     // Cached text after the status line is turned back into bytes; anything past
                     // the reply's content is returned to the caller as the start of the FTP
                     // stream.
                     remainingBuffer = state.AsyncReceiveState.GetRemainingBuffer( null );

                     // with HTTP header, the content has already been IO-ed
                     if( ( remainingBuffer != null ) && ( remainingBuffer.Length > 0 ) && ( state.Reply.ContentLength > 0 ) )
                     {
                        // there was some bytes already received
                        int bytesReceived = remainingBuffer.Length;

                        // check if we have aall the content
                        if( bytesReceived > state.Reply.ContentLength )
                           bytesReceived = state.Reply.ContentLength;

                        // we can now add the bytes to the reply content
                        state.Reply.AddContent( remainingBuffer, 0, bytesReceived );

                        // if all the content was not ready, prepare the required bytes
                        // to be written once we refill the buffer
                        if( bytesReceived < remainingBuffer.Length )
                        {
                           byte[] temp = remainingBuffer;
                           // Only the bytes beyond ContentLength are kept, so for 30 extra bytes
                           // and a ContentLength of 10 the caller receives 20.
                           remainingBuffer = new byte[ temp.Length - bytesReceived ];
                           System.Buffer.BlockCopy( temp, bytesReceived, remainingBuffer, 0, remainingBuffer.Length );
                        }
                        else
                        {
                           remainingBuffer = null;
                        }
                     }

                     break;
                  }
               }
            }
            //----
            // header was present, so receive content
            //----
            else
            {
               // add this buffer's content to the reply
               state.Reply.AddContent( state.AsyncReceiveState.Buffer, 0, bytesRead );
            }
            } while( ( state.Reply == null ) || ( state.Reply.Type == HttpReplyType.Indeterminate ) );

            //----
            // receive the content, if any
            //----

            int contentLength = 0;
            do
            {
               // calculate the amount of bytes required to receive the entire content
               contentLength = ( state.Reply.Content == null ? 0 : state.Reply.Content.Length );
               int bytesToReceive = state.AsyncReceiveState.Buffer.Length;

               if( ( state.Reply != null ) && ( state.Reply.Type != HttpReplyType.Indeterminate ) )
               {
                  // Once the reply type is known, reading stops after exactly ContentLength bytes
                  // of body.
                  bytesToReceive = state.Reply.ContentLength - contentLength;
               }

               // no more content to receive?
               if( bytesToReceive == 0 )
                  break;

               // read the content in our buffer
               int contentRead = state.SocketStream.Read( state.AsyncReceiveState.Buffer, 0, Math.Min( bytesToReceive, state.AsyncReceiveState.Buffer.Length ) );

               // A closed connection before the body is complete is reported as an I/O error.
               if( contentRead == 0 )
                  throw new FtpIOException( "An IO error occurred while receiving an HTTP proxy reply." );

               if( ( state.Reply != null ) && ( state.Reply.Type != HttpReplyType.Indeterminate ) )
                  state.Reply.AddContent( state.AsyncReceiveState.Buffer, 0, contentRead );

               // loop here until we finish receiving as much content as the Content-Length header specifies
            } while( ( state.Reply == null ) || ( ( state.Reply.Type == HttpReplyType.Indeterminate ) || ( contentLength < state.Reply.ContentLength ) ) );

            if( state.Reply.Type == HttpReplyType.Success )
               return remainingBuffer;

            throw new HttpReplyException( state.Reply );
         }
         catch( Exception ex )
         {
            // Every failure, including a reply that was not a success, is wrapped so that callers
            // see a single exception type.
            throw new FtpIOException( "An error occurred while communicating with the proxy server.", ex );
         }
      }

      #endregion

      #region Private Methods

      private string BuildConnectCommand( string hostName, int port )
      {
         StringBuilder builder = new StringBuilder();

         builder.Append( "CONNECT " );
         builder.Append( hostName );
         builder.Append( ":" );
         builder.Append( port.ToString() );
         // A CONNECT request asks the proxy to open a tunnel to the FTP server; the blank line at
         // the end closes the headers.
         builder.Append( " HTTP/1.1\r\n" );

         builder.Append( "Host: " );
         builder.Append( hostName );
         builder.Append( "\r\n" );

         if( ( this.m_userName != null ) && ( this.m_userName.Length > 0 ) )
         {
            string userNamePassword = this.m_userName + ":" + this.m_password;
            // Basic authentication sends "user:password" in Base64, which is an encoding only and
            // not encryption.
            string encodedNamePassword = System.Convert.ToBase64String( Encoding.UTF8.GetBytes( userNamePassword ) );

            builder.Append( "Authorization: Basic " );
            builder.Append( encodedNamePassword );
            builder.Append( "\r\n" );

            // The credentials are sent in both headers so that proxies reading either one can
            // authenticate.
            builder.Append( "Proxy-Authorization: Basic " );
            builder.Append( encodedNamePassword );
            builder.Append( "\r\n" );
         }

         builder.Append( "\r\n" );

         return builder.ToString();
      }

      private class ProxyProcessingState
      {
         public ProxyProcessingState( FtpCommandChannel commandChannel, Stream socketStream )
         {
            if( commandChannel == null )
               throw new ArgumentNullException( "commandChannel" );

            if( socketStream == null )
               throw new ArgumentNullException( "socketStream" );

            this.m_commandChannel = commandChannel;
            this.m_socketStream = socketStream;
         }

         public AsyncReceiveState AsyncReceiveState
         {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
               return this.m_asyncReceiveState;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
               this.m_asyncReceiveState = value;
            }
         }

         public HttpReply Reply
         {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
               return this.m_reply;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
               this.m_reply = value;
            }
         }

         public IPEndPoint RemoteAddress
         {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
               return this.m_remoteAddress;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
               this.m_remoteAddress = value;
            }
         }

         public Stream SocketStream
         {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
               return this.m_socketStream;
            }
         }

         public FtpCommandChannel CommandChannel
         {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
               return this.m_commandChannel;
            }
         }

         private FtpCommandChannel m_commandChannel;
         private AsyncReceiveState m_asyncReceiveState = null;
         private IPEndPoint m_remoteAddress = null;
         private HttpReply m_reply = null;
         private Stream m_socketStream;
      }

      /// <summary>
      /// Holds a 4096-byte receive buffer and a text cache from which header lines are taken.
      /// </summary>
      private class AsyncReceiveState
      {
         public AsyncReceiveState()
         {
         }

         public byte[] Buffer
         {
            get
            {
               return this.m_buffer;
            }
         }

         /// <summary>
         /// Encode a number of bytes of data and add it to the internal cache.
         /// </summary>
         /// <param name="count">The amount of data bytes in the buffer.</param>
         /// <param name="encoding">The encoding to use to construct the string out of the bytes read.</param>
         public void AddBuffer( int count, Encoding encoding )
         {
            if( count == 0 )
               throw new FtpInternalException( "Cannot add empty buffer." );

            if( count > this.m_buffer.Length )
               throw new FtpInternalException( "Byte count out of range." );

            if( encoding == null )
               encoding = Encoding.UTF8;

            this.m_cache.Append( encoding.GetString( m_buffer, 0, count ) );
         }

         /// <summary>
         /// Get the remaining bytes in the buffer.
         /// </summary>
         /// <returns>The remaining bytes in the buffer, or <b>null</b> if there are no data pending.</returns>
         /// <param name="encoding">The encoding to use to encode the text in the cache.</param>
         public byte[] GetRemainingBuffer( Encoding encoding )
         {
            if( this.m_cache.Length == 0 )
               return null;

            if( encoding == null )
               encoding = Encoding.UTF8;

            return encoding.GetBytes( m_cache.ToString() );
         }

         /// <summary>
         /// Read a line of text.
         /// </summary>
         /// <returns></returns>
         public string ReadLine()
         {
            string buffer = this.m_cache.ToString();
            // Lines end at CR; a following LF is removed with it, so both CRLF and a bare CR end a
            // line.
            int pos = buffer.IndexOf( '\r' );

            // Returns null while no full line has arrived yet, leaving the partial text in the
            // cache.
            if( pos == -1 )
               return null;

            try
            {
               // A CR that ended the previous read leaves its LF at the start of this line.
               return buffer.Substring( 0, pos ).TrimStart( '\n' );
            }
            finally
            {
               if( ( buffer.Length > ( pos + 1 ) ) && ( buffer[ pos + 1 ] == '\n' ) )
                  pos++;

               m_cache.Remove( 0, pos + 1 );
            }
         }

         private byte[] m_buffer = new byte[ 4096 ];
         private StringBuilder m_cache = new StringBuilder();
      }
      #endregion
   }
}
