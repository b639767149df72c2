/*
 * Sends LIST, NLST or MLSD with an optional path and collects the listing that arrives on the data
 * connection. ProcessData reads the whole stream into memory, decodes it with the engine's
 * encoding and splits it into lines, which become the frozen Lines list. A failure while copying
 * or decoding completes the command's async result with the error instead of throwing. In all
 * cases the data stream is closed and the transfer is ended here.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Xceed.Compression;
using Xceed.Utils.Streams;

namespace Xceed.Ftp.Engine
{
  internal class ListFtpCommand : FtpDataConsumerCommand
  {
    public ListFtpCommand( string pathName, ListingMethod listingMethod, bool namesOnly )
    {
      // MLSD has no names-only form, so that combination is refused at construction.
      if( namesOnly && listingMethod == ListingMethod.MachineFormat )
        throw new FtpInternalException( "Name only listing is not supported with MachineListing method" );

      // A null path becomes empty, so ToString then sends the bare command.
      m_pathName = ( pathName == null ) ? string.Empty : pathName;
      m_listingMethod = listingMethod;
      m_namesOnly = namesOnly;
    }

    protected ListFtpCommand( ListFtpCommand template )
      : base( template )
    {
      m_listingMethod = template.m_listingMethod;
      m_namesOnly = template.m_namesOnly;
      m_pathName = template.m_pathName;
    }

    public StringList Lines
    {
      get
      {
        return m_lines;
      }
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new ListFtpCommand( this );
    }

    public override string ToString( )
    {
      string command;

      // For example, Standard with names only and path "pub" gives "NLST pub", and MachineFormat
      // with no path gives "MLSD".
      switch( m_listingMethod )
      {
        case ListingMethod.Standard:
          command = m_namesOnly ? "NLST" : "LIST";
          break;

        case ListingMethod.MachineFormat:
          command = "MLSD";
          break;

        default:
          throw new FtpInternalException( "Unexpected listing format" );
      }

      if( m_pathName.Length > 0 )
        command += " " + m_pathName;

      return command;
    }

    protected override bool ProcessData( System.IO.Stream dataStream )
    {
      try
      {
        FtpCommandAsyncResult result = this.AsyncResult;

        MemoryStream memoryStream = new MemoryStream();
        // CopyStream closes the stream it writes to, and the memory stream is read back
        // afterwards, so the copy writes through the TransientStream wrapper rather than to
        // memoryStream directly.
        Stream transientStream = new TransientStream( memoryStream );

        try
        {
          // Copy the data to the memory stream
          this.CopyStream( dataStream, transientStream, null );
          memoryStream.Seek( 0, SeekOrigin.Begin );

          // Disposing the reader also disposes the memory stream. ReadLine splits on CR, LF or
          // CRLF, so "a\r\nb\n" gives two lines.
          using( StreamReader reader = new StreamReader( memoryStream, this.CommandChannel.Engine.Encoding ) )
          {
            StringList lines = new StringList();

            string line = null;
            while( ( line = reader.ReadLine() ) != null )
              lines.AddOne( line );

            lines.Freeze();
            m_lines = lines;
          }
        }
        catch( FtpException e )
        {
          // The error is stored on the command's result instead of being thrown; true is still
          // returned below.
          if( result != null )
            result.Complete( e, null );
        }
        catch( Exception e )
        {
          if( result != null )
            result.Complete( new FtpInternalException( "An unexpected error occurred while processing the data.", e ), null );
        }

        return true;
      }
      catch( FtpException )
      {
        throw;
      }
      catch( System.IO.IOException e )
      {
        throw new FtpIOException( "An error occurred while reading from the data channel.", e );
      }
      catch( Exception e )
      {
        throw new FtpInternalException( "An unexpected error occurred while processing the data.", e );
      }
      finally
      {
        // Closing the stream and calling TransferEnd here releases OnCompleting's wait, since this
        // command never goes through AcquireDataStream or ReleaseDataStream.
        dataStream.Close();
        this.TransferEnd();
      }
    }

    private bool m_namesOnly;
    private ListingMethod m_listingMethod;
    private string m_pathName = string.Empty;
    /// <summary>
    /// Lines is non-null even before any listing has been received.
    /// </summary>
    private StringList m_lines = new StringList( true, true );
  }
}
