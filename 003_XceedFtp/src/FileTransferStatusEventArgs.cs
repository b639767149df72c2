/*
 * Tracks transfer progress for the current file and for the whole run, and exposes it to event
 * handlers. Internal setters update byte and file counts and mark cached percentages as stale by
 * setting them to -1. The percent getters then recompute the value and cache it on the next read.
 * ApplyBytes folds a finished file's bytes into the run totals before the next file's counts
 * begin. The byte percentages hold at 99 until IncrementFilesTransferred or IncrementFilesSkipped
 * marks the current file completed.
 */
using System;

namespace Xceed.Ftp
{
	public class FileTransferStatusEventArgs : EventArgs
	{
		// Constructor
		internal FileTransferStatusEventArgs()
		{
		}

    public string LocalFilename
    {
      get
      {
        return m_localFilename;
      }
    }

    internal void SetLocalFilename( string filename )
    {
      // Names ending in _stream_file_ are reported as an empty LocalFilename; filename must not be
      // null.
      if(filename.EndsWith("_stream_file_") || filename.EndsWith("_stream_file_"))
        m_localFilename = string.Empty;
      else
          m_localFilename = filename;
    }

    public string RemoteFilename
    {
      get
      {
        return m_remoteFilename;
      }
    }

    internal void SetRemoteFilename( string filename )
    {
      m_remoteFilename = filename;
    }

    public long BytesTransferred
    {
      get
      {
        return m_bytesTransferred;
      }
    }

    internal void SetBytesTransferred( long bytesTransferred )
    {
      m_bytesTransferred = bytesTransferred;
      // Setting the transferred count clears the skipped count, so for one file SetBytesSkipped
      // must come after it.
      m_bytesSkipped = 0;
      m_bytesPercent = -1;
      m_allBytesPercent = -1;
    }

    public long BytesSkipped
    {
      get
      {
        return m_bytesSkipped;
      }
    }

    internal void SetBytesSkipped( long bytesSkipped )
    {
      m_bytesSkipped = bytesSkipped;
      m_bytesPercent = -1;
      m_allBytesPercent = -1;
    }

    internal void ApplyBytes()
    {
      // AllBytesTransferred does not change here, because it already added the current count and
      // that count now becomes zero.
      m_allBytesTransferred += m_bytesTransferred;
      m_allBytesSkipped += m_bytesSkipped;

      m_bytesTransferred = 0;
      m_bytesSkipped = 0;
      m_bytesPercent = -1;
      m_allBytesPercent = -1;
      m_bytesTotal = 0;
      // Clearing the start and completion state makes BytesPerSecond return 0 until SetStart, and
      // lets the next file's percentage stop at 99 again.
      m_bytesStart = DateTime.MinValue;
      m_bytesCompleted = false;
    }

    public long BytesTotal
    {
      get
      {
        return m_bytesTotal;
      }
    }

    internal void SetBytesTotal( long bytesTotal )
    {
      // Run totals are not touched here; they grow only through AddAllBytesTotal.
      m_bytesTotal = bytesTotal;
      m_bytesSkipped = 0;
      m_bytesPercent = -1;
    }

    public short BytesPercent
    {
      get
      {
        // -1 means stale; the value is computed once and reused until a setter resets it.
        if( m_bytesPercent == -1 )
        {
          long transferred = this.BytesTransferred + this.BytesSkipped;
          if( this.BytesTotal <= 0 )
          {
            m_bytesPercent = 0;
          }
          else if( m_bytesCompleted )
          {
            m_bytesPercent = 100;
          }
          else if( transferred >= this.BytesTotal )
          {
            // Percentage must not reach 100% if transfer is not complete
            m_bytesPercent = 99;
          }
          else if( transferred < BytesCeiling )
          {
            // For example, 250 of 1000 bytes gives 25000 / 1000 = 25.
            m_bytesPercent = (short)( transferred * 100 / this.BytesTotal );
          }
          else
          {
            // Past BytesCeiling both values are shifted right by 7 (divided by 128) so that
            // multiplying by 100 cannot overflow a long.
            m_bytesPercent = (short)( ( transferred >> 7 ) * 100 / ( this.BytesTotal >> 7 ) );
          }
        }

        return m_bytesPercent;
      }
    }

    public long BytesPerSecond
    {
      get
      {
        if( m_bytesStart == DateTime.MinValue )
          return 0;

        // The rate uses wall-clock time since SetStart; 5,000,000 bytes after 2.5 seconds gives
        // 2,000,000.
        TimeSpan timeSpan = DateTime.Now.Subtract( m_bytesStart );
        if( timeSpan.TotalSeconds <= 0 )
          return 0;
        else
          return (long)( this.BytesTransferred / timeSpan.TotalSeconds );
      }
    }

    internal void SetStart()
    {
      m_bytesStart = DateTime.Now;
      // The run start is set only once, on the first file, so AllBytesPerSecond averages over the
      // whole run.
      if( m_allBytesStart == DateTime.MinValue )
        m_allBytesStart = m_bytesStart;
    }

