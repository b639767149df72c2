/*
 * Downloads every remote file matching a mask, optionally recursing into subfolders, into a local
 * folder. When a remote path is given, it first records the current remote folder and changes into
 * the path, and the local target becomes the same-named subfolder. A
 * MatchRemoteFilesFtpCommandSequence finds the files; as each match is reported, a
 * ReceiveFileFtpCommandSequence is appended for it, and its progress feeds one shared status
 * object that is reported through FileTransferStatus. Error handlers are passed on to the matching
 * sequence and are also consulted for failed file transfers. When the last command finishes, a
 * change back to the recorded initial folder is appended.
 */
using System;
using Xceed;
using Xceed.FileSystem;
using Xceed.Ftp;

namespace Xceed.Ftp.Engine
{
	internal class ReceiveMultipleFilesFtpCommandSequence : FtpCommandSequence
	{
		public ReceiveMultipleFilesFtpCommandSequence(string remotePath, string remoteMask,
			AbstractFolder localFolder, bool recursive, bool recreateFolderStructure,
			IProvideFtpCommands commandProvider, FtpListingParserList parsers)
		{
			if (remotePath == null)
				throw new ArgumentNullException("remotePath");
			if (localFolder == null)
				throw new ArgumentNullException("localFolder");

			// An empty path keeps both the remote and the local starting folders unchanged and
			// queues no folder commands.
			if (remotePath.Length > 0)
			{
				m_currentFolder = new CurrentFolderFtpCommand();
				m_changeFolder = new ChangeFolderFtpCommand(remotePath);
				AddCommand(m_currentFolder);
				AddCommand(m_changeFolder);
				localFolder = localFolder.GetFolder(remotePath);
			}

			m_matchSequence = new MatchRemoteFilesFtpCommandSequence(remoteMask,
				localFolder, recursive, recreateFolderStructure, commandProvider, parsers);
			AddCommand(m_matchSequence);

			m_commandProvider = commandProvider;
		}

		protected ReceiveMultipleFilesFtpCommandSequence(ReceiveMultipleFilesFtpCommandSequence template)
		{
			// The optional folder commands exist in a copy only if they existed in the template.
			if (template.m_currentFolder != null)
			{
				m_currentFolder = (CurrentFolderFtpCommand)template.m_currentFolder.GetCopy();
				AddCommand(m_currentFolder);
			}
			if (template.m_changeFolder != null)
			{
				m_changeFolder = (ChangeFolderFtpCommand)template.m_changeFolder.GetCopy();
				AddCommand(m_changeFolder);
			}

			m_matchSequence = (MatchRemoteFilesFtpCommandSequence)template.m_matchSequence.GetCopy();
			AddCommand(m_matchSequence);

			m_commandProvider = template.m_commandProvider;
		}

		public override BaseFtpCommand GetCopy()
		{
			return new ReceiveMultipleFilesFtpCommandSequence(this);
		}

		public event TransferringFileEventHandler ReceivingFile;

		private void OnReceivingFile(string localFilename, string remoteFilename)
		{
			TransferringFileEventHandler eventReceivingFile = ReceivingFile;
			if (eventReceivingFile != null)
			{
				TransferringFileEventArgs e = new TransferringFileEventArgs(localFilename, remoteFilename);
				eventReceivingFile(this, e);
			}
		}

		public event FileTransferStatusEventHandler FileTransferStatus;

		private void OnFileTransferStatus()
		{
			FileTransferStatusEventHandler eventFileTransferStatus = FileTransferStatus;
			if (eventFileTransferStatus != null)
				eventFileTransferStatus(this, m_status);
		}

		private FileTransferStatusEventArgs m_status = new FileTransferStatusEventArgs();

		public event MultipleFileTransferErrorEventHandler MultipleFileTransferError
		{
			add { m_multipleFileTransferErrorStorage = (MultipleFileTransferErrorEventHandler)Delegate.Combine(m_multipleFileTransferErrorStorage, value); }
			remove { m_multipleFileTransferErrorStorage = (MultipleFileTransferErrorEventHandler)Delegate.Remove(m_multipleFileTransferErrorStorage, value); }
		}

