/*
 * Exposes a remote FTP file as a read-only Stream whose download is opened lazily through a client
 * that the FtpConnection hands out for the file's folder. The download is wrapped in a
 * NotifyStream that carries the client, and closing that wrapper returns the client to the
 * connection. Position is tracked locally: a short forward seek reads and discards bytes, while
 * any other seek closes the download so the next Read reopens it at the new offset. The file size
 * is fetched from the connection once and reused for Length, CanSeek and clamping seeks.
 */
using System.IO;
using Xceed.FileSystem;
using Xceed.Utils.Streams;

namespace Xceed.Ftp
{
	/// <summary>
	/// Only FtpFile ever receives this stream as its source, and its errors are reported against
	/// that file.
	/// </summary>
	internal class FtpStream : Stream
	{
        #region Public Methods

        /// <summary>
        /// Validates every argument, then opens the download at once, so connection and open
        /// failures surface at construction; position starts at 0.
        /// </summary>
        public FtpStream( FtpConnection connection, RepresentationType representationType, string workingFolder, string name, FtpFile sourceFile )
        {
            if( connection == null )
                throw new System.ArgumentNullException( "connection" );

            // Enum.IsDefined rejects integers cast to RepresentationType that match no named
            // value.
            if( !System.Enum.IsDefined( typeof( RepresentationType ), representationType ) )
                throw new System.ArgumentException( "Invalid enumeration value.", "representationType" );

            if( workingFolder == null )
                throw new System.ArgumentNullException( "workingFolder" );

            if( workingFolder.Length == 0 )
                throw new System.ArgumentException( "The workingFolder cannot be empty.", "workingFolder" );

            if( name == null )
                throw new System.ArgumentNullException( "name" );

            if( name.Length == 0 )
                throw new System.ArgumentException( "The name cannot be empty.", "name" );

            if( sourceFile == null )
                throw new System.ArgumentNullException( "sourceFile" );

            this.m_connection = connection;
            this.m_representationType = representationType;
            this.m_folder = workingFolder;
            this.m_name = name;
            this.m_sourceFile = sourceFile;

            // From here until the inner stream closes, one client from the connection is held by
            // this stream.
            this.UpdateStream();
        }
		#endregion

		#region Stream Methods

		public override bool CanRead
		{
			get
			{
				// This stream does support reading.
				return true;
			}
		}

		/// <summary>
		/// Seeking needs a known size; -1 means the connection had no item info for the file.
		/// </summary>
		public override bool CanSeek
		{
			get
			{
				return ( this.UpdateLength() != -1 );

			}
		}

		public override bool CanWrite
		{
			get
			{
				// This stream does not support writing.
                return false;
			}
		}

		public override long Length
		{
			get
			{
                this.CheckIfDisposed();

                // Returns -1 rather than throwing when the size is unknown.
                return this.UpdateLength();
			}
		}

		public override long Position
		{
			get
			{
				this.CheckIfDisposed();

				return this.m_position;
			}
			set
			{
				// Routes through Seek, so the same clamping and the same NotSupportedException
				// apply.
				this.Seek( value, SeekOrigin.Begin );
			}
		}

