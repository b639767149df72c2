/*
 * Sends PROT C or PROT P and, once the server accepts it, switches the command channel's data
 * channel to that protection level using the given SSL protocols. The constructor checks both
 * arguments so that only a defined protection value and known protocol bits are stored.
 */
using System;
using System.Security.Authentication;

namespace Xceed.Ftp.Engine
{
  internal class DataChannelProtectionFtpCommand : FtpCommand
  {
    public DataChannelProtectionFtpCommand( DataChannelProtection protection, SslProtocols enabledSslProtocols )
    {
      // Enum.IsDefined rejects numeric values cast into the enum that name no member.
      if( !Enum.IsDefined( typeof( DataChannelProtection ), protection ) )
        throw new ArgumentException( "Invalid enumeration value.", "protection" );

      // Only Ssl2, Ssl3, Tls, Tls11 and Tls12 are accepted. Other flags are rejected.
      if( ( enabledSslProtocols & ~( SslProtocols.Ssl2 | SslProtocols.Ssl3 | SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12 ) ) != 0 )
        throw new ArgumentException( "Invalid enumeration value.", "enabledSslProtocols" );

      m_protection = protection;
      m_enabledSslProtocols = enabledSslProtocols;
    }
    protected DataChannelProtectionFtpCommand( DataChannelProtectionFtpCommand template )
      : base( template )
    {
      m_protection = template.m_protection;
      m_enabledSslProtocols = template.m_enabledSslProtocols;
    }

    public DataChannelProtection Protection
    {
      get
      {
        return ( m_protection );
      }
    }

    public SslProtocols EnabledSslProtocols
    {
      get
      {
        return ( m_enabledSslProtocols );
      }
    }

    public override BaseFtpCommand GetCopy()
    {
      return ( new DataChannelProtectionFtpCommand( this ) );
    }

    public override string ToString()
    {
      string command = "PROT ";

      // Clear maps to "PROT C" and Private to "PROT P".
      switch( m_protection )
      {
        case DataChannelProtection.Clear:
          command += "C";
          break;
        case DataChannelProtection.Private:
          command += "P";
          break;
      }

      return command;
    }

    protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      // The base success handling runs first, so if it throws, the channel's data security is left
      // unchanged.
      base.ProcessSuccessReply( commandChannel, reply );

      commandChannel.ChangeDataChannelSecurityProtocol( m_protection, m_enabledSslProtocols );
    }

    private DataChannelProtection m_protection = DataChannelProtection.Clear;
    private SslProtocols m_enabledSslProtocols;
  }
}
