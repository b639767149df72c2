/*
 * Wraps a stream so that everything written goes out with CRLF line endings: a lone LF gets a CR
 * before it, and a CR not followed by LF gets an LF after it. m_lastByte carries the previous byte
 * across calls, so a CRLF split between two writes is not doubled. The lock keeps that state
 * consistent across threads.
 */
using System.IO;

namespace Xceed.Ftp.Engine
{
  internal class FtpAsciiDataStream : FtpDataStream
  {
    public FtpAsciiDataStream( Stream innerStream )
      : base( innerStream )
    {
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      byte[] asciiBuffer = this.ConvertToAscii( buffer, offset, count );
      if( asciiBuffer == null )
      {
        base.Write( buffer, offset, count );
      }
      else
      {
        base.Write( asciiBuffer, 0, asciiBuffer.Length );
      }
    }

    public override void WriteByte( byte value )
    {
      byte[] asciiBuffer = this.ConvertToAscii( new byte[]{ value }, 0, 1 );
      if( asciiBuffer == null )
      {
        base.WriteByte( value );
      }
      else
      {
        base.Write( asciiBuffer, 0, asciiBuffer.Length );
      }
    }

    /// <summary>
    /// Works in two passes. The first only counts the output size and returns null when nothing
    /// changes, so the caller writes the original bytes; the second builds the new buffer. Example:
    /// "a\rb" (3 bytes) counts 4 and becomes "a\r\nb". A CR that ends one write is completed by the
    /// next write: an LF there is kept as is, and any other first byte gets an LF inserted before
    /// it.
    /// </summary>
    private byte[] ConvertToAscii( byte[] buffer, int offset, int count )
    {
      lock( this )
      {
        int newBufferSize = 0;
        byte lastByte = m_lastByte;
        for( int i = offset; i < offset + count; i++ )
        {
          if( buffer[ i ] == 0x0A )
          {
            if( lastByte != 0x0D )
              newBufferSize += 1;
          }
          else
          {
            if( lastByte == 0x0D )
              newBufferSize += 1;
          }
          lastByte = buffer[ i ];
          newBufferSize += 1;
        }

        if( newBufferSize == count )
        {
          m_lastByte = lastByte;
          return null;
        }

        byte[] newBuffer = new byte[ newBufferSize ];
        int j = 0;
        lastByte = m_lastByte;
        for( int i = offset; i < offset + count; i++ )
        {
          if( buffer[ i ] == 0x0A )
          {
            if( lastByte != 0x0D )
              newBuffer[ j++ ] = 0x0D;
          }
          else
          {
            if( lastByte == 0x0D )
              newBuffer[ j++ ] = 0x0A;
          }

          lastByte = buffer[ i ];
          newBuffer[ j++ ] = lastByte;
        }

        m_lastByte = lastByte;
        return newBuffer;
      }
    }

    private byte m_lastByte = 0x00;
  }
}
