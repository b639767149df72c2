/*
 * Sends RNFR with the current file name, which must be non-null and non-empty, as the first step
 * of an FTP rename.
 */
using System;

namespace Xceed.Ftp.Engine
{
  internal class RenameFromFtpCommand : FtpCommand
  {
    public RenameFromFtpCommand( string currentFilename )
    {
      if( currentFilename == null )
        throw new ArgumentNullException( "currentFilename" );
      if( currentFilename.Length == 0 )
        throw new ArgumentException( "The current filename cannot be empty.", "currentFilename" );

      m_currentFilename = currentFilename;
    }

    protected RenameFromFtpCommand( RenameFromFtpCommand template )
      : base( template )
    {
      m_currentFilename = template.m_currentFilename;
    }

    public string CurrentFilename
    {
      get
      {
        return m_currentFilename;
      }
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new RenameFromFtpCommand( this );
    }

    public override string ToString( )
    {
      return "RNFR " + m_currentFilename;
    }

    /// <summary>
    /// Success counts only for a positive intermediate (3xx) reply, because the server is expected
    /// to wait for the new name. A completion reply such as 250 becomes an FtpReplyException. Base
    /// success processing is never run.
    /// </summary>
    protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      if( reply.Type != FtpReplyType.PositiveIntermediate )
        throw new FtpReplyException( reply );
    }

    private string m_currentFilename = string.Empty;
  }
}
