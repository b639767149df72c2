/*
 * Builds the PASS command, which sends the stored password as its argument; a null password is
 * rejected and the parameterless constructor falls back to a fixed default. ToString writes the
 * password in plain text into the command line.
 */
using System;

namespace Xceed.Ftp.Engine
{
  internal class PasswordFtpCommand : FtpCommand
  {
    public PasswordFtpCommand( string password )
    {
      if( password == null )
        throw new ArgumentNullException( "password" );

      m_password = password;
    }

    public PasswordFtpCommand( )
      : this( "guest" )
    {
    }

    protected PasswordFtpCommand( PasswordFtpCommand template )
      : base( template )
    {
      m_password = template.m_password;
    }

    public string Password
    {
      get
      {
        return m_password;
      }
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new PasswordFtpCommand( this );
    }

    public override string ToString( )
    {
      return "PASS " + m_password;
    }

    /// <summary>
    /// The empty body means a positive reply is accepted without running any base success
    /// processing.
    /// </summary>
    protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
    }

    private string m_password = string.Empty;
  }
}
