/*
 * Sends REIN with no argument; the class holds no state, so a copy only copies the base command.
 */
namespace Xceed.Ftp.Engine
{
  internal class ReinitFtpCommand : FtpCommand
  {
    public ReinitFtpCommand( )
    {
    }

    protected ReinitFtpCommand( ReinitFtpCommand template )
      : base( template )
    {
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new ReinitFtpCommand( this );
    }

    public override string ToString( )
    {
      return "REIN";
    }
  }
}