		private MultipleFileTransferErrorAction OnMultipleFileTransferError(string localItemName,
			string remoteItemName, FtpItemType remoteItemType, Exception exception)
		{
			MultipleFileTransferErrorEventHandler eventMultipleFileTransferError = m_multipleFileTransferErrorStorage;

			if (eventMultipleFileTransferError != null)
			{
				MultipleFileTransferErrorEventArgs e = new MultipleFileTransferErrorEventArgs(localItemName, remoteItemName, remoteItemType, exception);
				eventMultipleFileTransferError(this, e);
				return e.Action;
			}

			return MultipleFileTransferErrorAction.Abort;
		}

		protected override bool OnCommandStarting(BaseFtpCommand command)
		{
			ReceiveFileFtpCommandSequence receiveFileSequence = command as ReceiveFileFtpCommandSequence;
			MatchRemoteFilesFtpCommandSequence matchFilesSequence = command as MatchRemoteFilesFtpCommandSequence;

			if (receiveFileSequence != null)
			{
				m_status.SetLocalFilename(receiveFileSequence.RetrieveCommand.LocalFilename);
				m_status.SetRemoteFilename(receiveFileSequence.RetrieveCommand.RemoteFilename);
				// Unlike the single-file sequence, the per-file total comes from the size in the
				// listing rather than from the first progress report.
				m_status.SetBytesTotal(receiveFileSequence.RetrieveCommand.RemoteFileSize);
				m_status.SetStart();

				this.OnReceivingFile(receiveFileSequence.RetrieveCommand.LocalFilename, receiveFileSequence.RetrieveCommand.RemoteFilename);
			}
			else if (matchFilesSequence != null)
			{
				// Handlers attached here also receive events from nested match sequences, because
				// those share their handler table with this one.
				matchFilesSequence.ChangingFolder += new ChangingFolderEventHandler(OnChangingFolder);
				matchFilesSequence.RemoteFileMatched += new RemoteFileMatchedEventHandler(OnRemoteFileMatched);
				if (m_multipleFileTransferErrorStorage != null)
					matchFilesSequence.MultipleFileTransferError += (MultipleFileTransferErrorEventHandler)m_multipleFileTransferErrorStorage.Clone();
			}

			return true;
		}

		protected override bool OnCommandCompleted(BaseFtpCommand command, FtpReply reply)
		{
			CurrentFolderFtpCommand currentFolder = command as CurrentFolderFtpCommand;
			if (currentFolder != null)
			{
				// Captures the starting folder so it can be restored after all transfers.
				m_initialFolder = currentFolder.CurrentFolder;
			}

			// Clearing m_initialFolder makes sure the return change is appended once, even when
			// that change itself completes as the last command.
			if (this.LastCommand && (m_initialFolder != null))
			{
				this.AddCommand(new ChangeFolderFtpCommand(m_initialFolder));
				m_initialFolder = null;
			}
			return true;
		}

		protected override bool OnCommandCompleted(BaseFtpCommand command, Exception except)
		{
			if (this.Aborted)
				return true;

			ReceiveFileFtpCommandSequence receiveFile = command as ReceiveFileFtpCommandSequence;
			if (receiveFile != null)
			{
				// With no handler attached, the answer is Abort.
				switch (OnMultipleFileTransferError(receiveFile.RetrieveCommand.LocalFilename, receiveFile.RetrieveCommand.RemoteFilename,
					receiveFile.RetrieveCommand.RemoteFileType, except))
				{
					case MultipleFileTransferErrorAction.Abort:
						return true;

					case MultipleFileTransferErrorAction.Ignore:
						// Ignore records the unsent bytes as skipped and moves on to the next
						// file.
						SkipFile();
						return false;

					case MultipleFileTransferErrorAction.Retry:
						receiveFile = (ReceiveFileFtpCommandSequence)receiveFile.GetCopy();
						// The copy gets its progress hooked again so that the retried transfer
						// keeps updating m_status.
						receiveFile.RetrieveCommand.Progression += new ProgressionEventHandler(OnProgression);
						InsertCommand(receiveFile);
						return false;
				}
			}

			// Failures of other command types return true without consulting any handler.
			return true;
		}

