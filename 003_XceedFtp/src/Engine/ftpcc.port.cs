/*
 * Sends an active-mode PORT command. Before sending, it creates a local data channel, replacing a
 * missing or wildcard address with the command channel's local address. The endpoint the channel
 * reports becomes LocalAddress, which ToString encodes as four address bytes and two port bytes. A
 * failed send or an error reply disconnects and drops the channel, and a success reply requires
 * that the channel exists.
 */
using System.Globalization;
using System.Net;

namespace Xceed.Ftp.Engine
{
  internal class PortFtpCommand : DataFtpCommand
  {
    public PortFtpCommand( IPEndPoint localAddress )
      : base( localAddress )
    {
    }

    protected PortFtpCommand( PortFtpCommand template )
      : base( template )
    {
    }

    public long Address
    {
      get
      {
        return ( ( this.LocalAddress == null ) ? 0 : this.LocalAddress.Address.Address );
      }
    }

    public int Port
    {
      get
      {
        return ( ( this.LocalAddress == null ) ? 0 : this.LocalAddress.Port );
      }
    }

    public override FtpDataChannel DataChannel
    {
      get
      {
        return m_dataChannel;
      }
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new PortFtpCommand( this );
    }

    public override string ToString( )
    {
      // We specify the invariant culture since we need the number to be formatted
      // in a specific way
      long address = this.Address;
      int port = this.Port;

      return string.Format( CultureInfo.InvariantCulture, "PORT {0},{1},{2},{3},{4},{5}", address & 0x000000FF,
                                                                                         ( address & 0x0000FF00 ) >> 8,
                                                                                         ( address & 0x00FF0000 ) >> 16,
                                                                                         ( address & 0xFF000000 ) >> 24,
                                                                                         ( port & 0x0000FF00 ) >> 8,
                                                                                         port & 0x000000FF );
    }

    protected override void SendCommand( FtpCommandChannel commandChannel )
    {
      // Clears any channel left by an earlier send, so a failure before the new channel is created
      // leaves none behind.
      m_dataChannel = null;
      IPEndPoint localAddress = this.LocalAddress;

      // Keeps the requested port when an endpoint was given; with no endpoint the port is 0.
      if( localAddress == null || localAddress.Address == IPAddress.Any )
        localAddress = new IPEndPoint( commandChannel.LocalAddress.Address, ( localAddress == null ) ? 0 : localAddress.Port );

      m_dataChannel = new PortFtpDataChannel( commandChannel, localAddress );

      try
      {
        // Copied back before the base send so that Address and Port, which ToString reads, report
        // the endpoint the data channel actually holds rather than the requested one.
        this.LocalAddress = m_dataChannel.LocalAddress;
        base.SendCommand( commandChannel );
      }
      catch
      {
        m_dataChannel.Disconnect();
        m_dataChannel = null;
        throw;
      }
    }

    protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      // A success reply without a channel means SendCommand never completed.
      if( m_dataChannel == null )
        throw new FtpInternalException( "The data channel should have been created by now." );

      base.ProcessSuccessReply( commandChannel, reply );
    }

    protected override void ProcessErrorReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      if( m_dataChannel != null )
        m_dataChannel.Disconnect();

      m_dataChannel = null;
      base.ProcessErrorReply( commandChannel, reply );
    }

    private PortFtpDataChannel m_dataChannel;
  }
}
