/*
 * Sends STOR with the remote file name. Waiting for the final reply and the keep-alives during
 * that wait come from the FXP transfer base.
 */
namespace Xceed.Ftp.Engine
{
  internal class FxpStoreFileFtpCommand : FxpTransferFileFtpCommandBase
  {
    public FxpStoreFileFtpCommand( string remoteFilename )
      : base( remoteFilename )
    {
    }

    protected FxpStoreFileFtpCommand( FxpStoreFileFtpCommand template )
      : base( template )
    {
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new FxpStoreFileFtpCommand( this );
    }

    public override string ToString( )
    {
      return "STOR " + this.RemoteFilename;
    }
  }
}