    public long AllBytesTransferred
    {
      get
      {
        // Adds the current file's count to the totals that ApplyBytes has already folded in.
        return ( m_allBytesTransferred + m_bytesTransferred );
      }
    }

    public long AllBytesSkipped
    {
      get
      {
        return ( m_allBytesSkipped + m_bytesSkipped );
      }
    }

    public long AllBytesTotal
    {
      get
      {
        return m_allBytesTotal;
      }
    }

    internal void AddAllBytesTotal( long bytes )
    {
      m_allBytesTotal += bytes;
      m_allBytesPercent = -1;
    }

    public short AllBytesPercent
    {
      get
      {
        if( m_allBytesPercent == -1 )
        {
          long transferred = this.AllBytesTransferred + this.AllBytesSkipped;
          if( this.AllBytesTotal <= 0 )
          {
            m_allBytesPercent = 0;
          }
          else if( transferred >= this.AllBytesTotal )
          {
            // Percentage must not reach 100% if transfer is not complete
            if( m_bytesCompleted )
            {
              // Reaching 100 needs both the counted bytes covering the total and the current file
              // marked completed; otherwise the value holds at 99.
              m_allBytesPercent = 100;
            }
            else
            {
              m_allBytesPercent = 99;
            }
          }
          else if( transferred < BytesCeiling )
          {
            // For example, 300 of 1200 bytes gives 30000 / 1200 = 25.
            m_allBytesPercent = (short)( transferred * 100 / this.AllBytesTotal );
          }
          else
          {
            m_allBytesPercent = (short)( ( transferred >> 7 ) / 100 * ( this.AllBytesTotal >> 7 ) );
          }
        }

        return m_allBytesPercent;
      }
    }

    public long AllBytesPerSecond
    {
      get
      {
        if( m_allBytesStart == DateTime.MinValue )
          return 0;

        TimeSpan timeSpan = DateTime.Now.Subtract( m_allBytesStart );
        if( timeSpan.TotalSeconds <= 0 )
          return 0;
        else
          return (long)( this.AllBytesTransferred / timeSpan.TotalSeconds );
      }
    }

    public int FilesTransferred
    {
      get
      {
        return m_filesTransferred;
      }
    }

    internal void IncrementFilesTransferred()
    {
      // Marking the file completed lets BytesPercent report 100 on its next computation.
      m_filesTransferred++;
      m_filesPercent = -1;
      m_bytesCompleted = true;
      m_bytesPercent = -1;
      m_allBytesPercent = -1;
    }

    public int FilesSkipped
    {
      get
      {
        return m_filesSkipped;
      }
    }

    internal void IncrementFilesSkipped()
    {
      m_filesSkipped++;
      m_filesPercent = -1;
      m_bytesCompleted = true;
      m_bytesPercent = -1;
      m_allBytesPercent = -1;
    }

    public int FilesTotal
    {
      get
      {
        return m_filesTotal;
      }
    }

    internal void IncrementFilesTotal()
    {
      m_filesTotal++;
      m_filesPercent = -1;
    }

    public short FilesPercent
    {
      get
      {
        if( m_filesPercent == -1 )
        {
          int transferred = this.FilesTransferred + this.FilesSkipped;
          if( this.FilesTotal <= 0 )
          {
            m_filesPercent = 0;
          }
          else if( transferred >= this.FilesTotal )
          {
            // No completion flag is needed for files: the value reaches 100 as soon as transferred
            // plus skipped files reach the total.
            m_filesPercent = 100;
          }
          else if( transferred < FilesCeiling )
          {
            // For example, 3 of 4 files gives 300 / 4 = 75.
            m_filesPercent = (short)( transferred * 100 / this.FilesTotal );
          }
          else
          {
            m_filesPercent = (short)( ( transferred >> 7 ) / 100 * ( this.FilesTotal >> 7 ) );
          }
        }

        return m_filesPercent;
      }
    }

		#region Private members

		#region Private fields

    private string m_localFilename = String.Empty;
    private string m_remoteFilename = String.Empty;

    private long m_bytesTransferred = 0;
    private long m_bytesSkipped = 0;
    private long m_bytesTotal = 0;
    private short m_bytesPercent = -1;
    private DateTime m_bytesStart = DateTime.MinValue;
    /// <summary>
    /// Set when the current file is counted as transferred or skipped, and cleared by ApplyBytes.
    /// </summary>
    private bool m_bytesCompleted = false;

    private long m_allBytesTransferred = 0;
    private long m_allBytesSkipped = 0;
    private long m_allBytesTotal = 0;
    private short m_allBytesPercent = -1;
    private DateTime m_allBytesStart = DateTime.MinValue;

    private int m_filesTransferred = 0;
    private int m_filesSkipped = 0;
    private int m_filesTotal = 0;
    private short m_filesPercent = -1;

    /// <summary>
    /// Above these ceilings the percentages are computed on scaled-down values so that the
    /// multiplication by 100 stays in range.
    /// </summary>
    const long BytesCeiling = 0x00FFFFFFFFFFFFFF;
    const int FilesCeiling = 0x00FFFFFF;

    #endregion Private fields

		#endregion Private members
	}
}
