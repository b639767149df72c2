/*
 * Builds the MKD request for a single folder; sending it and handling the reply are inherited from
 * FtpCommand.
 */
using System;

namespace Xceed.Ftp.Engine
{
  internal class CreateFolderFtpCommand : FtpCommand
  {
    /// <summary>
    /// Null and empty names are rejected, since an empty name would send a bare "MKD ".
    /// </summary>
    public CreateFolderFtpCommand( string folder )
    {
      if( folder == null )
        throw new ArgumentNullException( "folder" );

      if( folder.Length == 0 )
        throw new ArgumentException( "The folder name cannot be empty.", "folder" );

      m_folder = folder;
    }
    protected CreateFolderFtpCommand( CreateFolderFtpCommand template )
      : base( template )
    {
      m_folder = template.m_folder;
    }

    public string Folder
    {
      get
      {
        return ( m_folder );
      }
    }

    public override BaseFtpCommand GetCopy()
    {
      return new CreateFolderFtpCommand( this );
    }

    public override string ToString()
    {
      // The name is appended as-is, without quoting, so spaces and path separators go to the
      // server unchanged.
      return ( "MKD " + m_folder );
    }

    private string m_folder = string.Empty;
  }
}
