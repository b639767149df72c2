/*
 * Uploads the local files matching a mask by growing a command sequence. It starts with a single
 * current-folder query. When that query completes for the first time, it enumerates the local
 * files and appends one send sequence per file; when recursive, it also appends create-folder,
 * change-folder and marker commands for each subfolder. Marker commands are intercepted to return
 * to, or drop, remote folders kept on m_currentFolders, and open/close marker pairs bound each
 * subfolder so that an ignored failure can drop its whole block. Errors go to
 * MultipleFileTransferError, and m_status feeds FileTransferStatus.
 */
using System;
using System.IO;
using System.Collections;

using Xceed.FileSystem;
using Xceed.Ftp;

namespace Xceed.Ftp.Engine
{
  internal class SendMultipleFilesFtpCommandSequence : FtpCommandSequence
  {
    /// <summary>
    /// Only the current-folder query is queued here. Files are enumerated later, when its reply
    /// arrives, so the remote starting folder is known first.
    /// </summary>
    public SendMultipleFilesFtpCommandSequence( string localFileMask, bool recursive, bool recreateFolderStructure,
      bool preAllocateStorage, IProvideFtpCommands commandProvider )
    {
      if( localFileMask == null )
        throw new ArgumentNullException( "localFileMask" );
      if( commandProvider == null )
        throw new ArgumentNullException( "commandProvider" );

      AddCommand( new CurrentFolderFtpCommand() );

      m_localFileMask = localFileMask;
      m_recursive = recursive;
      m_recreateFolderStructure = recreateFolderStructure;
      m_preAllocateStorage = preAllocateStorage;
      m_commandProvider = commandProvider;
    }

    /// <summary>
    /// A copy gets a fresh current-folder query and the same settings, but no subscribers, status
    /// or queued files; enumeration runs again when the copy executes.
    /// </summary>
    protected SendMultipleFilesFtpCommandSequence( SendMultipleFilesFtpCommandSequence template )
      : base( new BaseFtpCommand[] { new CurrentFolderFtpCommand() } )
    {
      m_commandProvider = template.m_commandProvider;
      m_localFileMask = template.m_localFileMask;
      m_preAllocateStorage = template.m_preAllocateStorage;
      m_recreateFolderStructure = template.m_recreateFolderStructure;
      m_recursive = template.m_recursive;
    }

    public override BaseFtpCommand GetCopy()
    {
      return new SendMultipleFilesFtpCommandSequence( this );
    }

    public event TransferringFileEventHandler SendingFile;
    private void OnSendingFile( string localFilename, string remoteFilename )
    {
      TransferringFileEventHandler handler = this.SendingFile;
      if( handler != null )
      {
        TransferringFileEventArgs e = new TransferringFileEventArgs( localFilename, remoteFilename );
        handler( this, e );
      }
    }

    public event FileTransferStatusEventHandler FileTransferStatus;
    private void OnFileTransferStatus()
    {
      FileTransferStatusEventHandler handler = this.FileTransferStatus;
      if( handler != null )
        handler( this, m_status );
    }

    public event MultipleFileTransferErrorEventHandler MultipleFileTransferError;
    /// <summary>
    /// With no subscriber, any error aborts the sequence.
    /// </summary>
    private MultipleFileTransferErrorAction OnMultipleFileTransferError( string localItemName, string remoteItemName,
      FtpItemType remoteItemType, Exception exception )
    {
      MultipleFileTransferErrorEventHandler handler = this.MultipleFileTransferError;
      if( handler != null )
      {
        MultipleFileTransferErrorEventArgs e
          = new MultipleFileTransferErrorEventArgs( localItemName, remoteItemName, remoteItemType, exception );
        handler( this, e );

        return e.Action;
      }
      else
        return MultipleFileTransferErrorAction.Abort;
    }

