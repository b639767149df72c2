/*
 * Acts as a directory node whose children are read from the database through Dir.db.CheckChildren.
 * Reading ChildrenArray starts a refresh when the node has never loaded or MinCheckTime has
 * passed. The refresh runs on the caller's thread while Children is empty and as a background task
 * otherwise. Both paths end in EndCheckChildren, which applies each Added, Edited or Removed
 * change to Children and to the Dir.FS map keyed by lower-case path, and reports it to cbfs.
 * BaseEntry nodes, and Entry nodes of a type with sub-entries, get nested QLSpecialLibEntry
 * children. All other nodes get QLDbEntry children. The CheckingForChildren flag, guarded by
 * CheckingForChildrenSync, allows one check at a time and is always cleared when a check ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Priletra.life.drive
{
	public class QLSpecialLibEntry : QLLibEntry
	{
		public enum LibType
		{
			Teilnehmer = -2,
			Mitarbeiter = -4,
			Mitglied = -5,
			Fall = -3,
			Aufträge = -1,
			None = 0
		}

		/// <summary>
		/// Order matters: a new child gets its parent's value plus one, so BaseEntry children are
		/// Entry and Entry children are SubEntry.
		/// </summary>
		public enum LibEntryType
		{
			BaseEntry,
			Entry,
			SubEntry
		}

		public readonly LibType Type;

		public readonly LibEntryType EntryType;

		/// <summary>
		/// Matched against change.SpecialID when a parent finds this child for an Edited or Removed
		/// change.
		/// </summary>
		public int EntryID;

		private object CheckingForChildrenSync = new();

		/// <summary>
		/// Set true only by a check that ends without LastError; set false again by any failed
		/// check.
		/// </summary>
		private bool CheckingForChildrenIsLoaded;

		/// <summary>
		/// Cleared at the start of every check; while it is null and nothing has loaded,
		/// ChildrenArray returns an empty array.
		/// </summary>
		private QLEntry CheckingForChildrenLastError;

		public QLSpecialLibEntry(QLCBFileSystem dir, QLEntry parent, int? ID, int EntryID, string Filename, LibType Type, LibEntryType EntryType) : base(dir, Filename)
		{
			this.Parent = parent;
			this.ID = ID;
			this.EntryID = EntryID;
			this.Type = Type;
			this.EntryType = EntryType;
			IsDirectory = true;
		}

		/// <summary>
		/// BaseEntry nodes, and Entry nodes whose type has sub-entries, always pass. Any other node
		/// needs an ID and a logged-in user ID, and the database decides; otherwise the result is
		/// false.
		/// </summary>
		public override bool HasRight()
		{
			if (EntryType == LibEntryType.BaseEntry || (EntryType == LibEntryType.Entry && HasSubEntrys(Type)))
			{
				return true;
			}
			if (IsDirectory && ID.HasValue && Dir.Mandant.userID.HasValue)
			{
				return Dir.db.HasRightLibrary(Type, ID, Dir.Mandant.userID.Value, EntryID);
			}
			return false;
		}

		public override IEnumerable<QLEntry> ChildrenArray
		{
			get
			{
				if (IsDirectory)
				{
					// The unlocked test is repeated under the lock so that only one of several
					// racing threads starts a check. Example: if MinCheckTime were 5000 and
					// _LastCheck 10:00:00, a read at 10:00:06 compares 10:00:05 with 10:00:06,
					// gets a negative result and refreshes.
					if (!CheckingForChildrenIsLoaded || 0 > DateTime.Compare(_LastCheck.AddMilliseconds(MinCheckTime), Microsoft.VisualBasic.DateAndTime.Now))
					{
						if (!CheckingForChildren)
						{
							lock (CheckingForChildrenSync)
							{
								if (!CheckingForChildrenIsLoaded || 0 > DateTime.Compare(_LastCheck.AddMilliseconds(MinCheckTime), Microsoft.VisualBasic.DateAndTime.Now))
								{
									if (!CheckingForChildren)
									{
										CheckingForChildren = true;
										BeginCheckChildren();
									}
								}
							}
						}
					}
					// Before the first successful load the caller gets an empty list, not a
					// half-filled one.
					if (CheckingForChildrenLastError == null && !CheckingForChildrenIsLoaded)
					{
						return new QLEntry[0];
					}
					// EndCheckChildren changes Children from a task thread, so the sorted snapshot
					// is taken under the same lock.
					lock (Children)
					{
						return Children.OrderBy((QLEntry x) => x.FileName).ToArray();
					}
				}
				return new QLEntry[0];
			}
		}

		/// <summary>
		/// Only Aufträge, Mitglied and Mitarbeiter count; Teilnehmer and Fall do not.
		/// </summary>
		private bool HasSubEntrys(LibType type)
		{
			return new LibType[3]
			{
				LibType.Aufträge,
				LibType.Mitglied,
				LibType.Mitarbeiter
			}.Contains(type);
		}

		/// <summary>
		/// With children already present, the query runs in the background and the caller keeps the
		/// current list.
		/// </summary>
		private void BeginCheckChildren()
		{
			CheckingForChildrenLastError = null;
			if (Children.Any())
			{
				// Set before the query so that a failed background check, which leaves this value
				// in place, waits a full MinCheckTime before the next try.
				_LastCheck = Microsoft.VisualBasic.DateAndTime.Now;
				Task.Run(delegate
				{
					Thread.CurrentThread.Name = "Priletra.drive.CheckChildrenThread";
					return Dir.db.CheckChildren(this, _LastCheckDb);
				}).ContinueWith(EndCheckChildren);
			}
			else
			{
				// The first listing runs on the caller's thread, so ChildrenArray can return data
				// from this same call.
				try
				{
					EndCheckChildren(Dir.db.CheckChildren(this, _LastCheckDb));
				}
				catch (Exception ex)
				{
					MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + FileName, 10, ex);
					CheckingForChildrenIsLoaded = false;
					lock (CheckingForChildrenSync)
					{
						CheckingForChildren = false;
					}
				}
			}
		}

		/// <summary>
		/// Task.Result rethrows a fault from the query; it is logged at level 10 and the loaded and
		/// checking flags are reset.
		/// </summary>
		private void EndCheckChildren(Task<QLDbInterface.CheckChildrenObject> Task)
		{
			try
			{
				EndCheckChildren(Task.Result);
			}
			catch (Exception ex)
			{
				MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + FileName, 10, ex);
				CheckingForChildrenIsLoaded = false;
				lock (CheckingForChildrenSync)
				{
					CheckingForChildren = false;
				}
			}
		}

		/// <summary>
		/// Applies the changes under Dir.FS and then this node. Any exception, including a missing
		/// CreateDate, aborts the remaining changes, keeps the old timestamps and marks the node
		/// unloaded.
		/// </summary>
		private void EndCheckChildren(QLDbInterface.CheckChildrenObject Result)
		{
			try
			{
				if (Result.LastError != null)
				{
					MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + FileName, 80, Result.LastError);
				}
				else
				{
					lock (Dir.FS)
					{
						lock (this)
						{
							if (EntryType == LibEntryType.BaseEntry || (EntryType == LibEntryType.Entry && HasSubEntrys(Type)))
							{
								foreach (QLDbInterface.CheckChildrenChange change in Result.Changes)
								{
									switch (change.Mode)
									{
									case QLDbInterface.CheckChildrenChange.Modus.Added:
									{
										// The child type comes from the enum order, so BaseEntry
										// creates Entry and Entry creates SubEntry.
										QLSpecialLibEntry addedEntry = new QLSpecialLibEntry(Dir, this, change.ID, change.SpecialID, change.Bezeichnung, Type, (LibEntryType)((int)EntryType + 1));
										addedEntry.Pfad = Path.Combine(Pfad, addedEntry.FileName);

										// Lower-case keys make the lookup case-insensitive. A path
										// already present updates the existing entry, and a
										// missing LastAccessDate or LastWriteDate falls back to
										// CreateDate.
										if (!Dir.FS.ContainsKey(addedEntry.Pfad.ToLower()))
										{
											Dir.FS.Add(addedEntry.Pfad.ToLower(), addedEntry);
											lock (Children)
											{
												Children.Add(addedEntry);
											}
											if (Dir.cbfs.StoragePresent)
											{
												Dir.cbfs.NotifyDirectoryChange(addedEntry.Pfad, CBFS_Connect.CBNotifyFileAction.fanAdded, false);
											}
										}
										else
										{
											addedEntry = (QLSpecialLibEntry)Dir.FS[addedEntry.Pfad.ToLower()];
											addedEntry.FileName = change.Bezeichnung;
											addedEntry.ID = change.ID;
											addedEntry.EntryID = change.SpecialID;
											addedEntry.CreationTime = change.CreateDate.Value;
											addedEntry.LastAccessTime = ((!change.LastAccessDate.HasValue) ? change.CreateDate.Value : change.LastAccessDate.Value);
											addedEntry.LastWriteTime = ((!change.LastWriteDate.HasValue) ? change.CreateDate.Value : change.LastWriteDate.Value);
											addedEntry.Length = change.Size;
										}
										break;
									}
									case QLDbInterface.CheckChildrenChange.Modus.Edited:
									{
										QLEntry editedEntry;
										lock (Children)
										{
											// SingleOrDefault throws if two special children share
											// one SpecialID.
											editedEntry = Children.OfType<QLSpecialLibEntry>().SingleOrDefault((QLSpecialLibEntry x) => x.EntryID == change.SpecialID);
										}
										if (editedEntry != null)
										{
											lock (editedEntry)
											{
												// FileName is set first so the target path is built
												// from the new name.
												if (editedEntry.FileName != change.Bezeichnung || editedEntry.Pfad != Path.Combine(Pfad, editedEntry.FileName))
												{
													editedEntry.FileName = change.Bezeichnung;
													MoveEntryinFS(editedEntry.Pfad, Path.Combine(Pfad, editedEntry.FileName));
												}

												editedEntry.CreationTime = change.CreateDate.Value;
												editedEntry.LastAccessTime = ((!change.LastAccessDate.HasValue) ? change.CreateDate.Value : change.LastAccessDate.Value);
												editedEntry.LastWriteTime = ((!change.LastWriteDate.HasValue) ? change.CreateDate.Value : change.LastWriteDate.Value);
												editedEntry.Length = change.Size;
											}
											break;
										}
										// An edit for an unknown child is treated as an add; if
										// its path already exists, the Added case updates that
										// entry instead.
										editedEntry = new QLSpecialLibEntry(Dir, this, change.ID, change.SpecialID, change.Bezeichnung, Type, (LibEntryType)((int)EntryType + 1));
										editedEntry.Pfad = Path.Combine(Pfad, editedEntry.FileName);
										if (Dir.FS.ContainsKey(editedEntry.Pfad.ToLower()))
										{
											goto case QLDbInterface.CheckChildrenChange.Modus.Added;
										}
										Dir.FS.Add(editedEntry.Pfad.ToLower(), editedEntry);
										lock (Children)
										{
											Children.Add(editedEntry);
										}
										if (Dir.cbfs.StoragePresent)
										{
											Dir.cbfs.NotifyDirectoryChange(editedEntry.Pfad, CBFS_Connect.CBNotifyFileAction.fanAdded, false);
										}
										break;
									}
									case QLDbInterface.CheckChildrenChange.Modus.Removed:
									{
										QLEntry removedEntry;
										lock (Children)
										{
											removedEntry = Children.OfType<QLSpecialLibEntry>().SingleOrDefault((QLSpecialLibEntry x) => x.EntryID == change.SpecialID);
										}
										if (removedEntry != null)
										{
											lock (removedEntry)
											{
												// An entry without Pfad has no FS key or
												// notification, but it still leaves Children.
												if (removedEntry.Pfad != null)
												{
													Dir.FS.Remove(removedEntry.Pfad.ToLower());
													if (Dir.cbfs.StoragePresent)
													{
														Dir.cbfs.NotifyDirectoryChange(removedEntry.Pfad, CBFS_Connect.CBNotifyFileAction.fanRemoved, false);
													}
												}
												lock (Children)
												{
													Children.Remove(removedEntry);
												}
											}
										}
										break;
									}
									}
								}
							}
							else
							{
								foreach (QLDbInterface.CheckChildrenChange change in Result.Changes)
								{
									switch (change.Mode)
									{
									case QLDbInterface.CheckChildrenChange.Modus.Added:
									{
										// Dir.Cache.NewDirectory is called only when the entry is
										// new to Dir.FS, not when an existing one is updated.
										QLDbEntry addedEntry = new QLDbEntry(Dir, change, this);
										if (!Dir.FS.ContainsKey(addedEntry.Pfad.ToLower()))
										{
											Dir.FS.Add(addedEntry.Pfad.ToLower(), addedEntry);
											lock (Children)
											{
												Children.Add(addedEntry);
											}
											if (Dir.cbfs.StoragePresent)
											{
												Dir.cbfs.NotifyDirectoryChange(addedEntry.Pfad, CBFS_Connect.CBNotifyFileAction.fanAdded, false);
											}
											Dir.Cache.NewDirectory(addedEntry);
										}
										else
										{
											addedEntry = (QLDbEntry)Dir.FS[addedEntry.Pfad.ToLower()];
											addedEntry.ID = change.ID;
											addedEntry.DBFilename = change.Bezeichnung;
											addedEntry.CreationTime = change.CreateDate.Value;
											// Unlike the special branch, these dates have no
											// CreateDate fallback and must be present.
											addedEntry.LastAccessTime = change.LastAccessDate.Value;
											addedEntry.LastWriteTime = change.LastWriteDate.Value;
											addedEntry.Length = change.Size;
										}
										break;
									}
									case QLDbInterface.CheckChildrenChange.Modus.Edited:
									{
										QLDbEntry editedEntry;
										lock (Children)
										{
											// QLDbEntry children are matched by ID, so change.ID
											// must have a value.
											editedEntry = (QLDbEntry)Children.SingleOrDefault((QLEntry x) => x.ID.HasValue && x.ID.Value == change.ID.Value);
										}
										if (editedEntry != null)
										{
											lock (editedEntry)
											{
												// While RenamingFile is set, the name and FS
												// position are left alone; only times and size are
												// updated.
												if (!editedEntry.RenamingFile && (editedEntry.DBFilename != change.Bezeichnung || editedEntry.Pfad != Path.Combine(Pfad, editedEntry.FileName)))
												{
													editedEntry.DBFilename = change.Bezeichnung;
													MoveEntryinFS(editedEntry.Pfad, Path.Combine(Pfad, editedEntry.FileName));
												}
												editedEntry.CreationTime = change.CreateDate.Value;
												editedEntry.LastAccessTime = change.LastAccessDate.Value;
												editedEntry.LastWriteTime = change.LastWriteDate.Value;
												editedEntry.Length = change.Size;
											}
											break;
										}
										editedEntry = new QLDbEntry(Dir, change, this);
										if (Dir.FS.ContainsKey(editedEntry.Pfad.ToLower()))
										{
											goto case QLDbInterface.CheckChildrenChange.Modus.Added;
										}
										Dir.FS.Add(editedEntry.Pfad.ToLower(), editedEntry);
										lock (Children)
										{
											Children.Add(editedEntry);
										}
										if (Dir.cbfs.StoragePresent)
										{
											Dir.cbfs.NotifyDirectoryChange(editedEntry.Pfad, CBFS_Connect.CBNotifyFileAction.fanAdded, false);
										}
										Dir.Cache.NewDirectory(editedEntry);
										break;
									}
									case QLDbInterface.CheckChildrenChange.Modus.Removed:
									{
										QLEntry removedEntry;
										lock (Children)
										{
											removedEntry = Children.SingleOrDefault((QLEntry x) => x.ID.HasValue && x.ID.Value == change.ID.Value);
										}
										if (removedEntry != null)
										{
											lock (removedEntry)
											{
												if (removedEntry.Pfad != null)
												{
													Dir.FS.Remove(removedEntry.Pfad.ToLower());
													if (Dir.cbfs.StoragePresent)
													{
														Dir.cbfs.NotifyDirectoryChange(removedEntry.Pfad, CBFS_Connect.CBNotifyFileAction.fanRemoved, false);
													}
												}
												lock (Children)
												{
													Children.Remove(removedEntry);
												}
											}
										}
										break;
									}
									}
								}
							}
						}
					}
				}
				// Both timestamps come from the query, so a later incremental check asks only for
				// changes since this one. They are taken over only after all changes are applied.
				_LastCheck = Result.LastCheckTime;
				_LastCheckDb = Result.LastCheckDbTime;
				// Refresh listeners only on the first load, on an error or when something changed,
				// so unchanged polls stay silent.
				if (!CheckingForChildrenIsLoaded || Result.LastError != null || Result.Changes.Any())
				{
					CheckingForChildrenIsLoaded = Result.LastError == null;
					// The first character of Pfad is dropped so Path.Combine keeps RootPath.
					// Example: "\A\B" becomes "A\B" under RootPath.
					APIFunctions.PathChanged(Path.Combine(Dir.RootPath, Pfad.Substring(1)));
				}
				// Starts background loading once per node, only when enabled and Kürzel is not
				// blank.
				if (QLEntry.BackgroundLoadingEnabled && !StartedBackgroundLoading && !string.IsNullOrWhiteSpace(Dir.db.Kürzel))
				{
					Dir.LoadInBackground(this);
				}
			}
			catch (Exception ex)
			{
				MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + FileName, 80, ex);
				CheckingForChildrenIsLoaded = false;
			}
			finally
			{
				// Clearing the flag in finally lets a later ChildrenArray read start another check
				// even after a failure.
				lock (CheckingForChildrenSync)
				{
					CheckingForChildren = false;
				}
			}
		}

		/// <summary>
		/// MinValue makes the time test in ChildrenArray true on the next read. _LastCheckDb is
		/// kept, so that check stays incremental.
		/// </summary>
		public override void Reload()
		{
			_LastCheck = DateTime.MinValue;
		}
	}
}
