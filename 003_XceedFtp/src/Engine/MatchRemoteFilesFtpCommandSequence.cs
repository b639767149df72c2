/*
 * Matches remote files in the current FTP folder against a mask and reports each match, together
 * with its local counterpart, through the RemoteFileMatched event. It first asks for the current
 * folder, then queues a listing filtered by the mask, and raises RemoteFileMatched for each plain
 * file or link in it. When recursive, it then lists everything and, for each plain folder or link,
 * queues a change into it, a nested sequence of this same type, and a change back to the saved
 * folder. Nested sequences share one handler table, so handlers attached to the outermost sequence
 * also hear events from every depth. When a folder change fails, handlers are asked whether to
 * abort, skip that folder or retry.
 */
using System;
using System.Collections;
using System.IO;
using Xceed;
using Xceed.FileSystem;
using Xceed.Ftp;

namespace Xceed.Ftp.Engine
{
	internal class MatchRemoteFilesFtpCommandSequence : FtpCommandSequence
	{
		/// <summary>
		/// Static keys into m_eventList; being static, they index the same slots in every instance
		/// that shares a table.
		/// </summary>
		private static object ChangingFolderEventKey = new object();
		private static object RemoteFileMatchedEventKey = new object();
		private static object MultipleFileTransferErrorEventKey = new object();

		/// <summary>
		/// Public entry point, which starts with an empty handler table that nested sequences
		/// created later will share.
		/// </summary>
		public MatchRemoteFilesFtpCommandSequence(string remoteFileMask,
			AbstractFolder localFolder, bool recursive, bool recreateFolderStructure,
			IProvideFtpCommands commandProvider, FtpListingParserList parsers)
			: this(remoteFileMask, localFolder, recursive, recreateFolderStructure,
			commandProvider, parsers, new Hashtable())
		{
		}

		/// <summary>
		/// Private so that only this class can pass in an existing handler table, which is how
		/// nested sequences reach the handlers attached to their parent.
		/// </summary>
		private MatchRemoteFilesFtpCommandSequence(string remoteFileMask,
			AbstractFolder localFolder,bool recursive, bool recreateFolderStructure,
			IProvideFtpCommands commandProvider, FtpListingParserList parsers,
			Hashtable eventList)
			: base(new BaseFtpCommand[] { new CurrentFolderFtpCommand() })
		{
			if (remoteFileMask == null)
				throw new ArgumentNullException("remoteFileMask");
			if (localFolder == null)
				throw new ArgumentNullException("localFolder");
			if (commandProvider == null)
				throw new ArgumentNullException("commandProvider");
			if (parsers == null)
				throw new ArgumentNullException("parsers");
			if (eventList == null)
				throw new ArgumentNullException("eventList");

			m_remoteFileMask = remoteFileMask;
			m_localFolder = localFolder;
			m_recursive = recursive;
			m_recreateFolderStructure = recreateFolderStructure;
			m_commandProvider = commandProvider;
			m_parsers = parsers;
			m_eventList = eventList;
		}

		/// <summary>
		/// Copies the settings and the reference to the handler table, so a copy raises its events
		/// to the same handlers as its template.
		/// </summary>
		protected MatchRemoteFilesFtpCommandSequence(MatchRemoteFilesFtpCommandSequence template)
			: base(new BaseFtpCommand[] { new CurrentFolderFtpCommand() })
		{
			m_commandProvider = template.m_commandProvider;
			m_localFolder = template.m_localFolder;
			m_parsers = template.m_parsers;
			m_recreateFolderStructure = template.m_recreateFolderStructure;
			m_recursive = template.m_recursive;
			m_remoteFileMask = template.m_remoteFileMask;
			m_eventList = template.m_eventList;
		}

		public override BaseFtpCommand GetCopy()
		{
			return new MatchRemoteFilesFtpCommandSequence(this);
		}

		/// <summary>
		/// Handlers are stored in the shared Hashtable rather than in a delegate field, so adding
		/// one here also affects every sequence sharing the table.
		/// </summary>
		public event ChangingFolderEventHandler ChangingFolder
		{
			add { m_eventList[ChangingFolderEventKey] = (ChangingFolderEventHandler)m_eventList[ChangingFolderEventKey] + value; }
			remove { m_eventList[ChangingFolderEventKey] = (ChangingFolderEventHandler)m_eventList[ChangingFolderEventKey] - value; }
		}

