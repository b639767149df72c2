/*
 * Sends FEAT and stores the reply lines that list the server's features. A static helper looks up
 * one feature in such a list and returns its parameter text.
 */
using System;

namespace Xceed.Ftp.Engine
{
  internal class FeaturesFtpCommand : FtpCommand
  {
    public FeaturesFtpCommand()
      : base()
    {
    }
    protected FeaturesFtpCommand( FeaturesFtpCommand template )
      : base( template )
    {
    }

    public StringList Lines
    {
      get
      {
        return m_lines;
      }
    }

    public override BaseFtpCommand GetCopy()
    {
      return ( new FeaturesFtpCommand( this ) );
    }

    public override string ToString()
    {
      return ( @"FEAT" );
    }

    protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      // Store features in local collection, omit first and last lines of the reply (they are not features).
      if( reply.Lines.Count <= 1 )
        return;

      for( int lineIndex = 1; lineIndex < ( reply.Lines.Count - 1 ); lineIndex++ )
      {
        m_lines.Add( reply.Lines[ lineIndex ] );
      }
    }

    /// <summary>
    /// Leading spaces are trimmed and the name runs up to the first space, compared
    /// case-insensitively. For " MLST size*;modify*;" and "mlst", the result is "size*;modify*;".
    /// With no space, spaceIndex is -1, so Substring(0) returns the whole name, for example "UTF8".
    /// The first match wins; a null or empty name, or no match, gives null.
    /// </summary>
    internal static string ExtractFeatureInfo( StringList features, string featureName )
    {
      if( ( featureName == null ) || ( featureName.Length == 0 ) )
        return null;

      string ret_val = null;

      foreach( string feature in features )
      {
        if( feature != null )
        {
          string trimmed = feature.TrimStart( new char[] { ' ' } );
          int spaceIndex = trimmed.IndexOf( ' ' );
          string name = ( spaceIndex != -1 ) ? trimmed.Substring( 0, spaceIndex ) : trimmed;
          if( string.Equals( name, featureName, StringComparison.InvariantCultureIgnoreCase ) )
          {
            ret_val = trimmed.Substring( spaceIndex + 1 );
            break;
          }
        }
      }

      return ret_val;
    }

    private StringList m_lines = new StringList();
  }
}