        public override long Seek( long offset, SeekOrigin origin )
		{
			this.CheckIfDisposed();

            // The length is needed both for SeekOrigin.End and for clamping.
            long currentLength = this.UpdateLength();

            if( currentLength == -1 )
                throw new System.NotSupportedException( "This Stream does not support seeking." );

            switch( origin )
            {
                case SeekOrigin.Current:
                    // Current is relative to the locally tracked position, not to the inner
                    // stream.
                    offset += this.m_position;
                    break;

                case SeekOrigin.End:
                    // End offsets are normally negative: a length of 1000 and an offset of -100
                    // give 900.
                    offset = currentLength + offset; // yes, a + b
                    break;
            }

            // position cannnot be < 0
            if( offset < 0 )
            {
                // Negative targets are clamped to the start rather than rejected.
                offset = 0;
            }
            // position cannot be greater than the total file length
            else if( offset > currentLength )
            {
                // Targets past the end land on the end, so seeking to 1200 in a 1000-byte file
                // gives 1000.
                offset = currentLength;
            }

            //------

            if( this.m_innerStream != null )
            {
                // we can "fake" a forward seek if its less than 32768 bytes away by just reading from the current position
                if( ( offset >= this.m_position ) && ( ( offset - this.m_position ) <= 32768 ) )
                {
                    // The gap is at most 32768, so the int cast cannot overflow. Example: from
                    // 100, a seek to 5000 reads and drops 4900 bytes instead of reopening the
                    // download.
                    int diff = (int)( offset - this.m_position );
                    if( diff > 0 )
                    {
                        byte[] buffer = new byte[ diff ];

                        while( diff > 0 )
                        {
                            // Read may return fewer bytes than asked, so the loop runs until the
                            // gap is consumed or the data runs out.
                            int read = this.m_innerStream.Read( buffer, 0, diff );

                            // end of stream
                            if( read == 0 )
                            {
                                // update the Position to the actual end of stream
                                offset -= diff;

                                // reset the current stream, the next access to the read
                                // operators will open up a new stream
                                this.m_innerStream.Close();
                                this.m_innerStream = null;

                                // Example: seeking from 100 to 5000 when only 3000 bytes remain
                                // leaves diff at 1900, so the recorded offset becomes 3100.
                                break;
                            }

                            diff -= read;
                        }
                    }
                }
                // close the current stream; the next access to the read methods
                // will create a new stream.
                else
                {
                    // Backward or distant seeks drop the download; the next Read reopens it at the
                    // new position.
                    this.m_innerStream.Close();
                    this.m_innerStream = null;
                }
            }

            // Only the recorded position changes; no network traffic happens until the next Read.
            this.m_position = offset;
			return offset;
		}

		public override void SetLength( long value )
		{
            throw new System.NotSupportedException( "This Stream does not support writing." );
		}

		public override void Flush()
		{
			// Nothing is buffered for writing, so this only checks for disposal.
			this.CheckIfDisposed();
		}

		public override int Read( byte[] buffer, int offset, int count )
		{
			this.CheckIfDisposed();

            // UpdateStream reopens the download if a seek or the end of data closed it; the
            // position advances by the bytes actually read.
            int read = this.UpdateStream().Read( buffer, offset, count );
            this.m_position += read;

			return read;
		}

		public override void Write( byte[] buffer, int offset, int count )
		{
			throw new System.NotSupportedException( "This Stream does not support writing." );
		}
		#endregion

		#region Private Methods

        /// <summary>
        /// long.MinValue marks "not yet queried" and -1 marks "no item info". The size is fetched
        /// once per stream, so later changes on the server are not seen.
        /// </summary>
        private long UpdateLength()
        {
            if( this.m_length == long.MinValue )
            {
                // Looks the file up in its folder's listing through the connection.
                FtpItemInfo itemInfo = this.m_connection.GetItemInfo( this.m_folder, this.m_name );

                if( itemInfo == null )
                {
                    this.m_length = -1;
                }
                else
                {
                    this.m_length = itemInfo.Size;
                }
            }

            return this.m_length;
        }

