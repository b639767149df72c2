/*
 * Sends RETR with the remote file name. Waiting for the final reply and the keep-alives during
 * that wait come from the FXP transfer base.
 */
namespace Xceed.Ftp.Engine
{
  internal class FxpRetrieveFileFtpCommand : FxpTransferFileFtpCommandBase
  {
    public FxpRetrieveFileFtpCommand( string remoteFilename )
      : base( remoteFilename )
    {
    }

    protected FxpRetrieveFileFtpCommand( FxpRetrieveFileFtpCommand template )
      : base( template )
    {
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new FxpRetrieveFileFtpCommand( this );
    }

    public override string ToString( )
    {
      return "RETR " + this.RemoteFilename;
    }
  }
}
