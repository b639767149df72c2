/*
 * Uploads one local file by running an optional type command, a data command, an optional allocate
 * command and a store command as one sequence. When the store command starts, it records names and
 * sizes in a status object and raises SendingFile. Only while someone listens to
 * FileTransferStatus does it hook the store command's Progression event and pass updates on.
 */
using System;
using Xceed;
using Xceed.FileSystem;
using Xceed.Ftp;

namespace Xceed.Ftp.Engine
{
	internal class SendFileFtpCommandSequence : FtpCommandSequence
	{
		public SendFileFtpCommandSequence(TypeFtpCommand typeCommand, DataFtpCommand dataCommand,
			AllocateFtpCommand allocCommand, BaseStoreFileFtpCommand storeCommand)
		: base(new BaseFtpCommand[]{typeCommand,dataCommand,allocCommand,storeCommand})
		{
			// Only the data and store commands are required; the type and allocate commands may be
			// null.
			if (dataCommand == null)
				throw new ArgumentNullException("dataCommand");
			if (storeCommand == null)
				throw new ArgumentNullException("storeCommand");

			m_storeCommand = storeCommand;
		}

		protected SendFileFtpCommandSequence(SendFileFtpCommandSequence template)
			: base(template)
		{
			// Looks up the store command in the base class's copied command list, because the copy
			// must hook its own store command rather than the template's.
			m_storeCommand = FindCommand( typeof( BaseStoreFileFtpCommand ) ) as BaseStoreFileFtpCommand;
			if ( m_storeCommand == null )
				throw new FtpInternalException( "The SendFileFtpCommandSequence could not be copied." );
		}

		public BaseStoreFileFtpCommand StoreCommand
		{
			get { return m_storeCommand; }
		}

		public override BaseFtpCommand GetCopy()
		{
			return new SendFileFtpCommandSequence( this );
		}

		public event TransferringFileEventHandler SendingFile;

		private void OnSendingFile(string localFilename, string remoteFilename)
		{
			TransferringFileEventHandler eventSendingFile = SendingFile;
			if (eventSendingFile != null)
			{
				TransferringFileEventArgs e = new TransferringFileEventArgs(localFilename, remoteFilename);
				eventSendingFile(this, e);
			}
		}

		private FileTransferStatusEventArgs m_status = new FileTransferStatusEventArgs();
		public event FileTransferStatusEventHandler FileTransferStatus
		{
			add
			{
				// Progression is hooked only when the handler list goes from empty to non-empty,
				// and unhooked only when it goes back to empty.
				bool wasEmpty = (m_fileTransferStatusStorage == null);
				m_fileTransferStatusStorage += value;
				if (wasEmpty && m_fileTransferStatusStorage != null)
					m_storeCommand.Progression += new ProgressionEventHandler(OnProgression);
			}
			remove
			{
				bool hadHandlers = (m_fileTransferStatusStorage != null);
				m_fileTransferStatusStorage -= value;
				if (hadHandlers && m_fileTransferStatusStorage == null)
					m_storeCommand.Progression -= new ProgressionEventHandler(OnProgression);
			}
		}

		private void OnFileTransferStatus()
		{
			FileTransferStatusEventHandler eventFileTransferStatus = m_fileTransferStatusStorage;
			if (eventFileTransferStatus != null)
				eventFileTransferStatus(this, m_status);
		}

		protected override bool OnCommandStarting(BaseFtpCommand command)
		{
			// Begin sending the file
			BaseStoreFileFtpCommand storeCommand = command as BaseStoreFileFtpCommand;
			if (storeCommand != null)
			{
				m_status.SetLocalFilename(storeCommand.LocalFilename);
				m_status.SetRemoteFilename(storeCommand.RemoteFilename);
				// The total comes from the local file size, so it is known before any progress
				// report arrives.
				m_status.SetBytesTotal(storeCommand.LocalFileSize);
				m_status.AddAllBytesTotal(storeCommand.LocalFileSize);
				m_status.IncrementFilesTotal();
				m_status.SetStart();

				this.OnSendingFile(storeCommand.LocalFilename, storeCommand.RemoteFilename);
			}

			return base.OnCommandStarting (command);
		}

		/// <summary>
		/// Unlike the other sequences here, this one answers false to the child-disposal setting.
		/// </summary>
		protected override bool DisposeChildCommandsRightAfterExecution
		{
			get
			{
				return false;
			}
		}

		private void OnProgression(object sender, ProgressionEventArgs e)
		{
			if (m_fileTransferStatusStorage != null)
			{
				m_status.SetBytesTransferred(e.Transferred);

				if (e.Completed)
					m_status.IncrementFilesTransferred();

				OnFileTransferStatus();

				// ApplyBytes runs only after handlers have seen the completed status.
				if (e.Completed)
					m_status.ApplyBytes();
			}
		}

		private FileTransferStatusEventHandler m_fileTransferStatusStorage;
		private BaseStoreFileFtpCommand m_storeCommand;
	}
}
