/*
 * Groups the authentication, protected-buffer-size and data-channel-protection commands into one
 * sequence, passed to the base in that order. Authentication is required and a protection command
 * needs a size command, but a size command may come without protection.
 */
using System;

namespace Xceed.Ftp.Engine
{
  internal class SslAuthenticationFtpCommandSequence : FtpCommandSequence
  {
    public SslAuthenticationFtpCommandSequence(
      AuthenticationFtpCommand authenticationCommand,
      ProtectedBufferSizeFtpCommand sizeCommand,
      DataChannelProtectionFtpCommand protectionCommand )
      : base( new BaseFtpCommand[] { authenticationCommand, sizeCommand, protectionCommand } )
    {
      if( authenticationCommand == null )
        throw new ArgumentNullException( "authenticationCommand" );

      if( sizeCommand == null && protectionCommand != null )
        throw new ArgumentNullException( "sizeCommand" );
    }

    protected SslAuthenticationFtpCommandSequence( SslAuthenticationFtpCommandSequence template )
      : base( template )
    {
    }

    public override BaseFtpCommand GetCopy()
    {
      return new SslAuthenticationFtpCommandSequence( this );
    }
  }
}