        /// <summary>
        /// Opens a download only when none is active, reusing the current one otherwise.
        /// </summary>
        private Stream UpdateStream()
        {
            if( this.m_innerStream == null )
            {
                // ensure the length is properly set before checking it
                this.UpdateLength();

                FtpClient ftp = null;

                try
                {
                    // get an FTP connection
                    ftp = this.m_connection.AcquireConnection( this.m_folder );

                    // set representation type in order to retrieve real file size
                    ftp.RepresentationType = this.m_representationType;

                    Stream stream = null;

                    // At position 0 the whole file is requested; any other position uses the
                    // offset overload so the transfer resumes there.
                    if( this.m_position == 0 )
                    {
                        stream = ftp.GetDownloadStream( this.m_name );
                    }
                    else
                    {
                        stream = ftp.GetDownloadStream( this.m_name, this.m_position );
                    }

                    // The client travels with the wrapper as user data so OnReadStreamClosed can
                    // release it; from here the wrapper owns the client.
                    NotifyStream nstream = new NotifyStream( stream, ftp );
                    nstream.ClosingStream += new ClosingStreamEventHandler( this.OnReadStreamClosed );
                    this.m_innerStream = nstream;
                }
                catch( FtpIOException ex )
                {
                    // If opening fails, the client is released here, and any release error is
                    // ignored so the original failure is what gets reported.
                    if( ftp != null )
                    {
                        try
                        {
                            this.m_connection.ReleaseConnection( ftp );
                        }
                        catch
                        {
                        }
                    }

                    // FTP I/O errors become FileSystemIOException and other errors become
                    // FileSystemException, both naming the source file.
                    throw new FileSystemIOException( "An error occurred while opening a file for reading.", this.m_sourceFile, ex );
                }
                catch( System.Exception ex )
                {
                    if( ftp != null )
                    {
                        try
                        {
                            this.m_connection.ReleaseConnection( ftp );
                        }
                        catch
                        {
                        }
                    }

                    throw new FileSystemException( "An error occurred while opening a file for reading.", this.m_sourceFile, ex );
                }
            }

            return this.m_innerStream;
        }

        /// <summary>
        /// Runs when the wrapper closes: it unsubscribes, then returns the client carried as user
        /// data to the connection, ignoring release errors so closing never throws from here.
        /// </summary>
        private void OnReadStreamClosed( object sender, NotifyStreamArgs e )
        {
            ( sender as NotifyStream ).ClosingStream -= new ClosingStreamEventHandler( this.OnReadStreamClosed );

            FtpClient ftp = e.UserData as FtpClient;

            if( ftp != null )
            {
                try
                {
                    this.m_connection.ReleaseConnection( ftp );
                }
                catch
                {
                }
            }
        }
        #endregion

        #region IDisposable Methods

        ~FtpStream()
        {
            // The finalizer path passes false so the inner stream is not closed from finalization.
            this.Dispose( false );
        }

        /// <summary>
        /// Only an explicit Dispose closes the inner stream, which fires OnReadStreamClosed and
        /// releases the client; repeated calls do nothing.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( !this.m_disposed )
            {
                // do not close the inner stream if the Dispose() method was called from the 
                // finalizer because it causes an error if the inner stream is closed but not
                // the underlying stream

                if( disposing )
                {
                    if( this.m_innerStream != null )
                        this.m_innerStream.Close();
                }

                this.m_innerStream = null;
                // After this, members that call CheckIfDisposed throw ObjectDisposedException.
                this.m_disposed = true;
            }
        }

        private void CheckIfDisposed()
        {
            // make sure the file is not already closed
            if( this.m_disposed )
            {
                throw new System.ObjectDisposedException( "FtpStream", "Cannot access a stream once it has been closed." );
            }
        }

        #endregion

        #region Private Members

        private bool m_disposed = false;
        private FtpConnection m_connection = null;

        private string m_folder = string.Empty;
        private string m_name = string.Empty;
        private RepresentationType m_representationType = RepresentationType.Binary;
        private FtpFile m_sourceFile = null;
        /// <summary>
        /// The NotifyStream wrapper, or null when no download is open; Seek and Dispose set it to
        /// null.
        /// </summary>
        private Stream m_innerStream = null;
        /// <summary>
        /// Tracked locally because the inner stream is replaced on seeks.
        /// </summary>
        private long m_position = 0;
        /// <summary>
        /// The sentinel means the size has not been fetched yet.
        /// </summary>
        private long m_length = long.MinValue;
        #endregion
    }
}