		/// <summary>
		/// Unhooks everything that OnCommandStarting and OnRemoteFileMatched attached, so disposed
		/// children no longer call back into this sequence.
		/// </summary>
		protected override void OnDisposing(BaseFtpCommand command)
		{
			ReceiveFileFtpCommandSequence receiveFileSequence = command as ReceiveFileFtpCommandSequence;
			MatchRemoteFilesFtpCommandSequence matchFilesSequence = command as MatchRemoteFilesFtpCommandSequence;

			if (receiveFileSequence != null)
			{
				receiveFileSequence.RetrieveCommand.Progression -= new ProgressionEventHandler(OnProgression);
			}
			else if (matchFilesSequence != null)
			{
				matchFilesSequence.ChangingFolder -= new ChangingFolderEventHandler(OnChangingFolder);
				matchFilesSequence.RemoteFileMatched -= new RemoteFileMatchedEventHandler(OnRemoteFileMatched);
				if (m_multipleFileTransferErrorStorage != null)
					matchFilesSequence.MultipleFileTransferError -= (MultipleFileTransferErrorEventHandler)m_multipleFileTransferErrorStorage.Clone();
			}
		}

		private void OnChangingFolder(object sender, ChangingFolderEventArgs e)
		{
			// Each folder change reported by the matching sequence is mirrored by appending a
			// ChangeFolderFtpCommand for the same folder to this sequence.
			AddCommand(new ChangeFolderFtpCommand(e.Folder));
		}

		private void OnRemoteFileMatched(object sender, RemoteFileMatchedEventArgs e)
		{
			// Builds a full transfer for the matched file and appends it, so downloads run after
			// the commands already queued.
			TypeFtpCommand typeCommand = m_commandProvider.GetTypeCommand(false);
			DataFtpCommand dataCommand = m_commandProvider.GetDataCommand();
			RetrieveFileFtpCommand retrieveCommand = new RetrieveFileFtpCommand(e.RemoteFile.Name, e.RemoteFile.Type, e.LocalFile, true);
			// A size of zero or less from the listing is not passed to the retrieve command.
			if (e.RemoteFile.Size > 0)
				retrieveCommand.RemoteFileSize = e.RemoteFile.Size;

			retrieveCommand.Progression += new ProgressionEventHandler(OnProgression);

			// No restart command is given, so each matched file is downloaded from its start.
			ReceiveFileFtpCommandSequence sequence = new ReceiveFileFtpCommandSequence(typeCommand, dataCommand, null, retrieveCommand);
			AddCommand(sequence);

			// The running totals grow as files are matched, so the all-files byte and file counts
			// rise while matching is still in progress.
			m_status.AddAllBytesTotal(e.RemoteFile.Size);
			m_status.IncrementFilesTotal();
		}

		private void OnProgression(object sender, ProgressionEventArgs e)
		{
			m_status.SetBytesTransferred(e.Transferred);

			if (e.Completed)
				m_status.IncrementFilesTransferred();

			OnFileTransferStatus();

			if (e.Completed)
				m_status.ApplyBytes();
		}

		/// <summary>
		/// For example, with 10000 bytes expected and 4000 transferred, 6000 are recorded as
		/// skipped; if nothing remains, no skipped bytes are set.
		/// </summary>
		private void SkipFile()
		{
			if (m_status.BytesTotal > m_status.BytesTransferred)
				m_status.SetBytesSkipped(m_status.BytesTotal - m_status.BytesTransferred);

			m_status.IncrementFilesSkipped();
			OnFileTransferStatus();
			m_status.ApplyBytes();
		}

		private MultipleFileTransferErrorEventHandler m_multipleFileTransferErrorStorage;
		private CurrentFolderFtpCommand m_currentFolder;
		private ChangeFolderFtpCommand m_changeFolder;
		private MatchRemoteFilesFtpCommandSequence m_matchSequence;
		private IProvideFtpCommands m_commandProvider;
		private string m_initialFolder;
	}
}
