/*
 * Represents one file or directory of a virtual drive whose name, metadata and content live in a
 * database reached through Dir.db, with content going through Dir.Cache. A stored name may be
 * wrapped as "[intern]…_ID(Name)"; FileName shows only the inner name, capped at 235 characters
 * with the extension kept. Setting FileName updates Pfad, reports the rename through APIFunctions
 * and starts a background task that calls Dir.db.RenameFile after RenameFileDelay. Reading
 * ChildrenArray loads a directory's children with Dir.db.CheckChildren: the first load runs
 * synchronously and later refreshes run as tasks. Each change is applied to Dir.FS, Children and
 * CBFS notifications, while free-space bookkeeping runs against Dir.totalFreeBytes under a lock on
 * Dir.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using CBFS_Connect;
using Microsoft.VisualBasic;
using Priletra.life.drive.My;
using static Priletra.life.drive.QLDbInterface;

namespace Priletra.life.drive;

public class QLDbEntry : QLDataEntry
{
	/// <summary>
	/// Guards RenamingFile and RenamingFileLastChange, which are shared between the FileName setter
	/// and the delayed rename task.
	/// </summary>
	private readonly object RenamingFileSync = new();
	public bool RenamingFile = false;
	private DateTime RenamingFileLastChange;
	private readonly bool RenamingFileIsLoaded = false;
	public bool NewEntry = false;
	public string WordPfad;
	/// <summary>
	/// _LastCheck is the local time used to throttle refreshes against MinCheckTime; _LastCheckDb
	/// is handed to CheckChildren with each query.
	/// </summary>
	public DateTime _LastCheck = DateTime.MinValue;   // Zeitpunkt der letzen Prüfung
	public DateTime _LastCheckDb = DateTime.MinValue;   // Zeitpunkt der letzen Prüfung
	private readonly object CheckingForChildrenSync = new();
	internal bool CheckingForChildren = false;
	private bool CheckingForChildrenIsLoaded = false;
	private QLEntry CheckingForChildrenLastError = null;
	public bool isOfficeFlö = false;
	private readonly object TempCacheSync = new();
	private int CRC;
	private long LoadedLength;
	/// <summary>
	/// Matches a wrapped name; for example "[intern]x_12(Report (v2).docx)" yields ID "12" and Name
	/// "Report (v2).docx", since Name may contain one level of parenthesis pairs.
	/// </summary>
	internal static Regex internNameRegEx = new("^\\[intern\\].*_(?<ID>[0-9]*)\\((?<Name>(?:[^\\(]*\\([^\\(]*\\))*[^\\(]*)\\)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

	public override string FileName
	{
		get
		{
			string buff;

			var m = internNameRegEx.Match(base.FileName);
			if (m.Success)
			{
				buff = m.Groups["Name"].Value;
			}
			else
			{
				buff = base.FileName;
			}
			// Keeps extension plus stem at exactly 235 characters; a 300-character "….txt" becomes
			// its first 231 characters followed by ".txt".
			if (buff.Length > 235u)
			{
				string text = Path.GetExtension(buff);
				buff = buff[..(235 - text.Length)] + text;
			}
			return buff;
		}
		set
		{
			value = value.Trim();
			// The comparison is against the stored name, which may be wrapped, not against the
			// displayed one.
			if (base.FileName != value)
			{
				lock (this)
				{
					var m = internNameRegEx.Match(base.FileName);
					if (m.Success)
					{
						string origbuff = m.Groups["Name"].Value;
						// The limit applies to the whole stored string. With stored
						// "[intern]a_7(x.txt)" (13 wrapper characters) and a 230-character value
						// ending in ".txt", diff = 235 - 13 - 4 = 218.
						if (base.FileName.Length - origbuff.Length + value.Length > 235u)
						{
							string ext = Path.GetExtension(value);
							int diff = 235 - (base.FileName.Length - origbuff.Length) - ext.Length;
							base.FileName = base.FileName.Replace("(" + origbuff + ")", "(" + value[..diff].Trim() + ext + ")");
						}
						else
						{
							base.FileName = base.FileName.Replace("(" + origbuff + ")", "(" + value + ")");
						}
					}
					else if (value.Length > 235u)
					{
						string ext = Path.GetExtension(value);
						base.FileName = value[..(235 - ext.Length)] + ext;
					}
					else
					{
						base.FileName = value;
					}
					// A database rename is scheduled only for entries that already exist there.
					if (!NewEntry && ID.HasValue)
					{
						BeginRenamingFile();
					}
					// Pfad is rebuilt from the displayed name. Pfad[1..] drops the leading
					// separator, because Path.Combine would otherwise return the rooted second
					// part unchanged.
					var oldPfad = Pfad;
					Pfad = Path.Combine(Path.GetDirectoryName(Pfad), FileName);
					if (IsDirectory)
					{
						APIFunctions.PathRenamed(Path.Combine(Dir.RootPath, oldPfad[1..]), Path.Combine(Dir.RootPath, Pfad[1..]));
					}
					else
					{
						APIFunctions.FileRenamed(Path.Combine(Dir.RootPath, oldPfad[1..]), Path.Combine(Dir.RootPath, Pfad[1..]));
					}
					// When the stored name differs from the requested one (truncated or wrapped),
					// a second rename is reported from the requested path to the path actually
					// used.
					if (base.FileName != value)
					{
						var checkPfad = Path.Combine(Path.GetDirectoryName(Pfad), value);
						if (IsDirectory)
						{
							APIFunctions.PathRenamed(Path.Combine(Dir.RootPath, checkPfad[1..]), Path.Combine(Dir.RootPath, Pfad[1..]));
						}
						else
						{
							APIFunctions.FileRenamed(Path.Combine(Dir.RootPath, checkPfad[1..]), Path.Combine(Dir.RootPath, Pfad[1..]));
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Gives the raw stored name. For a wrapped name only the inner part is cut to 235 characters,
	/// so the whole string can still exceed 235.
	/// </summary>
	public string DBFilename
	{
		get
		{
			return base.FileName;
		}
		set
		{
			if (value.Length > 235)
			{
				var m = internNameRegEx.Match(value);
				if (m.Success)
				{
					var origbuff = m.Groups["Name"].Value;
					var ext = Path.GetExtension(origbuff);
					var buff2 = origbuff.Length > 235 - ext.Length ? origbuff[..(235 - ext.Length)].Trim() + ext : origbuff;
					base.FileName = value.Replace("(" + origbuff + ")", "(" + buff2 + ")");
				}
				else
				{
					string ext = Path.GetExtension(value);
					base.FileName = value[..(235 - ext.Length)] + ext;
				}
			}
			else
			{
				base.FileName = value;
			}
		}
	}

	/// <summary>
	/// The delay in milliseconds, kept in the application settings; the wait loop re-reads it on
	/// each pass.
	/// </summary>
	public static int RenameFileDelay
	{
		get
		{
			return MySettingsProperty.Settings.DriveRenameFileDelay;
		}
		set
		{
			MySettingsProperty.Settings.DriveRenameFileDelay = value;
		}
	}

	/// <summary>
	/// The first call sets RenamingFile under the lock and starts the task. Calls that arrive while
	/// the flag is set do nothing, so one RenameFile call covers every rename made during the wait.
	/// </summary>
	private void BeginRenamingFile()
	{
		if (!RenamingFile)
		{
			lock (RenamingFileSync)
			{
				RenamingFileLastChange = DateAndTime.Now;
				if (RenamingFile)
				{
					return;
				}
				RenamingFile = true;
			}
			Task.Run(delegate
			{
				Thread.CurrentThread.Name = "Priletra.drive.RenamingFileThread";

				DateTime waitUntil;
				do
				{
					// Sleeps in slices clamped between 1 ms and RenameFileDelay, and recomputes
					// the deadline from RenamingFileLastChange. The loop ends once now + 20 ms
					// reaches it; with a 500 ms delay that is about 480 ms after the last change.
					waitUntil = DateAndTime.Now.AddMilliseconds(RenameFileDelay);
					do
					{
						TimeSpan remaining = waitUntil - DateAndTime.Now;
						Thread.Sleep(checked((int)Math.Round(Math.Max(1d, Math.Min(remaining.TotalMilliseconds, RenameFileDelay)))));
						lock (RenamingFileSync)
						{
							waitUntil = RenamingFileLastChange.AddMilliseconds(RenameFileDelay);
						}
					} while (DateTime.Compare(DateAndTime.Now.AddMilliseconds(20d), waitUntil) < 0);
				} while (DateTime.Compare(DateAndTime.Now.AddMilliseconds(20d), waitUntil) < 0);

				// The finally clears the flag even when RenameFile throws, so a later rename can
				// start; the exception stays inside the task.
				try
				{
					Dir.db.RenameFile(this);
				}
				finally
				{
					lock (RenamingFileSync)
					{
						RenamingFile = false;
					}
				}
			});
		}
	}

	/// <summary>
	/// A refresh starts when the children were never loaded or when _LastCheck + MinCheckTime has
	/// passed. The test is repeated under the lock, so only one caller starts it.
	/// </summary>
	public override IEnumerable<QLEntry> ChildrenArray
	{
		get
		{
			IEnumerable<QLEntry> result;
			if (IsDirectory && ID.HasValue)
			{
				if (!CheckingForChildrenIsLoaded || DateTime.Compare(this._LastCheck.AddMilliseconds(MinCheckTime), DateAndTime.Now) < 0)
				{
					if (!CheckingForChildren)
					{
						lock (CheckingForChildrenSync)
						{
							if (!CheckingForChildrenIsLoaded || DateTime.Compare(this._LastCheck.AddMilliseconds(MinCheckTime), DateAndTime.Now) < 0)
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
				// Until a load succeeds an empty list is returned. Afterwards a copy sorted by
				// FileName is taken under the Children lock, so callers can enumerate it while
				// refreshes change the list.
				if (CheckingForChildrenLastError == null && !CheckingForChildrenIsLoaded)
				{
					result = Array.Empty<QLEntry>();
				}
				else
				{
					lock (Children)
					{
						result = Children.OrderBy((QLEntry x) => x.FileName).ToArray();
					}
				}
			}
			else
			{
				result = Array.Empty<QLEntry>();
			}
			return result;
		}
	}

	/// <summary>
	/// Entered with CheckingForChildren already set, so every path here or in EndCheckChildren must
	/// clear it.
	/// </summary>
	private void BeginCheckChildren()
	{
		CheckingForChildrenLastError = null;
		if (CheckingForChildrenIsLoaded)
		{
			// Stamped now; the value is replaced by Result.LastCheckTime once the results are
			// applied.
			_LastCheck = DateAndTime.Now;
			Task.Run(() =>
			{
				Thread.CurrentThread.Name = "Priletra.drive.CheckChildrenThread";
				return Dir.db.CheckChildren(this, _LastCheckDb);
			}).ContinueWith((Task<CheckChildrenObject> task) => EndCheckChildren(task));
			return;
		}
		// The first load runs on the caller's thread, so ChildrenArray can return the children
		// right away. Without Dir.db nothing is loaded and the list stays empty.
		if (Dir.db != null)
		{
			try
			{
				EndCheckChildren(Dir.db.CheckChildren(this, _LastCheckDb));
			}
			catch (Exception ex)
			{
				MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + base.FileName, 10, ex);
				lock (CheckingForChildrenSync)
				{
					CheckingForChildren = false;
				}
			}
		}
		else
		{
			lock (CheckingForChildrenSync)
			{
				CheckingForChildren = false;
			}
		}
	}

	/// <summary>
	/// For a faulted task, task.Result throws. Clearing the loaded flag makes the next
	/// ChildrenArray call do a synchronous load, while _LastCheckDb is kept.
	/// </summary>
	private void EndCheckChildren(Task<CheckChildrenObject> task)
	{
		try
		{
			EndCheckChildren(task.Result);
		}
		catch (Exception ex)
		{
			MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + base.FileName, 10, ex);
			CheckingForChildrenIsLoaded = false;
			lock (CheckingForChildrenSync)
			{
				CheckingForChildren = false;
			}
		}
	}

	/// <summary>
	/// Locks are taken in the order Dir.FS, this, then Children or the affected entry. Dir.FS keys
	/// are lower-cased paths, so lookups ignore case.
	/// </summary>
	private void EndCheckChildren(CheckChildrenObject Result)
	{
		try
		{
			if (Result.LastError != null)
			{
				MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + base.FileName, 10, Result.LastError);
			}
			else
			{
				lock (Dir.FS)
				{
					lock (this)
					{
						if (Dir.db != null)
						{
							foreach (CheckChildrenChange change in Result.Changes)
							{
								switch (change.Mode)
								{
									case CheckChildrenChange.Modus.Added:
										{
											// When the path is already in Dir.FS, the existing
											// entry takes the ID and metadata and is not added to
											// Children again. Missing dates chain: creation
											// defaults to now, last write to creation, last access
											// to last write.
											var added = new QLDbEntry(Dir, change, this);
											if (!Dir.FS.ContainsKey(added.Pfad.ToLower()))
											{
												Dir.FS.Add(added.Pfad.ToLower(), added);
												lock (Children)
												{
													Children.Add(added);
												}
												if (Dir.cbfs.StoragePresent)
												{
													Dir.cbfs.NotifyDirectoryChange(added.Pfad, CBNotifyFileAction.naAdded, false);
												}
												Dir.Cache.NewDirectory(added);
											}
											else
											{
												added = (QLDbEntry)Dir.FS[added.Pfad.ToLower()];
												added.ID = change.ID;
												added.CreationTime = change.CreateDate ?? DateAndTime.Now;
												added.LastWriteTime = change.LastWriteDate ?? added.CreationTime;
												added.LastAccessTime = change.LastAccessDate ?? added.LastWriteTime;
												added.Length = change.Size;
											}
											break;
										}
									case CheckChildrenChange.Modus.Edited:
										{
											QLDbEntry edited;
											lock (Children)
											{
												edited = (QLDbEntry)Children.SingleOrDefault((QLEntry x) => x.ID.HasValue && x.ID.Value == change.ID.Value);
											}
											if (edited != null)
											{
												lock (edited)
												{
													// While a local rename is still pending, the
													// database name is not applied, so the local name
													// stays until RenameFile runs.
													if (!edited.RenamingFile)
													{
														if (edited.DBFilename != change.Bezeichnung || edited.Pfad != Path.Combine(Pfad, edited.FileName))
														{
															edited.DBFilename = change.Bezeichnung;
															MoveEntryinFS(edited.Pfad, Path.Combine(Pfad, edited.FileName));
														}
													}
													edited.CreationTime = change.CreateDate ?? DateAndTime.Now;
													edited.LastWriteTime = change.LastWriteDate ?? edited.CreationTime;
													edited.LastAccessTime = change.LastAccessDate ?? edited.LastWriteTime;
													edited.Length = change.Size;
												}
												break;
											}
											// An edited child that is not found by ID is handled
											// as an addition; if its path already exists, it falls
											// through to Added, which adopts the existing entry.
											edited = new QLDbEntry(Dir, change, this);
											if (Dir.FS.ContainsKey(edited.Pfad.ToLower()))
											{
												goto case CheckChildrenChange.Modus.Added;
											}
											Dir.FS.Add(edited.Pfad.ToLower(), edited);
											lock (Children)
											{
												Children.Add(edited);
											}
											if (Dir.cbfs.StoragePresent)
											{
												Dir.cbfs.NotifyDirectoryChange(edited.Pfad, CBNotifyFileAction.naAdded, false);
											}
											Dir.Cache.NewDirectory(edited);
											break;
										}
									case CheckChildrenChange.Modus.Removed:
										{
											QLEntry removed;
											lock (Children)
											{
												removed = Children.SingleOrDefault((QLEntry x) => x.ID.HasValue && x.ID.Value == change.ID.Value);
											}
											if (removed != null)
											{
												lock (removed)
												{
													// Dir.FS and CBFS are updated only when the entry
													// has a path, but the entry is removed from Children
													// in every case.
													if (removed.Pfad != null)
													{
														Dir.FS.Remove(removed.Pfad.ToLower());
														if (Dir.cbfs.StoragePresent)
														{
															Dir.cbfs.NotifyDirectoryChange(removed.Pfad, CBNotifyFileAction.naRemoved, false);
														}
													}
													lock (Children)
													{
														Children.Remove(removed);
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
			// The timestamps are taken over only after all changes are applied, so changes left
			// unapplied by an error are fetched again.
			_LastCheck = Result.LastCheckTime;
			_LastCheckDb = Result.LastCheckDbTime;
			// PathChanged is reported on the first load, on an error or when any change arrived.
			// The loaded flag becomes true only for an error-free result, so an error forces a
			// synchronous reload next time.
			if (!CheckingForChildrenIsLoaded || Result.LastError != null || Result.Changes.Any())
			{
				CheckingForChildrenIsLoaded = Result.LastError == null;
				APIFunctions.PathChanged(Path.Combine(Dir.RootPath, Pfad[1..]));
			}
		}
		catch (Exception ex)
		{
			MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + base.FileName, 10, ex);
			CheckingForChildrenIsLoaded = false;
		}
		finally
		{
			lock (CheckingForChildrenSync)
			{
				CheckingForChildren = false;
			}
		}
		// Background loading starts after the flag is cleared, once the list is loaded and loading
		// has not already started.
		if (BackgroundLoadingEnabled && CheckingForChildrenIsLoaded && !StartedBackgroundLoading)
		{
			Dir.LoadInBackground(this);
		}
	}

	/// <summary>
	/// Forces a refresh on the next ChildrenArray read; _LastCheckDb is kept for the query.
	/// </summary>
	public override void Reload()
	{
		_LastCheck = DateTime.MinValue;
	}

	public override bool Remove()
	{
		// Only entries stored in the database are deleted there. If that fails, false is returned
		// and the space is not released.
		if (!NewEntry && ID.HasValue && !Dir.db.Delete(this))
		{
			return false;
		}
		lock (Dir)
		{
			// Length plus the reserved space go back to the pool; decimal arithmetic lets a long
			// be added to a ulong.
			Dir.totalFreeBytes = Convert.ToUInt64((decimal)Dir.totalFreeBytes + checked(Length + AllocatedLength));
		}
		return true;
	}

	public override bool CanRemove()
	{
		return true;
	}

	public override byte[] Data
	{
		get
		{
			try
			{
				// Directories, isOfficeFlö entries and entries that are neither new nor stored
				// skip the cache.
				if ((NewEntry || ID.HasValue) && !IsDirectory && !isOfficeFlö)
				{
					if (NewEntry)
					{
						lock (TempCacheSync)
						{
							// NewEntry is checked again under TempCacheSync, so an entry that
							// stopped being new meanwhile reads the persistent cache, not the
							// temporary one.
							if (NewEntry)
							{
								return Dir.Cache.GetTempData(this);
							}
							return Dir.Cache.GetData(this);
						}
					}
					return Dir.Cache.GetData(this);
				}
			}
			catch (DataException ex)
			{
				MainWindow.AddError(Dir.Mandant, "Laden der Datei aus der Datenbank: " + base.FileName, 20, ex);
			}
			catch (Exception ex)
			{
				MainWindow.AddError(Dir.Mandant, "Laden der Datei aus der Datenbank: " + base.FileName, 20, ex);
			}
			finally
			{
				if (!IsCached)
				{
					IsCached = Dir.Cache.IsCached(this);
				}
			}
			// After an error or for non-cached entries, base.Data is returned, or else zeros; for
			// Length 10 that is an 11-byte array.
			return base.Data ?? new byte[checked((int)Length + 1)];
		}
		// Uses the same routing as the getter; errors are logged and not rethrown.
		set
		{
			try
			{
				if ((NewEntry || ID.HasValue) && !IsDirectory && !isOfficeFlö)
				{
					if (NewEntry)
					{
						lock (TempCacheSync)
						{
							if (NewEntry)
							{
								Dir.Cache.SetTempData(this, value);
							}
							else
							{
								Dir.Cache.SetData(this, value);
							}
						}
					}
					else
					{
						Dir.Cache.SetData(this, value);
					}
				}
				else
				{
					base.Data = value;
				}
			}
			catch (Exception ex)
			{
				MainWindow.AddError(Dir.Mandant, "Speichern der Datei in der Datenbank: " + base.FileName, 20, ex);
			}
		}
	}

	/// <summary>
	/// Errors reported through this entry are discarded.
	/// </summary>
	public override void AddError(string Herkunft, Exception ex)
	{
	}

	/// <summary>
	/// An entry counts as cached exactly when the Offline attribute is clear.
	/// </summary>
	public bool IsCached
	{
		get
		{
			return !Attribute.HasFlag(FileAttributes.Offline);
		}
		set
		{
			if (value != IsCached)
			{
				if (value)
				{
					Attribute &= ~FileAttributes.Offline;
				}
				else
				{
					Attribute |= FileAttributes.Offline;
				}
			}
		}
	}

	public QLDbEntry(QLCBFileSystem dir, string Filename) : base(dir)
	{
		Dir = dir;
		DBFilename = Filename;
	}

	/// <summary>
	/// Pfad is copied before FileName is set, so the setter builds the new path in the copy's
	/// directory. ID is assigned afterwards, so that setter schedules no database rename. An
	/// unsaved source passes on its data and a stored one its ID.
	/// </summary>
	private QLDbEntry(QLCBFileSystem dir, string filename, QLDbEntry copy) : base(dir)
	{
		DBFilename = copy.DBFilename;
		Attributes = copy.Attribute;
		CreationTime = copy.CreationTime;
		LastAccessTime = copy.LastAccessTime;
		LastWriteTime = copy.LastWriteTime;
		Pfad = copy.Pfad;
		FileName = filename;
		if (!copy.ID.HasValue)
		{
			Data = copy.Data;
		}
		else
		{
			ID = copy.ID;
		}
		Length = copy.Length;
	}

	/// <summary>
	/// Unlike the Edited path, each missing date here defaults to now on its own. Directories skip
	/// the cache check, and files without an ID count as cached.
	/// </summary>
	public QLDbEntry(QLCBFileSystem Dir, CheckChildrenChange change, QLEntry Parent) : base(Dir)
	{
		ID = change.ID;
		DBFilename = change.Bezeichnung;
		CreationTime = change.CreateDate ?? DateAndTime.Now;
		LastAccessTime = change.LastAccessDate ?? DateAndTime.Now;
		LastWriteTime = change.LastWriteDate ?? DateAndTime.Now;
		Length = change.Size;
		this.Parent = Parent;
		Pfad = Path.Combine(Parent.Pfad, FileName);
		if (change.IsDirectory)
		{
			IsDirectory = true;
			return;
		}
		IsCached = !ID.HasValue || Dir.Cache != null && Dir.Cache.IsCached(this);
	}

	public override bool IsReadOnly
	{
		get
		{
			return Attribute.HasFlag(FileAttributes.ReadOnly);
		}
		set
		{
			if (value)
			{
				Attribute |= FileAttributes.ReadOnly;
			}
			else
			{
				Attribute &= ~FileAttributes.ReadOnly;
			}
		}
	}

	/// <summary>
	/// Returns reserved but unused space to the pool before updating the cache; locks this before
	/// Dir, in the same order as AllocateLength.
	/// </summary>
	public override void OnZugriffIsNull()
	{
		lock (this)
		{
			if (AllocatedLength > 0L)
			{
				lock (Dir)
				{
					Dir.totalFreeBytes = Convert.ToUInt64((decimal)Dir.totalFreeBytes + AllocatedLength);
					AllocatedLength = 0L;
				}
			}
			Dir.Cache.Update(this);
		}
	}

	public void Update()
	{
		lock (this)
		{
			Dir.Cache.Update(this);
		}
	}

	/// <summary>
	/// Returns 5 when either parent is not yet stored in the database; otherwise the database
	/// returns the result. Locks are taken in the order: new parent, old parent, this entry.
	/// </summary>
	public uint Move(QLEntry newParent)
	{
		lock (newParent)
		{
			if (!newParent.ID.HasValue)
			{
				return 5u;
			}
			lock (Parent)
			{
				if (!Parent.ID.HasValue)
				{
					return 5u;
				}
				lock (this)
				{
					if (IsDirectory)
					{
						return Dir.db.MoveDirectory(this, Parent, newParent);
					}
					return Dir.db.MoveFile(this, Parent, newParent);
				}
			}
		}
	}

	public override bool GetError(ref QLEntry Entry)
	{
		lock (CheckingForChildrenSync)
		{
			if (CheckingForChildrenLastError != null)
			{
				Entry = CheckingForChildrenLastError;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only growth beyond Length + AllocatedLength is reserved. With Length 100, AllocatedLength 50
	/// and len 400, needed is 250: it fails if fewer bytes are free, otherwise AllocatedLength
	/// becomes 300. A len of 150 or less reserves nothing and returns true.
	/// </summary>
	public override bool AllocateLength(long len)
	{
		lock (this)
		{
			if (len > Length && len > checked(Length + AllocatedLength))
			{
				long needed = checked(len - (Length + AllocatedLength));
				lock (Dir)
				{
					if ((decimal)needed > Dir.totalFreeBytes)
					{
						return false;
					}
					Dir.totalFreeBytes = Convert.ToUInt64((decimal)Dir.totalFreeBytes - needed);
					AllocatedLength = checked(AllocatedLength + needed);
				}
			}
			return true;
		}
	}
}