    /// <summary>
    /// For a send sequence, fills m_status for the file about to go and raises SendingFile.
    /// ChangeFolderMarker inserts a change-folder back to the folder on top of the stack, and
    /// PopFolderMarker drops that entry. Every marker makes this return false; any other command
    /// returns true.
    /// </summary>
    protected override bool OnCommandStarting( BaseFtpCommand command )
    {
      SendFileFtpCommandSequence sfc = command as SendFileFtpCommandSequence;
      MarkerFtpCommand mc = command as MarkerFtpCommand;

      if( sfc != null )
      {
        m_status.SetLocalFilename( sfc.StoreCommand.LocalFilename );
        m_status.SetRemoteFilename( sfc.StoreCommand.RemoteFilename );
        m_status.SetBytesTotal( sfc.StoreCommand.LocalFileSize );
        m_status.SetStart();

        OnSendingFile( sfc.StoreCommand.LocalFilename, sfc.StoreCommand.RemoteFilename );
      }
      else if( mc != null )
      {
        if( mc.UniqueID == ChangeFolderMarker )
        {
          if( m_currentFolders.Count == 0 )
            throw new FtpInternalException( "Unexpected empty folder list." );

          this.InsertCommand( new ChangeFolderFtpCommand( (string)m_currentFolders.Peek() ) );
        }
        else if( mc.UniqueID == PopFolderMarker )
        {
          if( m_currentFolders.Count == 0 )
            throw new FtpInternalException( "Unexpected empty folder list." );

          m_currentFolders.Pop();
        }

        return false;
      }

      return true;
    }

    /// <summary>
    /// Any successful command clears the remembered failed create-folder, so only a create-folder
    /// that failed right before the current command can be replayed. Each current-folder reply
    /// pushes the remote folder, and only the first one also enumerates the local files.
    /// </summary>
    protected override bool OnCommandCompleted( BaseFtpCommand command, FtpReply reply )
    {
      CurrentFolderFtpCommand cfc = command as CurrentFolderFtpCommand;

      m_lastFailedCreateFolder = null;
      if( cfc != null )
      {
        m_currentFolders.Push( cfc.CurrentFolder );

        if( m_firstCommand )
        {
          m_firstCommand = false;
          string parent = string.Empty;
          string pattern = string.Empty;
          try
          {
            // Splits the mask into a local folder and a file pattern. Example: "C:\out\*.txt"
            // gives the parent "C:\out" and the pattern "*.txt".
            parent = Path.GetDirectoryName( m_localFileMask );
            pattern = Path.GetFileName( m_localFileMask );
          }
          catch( ArgumentException except )
          {
            throw new FtpIOException( "The local folder path is invalid.", except );
          }
          catch( PathTooLongException except3 )
          {
            throw new FileSystemIOException( "The parent's full name is too long for local file mask : " + m_localFileMask, null, except3 );
          }

          DiskFolder localFolder = null;
          try
          {
            localFolder = new DiskFolder( parent );
          }
          catch( FileSystemException except )
          {
            throw new FtpIOException( "The local folder path is invalid.", except );
          }

          MatchLocalFiles( localFolder, pattern, m_recursive, m_recreateFolderStructure );
        }
      }

      return true;
    }

