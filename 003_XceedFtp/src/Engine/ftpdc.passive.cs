using System;
using System.Globalization;
using System.Net;

namespace Xceed.Ftp.Engine
{
  /// <summary>
  /// Sends PASV and builds a data channel to the host and port the server announces.
  /// </summary>
  internal class PassiveFtpCommand : DataFtpCommand
  {
    public PassiveFtpCommand( IPEndPoint localAddress )
      : base( localAddress )
    {
    }

    protected PassiveFtpCommand( PassiveFtpCommand template )
      : base( template )
    {
    }

    public IPEndPoint RemoteAddress
    {
      get
      {
        return m_remoteAddress;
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
      return new PassiveFtpCommand( this );
    }

    public override string ToString( )
    {
      return "PASV";
    }

    protected override void SendCommand( FtpCommandChannel commandChannel )
    {
      // Prepare for a new 'PassiveFtpCommand'
      m_dataChannel = null;

      base.SendCommand( commandChannel );
    }

    protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      base.ProcessSuccessReply( commandChannel, reply );

      // This list of argument are < h1, h2, h3, h4, p1, p2 >
      String replyMessage = reply.Message;

      // Put the pointer at the end of the reply "< h1, h2, h3, h4, p1, p2 >" (99% of the
      // time it is the last thing in the reply)
      int i = 0;
      int j = replyMessage.Length;

      // Skips trailing text such as ")." back to the last digit, which ends the port's low byte.
      for( ; j > 0 && !char.IsDigit( replyMessage[ j - 1 ] ); j-- ) ;

      int m = j;

      // Go back five times to the first comma
      while( i < 5 )
      {
        try
        {
          int commaIndex = replyMessage.LastIndexOf( ',', j - 1 );
          if( commaIndex == -1 )
            throw new FtpReplyException( reply, "Invalid reply format to PASV command." );

          j = commaIndex;
          i++;
        }
        catch
        {
          throw new FtpReplyException( reply, "Invalid reply format to PASV command." );
        }
      }

      // Moves to the start of the first address byte; the slice from here to m holds six
      // comma-separated numbers.
      for( ; j > 0 && char.IsDigit( replyMessage[ j - 1 ] ); j-- ) ;

      // Separate the arguments
      string[] arguments = replyMessage.Substring( j, m - j ).Split( ',' );

      // Convert the first four arguments from the coded Integer succession to a
      // single address
      // Need to use a long since the last possible string combination
      // will be something like 99,999,9999,999,999 which is Int32 rollover
      // ( uses the whole Int32 and more )
      long helpSingleAddress = 0L;
      int longOffset = 0;

      for( int i1 = 0; i1 < 4; i1++, longOffset += 8 )
      {
        try
        {
          long helpArg = long.Parse( arguments[ i1 ], NumberStyles.None, CultureInfo.InvariantCulture );
          if( helpArg < 0L || helpArg > 255 )
            throw new FtpReplyException( reply, "Invalid reply format to PASV command." );

          // Bytes are packed little-endian as IPEndPoint expects: 192,168,1,2 gives 0x0201A8C0.
          helpSingleAddress += helpArg << longOffset;
        }
        catch
        {
          throw new FtpReplyException( reply, "Invalid reply format to PASV command." );
        }
      }

      // Convert the fifth and sixth arguments from the coded integer succession to a
      // single port
      int helpSinglePort = 0;
      for( int i1 = 4; i1 < 6; i1++ )
      {
        try
        {
          int helpArg = int.Parse( arguments[ i1 ], NumberStyles.None, CultureInfo.InvariantCulture );
          if( helpArg < 0 || helpArg > 255 )
            throw new FtpReplyException( reply, "Invalid reply format to PASV command." );

          // Port is high byte then low byte: 19,137 gives 19*256+137 = 5001.
          helpSinglePort = ( helpSinglePort << 8 ) + helpArg;
        }
        catch
        {
          throw new FtpReplyException( reply, "Invalid reply format to PASV command." );
        }
      }

      // Set up the end point for the data connection
      m_remoteAddress = new IPEndPoint( helpSingleAddress, helpSinglePort );

      // Create the new data channel
      m_dataChannel = new PassiveFtpDataChannel( commandChannel, this.LocalAddress, m_remoteAddress );
    }

    private PassiveFtpDataChannel m_dataChannel;
    private IPEndPoint m_remoteAddress;
  }
}
