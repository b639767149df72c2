/*
 * Sends RMD followed by the folder name exactly as given, with no quoting or trimming. The
 * constructor rejects null and empty names, so the command always carries an argument.
 */
using System;

namespace Xceed.Ftp.Engine
{
  internal class RemoveFolderFtpCommand : FtpCommand
  {
    public RemoveFolderFtpCommand( string folder )
    {
      if( folder == null )
        throw new System.ArgumentNullException( "folder" );
      if( folder.Length == 0 )
        throw new System.ArgumentException( "The folder name cannot be empty.", "folder" );

      m_folder = folder;
    }

    protected RemoveFolderFtpCommand( RemoveFolderFtpCommand template )
      : base( template )
    {
      // Copies the name that was already validated, so copies skip the checks.
      m_folder = template.m_folder;
    }

    public string Folder
    {
      get
      {
        return m_folder;
      }
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new RemoveFolderFtpCommand( this );
    }

    public override string ToString( )
    {
      return "RMD " + m_folder;
    }

    private string m_folder = string.Empty;
  }
}