		private void OnChangingFolder(string folder)
		{
			ChangingFolderEventHandler eventChangingFolder = m_eventList[ChangingFolderEventKey] as ChangingFolderEventHandler;
			if (eventChangingFolder != null)
			{
				ChangingFolderEventArgs e = new ChangingFolderEventArgs(folder);
				eventChangingFolder(this, e);
			}
		}

		public event RemoteFileMatchedEventHandler RemoteFileMatched
		{
			add { m_eventList[RemoteFileMatchedEventKey] = (RemoteFileMatchedEventHandler)m_eventList[RemoteFileMatchedEventKey] + value; }
			remove { m_eventList[RemoteFileMatchedEventKey] = (RemoteFileMatchedEventHandler)m_eventList[RemoteFileMatchedEventKey] - value; }
		}

		private void OnRemoteFileMatched(FtpItemInfo remoteFile, AbstractFile localFile)
		{
			RemoteFileMatchedEventHandler eventRemoteFileMatched = m_eventList[RemoteFileMatchedEventKey] as RemoteFileMatchedEventHandler;
			if (eventRemoteFileMatched != null)
			{
				RemoteFileMatchedEventArgs e = new RemoteFileMatchedEventArgs(remoteFile, localFile);
				eventRemoteFileMatched(this, e);
			}
		}

		public event MultipleFileTransferErrorEventHandler MultipleFileTransferError
		{
			add { m_eventList[MultipleFileTransferErrorEventKey] = (MultipleFileTransferErrorEventHandler)m_eventList[MultipleFileTransferErrorEventKey] + value; }
			remove { m_eventList[MultipleFileTransferErrorEventKey] = (MultipleFileTransferErrorEventHandler)m_eventList[MultipleFileTransferErrorEventKey] - value; }
		}

		/// <summary>
		/// With no handler attached, the answer is Abort.
		/// </summary>
		private MultipleFileTransferErrorAction OnMultipleFileTransferError(string localItemName,
			string remoteItemName, FtpItemType remoteItemType, Exception exception)
		{
			MultipleFileTransferErrorEventHandler eventMultipleFileTransferError = m_eventList[MultipleFileTransferErrorEventKey] as MultipleFileTransferErrorEventHandler;

			if (eventMultipleFileTransferError != null)
			{
				MultipleFileTransferErrorEventArgs e = new MultipleFileTransferErrorEventArgs(localItemName, remoteItemName, remoteItemType, exception);
				eventMultipleFileTransferError(this, e);
				return e.Action;
			}

			return MultipleFileTransferErrorAction.Abort;
		}


		/// <summary>
		/// Raises ChangingFolder with the target folder before each ChangeFolderFtpCommand runs,
		/// including the changes back to the parent folder.
		/// </summary>
		protected override bool OnCommandStarting(BaseFtpCommand command)
		{
			ChangeFolderFtpCommand changeFolder = command as ChangeFolderFtpCommand;
			if (changeFolder != null)
				OnChangingFolder(changeFolder.Folder);

			return true;
		}

