/*
 * Opens the FTP control connection and reads the server's first reply, acting as a command that
 * sends no text of its own. The constructors take a host name with an explicit port, a host name
 * that may end in ":port" (port 21 by default), or a ready endpoint. Execute attaches to the
 * channel, gets the remote endpoint from GetRemoteAddress, connects the channel, then lets
 * StartConversation receive and process the reply and complete the shared async result. Execute
 * waits on that result with the command timeout and turns failures into FTP exceptions. Subclasses
 * override GetRemoteAddress and StartConversation to add proxy or SSL steps.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using Xceed.FileSystem;
using Xceed.Utils.Exceptions;

namespace Xceed.Ftp.Engine
{
  internal class ConnectFtpCommand : FtpCommand
  {
    /// <summary>
    /// Checks only the name and the 0..65535 port range; no lookup happens here, because
    /// GetRemoteAddress resolves the name when the command executes.
    /// </summary>
    public ConnectFtpCommand( System.Net.IPEndPoint localAddress, string hostName, int port )
    {
      if( hostName == null )
        throw new ArgumentNullException( "hostName" );

      if( hostName.Length == 0 )
        throw new ArgumentException( "The hostname cannot be empty.", "hostName" );

      if( ( port < 0 ) || ( port > 65535 ) )
        ThrowException.ThrowArgumentOutOfRangeException( "port", port, "The server port number must be between " + ( 0 ).ToString( CultureInfo.InvariantCulture ) + " and " + ( 65535 ).ToString( CultureInfo.InvariantCulture ) + " inclusively." );

      m_localAddress = localAddress;
      m_hostName = hostName;
      m_port = port;
    }

    /// <summary>
    /// Splits an optional port off at the last colon, so "host:2121" gives hostName "host" and port
    /// 2121, while a name without a colon keeps port 21.
    /// </summary>
    public ConnectFtpCommand( System.Net.IPEndPoint localAddress, string hostName )
    {
      if( hostName == null )
        throw new ArgumentNullException( "hostName" );

      if( hostName.Length == 0 )
        throw new ArgumentException( "The hostname cannot be empty.", "hostName" );

      int port = 21;

      int index = hostName.LastIndexOf( ':' );
      if( index > -1 )
      {
        // Retrieve port number.
        try
        {
          // NumberStyles.None accepts digits only, so a suffix such as "host:", "host: 21" or
          // "host:-1" makes Parse throw; the name is trimmed only when parsing succeeds.
          port = int.Parse( hostName.Substring( index + 1 ), NumberStyles.None, CultureInfo.InvariantCulture );
          hostName = hostName.Substring( 0, index );
        }
        catch( Exception ex )
        {
          // The parse failure becomes the inner exception of an ArgumentException on hostName.
          ThrowException.ThrowArgumentException( "Invalid port value embedded in the host name.", "hostName", ex );
        }
      }

      // Still needed after parsing, because a digit-only suffix can exceed the range, for example
      // "host:70000".
      if( ( port < 0 ) || ( port > 65535 ) )
        ThrowException.ThrowArgumentOutOfRangeException( "port", port, "The server port number must be between " + ( 0 ).ToString( CultureInfo.InvariantCulture ) + " and " + ( 65535 ).ToString( CultureInfo.InvariantCulture ) + " inclusively." );


      m_localAddress = localAddress;
      m_hostName = hostName;
      m_port = port;
    }

    /// <summary>
    /// With an explicit endpoint, m_hostName stays empty and m_port stays 21; HostName and Port
    /// read from the endpoint instead.
    /// </summary>
    public ConnectFtpCommand( System.Net.IPEndPoint localAddress, System.Net.IPEndPoint serverAddress )
    {
      if( serverAddress == null )
        throw new ArgumentNullException( "serverAddress" );

      m_localAddress = localAddress;
      m_serverAddress = serverAddress;
    }
    /// <summary>
    /// Used by GetCopy; the endpoint references are shared, so a copy made after resolution keeps
    /// the resolved server address.
    /// </summary>
    protected ConnectFtpCommand( ConnectFtpCommand template )
      : base( template )
    {
      m_localAddress = template.m_localAddress;
      m_hostName = template.m_hostName;
      m_port = template.m_port;
      m_serverAddress = template.m_serverAddress;
    }

    public string HostName
    {
      get
      {
        // Once m_serverAddress is set, whether given or resolved, this returns the address text
        // instead of the name, so a name read back after Execute shows the IP it resolved to.
        if( ( m_serverAddress == null ) || ( m_serverAddress.Address == null ) )
        {
          if( m_hostName == null )
            m_hostName = string.Empty;

          return m_hostName;
        }

        return ( m_serverAddress.Address.ToString() );
      }
    }

    public System.Net.IPEndPoint LocalAddress
    {
      get
      {
        return m_localAddress;
      }
    }

    public int Port
    {
      get
      {
        // Like HostName, this prefers the endpoint's port once m_serverAddress exists.
        if( m_serverAddress == null )
          return m_port;

        return ( m_serverAddress.Port );
      }
    }

    public override BaseFtpCommand GetCopy()
    {
      return ( new ConnectFtpCommand( this ) );
    }

    /// <summary>
    /// Empty because connecting sends no command line; SendCommand throws so that nothing is ever
    /// sent through it.
    /// </summary>
    public override string ToString()
    {
      return ( string.Empty );
    }

    /// <summary>
    /// Each failure is caught, the command is marked as not completed, and the error, wrapped in an
    /// FTP exception type, is stored in the async result; it is thrown only after the finally block
    /// detaches, so cleanup always runs first.
    /// </summary>
    public override FtpReply Execute( FtpCommandChannel commandChannel )
    {
      if( commandChannel == null )
        throw new ArgumentNullException( "commandChannel" );

      this.Attach( commandChannel );

      FtpAsyncResult ftpAsyncResult = null;

      try
      {
        ftpAsyncResult = this.AsyncResult;

        IPEndPoint remoteAddress = this.GetRemoteAddress();

        commandChannel.Connect( m_localAddress, remoteAddress );

        this.StartConversation( null );

        // On timeout the result is completed with a timeout error, which the Error check below
        // then throws.
        if( !this.WaitOne( ftpAsyncResult.AsyncWaitHandle, this.Timeout ) )
          ftpAsyncResult.Complete( new FtpTimeoutException("The FTP command execution timed-out."), null);

        // Abort is checked before the stored error, so an aborted connect always surfaces as
        // FtpAbortException wrapping whatever error was recorded.
        if ( this.Aborted )
          throw new FtpAbortException( ftpAsyncResult.Error );

        if( ftpAsyncResult.Error != null )
          throw ( ftpAsyncResult.Error );


        return ( ftpAsyncResult.ReturnValue as FtpReply );
      }
      catch( FtpException ex )
      {
        // A SocketException is wrapped as FtpIOException and any other non-FTP exception as
        // FtpInternalException; FTP exceptions are stored unchanged.
        this.OnCompleting( false );
        if( ftpAsyncResult != null )
          ftpAsyncResult.Complete( ex, null );
      }
      catch( SocketException ex )
      {
        this.OnCompleting( false );
        if( ftpAsyncResult != null )
          ftpAsyncResult.Complete( new FtpIOException( "An I/O error occurred while connecting to remote FTP server.", ex ), null );
      }
      catch( Exception ex )
      {
        this.OnCompleting( false );
        if( ftpAsyncResult != null )
          ftpAsyncResult.Complete( new FtpInternalException( "An unexpected error occurred while connecting to remote FTP server.", ex ), null );
      }
      finally
      {
        // Unregister protocol and I/O timeouts.
        this.Detach();
      }

      // Reached only after a catch; the error just recorded is rethrown, and if none is present
      // the result is completed empty and null is returned.
      if ( ftpAsyncResult != null )
      {
        if ( ftpAsyncResult.Error != null )
        throw( ftpAsyncResult.Error );

        ftpAsyncResult.Complete( null, null );
      }
      else
      {
        // Covers the case where AsyncResult was null or its read threw, so no error could be
        // recorded.
        throw new FtpInternalException( "An invalid AsyncResult was received while executing a command." );
      }

      return null;
    }

    /// <summary>
    /// Checks that the result is both this command's own AsyncResult and points back to this
    /// command, then waits with the same timeout as Execute.
    /// </summary>
    public override FtpReply EndExecute( IAsyncResult asyncResult )
    {
      if( asyncResult == null )
        throw new ArgumentNullException( "asyncResult" );

      FtpCommandAsyncResult ftpAsyncResult = asyncResult as FtpCommandAsyncResult;
      if( ftpAsyncResult == null )
        throw new ArgumentException( "An invalid IAsyncResult object was provided.", "asyncResult" );

      if( ( ftpAsyncResult != this.AsyncResult ) || ( ftpAsyncResult.Command != this ) )
        throw new ArgumentException( "An invalid IAsyncResult object was provided.", "asyncResult" );

      try
      {
        if( !this.WaitOne( ftpAsyncResult.AsyncWaitHandle, this.Timeout ) )
          ftpAsyncResult.Complete( new FtpTimeoutException( "The FTP command execution timed-out." ), null );

        if ( this.Aborted )
          throw new FtpAbortException( ftpAsyncResult.Error );

        if( ftpAsyncResult.Error != null )
          throw ( ftpAsyncResult.Error );

        return ( ftpAsyncResult.ReturnValue as FtpReply );
      }
      catch
      {
        // Any failure, including the timeout and abort raised above, drops the control connection
        // before rethrowing, so no half-open session stays on the channel.
        this.CommandChannel.Disconnect();
        throw;
      }
      finally
      {
        // Unregister protocol and I/O timeouts.
        base.Detach();
      }
    }

    protected virtual IPEndPoint GetRemoteAddress()
    {
      if( m_serverAddress == null )
      {
        // Attempt to connect to hostname as IP in string format.
        try
        {
          IPAddress ip = IPAddress.Parse( m_hostName );

          m_serverAddress = new IPEndPoint( ip, m_port );
        }
        catch
        {
          // Otherwise resolve the host name into an IP address.
          IPHostEntry ipHostEntry = null;
          try
          {
            // DNS socket errors become FtpIOException and other lookup errors
            // FtpInternalException.
            ipHostEntry = Dns.GetHostEntry( m_hostName );
          }
          catch( SocketException ex )
          {
            throw new FtpIOException( "An error occurred while resolving the server hostname to a valid IP address.", ex );
          }
          catch( Exception ex )
          {
            throw new FtpInternalException( "An unexpected error occurred while resolving the server hostname.", ex );
          }

          if( ipHostEntry.AddressList.Length == 0 )
            throw new ArgumentException( "Cannot find IP address for the provided host name." );

          // Cycle through the list to find a valid IPv4 address.
          foreach( IPAddress ip in ipHostEntry.AddressList )
          {
            // Only the first InterNetwork (IPv4) entry is kept; a name that resolves only to IPv6
            // addresses ends in the ArgumentException below.
            if( ip.AddressFamily == AddressFamily.InterNetwork )
            {
              m_serverAddress = new IPEndPoint( ip, m_port );
              break;
            }
          }

          if( m_serverAddress == null )
            throw new ArgumentException( "Cannot find an IPv4 address for the specified host name." );
        }
      }

      return m_serverAddress;
    }

    /// <summary>
    /// Execute connects and reads the reply without sending any command line, so reaching this
    /// method is treated as an internal error.
    /// </summary>
    protected override void SendCommand( FtpCommandChannel commandChannel )
    {
      // This method should not be called for this class.
      throw new FtpInternalException( "This method should not get called for a ConnectFtpCommand." );
    }

    /// <summary>
    /// remainingBuffer holds bytes already read from the stream before the FTP conversation, such
    /// as those a proxy handshake returns; Execute passes null. The receive is started first and
    /// the leftover bytes are handed to the channel afterward, then the reply is awaited.
    /// </summary>
    protected virtual void StartConversation( byte[] remainingBuffer )
    {
      FtpAsyncResult ftpAsyncResult = this.AsyncResult;
      FtpReply reply = null;

      try
      {
        IAsyncResult asyncReceiveReply = this.BeginReceiveReply();

        this.CommandChannel.ProcessStartingBuffer( remainingBuffer );

        reply = this.EndReceiveReply( asyncReceiveReply );

        // A null reply is treated as a protocol failure rather than passed to ProcessReply.
        if( reply == null )
          throw new FtpReplyException( null, "A null reply was received during the connection process." );

        // This call may throw an exception.
        this.ProcessReply( this.CommandChannel, reply );

        if( ftpAsyncResult != null )
          ftpAsyncResult.Complete( null, reply );
      }
      catch( Exception ex )
      {
        // The result is completed with the error before it is rethrown, so Execute finds it both
        // as the thrown exception and in the result's Error.
        if( ftpAsyncResult != null )
          ftpAsyncResult.Complete( ex, null );
        throw;
      }
      finally
      {
        // Unregister protocol and I/O timeouts.
        this.UnregisterCommandTimeout();
      }
    }

    /// <summary>
    /// Null means no local binding was requested; it is passed as-is to the channel's Connect.
    /// </summary>
    private System.Net.IPEndPoint m_localAddress;
    private string m_hostName = string.Empty;
    private int m_port = 21;
    /// <summary>
    /// Null until given to a constructor or set by GetRemoteAddress; it then caches the target and
    /// takes precedence in HostName and Port.
    /// </summary>
    private System.Net.IPEndPoint m_serverAddress;
  }
}
