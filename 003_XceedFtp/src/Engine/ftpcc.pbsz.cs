/*
 * Sends PBSZ with the requested protected buffer size and, on success, takes the size the server
 * reports in a "PBSZ=" token of the reply. If the reply has no such token, the requested size
 * stays in BufferSize.
 */
using System;

namespace Xceed.Ftp.Engine
{
  internal class ProtectedBufferSizeFtpCommand : FtpCommand
  {
    public ProtectedBufferSizeFtpCommand( )
    {
    }

    public ProtectedBufferSizeFtpCommand( int size )
    {
      m_size = size;
    }

    protected ProtectedBufferSizeFtpCommand( ProtectedBufferSizeFtpCommand template )
      : base( template )
    {
      m_size = template.m_size;
    }

    public int BufferSize
    {
      get
      {
        return m_size;
      }
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new ProtectedBufferSizeFtpCommand( this );
    }

    public override string ToString( )
    {
      return "PBSZ " + m_size.ToString( System.Globalization.CultureInfo.InvariantCulture );
    }

    protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      base.ProcessSuccessReply( commandChannel, reply );

      // The reply may contain a pbsz=<n> string in the reply
      string replyMessage = reply.Message;
      // The search is case-sensitive, so a reply written as "pbsz=" is ignored.
      int pbszIndex = replyMessage.IndexOf( "PBSZ=" );
      if( pbszIndex != -1 )
      {
        pbszIndex += 5;

        int endIndex = pbszIndex;
        // Scans the digits after "PBSZ=": for the reply "200 PBSZ=0" the scan yields "0" and
        // BufferSize becomes 0.
        for( ; endIndex < replyMessage.Length && char.IsDigit( replyMessage[ endIndex ] ); endIndex++ ) ;

        if( endIndex > pbszIndex )
        {
          // A digit run too large for an int makes Parse throw, and the catch keeps the previous
          // size.
          try
          {
            int size = int.Parse( replyMessage.Substring( pbszIndex, endIndex - pbszIndex ) );
            m_size = size;
          }
          catch
          {
          }
        }
      }
    }

    private int m_size;
  }
}
