/*
 * Receives one remote file by running a type command, a data command, an optional restart command
 * and the retrieve command as a single sequence. It raises ReceivingFile when the retrieve starts
 * and, only while someone listens to FileTransferStatus, turns the retrieve command's Progression
 * events into status updates. A restart offset is added to reported byte counts, so progress
 * reflects the whole file rather than only the resumed part.
 */
using System;
using Xceed;
using Xceed.FileSystem;
using Xceed.Ftp;

namespace Xceed.Ftp.Engine
{
	internal class ReceiveFileFtpCommandSequence : FtpCommandSequence
	{
		public ReceiveFileFtpCommandSequence(TypeFtpCommand typeCommand, DataFtpCommand dataCommand,
			RestartFtpCommand restartCommand, RetrieveFileFtpCommand retrieveCommand)
			: base(new BaseFtpCommand[] { typeCommand, dataCommand, restartCommand, retrieveCommand })
		{
			// Only the data and retrieve commands are required; the type and restart commands may
			// be null.
			if (dataCommand == null)
				throw new ArgumentNullException("dataCommand");
			if (retrieveCommand == null)
				throw new ArgumentNullException("retrieveCommand");

			m_retrieveCommand = retrieveCommand;
			if (restartCommand != null)
				m_offset = restartCommand.Offset;
		}

		protected ReceiveFileFtpCommandSequence(ReceiveFileFtpCommandSequence template)
			: base(template)
		{
			// The copied retrieve command is located in the base class's copied command list, so
			// events hooked later go to the copy's own command.
			m_retrieveCommand = FindCommand(typeof(RetrieveFileFtpCommand)) as RetrieveFileFtpCommand;
			if (m_retrieveCommand == null)
				throw new FtpInternalException("The ReceiveFileFtpCommandSequence could not be copied.");
		}

		public RetrieveFileFtpCommand RetrieveCommand
		{
			get { return m_retrieveCommand; }
		}

		public override BaseFtpCommand GetCopy()
		{
			return new ReceiveFileFtpCommandSequence(this);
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

		private FileTransferStatusEventArgs m_status = new FileTransferStatusEventArgs();
		public event FileTransferStatusEventHandler FileTransferStatus
		{
			add
			{
				// Progression is hooked only when the first handler arrives, and unhooked when the
				// last one leaves, so unobserved transfers do no status work.
				if (m_fileTransferStatusStorage == null && value != null)
					m_retrieveCommand.Progression += new ProgressionEventHandler(OnProgression);
				m_fileTransferStatusStorage += value;
			}
			remove
			{
				m_fileTransferStatusStorage -= value;
				if (m_fileTransferStatusStorage == null)
					m_retrieveCommand.Progression -= new ProgressionEventHandler(OnProgression);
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
			RetrieveFileFtpCommand retrieve = command as RetrieveFileFtpCommand;
			if (retrieve != null)
			{
				m_status.SetLocalFilename(retrieve.LocalFilename);
				m_status.SetRemoteFilename(retrieve.RemoteFilename);
				// Counts and timestamps the file when the retrieve actually starts, not when the
				// sequence is created.
				m_status.IncrementFilesTotal();
				m_status.SetStart();

				this.OnReceivingFile(retrieve.LocalFilename, retrieve.RemoteFilename);
			}

			return base.OnCommandStarting(command);
		}

		private void OnProgression(object sender, ProgressionEventArgs e)
		{
			if (m_fileTransferStatusStorage != null)
			{
				// The total size is taken from the first progress report only, so it is added to
				// the running all-files total once per file.
				if (m_firstProgression)
				{
					m_firstProgression = false;
					m_status.SetBytesTotal(e.Total);
					m_status.AddAllBytesTotal(e.Total);
				}
				m_status.SetBytesTransferred(e.Transferred + m_offset);

				if (e.Completed)
					m_status.IncrementFilesTransferred();

				OnFileTransferStatus();

				// ApplyBytes runs only after handlers have seen the completed status for this
				// file.
				if (e.Completed)
					m_status.ApplyBytes();
			}
		}

		private FileTransferStatusEventHandler m_fileTransferStatusStorage;
		private RetrieveFileFtpCommand m_retrieveCommand;
		private long m_offset;
		private bool m_firstProgression = true;
	}
}
