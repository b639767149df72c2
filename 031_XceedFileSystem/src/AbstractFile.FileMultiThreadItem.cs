/*
 * Runs one file copy as an item of the multi-threaded copy pipeline by splitting AbstractFile's
 * copy into separate steps. Setup calls DoCopyToSetup and keeps the opened streams, destination,
 * created flag and buffer in fields. Process, ProcessEnded and Complete then use that saved state.
 * Setup must run before the other members, because each of them reads what it stored.
 */
using System;
using System.IO;
using Xceed.FileSystem.Threading;

namespace Xceed.FileSystem
{
  public abstract partial class AbstractFile
  {
    internal class FileMultiThreadItem : FileSystemMultiThreadItem
    {
      private AbstractFile m_sourceFile;
      private FileSystemItem m_destination;
      /// <summary>
      /// These fields are written only by Setup through DoCopyToSetup's out parameters and read by
      /// the later steps.
      /// </summary>
      private Stream m_sourceStream;
      private AbstractFile m_destinationFile;
      private Stream m_destinationStream;
      private bool m_created;
      private byte[] m_buffer;
      private int m_bufferOffset;
      private int m_bufferSize;

      public FileMultiThreadItem( FileSystemEventsSession session, ItemPair itemPair, bool replaceExistingFiles )
        : base( session, itemPair, replaceExistingFiles )
      {
        m_sourceFile = (AbstractFile)itemPair.current;
        m_destination = itemPair.target;
      }

      public override bool CanBeProcessed()
      {
        return true;
      }

      public override void Setup( Stream bufferStream )
      {
        // bufferStream becomes the outputStream argument that the destination's write or create
        // call receives.
        m_sourceFile.DoCopyToSetup( this.SessionInternal, m_destination, this.ReplaceExistingFilesInternal, bufferStream, out m_sourceStream, out m_destinationFile, out m_destinationStream, out m_created, out m_buffer, out m_bufferOffset, out m_bufferSize );
      }

      public override void Process( out Exception exception )
      {
        // Passing false makes the loop report a failure through exception instead of throwing it.
        m_sourceFile.DoCopyToLoop( this.SessionInternal, m_destination, this.ReplaceExistingFilesInternal, m_sourceStream, m_destinationFile, m_destinationStream, m_created, m_buffer, m_bufferOffset, m_bufferSize, false, out exception );
      }

      public override void ProcessEnded( Exception exception )
      {
        // Each stream is nulled after closing, so repeating this step closes nothing twice.
        if( m_sourceStream != null )
        {
          m_sourceStream.Close();
          m_sourceStream = null;
        }

        if( m_destinationStream != null )
        {
          m_destinationStream.Close();
          m_destinationStream = null;
        }
      }

      public override void Complete( Exception exception )
      {
        // A null exception counts as success. Otherwise Complete deletes a destination created in
        // Setup and throws the wrapped exception.
        m_sourceFile.DoCopyToComplete( this.SessionInternal, m_destination, this.ReplaceExistingFilesInternal, m_destinationFile, m_created, exception == null, exception );
      }

      public override Stream OpenPhysicalDestination()
      {
        // The open is treated as a sub-operation and passes openPhysicalStreamOnly as true with no
        // output stream. It writes over an existing destination or creates a new one.
        this.SessionInternal.Events.BeginSubOperation();
        try
        {
          var fileShareWrite = m_destinationFile.GetAutomaticWriteFileShare();
          if( m_destinationFile.Exists )
            return m_destinationFile.OpenWrite( this.SessionInternal.Events, this.SessionInternal.UserData, this.ReplaceExistingFilesInternal, m_sourceFile, fileShareWrite, FileOptions.None, true, null );
          else
            return m_destinationFile.CreateWrite( this.SessionInternal.Events, this.SessionInternal.UserData, m_sourceFile, fileShareWrite, FileOptions.None, true, null );
        }
        finally
        {
          this.SessionInternal.Events.EndSubOperation();
        }
      }
    }
  }
}