		protected override bool OnCommandCompleted(BaseFtpCommand command, FtpReply reply)
		{
			CurrentFolderFtpCommand currentFolder = command as CurrentFolderFtpCommand;
			ListFtpCommandSequence list = command as ListFtpCommandSequence;

			// First phase: remember the starting folder so each recursion step can return to it.
			if (currentFolder != null)
			{
				// OnCommandCompleted is called with a currentFolder
				// when the Match-command has completed on the start foder.

				//Save the current folder for subsequent comparison with the remote folders
				m_currentFolder = currentFolder.CurrentFolder;

				// Inserted rather than appended, so the masked listing runs before anything else
				// already queued.
				InsertCommand(new ListFtpCommandSequence(m_remoteFileMask, false, m_commandProvider, m_parsers));
				m_recursing = false;
			}
			else if (list != null)
			{
				// m_recursing tells the masked listing apart from the unfiltered listing that is
				// queued for recursion.
				if (!m_recursing)
				{
					// OnCommandCompleted is called with a list-command
					// when the matching list was just received.

					foreach (FtpItemInfo item in list.Items)
					{
						// Links count as files here and are also tried as folders while recursing,
						// so one link can be both matched and entered.
						if ((item.Type == FtpItemType.File || item.Type == FtpItemType.Link) && IsPlainItemName(item.Name))
						{
							AbstractFile localFile = m_localFolder.GetFile(item.Name);
							this.OnRemoteFileMatched(item, localFile);
						}
					}

					if (m_recursive)
					{
						// An empty mask lists all items, so subfolders are found even when their
						// names don't match the file mask.
						AddCommand(new ListFtpCommandSequence(string.Empty, false, m_commandProvider, m_parsers));
						m_recursing = true;
					}
				}
				else
				{
					// OnCommandCompleted is called with a list-command
					// when the list of all objects was just received while recursing.

					foreach (FtpItemInfo item in list.Items)
					{
						if (IsPlainItemName(item.Name))
						{
							if (item.Type == FtpItemType.Folder || item.Type == FtpItemType.Link)
							{
								AbstractFolder localFolder = m_localFolder;
								// Without folder recreation, files from every depth map into the
								// same local folder.
								if (m_recreateFolderStructure)
								{
									localFolder = localFolder.GetFolder(item.Name);
								}

								// changes the remote folder
								AddCommand(new ChangeFolderFtpCommand(item.Name, (item.Type == FtpItemType.Link)));

								// start a new match sequence on the remote folder
								MatchRemoteFilesFtpCommandSequence newMatchSequence =
									new MatchRemoteFilesFtpCommandSequence(m_remoteFileMask,
									localFolder, m_recursive, m_recreateFolderStructure,
									m_commandProvider, m_parsers, m_eventList);
								AddCommand(newMatchSequence);

								// returns to preceeding folder
								AddCommand(new ChangeFolderFtpCommand(m_currentFolder));
							}
						}
					}
				}
			}

			return true;
		}

		protected override bool OnCommandCompleted(BaseFtpCommand command, Exception except)
		{
			// Once the sequence has been aborted, no handler is consulted.
			if (Aborted)
				return true;

			ChangeFolderFtpCommand changeFolder = command as ChangeFolderFtpCommand;
			if (changeFolder != null)
			{
				// The local name is empty because a folder change has no local item.
				switch (OnMultipleFileTransferError(String.Empty, changeFolder.Folder, changeFolder.Link ? FtpItemType.Link : FtpItemType.Folder, except))
				{
					case MultipleFileTransferErrorAction.Abort:
						return true;

					case MultipleFileTransferErrorAction.Ignore:
						// Skipping a folder whose change failed drops the queued match for it and
						// the change back, which would otherwise run in the wrong folder.
						RemoveNextCommand(typeof(MatchRemoteFilesFtpCommandSequence)).Dispose();
						RemoveNextCommand(typeof(ChangeFolderFtpCommand)).Dispose();
						return false;

					case MultipleFileTransferErrorAction.Retry:
						// Retry queues a fresh copy of the failed change ahead of the remaining
						// commands.
						InsertCommand(changeFolder.GetCopy());
						return false;
				}
			}

			// Failures of other command types, such as listings, return false without consulting
			// any handler.
			return false;
		}

		/// <summary>
		/// Rejects null or empty names, "." and "..", and any name containing a directory or volume
		/// separator, for example "a/b" or "..\x", so a listed name cannot point outside the
		/// current folder. A name such as "report.txt" passes.
		/// </summary>
		private static bool IsPlainItemName(string name)
		{
			if (String.IsNullOrEmpty(name) || (name == ".") || (name == ".."))
				return false;

			return name.IndexOfAny(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.VolumeSeparatorChar }) < 0;
		}

		private string m_remoteFileMask = String.Empty;
		private Hashtable m_eventList;
		private AbstractFolder m_localFolder;
		private bool m_recursive;
		private bool m_recreateFolderStructure;
		private IProvideFtpCommands m_commandProvider;
		private FtpListingParserList m_parsers;
		/// <summary>
		/// Set from the initial CurrentFolderFtpCommand; used as the folder to return to after each
		/// subfolder.
		/// </summary>
		private string m_currentFolder = String.Empty;
		private bool m_recursing;
	}
}