    /// <summary>
    /// Returns true when the sequence should stop (after Abort() or an Abort action) and false to
    /// go on. A failed create-folder is not reported; it is remembered so that a retry of the
    /// following change-folder can replay it first.
    /// </summary>
    protected override bool OnCommandCompleted( BaseFtpCommand command, Exception except )
    {
      if( this.Aborted )
        return true;

      CreateFolderFtpCommand cdfc = command as CreateFolderFtpCommand;
      ChangeFolderFtpCommand cfc = command as ChangeFolderFtpCommand;
      SendFileFtpCommandSequence asfc = command as SendFileFtpCommandSequence;
      CreateFolderFtpCommand lastFailedCDFC = m_lastFailedCreateFolder;

      m_lastFailedCreateFolder = null;

      if( cdfc != null )
      {
        m_lastFailedCreateFolder = cdfc;
        return false;
      }

      if( cfc != null )
      {
        MultipleFileTransferErrorAction action = OnMultipleFileTransferError(
          string.Empty, cfc.Folder, (cfc.Link ? FtpItemType.FolderLink : FtpItemType.Folder), except );

        switch( action )
        {
          case MultipleFileTransferErrorAction.Abort:
            return true;

          case MultipleFileTransferErrorAction.Ignore:
            // Ignore drops the whole subfolder block, from its open marker to the matching close
            // marker, and counts its files as skipped.
            this.RemoveMarkedCommands();
            return false;

          case MultipleFileTransferErrorAction.Retry:
            // The create-folder is replayed first so the retried change-folder has a folder to
            // enter. InsertCommand puts each command in front, so the change-folder goes in first.
            this.InsertCommand( cfc.GetCopy() );

            if( lastFailedCDFC != null )
            {
              this.InsertCommand( lastFailedCDFC.GetCopy() );
            }

            return false;
        }
      }
      else if( asfc != null )
      {
        MultipleFileTransferErrorAction action = OnMultipleFileTransferError(
          asfc.StoreCommand.LocalFilename, asfc.StoreCommand.RemoteFilename, FtpItemType.File, except );

        switch( action )
        {
          case MultipleFileTransferErrorAction.Abort:
            return true;

          case MultipleFileTransferErrorAction.Ignore:
            this.SkipFile();
            return false;

          case MultipleFileTransferErrorAction.Retry:
            // A copy is queued in front and gets the progress handler attached, so status updates
            // continue for the retry.
            asfc = (SendFileFtpCommandSequence)asfc.GetCopy();
            asfc.StoreCommand.Progression += new ProgressionEventHandler( OnProgression );
            this.InsertCommand( asfc );
            return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Removing an equal delegate undoes the subscription made when the send sequence was created
    /// or retried.
    /// </summary>
    protected override void OnDisposing( BaseFtpCommand command )
    {
      SendFileFtpCommandSequence sfc = command as SendFileFtpCommandSequence;
      if( sfc != null )
        sfc.StoreCommand.Progression -= new ProgressionEventHandler( this.OnProgression );
    }

    /// <summary>
    /// Files in the folder are queued first, then subfolders. With structure recreation, each
    /// subfolder gets create-folder, change-folder, open marker, its contents, ChangeFolderMarker
    /// and close marker, in that order. A current-folder query before the subfolders pushes the
    /// parent path that ChangeFolderMarker returns to, and PopFolderMarker after them removes it.
    /// Without recreation, subfolder files are sent into the current remote folder.
    /// </summary>
    private void MatchLocalFiles( AbstractFolder localFolder, string localMask, bool recursive, bool recreateFolderStructure )
    {
      AbstractFile[] localFiles = localFolder.GetFiles( false, localMask );

      foreach( AbstractFile file in localFiles )
      {
        TypeFtpCommand type = m_commandProvider.GetTypeCommand( false );
        DataFtpCommand data = m_commandProvider.GetDataCommand();
        AllocateFtpCommand allocate = null;
        StoreFileFtpCommand store = new StoreFileFtpCommand( file, file.Name );
        // Storage is pre-allocated only for non-empty files.
        if( m_preAllocateStorage && store.LocalFileSize > 0 )
          allocate = new AllocateFtpCommand( store.LocalFileSize );

        store.Progression += new ProgressionEventHandler( this.OnProgression );

        this.AddCommand( new SendFileFtpCommandSequence( type, data, allocate, store ) );

        m_status.AddAllBytesTotal( store.LocalFileSize );
        m_status.IncrementFilesTotal();
      }

      if( !recursive )
        return;

      AbstractFolder[] localFolders = localFolder.GetFolders( false );
      if( localFolders.Length > 0 )
      {
        if( recreateFolderStructure )
        {
          AddCommand( new CurrentFolderFtpCommand() );
        }

        foreach( AbstractFolder folder in localFolders )
        {
          int id = 0;
          if( recreateFolderStructure )
          {
            this.AddCommand( new CreateFolderFtpCommand( folder.Name ) );
            this.AddCommand( new ChangeFolderFtpCommand( folder.Name ) );

            // Ids count up from zero, so they never equal the negative marker constants, and each
            // nested subfolder gets a distinct id for RemoveMarkedCommands to match.
            id = m_uniqueID++;

            this.AddCommand( new OpenMarkerFtpCommand( id ) );
          }

          MatchLocalFiles( folder, localMask, true, recreateFolderStructure );

          if( recreateFolderStructure )
          {
            this.AddCommand( new MarkerFtpCommand( ChangeFolderMarker ) );
            this.AddCommand( new CloseMarkerFtpCommand( id ) );
          }
        }

        if( recreateFolderStructure )
        {
          AddCommand( new MarkerFtpCommand( PopFolderMarker ) );
        }
      }
    }

    /// <summary>
    /// On completion, the files-transferred count is raised before the event, and ApplyBytes runs
    /// only after the event has seen the file's final byte count.
    /// </summary>
    private void OnProgression( object sender, ProgressionEventArgs e )
    {
      m_status.SetBytesTransferred( e.Transferred );
      if( e.Completed )
        m_status.IncrementFilesTransferred();

      this.OnFileTransferStatus();

      if( e.Completed )
        m_status.ApplyBytes();
    }

    /// <summary>
    /// Counts the unsent remainder as skipped. Example: BytesTotal 1000 with 400 transferred
    /// records 600 skipped. When nothing remains, no bytes are recorded, but the file still counts
    /// as skipped.
    /// </summary>
    private void SkipFile()
    {
      if( m_status.BytesTotal > m_status.BytesTransferred )
        m_status.SetBytesSkipped( m_status.BytesTotal - m_status.BytesTransferred );
      m_status.IncrementFilesSkipped();

      this.OnFileTransferStatus();

      m_status.ApplyBytes();
    }

    /// <summary>
    /// Expects the next queued command to be the open marker that follows the failed change-folder.
    /// It then removes commands until it reaches a close marker with the same id, so nested blocks
    /// with other ids go too. Example: Open(0) … Open(1) … Close(1) … Close(0) stops only at
    /// Close(0). Each removed send sequence is counted as skipped, and every removed command is
    /// disposed, including the block's ChangeFolderMarker.
    /// </summary>
    private void RemoveMarkedCommands()
    {
      OpenMarkerFtpCommand omc = this.RemoveNextCommand( typeof( OpenMarkerFtpCommand ) ) as OpenMarkerFtpCommand;
      if( omc == null )
        throw new FtpInternalException( "Unexpected FTP command in chain." );

      CloseMarkerFtpCommand cmc = null;
      do
      {
        BaseFtpCommand command = this.RemoveNextCommand( null );
        cmc = command as CloseMarkerFtpCommand;
        if( cmc != null )
        {
          if( cmc.UniqueID != omc.UniqueID )
            cmc = null;
        }
        else
        {
          SendFileFtpCommandSequence sfc = command as SendFileFtpCommandSequence;
          if( sfc != null )
          {
            m_status.SetLocalFilename( sfc.StoreCommand.LocalFilename );
            m_status.SetRemoteFilename( sfc.StoreCommand.RemoteFilename );
            m_status.SetBytesTotal( sfc.StoreCommand.LocalFileSize );
            this.SkipFile();
          }
        }

        if( command != null )
        {
          this.OnDisposing( command );
          command.Dispose();
        }
      }
      while( cmc == null );

      this.OnDisposing( omc );
      omc.Dispose();
    }

    /// <summary>
    /// Negative, so they cannot equal any folder id taken from m_uniqueID.
    /// </summary>
    private const int PopFolderMarker = -1;
    private const int ChangeFolderMarker = -2;

    private bool m_recursive;
    private bool m_recreateFolderStructure;
    private bool m_preAllocateStorage;
    private IProvideFtpCommands m_commandProvider;

    private int m_uniqueID;
    private string m_localFileMask = string.Empty;

    /// <summary>
    /// Remote folder paths; the top entry is the folder that ChangeFolderMarker returns to after a
    /// subfolder.
    /// </summary>
    private Stack m_currentFolders = new Stack();

    private FileTransferStatusEventArgs m_status = new FileTransferStatusEventArgs();
    private bool m_firstCommand = true;

    /// <summary>
    /// Set only by a failed create-folder and cleared by the next completion, whether it succeeds
    /// or fails.
    /// </summary>
    private CreateFolderFtpCommand m_lastFailedCreateFolder;
  }
}
