using System;

namespace Xceed.Ftp.Engine
{
  /// <summary>
  /// Sends PWD and extracts the current folder path from the reply.
  /// </summary>
  internal class CurrentFolderFtpCommand : FtpCommand
  {
    public CurrentFolderFtpCommand()
      : base()
    {
    }
    protected CurrentFolderFtpCommand( CurrentFolderFtpCommand template )
      : base( template )
    {
    }

    public string CurrentFolder
    {
      get
      {
        return ( m_currentFolder );
      }
    }

    public override BaseFtpCommand GetCopy()
    {
      return new CurrentFolderFtpCommand( this );
    }

    public override string ToString()
    {
      return ( "PWD" );
    }

    protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      base.ProcessSuccessReply( commandChannel, reply );

      // Parse out the current folder name from the reply message.
      // Format is 257 Pathname created.
      // Warning!  on some unix ftp server the pathname of the current folder is enclosed in double quote.
      // We have to assume that the message has possibly been localized.
      string message = reply.Message;

      // Search the first and the last double quote instances.  They may be located anywhere
      // in the message, we can't assume they are inside the pathname.
      int firstIndex = message.IndexOf( '"' );
      int lastIndex = message.LastIndexOf( '"' );

      // At least two quote characters are required. For example, 257 "/a ""b""" gives /a "b".
      if( ( firstIndex != -1 ) && ( lastIndex > firstIndex ) )
      {
        // Valid - Extract directory from between the quotes
        // skipping the quotes.
        m_currentFolder = message.Substring( firstIndex + 1, lastIndex - firstIndex - 1 );

        // May contain escaped quotes.  Remove them.
        m_currentFolder = m_currentFolder.Replace( "\"\"", "\"" );
      }
      else
      {
        throw new FtpReplyException( reply, "Invalid reply format to PWD command." );
      }
    }

    private string m_currentFolder = string.Empty;
  }
}
