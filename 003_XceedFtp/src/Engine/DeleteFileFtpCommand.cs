/*
 * Builds the DELE request for one file; sending it and handling the reply are inherited from
 * FtpCommand.
 */
using System;

namespace Xceed.Ftp.Engine
{
  internal class DeleteFileFtpCommand : FtpCommand
  {
    /// <summary>
    /// Null and empty names are rejected, since an empty name would send a bare "DELE ".
    /// </summary>
    public DeleteFileFtpCommand( string filename )
    {
      if( filename == null )
        throw new ArgumentNullException( "filename" );

      if( filename.Length == 0 )
        throw new ArgumentException( "The filename cannot be empty.", "filename" );

      m_filename = filename;
    }
    protected DeleteFileFtpCommand( DeleteFileFtpCommand template )
      : base( template )
    {
      m_filename = template.m_filename;
    }

    public string Filename
    {
      get
      {
        return ( m_filename );
      }
    }

    public override BaseFtpCommand GetCopy()
    {
      return new DeleteFileFtpCommand( this );
    }

    public override string ToString()
    {
      // The file name is appended verbatim, without quoting or escaping.
      return ( "DELE " + m_filename );
    }

    private string m_filename = string.Empty;
  }
}
