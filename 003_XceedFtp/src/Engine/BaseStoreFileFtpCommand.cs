/*
 * Shared base for commands that upload local data over the data channel. A constructor fixes the
 * source as an existing file object, a file path turned into a disk file, or a readable stream
 * wrapped as a file; the parameterless form leaves no source. When the data connection is ready,
 * ProcessData opens the source, copies it to the data stream with progress reporting and ends the
 * transfer, turning failures into the library's FTP exceptions. Dispose drops the reference
 * without closing the file.
 */
using System;
using System.IO;
using System.Security.Permissions;
using System.Threading;
using Xceed.FileSystem;

namespace Xceed.Ftp.Engine
{
    internal abstract class BaseStoreFileFtpCommand : FtpDataConsumerCommand
    {
        /// <summary>
        /// Name given to the file object that wraps a caller's stream, so LocalFilename has a value
        /// to report for stream sources.
        /// </summary>
        public const string StreamLocalFilename = "_stream_file_";
        private AbstractFile m_localFile;

        protected BaseStoreFileFtpCommand( AbstractFile localFile )
        {
            if( localFile == null )
                throw new ArgumentNullException( "localFile" );

            if( !localFile.Exists )
                throw new FtpIOException( "The source file does not exist." );

            m_localFile = localFile;
        }

        protected BaseStoreFileFtpCommand( Stream source )
        {
            if( source == null )
                throw new ArgumentNullException( "source" );

            if( !source.CanRead )
                throw new ArgumentException( "The source stream must be readable.", "source" );

            try
            {
                AbstractFile file = new StreamFile( source, StreamLocalFilename );
                m_localFile = file;
            }
            catch( FileSystemException fsx )
            {
                // File-system errors from the wrapper become FtpIOException. Because this catch
                // comes before the general one, only other exceptions are wrapped as
                // FtpInternalException.
                throw new FtpIOException( "The source stream is invalid.", fsx );
            }
            catch( Exception ex )
            {
                throw new FtpInternalException( "Unexpected error while processing source stream.", ex );
            }
        }

        protected BaseStoreFileFtpCommand( string localFilename )
        {
            if( localFilename == null )
                throw new ArgumentNullException( "localFilename" );

            if( localFilename.Length == 0 )
                throw new ArgumentException( "The localFilename cannot be empty.", "localFilename" );

            AbstractFile file = null;

            try
            {
                file = new DiskFile( localFilename );
            }
            catch( FileSystemException fsx )
            {
                throw new FtpIOException( "The source filename is invalid.", fsx );
            }
            catch( Exception ex )
            {
                throw new FtpInternalException( "An unexpected error occurred while processing the source filename.", ex );
            }

            // Existence can only be checked after the DiskFile object is built; a missing file
            // throws FtpIOException.
            if( !file.Exists )
                throw new FtpIOException( "The source file does not exist." );

            m_localFile = file;
        }

        protected BaseStoreFileFtpCommand()
        {
        }

        protected BaseStoreFileFtpCommand( BaseStoreFileFtpCommand template )
            : base( template )
        {
            m_localFile = template.m_localFile;
        }

        public virtual long LocalFileSize
        {
            get
            {
                // With no source (the parameterless constructor), the size is reported as 0
                // instead of throwing.
                if( m_localFile == null )
                    return 0;

                return m_localFile.Size;
            }
        }

        public virtual string LocalFilename
        {
            get
            {
                // With no source, the name is reported as an empty string.
                if( m_localFile == null )
                    return string.Empty;

                return m_localFile.FullName;
            }
        }

        public virtual string RemoteFilename
        {
            get
            {
                // Empty by default; derived commands that have a target name override it.
                return string.Empty;
            }
        }

        protected override void Dispose( bool disposing )
        {
            try
            {
                if( m_localFile != null )
                {
                    // leave the disk file intact: i.e., do not dispose of it
                    m_localFile = null;
                }
            }
            finally
            {
                // Runs in finally so the base cleanup happens even if releasing the reference
                // throws.
                base.Dispose( disposing );
            }
        }

        protected override bool ProcessData( Stream dataStream )
        {
            // Without a local file there is nothing to send.
            if( m_localFile == null )
                return false;

            try
            {
                Stream localStream = null;

                try
                {
                    // A reported size of -1 becomes 0, so the progress arguments never get a
                    // negative total.
                    long localFileSize = m_localFile.Size;

                    if( localFileSize == -1 )
                    {
                        localFileSize = 0;
                    }

                    ProgressionEventArgs progressionArgs = new ProgressionEventArgs( localFileSize );
                    bool assertIOPermission = false;

                    // It can be assumed that in most cases, data transfers run on a separate thread than the main thread.
                    // Only the FileSystemItem constructor that expects an AbstractFileSystemInfo allows to create a
                    // FileSystemItem that's pointing to a non-existing file. Because the assertion must be made before
                    // doing the file access, there are two cases we must consider, hence the check on the
                    // AbstractFile's type.
                    if( ( Thread.CurrentThread.IsThreadPoolThread ) && ( m_localFile is DiskFile ) )
                    {
                        // The read permission is asserted only on thread-pool threads and only for
                        // disk files. The flag records the assertion so the finally below reverts
                        // exactly what was asserted, even if opening the file throws.
                        new FileIOPermission( FileIOPermissionAccess.Read, m_localFile.FullName ).Assert();
                        assertIOPermission = true;
                    }

                    try
                    {
                        // Since the file may not be opened in Append mode, opening it for reading does not upgrade the permissions.
                        localStream = m_localFile.OpenRead();
                    }
                    finally
                    {
                        if( assertIOPermission )
                        {
                            FileIOPermission.RevertAssert();
                        }
                    }

                    // CopyStream moves the bytes and reports progress through progressionArgs.
                    // Returning true tells the caller that data was sent.
                    CopyStream( localStream, dataStream, progressionArgs );
                    return true;
                }
                catch
                {
                    // On failure, the local stream (if it was opened) and the data stream are
                    // closed and the transfer is ended before the exception moves on to the outer
                    // handlers.
                    if( localStream != null )
                        localStream.Close();

                    dataStream.Close();

                    TransferEnd();

                    throw;
                }
                finally
                {
                    // Also runs on success, so every path ends the transfer.
                    TransferEnd();
                }
            }
            catch( FtpException )
            {
                // FTP exceptions pass through untouched. The handlers below wrap IO and
                // file-system errors as FtpIOException and anything else as FtpInternalException,
                // keeping the cause as the inner exception.
                throw;
            }
            catch( IOException ioex )
            {
                throw new FtpIOException( "An error occurred while sending the file to the data channel.", ioex );
            }
            catch( FileSystemException fsx )
            {
                throw new FtpIOException( "An error occurred while opening or reading the source file.", fsx );
            }
            catch( Exception ex )
            {
                throw new FtpInternalException( "An unexpected error occurred while processing the data.", ex );
            }
        }
    }
}
