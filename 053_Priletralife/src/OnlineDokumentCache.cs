/*
 * Keeps a local cache of library documents in two forms: copies written into a workspace folder on
 * disk, and in-memory streams. Both are indexed by a truncated last-access time, so the oldest
 * unused entries are evicted first once the configured size limit is passed. GetFile and GetStream
 * look an entry up by connection string, document ID and version. They create the entry when it is
 * missing, then call Use, which raises its usage count and runs eviction. Each file entry writes a
 * compressed XML sidecar named after the file plus ".cache" and watches its folder, so that local
 * edits mark it checked out. Load rebuilds entries from those sidecars at startup, and CheckIn and
 * Undo reconcile a checked-out file with the database. One static lock guards the dictionaries,
 * while named mutexes derived from file paths serialize work on single files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using System.Xml.Serialization;

using Raldero.Components.SystemUtils;
using Raldero.Components.Threading;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Xml;

using Priletra.life.Managers.FileSystem;

namespace Priletra.life
{
	/// <summary>
	/// All state lives in static fields, so every caller in the process shares one file cache and
	/// one stream cache.
	/// </summary>
	public static class OnlineDokumentCache
	{
		public enum FilenameModus
		{
			ReadWrite = 0,
			ReadOnly = 1,
		}

		/// <summary>
		/// Maps a last-access timestamp, with its millisecond part removed, to the stream entries
		/// touched at that time, newest first. When an entry leaves a bucket, the key is removed
		/// instead of keeping an empty list, so every key holds at least one entry. Eviction starts
		/// from the smallest key.
		/// </summary>
		public static Dictionary<DateTime, LinkedList<StreamCache>> StreamDateDict = new();
		/// <summary>
		/// Same bucket scheme as StreamDateDict, but for files on disk. StartWatching, newAccess,
		/// Undo, CheckIn and the eviction loop all keep the rule that a bucket whose last entry
		/// leaves is removed.
		/// </summary>
		public static Dictionary<DateTime, LinkedList<FileCache>> FileDateDict = new();
		/// <summary>
		/// Running total of all StreamCache sizes. It is never set directly; the Size setter of
		/// Cache adds the difference between the new and old value, so Free, which sets Size to 0,
		/// subtracts the entry's whole size.
		/// </summary>
		public static long RAM_Used;
		/// <summary>
		/// Read from the settings on every access, so a changed limit applies at the next eviction
		/// pass.
		/// </summary>
		public static long RAM_Size { get { return App.Settings.CacheSizeRAM; } }
		/// <summary>
		/// Running total of all FileCache sizes, kept by the Size setter in the same way as
		/// RAM_Used, including sizes restored when sidecars are deserialized.
		/// </summary>
		public static long HDD_Used;
		public static long HDD_Size { get { return App.Settings.CacheSizeHDD; } }

		/// <summary>
		/// Relocates the workspace in two phases. First it copies every cached file and its sidecar
		/// to the folder obtained by replacing FromPath with ToPath in its folder path. Only when
		/// every copy succeeds does it repoint the entries and delete the originals. For example,
		/// folder "C:\ws\12AB" with FromPath "C:\ws" and ToPath "D:\new" becomes "D:\new\12AB". It
		/// returns true when both paths are equal or nothing is cached.
		/// </summary>
		public static bool Move(string FromPath, string ToPath)
		{
			if (FromPath != ToPath)
			{
				if (FileDateDict.Any())
				{
					bool HasError = false;
					Exception ex = null;
					// The lock covers both phases, so no entry can be added, evicted or moved
					// between copying and repointing.
					lock (SynclockObject)
					{
						List<string> files = new List<string>();
						List<string> dirs = new List<string>();

						try
						{
							foreach (LinkedList<FileCache> flist in FileDateDict.Values)
								foreach (FileCache file in flist)
									using (Mutex mutex = Cache.CreateMutexAndWait(file.FolderPath))
									{
										try
										{
											// string.Replace replaces every occurrence of
											// FromPath, not only a leading one.
											string newpath = file.FolderPath.Replace(FromPath, ToPath);

											string newfile = Path.Combine(newpath, file.Filename);
											// The directory is recorded before it is created, so
											// the rollback can try to remove it even if the
											// following copy throws.
											dirs.Add(newpath);
											Directory.CreateDirectory(newpath);
											files.Add(newfile);
											// File.Copy without overwrite throws when the target
											// already exists, and that sends the whole move into
											// rollback.
											File.Copy(file.FullPath, newfile);
											files.Add(Path.Combine(newpath, file.Filename + ".cache"));
											File.Copy(Path.Combine(file.FolderPath, file.Filename + ".cache"),
													   Path.Combine(newpath, file.Filename + ".cache"));
										}
										finally
										{
											mutex.ReleaseMutex();
										}
									}
						}
						catch (Exception err)
						{
							// Rollback: every target copied so far is deleted. Attributes are
							// reset first because cached files and sidecars are marked read-only,
							// and deletion of those fails otherwise. Errors are swallowed so one
							// stuck file does not stop the rest.
							foreach (string d in files)
							{
								using (Mutex mutex = Cache.CreateMutexAndWait(d))
								{
									try
									{
										try
										{
											if (File.Exists(d))
											{
												File.SetAttributes(d, FileAttributes.Normal);
												File.Delete(d);
											}
										}
										catch (Exception) {}
									}
									finally
									{
										mutex.ReleaseMutex();
									}
								}
							}

							// A directory is removed only when it holds neither files nor
							// subdirectories at any depth.
							foreach (string d in dirs)
								try
								{
									if (Directory.Exists(d) && (!Directory.GetDirectories(d, "*", SearchOption.AllDirectories).Any() && !Directory.GetFiles(d, "*", SearchOption.AllDirectories).Any()))
										Directory.Delete(d);
								}
								catch (Exception) {}

							// The error is kept so the dialog can be shown after the lock is
							// released, and the old workspace stays in use.
							ex = err;
						}

						if (ex == null)
						{
							// The lists are reused to collect the old locations, which are deleted
							// once every entry points to its new place.
							files.Clear();
							dirs.Clear();
							foreach (LinkedList<FileCache> flist in FileDateDict.Values)
								foreach (FileCache file in flist)
									using (Mutex mutex = Cache.CreateMutexAndWait(file.FullPath))
									{
										try
										{
											string newpath = file.FolderPath.Replace(FromPath, ToPath);
											string newfile = Path.Combine(newpath, file.Filename);
											files.Add(file.FullPath);
											files.Add(file.FullPath + ".cache");
											dirs.Add(file.FolderPath);
											// Only the in-memory paths change here. The copied
											// sidecar needs no rewrite, because Load recomputes
											// FolderPath and FullPath from wherever it finds the
											// sidecar.
											file.FolderPath = newpath;
											file.FullPath = newfile;
										}
										catch (Exception)
										{
											// A failure here leaves some entries on their old
											// paths. The move still returns true, but the warning
											// below asks the user to restart.
											HasError = true;
										}
										finally
										{
											mutex.ReleaseMutex();
										}
									}
							// Originals are deleted under their own mutex, so an open Save or
							// Update on the same path finishes first.
							foreach (string d in files)
							{
								using (Mutex mutex = Cache.CreateMutexAndWait(d))
								{
									try
									{
										if (File.Exists(d))
										{
											File.SetAttributes(d, FileAttributes.Normal);
											File.Delete(d);
										}
									}
									catch (Exception) {}
									finally
									{
										mutex.ReleaseMutex();
									}
								}
							}

							foreach (string d in dirs)
								try
								{
									if (Directory.Exists(d) && (!Directory.GetDirectories(d, "*", SearchOption.AllDirectories).Any() && !Directory.GetFiles(d, "*", SearchOption.AllDirectories).Any()))
										Directory.Delete(d);
								}
								catch (Exception) {}
						}
					}
					// Dialogs are shown outside the lock, so other threads can keep using the
					// cache while the message is open.
					if (ex != null)
					{
						Raldero.Components.Dialogs.Msg.Show(Resources.Strings.Application_SetStandardWorkspace_Arbeitsbereich, "Arbeitsbereich wechsel", "Es kam zu einem Fehler beim Wechseln des Arbeitsbereiches. Der alte Arbeitsbereich wird beibehalten.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Critical, Raldero.Components.Dialogs.MsgResult.OK, ex);
						return false;
					}
					else if (HasError)
						Raldero.Components.Dialogs.Msg.Show(Resources.Strings.Application_SetStandardWorkspace_Arbeitsbereich, "Arbeitsbereich wechsel", "Es kam zu min. einem Fehler beim Wechseln des Arbeitsbereiches. Starten sie Priletra neu um den Wechsel dennoch erfolgreich abzuschliessen.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.OK, null);
					return true;
				}
				else
					return true;
			}
			else
				return true;
		}

		/// <summary>
		/// Lists the entries checked out for the current connection and client. It returns an empty
		/// array when no user is logged in. Only the snapshot is taken under the lock; the
		/// filtering runs on the copy, and Distinct drops an entry that appears in more than one
		/// bucket.
		/// </summary>
		public static FileCache[] GetCOFiles
		{
			get
			{
				if (MainModule.ActUser == null)
					return new FileCache[] { };
				FileCache[] worklist;
				lock (SynclockObject)
					worklist = FileDateDict.Values.SelectMany(x => x).ToArray();
				return worklist.Where(f => f.CheckedOut && f.DBString == MainModule.DbConnectionString && f.MandantID == Identity.IdentityManager.ClientId).Distinct().ToArray();
			}
		}

		/// <summary>
		/// Uses the same filter as GetCOFiles, but stops at the first match instead of building an
		/// array.
		/// </summary>
		public static bool HasCOFiles
		{
			get
			{
				if (MainModule.ActUser == null)
					return false;
				lock (SynclockObject)
					if (FileDateDict.Values.SelectMany(x => x).Any(f => f.CheckedOut && f.DBString == MainModule.DbConnectionString && f.MandantID == Identity.IdentityManager.ClientId))
						return true;
				return false;
			}
		}

		/// <summary>
		/// Refreshes the document-cache commands and the main window's "COFiles" property on the UI
		/// thread. When called from another thread it posts itself with BeginInvoke and returns at
		/// once, so callers that hold the cache lock never wait for the UI.
		/// </summary>
		public static void COFilesChanged()
		{
			if (System.Windows.Application.Current.Dispatcher.CheckAccess())
			{
				MainCommands.CommandsCanExecuteChanged(CommandGroups.DocumentCache);
				MainModule.GetMainWindow()?.UpdateProperty("COFiles");
			}
			else
				System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { COFilesChanged(); }));
		}

		/// <summary>
		/// Counts with the same filter as GetCOFiles, while holding the lock.
		/// </summary>
		public static int COFilesCount
		{
			get
			{
				if (MainModule.ActUser == null)
					return 0;
				lock (SynclockObject)
					return FileDateDict.Values.SelectMany(x => x).Count(f => f.CheckedOut && f.DBString == MainModule.DbConnectionString && f.MandantID == Identity.IdentityManager.ClientId);
			}
		}

		/// <summary>
		/// Evicts files until HDD_Used is no longer above HDD_Size. Each round takes, for every
		/// bucket, the largest entry that is neither checked out nor in use, then picks that
		/// candidate from the oldest bucket. For example, with buckets 10:00 {A 5 MB, B 8 MB in
		/// use} and 10:05 {C 20 MB}, A goes first even though C is larger. The loop stops when no
		/// candidate remains, so usage can stay above the limit.
		/// </summary>
		public static void ClearFileSpace()
		{
			lock (SynclockObject)
				while (HDD_Used > HDD_Size)
				{
					FileCache file = FileDateDict.Select(s => new { Key = s.Key, Biggest = s.Value.Where(b => !b.CheckedOut && b.isUsedBy == 0).OrderByDescending(b => b.Size).FirstOrDefault() }).Where(s => s.Biggest != null).OrderBy(s => s.Key).Select(s => s.Biggest).FirstOrDefault();
					if (file == null)
						break;

					// The bucket is updated before Free, whose Size reset lowers HDD_Used and lets
					// the while condition eventually fail.
					if (FileDateDict[file.LastAccess].Count > 1)
						FileDateDict[file.LastAccess].Remove(file);
					else
						FileDateDict.Remove(file.LastAccess);
					file.Free();
				}
			// Always notifies, even when nothing was evicted, because callers such as Use rely on
			// this pass to refresh the view.
			COFilesChanged();
		}

		/// <summary>
		/// Same eviction as ClearFileSpace but for streams, where only the usage count matters, and
		/// RAM_Used is checked against RAM_Size.
		/// </summary>
		public static void ClearStreamSpace()
		{
			lock (SynclockObject)
				while (RAM_Used > RAM_Size)
				{
					StreamCache file = StreamDateDict.Select(s => new { Key = s.Key, Biggest = s.Value.Where(b => b.isUsedBy == 0).OrderByDescending(b => b.Size).FirstOrDefault() }).Where(s => s.Biggest != null).OrderBy(s => s.Key).Select(s => s.Biggest).FirstOrDefault();
					if (file == null)
						break;

					if (StreamDateDict[file.LastAccess].Count > 1)
						StreamDateDict[file.LastAccess].Remove(file);
					else
						StreamDateDict.Remove(file.LastAccess);
					file.Free();
				}
		}

		/// <summary>
		/// Builds the folder name from the document ID in decimal, followed by the hex forms of the
		/// name's hash code, the version, the CRC value and the meta ID. For example, version 26
		/// contributes "1A". String hash codes are randomized per process in .NET, so the same
		/// document can map to a different folder name in another run.
		/// </summary>
		private static string GenerateLocalPath(data.EntityClasses.Dokumente File, data.EntityClasses.DokumenteMeta meta)
		{
			return File.ID.ToString() + File.Bezeichnung.GetHashCode().ToString("X") + meta.Version.ToString("X") + meta.CRCwert.ToString("X") + meta.ID.ToString("X");
		}

		/// <summary>
		/// Finds a cached file without creating one and without calling Use. If the entry's file no
		/// longer exists on disk, Undo drops the entry and null is returned.
		/// </summary>
		public static FileCache GetExisingFile(OnlineDirectoryEntryFile File, data.EntityClasses.DokumenteMeta Meta)
		{
			FileCache cachedfile;
			lock (SynclockObject)
			{
				// Dictionary order is not sorted by time, so the first match in enumeration order
				// wins when several buckets contain a match.
				cachedfile = (from Lists in FileDateDict
							   let found = Lists.Value.Where(cached => cached.DBString == MainModule.DbConnectionString && cached.FileID == File.File.ID && cached.Version == Meta.Version).FirstOrDefault()
							   where found != null
							   select found).FirstOrDefault();
				if (cachedfile != null && !System.IO.File.Exists(cachedfile.FullPath))
				{
					cachedfile.Undo();
					cachedfile = null;
				}
			}
			COFilesChanged();
			return cachedfile;
		}

		/// <summary>
		/// Returns the cached copy of a document version, writing it to the workspace when it is
		/// missing, and marks it in use. Callers pair this with UseEnd so that eviction can take
		/// the entry again.
		/// </summary>
		public static FileCache GetFile(OnlineDirectoryEntryFile File, data.EntityClasses.DokumenteMeta Meta, string DefaultFileExtension = null)
		{
			FileCache cachedfile;
			lock (SynclockObject)
			{
				cachedfile = (from Lists in FileDateDict
							   let found = Lists.Value.Where(cached => cached.DBString == MainModule.DbConnectionString && cached.FileID == File.File.ID && cached.Version == Meta.Version).FirstOrDefault()
							   where found != null
							   select found).FirstOrDefault();

				if (cachedfile == null)
				{
					string basepath = Path.Combine(App.Settings.DocManagerWorkspace, GenerateLocalPath(File.File, Meta));
					string pathname = basepath;
					// An existing folder gets a numeric suffix instead of being reused: basepath,
					// then basepath1, basepath2 and so on until a free name is found.
					int i = 0;
					while (Directory.Exists(pathname))
					{
						i++;
						pathname = basepath + i.ToString();
					}
					// A leading "~" would make the watcher handlers treat the document as a
					// temporary file, so every "~" becomes "_".
					string filename = File.File.Bezeichnung.Replace("~", "_");

					// An appended "_" keeps a document name from ending in ".cache", which Load
					// and the watcher handlers reserve for sidecars.
					if (filename.EndsWith(".cache"))
						filename += "_";

					string ext = Path.GetExtension(filename);
					// The default extension replaces the name's own extension only when a default
					// is given and the own one is empty or not in ValidExtensions.
					if (DefaultFileExtension != null && !IsValidExtension(ext))
						ext = DefaultFileExtension;
					// TrimString limits the base name to the characters left after the folder and
					// extension. For example, a 60-character folder and ".docx" leave 185
					// characters for the base name.
					string fullpath = Path.Combine(pathname, Path.GetFileNameWithoutExtension(filename).TrimString(250 - pathname.Length - ext.Length, 0) + ext);
					using (Mutex mutex = Cache.CreateMutexAndWait(fullpath))
					{
						try
						{
							// The file is written under the mutex for its path, so no other
							// process sees a half-written copy.
							Directory.CreateDirectory(pathname);
							using (MemoryStream ms = File.GetStream(Meta))
								using (FileStream fs = new FileStream(fullpath, FileMode.Create))
								{
									ms.CopyTo(fs);
								}
							// A fresh copy is read-only until it is checked out; the CheckedOut
							// setter switches the attribute.
							System.IO.File.SetAttributes(fullpath, FileAttributes.ReadOnly);
						}
						finally
						{
							mutex.ReleaseMutex();
						}
					}

					// The constructor registers the entry in FileDateDict through StartWatching
					// and writes its sidecar, so no further registration happens here.
					cachedfile = new FileCache(pathname, File.File.Bezeichnung, fullpath, Meta.CRCwert, File.File.ID, Meta.Version, Meta.Groesse, File.File.PfadId, File.File.DokumententypId);
				}
				else
				{
					// An entry whose file vanished is undone, and the lookup restarts; the lock is
					// re-entrant, so the recursive call inside it works and builds a fresh copy.
					if (System.IO.File.Exists(cachedfile.FullPath))
						cachedfile.newAccess();
					else
					{
						cachedfile.Undo();
						return GetFile(File, Meta);
					}
				}
				// Use runs eviction after the usage count is raised, so the entry just returned is
				// never its own eviction candidate.
				cachedfile.Use();
			}
			COFilesChanged();
			return cachedfile;
		}

		/// <summary>
		/// Überprüft die angegebene Dateiendung gegen eine Liste von gültigen Dateiendungen.
		/// </summary>
		/// <param name="FileExt">Die zu prüfende Dateiendung als Zeichenkette.</param>
		/// <returns>
		/// <c>true</c> wenn die Dateiendung in der Liste der gültigen Dateiendungen enthalten ist; andernfalls <c>false</c>.
		/// </returns>
		private static bool IsValidExtension(string FileExt)
		{
			// The extension from Path.GetExtension includes the dot and is lower-cased before the
			// lookup, so ".DOCX" matches ".docx".
			return !string.IsNullOrEmpty(FileExt) && ValidExtensions.Contains(FileExt.ToLower());
		}

		/// <summary>
		/// Entries are lower case with a leading dot, the form IsValidExtension compares against.
		/// </summary>
		private static readonly string[] ValidExtensions = [".xls", ".xlsx", ".xltx", ".doc", ".docx", ".pdf", ".txt", ".rtf", ".htm", ".html", ".dot", ".dotx", ".ppt", ".pptx"];

		/// <summary>
		/// In-memory variant of GetFile. Lookup, loading of the content and insertion into its
		/// bucket all happen under the lock, so two callers asking for the same version receive the
		/// same entry.
		/// </summary>
		public static StreamCache GetStream(OnlineDirectoryEntryFile File, data.EntityClasses.DokumenteMeta Meta)
		{
			lock (SynclockObject)
			{
				StreamCache cachedfile = (from Lists in StreamDateDict
										   let found = Lists.Value.Where(cached => cached.DBString == MainModule.DbConnectionString && cached.FileID == File.File.ID && cached.Version == Meta.Version).FirstOrDefault()
										   where found != null
										   select found).FirstOrDefault();

				if (cachedfile == null)
				{
					// The stream passed in is kept as it is, not copied. Size comes from the
					// metadata rather than from the stream length, and setting it adds that value
					// to RAM_Used.
					cachedfile = new StreamCache(File.GetStream(Meta))
					{
						FileID = File.File.ID,
						Version = Meta.Version,
						LastAccess = DateTime.Now,
						Size = Meta.Groesse
					};
					// LastAccess has already been truncated by its setter, so the bucket key
					// matches what newAccess and eviction look up later.
					if (!StreamDateDict.ContainsKey(cachedfile.LastAccess))
						StreamDateDict.Add(cachedfile.LastAccess, new LinkedList<StreamCache>());
					StreamDateDict[cachedfile.LastAccess].AddFirst(cachedfile);
				}
				else
					cachedfile.newAccess();
				cachedfile.Use();
				return cachedfile;
			}
		}

		/// <summary>
		/// RefreshList reschedules itself through this delayed process, in reset mode, until a
		/// MainWindow exists.
		/// </summary>
		private static readonly DelayedSubProcess RefreshLater = new(Raldero.Infrastructure.Threading.ProcessExecutionMode.Reset, new Action(RefreshList), 500, Int32.MaxValue, false, System.Windows.Threading.DispatcherPriority.Normal);
		/// <summary>
		/// At startup the main window may not exist yet. The notification is then postponed, but
		/// only while there are checked-out files to show.
		/// </summary>
		private static void RefreshList()
		{
			if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is MainWindow)
				COFilesChanged();
			else
			{
				if (HasCOFiles) RefreshLater.Start();
			}
		}

		/// <summary>
		/// Only queues the scan and returns at once; the entries appear when LoadRoutine has run.
		/// </summary>
		public static void Load(string Path)
		{
			LoadRoutine.StartWith(Path);
		}

		/// <summary>
		/// Scans each direct subfolder of the workspace for sidecars and restores an entry for each
		/// one. The lock is held for the whole scan. When the scan is done, RefreshList updates the
		/// checked-out list.
		/// </summary>
		private static readonly Raldero.Components.Threading.DelayedDispatcherTask<string, object> LoadRoutine = new((Path) =>
			{
				lock (SynclockObject)
				{
					foreach (var d in Directory.GetDirectories(Path))
					{
						// GetDirectories returns full paths, and Path.Combine returns its second
						// argument when that is rooted, so pathname equals d; the same applies to
						// f below.
						string pathname = System.IO.Path.Combine(Path, d);
						var files = Directory.GetFiles(pathname, "*.cache");
						foreach (var f in files)
						{
							// A name ending in ".cache.cache" would be the sidecar of a sidecar
							// and is skipped.
							if (!f.EndsWith(".cache.cache"))
								FileCache.Load(System.IO.Path.Combine(pathname, f));
						}
					}
				}
				return null;
			}, (_, _) => { RefreshList(); }, 0, Int32.MaxValue, System.Windows.Threading.DispatcherPriority.Normal, true);
		/// <summary>
		/// A System.Threading.Lock shared by the static methods and every entry. It is re-entrant
		/// on the same thread, which GetFile's recursion and Use's nested eviction depend on.
		/// </summary>
		private static readonly Lock SynclockObject = new();
		/// <summary>
		/// Common base of file and stream entries. It carries the size accounting, the access time
		/// used as bucket key, the usage count, and the mutex helpers that serialize per-path file
		/// access.
		/// </summary>
		public abstract class Cache
		{
			private long _Size;
			public long Size
			{
				get { return _Size; }
				// Adds the difference to the matching global counter before storing the value. For
				// example, going from 100 to 250 adds 150, and a later Free setting 0 subtracts
				// 250.
				set
				{
					if (this is FileCache)
						HDD_Used += value - _Size;
					else
						RAM_Used += value - _Size;
					_Size = value;
				}
			}

			public int FileID;
			public int Version;
			private DateTime _LastAccess;
			public DateTime LastAccess
			{
				get { return _LastAccess; }
				// Removes the millisecond component, and the result is used as the dictionary key
				// wherever the entry is filed.
				set { _LastAccess = value.AddMilliseconds(-value.Millisecond); }
			}

			/// <summary>
			/// Number of active users; eviction only takes entries at 0. A value of -1 marks an
			/// entry just deserialized and not yet registered by StartWatching.
			/// </summary>
			public int isUsedBy { get; set; }
			/// <summary>
			/// Reads the current connection string on every access instead of storing one per
			/// entry.
			/// </summary>
			public SecureString DBString { get { return MainModule.DbConnectionString; } }

			/// <summary>
			/// Marks the entry in use and then runs eviction for its kind, so adding an entry can
			/// push older unused ones out.
			/// </summary>
			public void Use()
			{
				using (SynclockObject.EnterScope())
				{
					isUsedBy++;
					if (this is FileCache)
						ClearFileSpace();
					else
						ClearStreamSpace();
				}
			}
			/// <summary>
			/// Releases one use; the eviction pass afterwards can now take this entry if it is over
			/// the limit.
			/// </summary>
			public void UseEnd()
			{
				using (SynclockObject.EnterScope())
				{
					isUsedBy--;
					if (this is FileCache)
						ClearFileSpace();
					else
						ClearStreamSpace();
				}
			}

			/// <summary>
			/// The name uses the SHA-256 hex of the lower-cased path, so paths differing only in
			/// case share one mutex. The name also has a fixed length and contains no backslash,
			/// which Windows reserves in mutex names for namespace prefixes.
			/// </summary>
			public static Mutex CreateMutex(string Name)
			{
				return new Mutex(false, $"QLC_FM_{Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(Name.ToLower())))}");
			}

			/// <summary>
			/// Blocks until the mutex is owned. An AbandonedMutexException still grants ownership,
			/// so it is ignored. The caller must call ReleaseMutex on the same thread before the
			/// using block disposes the mutex.
			/// </summary>
			public static Mutex CreateMutexAndWait(string Name)
			{
				Mutex m = CreateMutex(Name);

				try
				{
					m.WaitOne();
				}
				catch (AbandonedMutexException) { }
				return m;
			}


			public abstract void Free();
			public abstract void newAccess();
		}

		/// <summary>
		/// Holds a document's content in memory; access to the stream field is serialized by its
		/// own lock, separate from the cache lock.
		/// </summary>
		public class StreamCache : Cache
		{
			private readonly Lock LockObj = new();
			private MemoryStream _Stream;
			public MemoryStream Stream
			{
				// Every read rewinds the shared stream to the start, so each caller begins reading
				// at position 0. All callers share one stream object and its position. After Free,
				// the getter hands out a new empty stream.
				get
				{
					using (LockObj.EnterScope())
					{
						_Stream ??= new MemoryStream();
						_Stream.Seek(0, SeekOrigin.Begin);
						return _Stream;
					}
				}
				private set
				{
					using (LockObj.EnterScope())
						_Stream = value;
				}
			}
			/// <summary>
			/// Replaces the content with a copy of the given stream, starting at that stream's
			/// current position, so callers rewind it first. The parameter hides the Stream
			/// property inside this method.
			/// </summary>
			public void OverrideStream(MemoryStream Stream)
			{
				using (LockObj.EnterScope())
				{
					_Stream = new MemoryStream();
					Stream.CopyTo(_Stream);
					Stream.Flush();
				}
			}

			public StreamCache(MemoryStream Stream)
			{
				this.Stream = Stream;
			}

			/// <summary>
			/// Size is reset before the stream is closed, so RAM_Used drops even if disposal
			/// throws.
			/// </summary>
			public override void Free()
			{
				Size = 0;
				using (LockObj.EnterScope())
				{
					_Stream.Close();
					_Stream.Dispose();
					_Stream = null;
				}
			}

			/// <summary>
			/// Moves the entry to the bucket for the current time. The entry must be present under
			/// its current LastAccess, because the indexer throws otherwise.
			/// </summary>
			public override void newAccess()
			{
				LinkedList<StreamCache> _list;
				lock (SynclockObject)
				{
					_list = StreamDateDict[LastAccess];
					if (_list.Count > 1)
						_list.Remove(this);
					else
						StreamDateDict.Remove(LastAccess);
					LastAccess = DateTime.Now;
					if (!StreamDateDict.ContainsKey(LastAccess))
						StreamDateDict.Add(LastAccess, new LinkedList<StreamCache>());
					StreamDateDict[LastAccess].AddFirst(this);
				}
			}
		}
		/// <summary>
		/// An entry backed by a file on disk plus its ".cache" sidecar. Edits are detected through
		/// a FileSystemWatcher and a CRC comparison, and the entry carries the checkout state used
		/// by CheckIn and Undo.
		/// </summary>
		public class FileCache : Cache
		{

			public string FolderPath;
			public string FullPath;
			public string CheckOutString;

			/// <summary>
			/// Erzeugt anhand der übergebenen Parameter ein neues FileCacheObject
			/// </summary>
			/// <param name="FolderPath">Der Ordner in der sich die Datei befindet</param>
			/// <param name="Filename">Der Dateiname mit Erweiterung</param>
			/// <param name="Fullpath">Der vollständige Dateipfad inkl. Dateinamen</param>
			/// <param name="CRC32">Die CRC32 Prüfsumme des Dateiinhaltes, zur Erkennung von Änderungen</param>
			public FileCache(string FolderPath, string Filename, string Fullpath, int CRC32, int FileID, int Version, long Size, int PfadID, int TypID)
			{
				// SaveLater is readonly, so both constructors must create it.
				SaveLater = new(Raldero.Infrastructure.Threading.ProcessExecutionMode.Reset, new Action<int>(Save), 500, Int32.MaxValue, false, System.Windows.Threading.DispatcherPriority.Normal);
				MandantID = Identity.IdentityManager.ClientId;
				this.FileID = FileID;
				this.Version = Version;
				// Goes through the Size setter, so HDD_Used grows by the document size.
				this.Size = Size;
				// oldCRC32 keeps the checksum the copy was created with; IsChanged compares the
				// current CRC32 against it.
				oldCRC32 = CRC32;
				this.CRC32 = CRC32;
				this.FolderPath = FolderPath;
				this.PfadID = PfadID;
				this.TypID = TypID;
				this.Filename = Filename;
				this.FullPath = Fullpath;
				LastAccess = DateTime.Now;

				// FolderPath, Filename and FullPath must be set before this call, because the
				// watcher and the registration use them; isUsedBy is still 0 here, so the entry is
				// registered directly.
				StartWatching();

				Save(3);
			}

			/// <summary>
			/// Used by the XML serializer in Load. The -1 tells StartWatching to compare the disk
			/// file with the restored values before registering.
			/// </summary>
			private FileCache()
			{
				SaveLater = new(Raldero.Infrastructure.Threading.ProcessExecutionMode.Reset, new Action<int>(Save), 500, Int32.MaxValue, false, System.Windows.Threading.DispatcherPriority.Normal);
				isUsedBy = -1;
			}

			/// <summary>
			/// Fügt die Datei auf der Festplatte des Cache
			/// </summary>
			public void StartWatching()
			{
				// The watcher covers every file with the same extension in the folder, not only
				// this one, which is why the handlers compare paths.
				watcher = new FileSystemWatcher(FolderPath, "*" + Path.GetExtension(Filename));
				watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.FileName;
				watcher.Changed += FileChanged;
				watcher.Created += FileCreated;
				watcher.Deleted += FileDeleted;
				watcher.Renamed += FileRenamed;

				watcher.EnableRaisingEvents = true;

				// A restored entry is registered only if its file still exists. A size or CRC that
				// differs from the sidecar means the file was edited while no watcher ran, so it
				// is marked checked out.
				if (isUsedBy == -1)
				{
					isUsedBy = 0;
					if (System.IO.File.Exists(FullPath))
					{
						using (Mutex mutex = CreateMutexAndWait(FullPath))
						{
							long FileInfoLength;
							int CRC32;
							try
							{
								FileInfo finfo = new(FullPath);
								FileInfoLength = finfo.Length;
								CRC32 = new MainModule.CRC32().GetCrc32(FullPath);
							}
							finally
							{
								mutex.ReleaseMutex();
							}

							if (Size != FileInfoLength || CRC32 != this.CRC32)
							{
								lock (SynclockObject)
								{
									Size = FileInfoLength;
									this.CRC32 = CRC32;
									if (!CheckedOut)
										CheckedOut = true;
								}
							}
							lock (SynclockObject)
							{
								if (!FileDateDict.ContainsKey(LastAccess))
									FileDateDict.Add(LastAccess, new LinkedList<FileCache>());
								FileDateDict[LastAccess].AddFirst(this);
							}
							OnlineDokumentCache.COFilesChanged();
						}
					}
				}
				else
				{
					lock (SynclockObject)
					{
						if (!FileDateDict.ContainsKey(LastAccess))
							FileDateDict.Add(LastAccess, new LinkedList<FileCache>());
						FileDateDict[LastAccess].AddFirst(this);
					}
					OnlineDokumentCache.COFilesChanged();
				}
			}

			/// <summary>
			/// Aktualisiert die Daten der Datei auf der Festplatte des Cache
			/// </summary>
			public void Update()
			{
				// Re-reads length and CRC under the path's mutex. Existence is checked again after
				// the wait, because the file can be removed in the meantime.
				if (System.IO.File.Exists(FullPath))
				{
					long FileInfoLength;
					int CRC32;
					using (Mutex mutex = CreateMutexAndWait(FullPath))
					{
						if (System.IO.File.Exists(FullPath))
						{
							try
							{
								FileInfo finfo = new(FullPath);
								FileInfoLength = finfo.Length;
								CRC32 = new MainModule.CRC32().GetCrc32(FullPath);
							}
							catch (UnauthorizedAccessException)
							{
								throw;
							}
							catch (Exception)
							{
								throw;
							}
							finally
							{
								// The mutex is released as soon as the file has been read, so the
								// comparison below does not hold it.
								mutex.ReleaseMutex();
							}

							bool ris_Changed = false;
							if (FileInfoLength != Size || CRC32 != this.CRC32)
							{
								lock (SynclockObject)
								{
									Size = FileInfoLength;
									this.CRC32 = CRC32;
									ris_Changed = true;
								}
							}
							// Any content change marks the entry checked out, which makes the file
							// writable and saves the sidecar. Only the first change notifies the
							// UI.
							if (ris_Changed && !CheckedOut)
							{
								CheckedOut = true;
								OnlineDokumentCache.COFilesChanged();
							}
							// Every update also counts as an access and moves the entry to the
							// newest bucket.
							newAccess();
						}
						else
						{
							mutex.ReleaseMutex();
						}
					}
				}
			}

			#region Events
			/// <summary>
			/// Only changes to this entry's own file are handled; other files with the same
			/// extension are ignored here.
			/// </summary>
			private void FileChanged(object sender, FileSystemEventArgs e)
			{
				if (e.FullPath == FullPath)
				{
					Update();
				}
			}

			/// <summary>
			/// A new file in the folder that is not the document itself, not a "~" temporary file
			/// and not a sidecar leads to a question on the UI thread. On "Yes" a new checked-out
			/// entry with version -1 is created that keeps FileID, PfadID and TypID; CheckIn later
			/// stores it as a new document. In every other case the document itself is re-checked.
			/// </summary>
			private void FileCreated(object sender, FileSystemEventArgs e)
			{
				var FileName = Path.GetFileName(e.FullPath);
				var DirectoryName = Path.GetDirectoryName(e.FullPath);
				if (e.FullPath != FullPath && !FileName.StartsWith("~") && !FileName.EndsWith(".cache"))
				{
					System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
					{
						if (Raldero.Components.Dialogs.Msg.Show("Datei erstellt", "Datei ablegen?", $"Soll die neue Datei {e.Name} in der OnlineDokumentenBibliothek abgelegt werden?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question, Raldero.Components.Dialogs.MsgResult.None) == Raldero.Components.Dialogs.MsgResult.Yes)
						{
							using (Mutex mutex = CreateMutex(e.FullPath))
							{
								try
								{
									mutex.WaitOne();
								}
								catch (AbandonedMutexException) { }
								try
								{
									FileCache fc = new(DirectoryName, FileName, e.FullPath, new MainModule.CRC32().GetCrc32(e.FullPath), FileID, -1, new FileInfo(e.FullPath).Length, PfadID, TypID);
									fc.CheckedOut = true;
									OnlineDokumentCache.COFilesChanged();
								}
								finally
								{
									mutex.ReleaseMutex();
								}
							}
						}
					}));
				}
				else
					Update();
			}

			/// <summary>
			/// Deletions are not acted on here; GetFile and GetExisingFile notice a missing file at
			/// the next lookup.
			/// </summary>
			private void FileDeleted(object sender, FileSystemEventArgs e)
			{
			}

			/// <summary>
			/// When the document itself is renamed to a name that is not temporary, the entry
			/// follows it. Its sidecar is moved to the new name, keeping its attributes, and the
			/// sidecar is rewritten. A rename that affects some other file while the document
			/// exists, such as a save that replaces it through a rename, only re-checks its
			/// content.
			/// </summary>
			private void FileRenamed(object sender, RenamedEventArgs e)
			{
				try
				{
					var FileName = Path.GetFileName(e.FullPath);
					if (e.OldFullPath == FullPath && !FileName.StartsWith("~") && !FileName.ToLower().EndsWith(".tmp") && !FileName.EndsWith(".cache"))
					{
						var OldFilename = Path.GetFileName(FullPath);
						FullPath = e.FullPath;
						var CacheFile = Path.Combine(FolderPath, OldFilename + ".cache");
						var NewCacheFile = Path.Combine(FolderPath, Path.GetFileName(FullPath) + ".cache");

						if (File.Exists(CacheFile))
						{
							using (Mutex mutex = CreateMutexAndWait(FullPath))
							{
								try
								{
									if (File.Exists(CacheFile))
									{
										FileAttributes attr = File.GetAttributes(CacheFile);
										File.SetAttributes(CacheFile, FileAttributes.Normal);
										// NewCacheFile is already a full path, so Path.Combine
										// returns it unchanged. The attributes are cleared first
										// because sidecars are read-only and hidden.
										File.Move(CacheFile, Path.Combine(FolderPath, NewCacheFile));
										File.SetAttributes(NewCacheFile, attr);
									}
								}
								finally
								{
									mutex.ReleaseMutex();
								}
							}
						}

						Filename = Path.GetFileName(FullPath);
						FolderPath = Path.GetDirectoryName(FullPath);
						// The watcher filter follows the new extension, or changes to the renamed
						// file would no longer be reported.
						if (watcher.Filter != "*" + Path.GetExtension(Filename))
							watcher.Filter = "*" + Path.GetExtension(Filename);
						Save(3);
					}
					else if (File.Exists(FullPath) && !FileName.StartsWith("~") && !FileName.EndsWith(".cache"))
					{
						Update();
					}
				}
				catch (Exception err)
				{
					// Handlers run on watcher threads, so errors are logged instead of thrown.
					Log.Error(err, "FileCache::FileRenamed() - Fehler bei der Verarbeitung");
				}

			}
		#endregion Events

		public string Filename { get; set; }
			public int CRC32 { get; set; }
			public int oldCRC32;
			private bool _CheckedOut;

			private FileSystemWatcher watcher;
			public bool IsChanged { get { return !(this.CRC32 == this.oldCRC32); } }
			/// <summary>
			/// The setter maps the state to file attributes: Archive (writable) when checked out,
			/// ReadOnly otherwise. It then saves the sidecar. For example, a change found by Update
			/// sets true, and the user's editor can now write the file.
			/// </summary>
			public bool CheckedOut
			{
				get { return _CheckedOut; }
				set
				{
					_CheckedOut = value;
					if (System.IO.File.Exists(FullPath))
					{
						using (Mutex mutex = CreateMutexAndWait(FullPath))
						{
							try
							{
								System.IO.File.SetAttributes(FullPath, _CheckedOut ? FileAttributes.Archive : FileAttributes.ReadOnly);
							}
							finally
							{
								mutex.ReleaseMutex();
							}
						}
					}
					Save(3);
				}
			}
			/// <summary>
			/// Client ID captured at creation; the checked-out list filters on it.
			/// </summary>
			public int MandantID;

			private readonly int PfadID;
			private readonly int TypID;

			/// <summary>
			/// Versucht das Dokument wieder in den Datenbestand ein einzustellen
			/// </summary>
			public bool CheckIn()
			{
				Log.Debug($"OnlineDokumentCache::CheckIn() - START {FullPath}");
				while (true)
				{
					Log.Debug($"OnlineDokumentCache::CheckIn() - CREATE MUTEX: {FullPath}");
					using (Mutex mutex = CreateMutexAndWait(FullPath))
					{
						Log.Debug($"OnlineDokumentCache::CheckIn() - CREATED MUTEX: {FullPath}");
						try
						{
							using (SynclockObject.EnterScope())
								try
								{
									Log.Debug($"OnlineDokumentCache::CheckIn() - IsCheckedOut: {CheckedOut}");
									// An entry that is not checked out has nothing to upload, and
									// the Free at the end of this branch deletes the local copy.
									if (CheckedOut)
									{
										// A new data context is created for every attempt, so a
										// retry never sees state from a failed one.
										var queue = ConnectionManager.NewDataContext("CheckIn", DBString);
										// A checkout string means the library recorded a checkout
										// for this workspace, so it is compared with the workspace
										// fields of the newest version.
										if (!string.IsNullOrWhiteSpace(CheckOutString))
										{
											var file =	(from f in queue.Dokumente
														 join v in queue.DokumenteMeta on f.ID equals v.DokumentID
														 where f.ID == FileID && !v.TechDaten.Geloescht
														 orderby v.Version descending
														 select new
														 {
															 f = f,
															 Version = v.Version,
															 CRCwert = v.CRCwert,
															 ArbeitsbereichDomain = v.ArbeitsbereichDomain,
															 ArbeitsbereichFilename = v.ArbeitsbereichFilename,
															 ArbeitsbereichHost = v.ArbeitsbereichHost,
															 ArbeitsbereichPath = v.ArbeitsbereichPath,
															 ArbeitsbereichUsername = v.ArbeitsbereichUsername
														 }).FirstOrDefault();
											if (file != null)
											{
												// Direct check-in happens only when the library
												// still shows the document checked out, at the local
												// version, by this workspace. The string is the
												// workspace fields joined by colons in the order
												// domain, host, user, path, filename. Version 4 is
												// then uploaded as 5.
												if (file.f.Status == (int)Raldero.Types.Enums.BibliothekFileStatus.CheckedOut && file.Version == Version && CheckOutString == file.ArbeitsbereichDomain + ":" + file.ArbeitsbereichHost + ":" + file.ArbeitsbereichUsername + ":" + file.ArbeitsbereichPath + ":" + file.ArbeitsbereichFilename)
												{
													Log.Debug($"OnlineDokumentCache::CheckIn() - CheckOutString: {CheckOutString} - {FullPath}");
													using (FileStream fs = new(FullPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
														if (OnlineDokumentenBibliothek.CreateVersion(queue, fs, file.f, Version + 1))
														{
															file.f.Status = (int)Raldero.Types.Enums.BibliothekFileStatus.CheckedIn;
															queue.SaveChanges();
															Version = Version + 1;
															CheckOutString = null;
															CheckedOut = false;
														}
												}
												else
												{
													string ptitle;
													string pinstruction;
													if (file.Version == Version && file.CRCwert == oldCRC32)
													{
														ptitle = "Zugriffskonflikt";
														pinstruction = "Die Datei wird momentan von einem anderen Ort aus bearbeitet.<br/><br/>Wählen sie das weitere Vorgehen.";
													}
													else if (file.f.Status == (int)Raldero.Types.Enums.BibliothekFileStatus.CheckedOut)
													{
														ptitle = "Zugriffs- und Versionskonflikt";
														pinstruction = "Die Datei liegt auf dem Datenbestand in einer neueren Version vor und wird momentan von einem anderen Ort aus bearbeitet.<br/><br/>Wählen sie das weitere Vorgehen.";
													}
													else
													{
														ptitle = "Versionskonflikt";
														pinstruction = "Die Datei liegt auf dem Datenbestand in einer neueren Version vor.<br/><br/>Wählen sie das weitere Vorgehen.";
													}
													// "Yes" stores the local file as a new document with
													// version 1, and "No" overwrites by adding a version
													// on top of the library's newest. "Cancel", which is
													// also the default, aborts.
													Raldero.Components.Dialogs.MsgResult res = Raldero.Components.Dialogs.Msg.Show("Bearbeitung abschließen", ptitle, pinstruction, new Raldero.Components.Dialogs.MsgCustomButtons { MsgButtons = Raldero.Components.Dialogs.MsgButtons.YesNoCustom, Button1Content = "Als neue Datei speichern", Button2Content = "Überschreiben", Button3Content = "Abbrechen" }, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Cancel);
													switch (res)
													{
														case Raldero.Components.Dialogs.MsgResult.Yes:
															using (FileStream fs = new(FullPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
															{
																data.EntityClasses.Dokumente newfile = OnlineDokumentenBibliothek.CreateCopy(queue, fs, file.f, Filename);
																if (newfile != null)
																{
																	queue.SaveChanges();
																	FileID = newfile.ID;
																	Version = 1;
																	CheckOutString = null;
																	CheckedOut = false;
																}
															}
															break;
														case Raldero.Components.Dialogs.MsgResult.No:
															using (FileStream fs = new(FullPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
																if (OnlineDokumentenBibliothek.CreateVersion(queue, fs, file.f, (file.Version + 1)))
																{
																	queue.SaveChanges();
																	Version = file.Version + 1;
																	CheckOutString = null;
																	CheckedOut = false;
																}
															break;
														case Raldero.Components.Dialogs.MsgResult.Cancel:
															return false;
													}
												}
											}
											else
											{
												// Recreating the document needs both a positive
												// PfadID and a positive TypID; without them the only
												// choice is to discard the changes.
												if (this.PfadID > 0 && this.TypID > 0)
												{
													Raldero.Components.Dialogs.MsgResult res = Raldero.Components.Dialogs.Msg.Show("Bearbeitung abschließen", "Datei wurde entfernt", "Die Datei wurde aus dem Datenbestand entfernt.<br/>Möchten Sie die Datei wieder als neue Datei ablegen?<br/><br/><b>Achtung! Die Antwort \"Nein\" löscht die Datei unwiderruflich.</b>", Raldero.Components.Dialogs.MsgButtons.YesNoCancel, Raldero.Components.Dialogs.MsgIcons.Stop, Raldero.Components.Dialogs.MsgResult.Cancel);
													switch (res)
													{
														case Raldero.Components.Dialogs.MsgResult.Yes:
															using (FileStream fs = new(FullPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
															{
																data.EntityClasses.Dokumente newfile = OnlineDokumentenBibliothek.CreateCopy(queue, fs, PfadID, TypID, Filename);
																if (newfile != null)
																{
																	queue.SaveChanges();
																	FileID = newfile.ID;
																	Version = 1;
																	CheckOutString = null;
																	CheckedOut = false;
																}
															}
															break;
														case Raldero.Components.Dialogs.MsgResult.No:
															// Answering "No" removes the entry from its bucket
															// and deletes the local file and sidecar through
															// Free.
															if (OnlineDokumentCache.FileDateDict[LastAccess].Count > 1)
																OnlineDokumentCache.FileDateDict[LastAccess].Remove(this);
															else
																OnlineDokumentCache.FileDateDict.Remove(LastAccess);
															Free();
															break;
														case Raldero.Components.Dialogs.MsgResult.Cancel:
															return false;
													}
												}
												else
												{
													if (Raldero.Components.Dialogs.Msg.Show("Bearbeitung abschließen", "Datei wurde entfernt", "Die Datei wurde aus dem Datenbestand entfernt<br/>Sollen die Änderungen verworfen werden?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Stop, Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
													{
														if (OnlineDokumentCache.FileDateDict[LastAccess].Count > 1)
															OnlineDokumentCache.FileDateDict[LastAccess].Remove(this);
														else
															OnlineDokumentCache.FileDateDict.Remove(LastAccess);
														Free();
													}
													else
														return false;
												}

											}
										}
										else
										{
											// Version -1 marks a file taken in through
											// FileCreated; it is stored as a copy next to the
											// document with FileID and starts at version 1.
											if (Version == -1)
											{
												Log.Debug($"OnlineDokumentCache::CheckIn() - Version == -1 {FullPath}");
												data.EntityClasses.Dokumente pfad = queue.Dokumente.Where(f => f.ID == FileID).FirstOrDefault();
												using (FileStream fs = new(FullPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
												{
													data.EntityClasses.Dokumente newfile = OnlineDokumentenBibliothek.CreateCopy(queue, fs, pfad, Filename);
													if (newfile != null)
													{
														queue.SaveChanges();
														FileID = newfile.ID;
														Version = 1;
														CheckOutString = null;
														CheckedOut = false;
													}
												}
											}
											else
											{
												var file = (from f in queue.Dokumente
															join v in queue.DokumenteMeta on f.ID equals v.DokumentID
															where f.ID == FileID && !f.TechDaten.Geloescht && !v.TechDaten.Geloescht
															orderby v.Version descending
															select new
															{
																f = f,
																Version = v.Version,
																CRCwert = v.CRCwert,
																Meta = v
															}).FirstOrDefault();
												if (file != null)
												{
													Log.Debug($"OnlineDokumentCache::CheckIn() - file != null {FullPath}");
													// A plain new version is created only when the
													// library's newest version equals the local one, its
													// CRC equals the baseline the copy started from, and
													// nobody has the document checked out.
													if (file.Version == Version && file.CRCwert == oldCRC32 && file.f.Status == (int)Raldero.Types.Enums.BibliothekFileStatus.CheckedIn)
													{
														using (FileStream fs = new(FullPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
															if (OnlineDokumentenBibliothek.CreateVersion(queue, fs, file.f, (file.Version + 1)))
															{
																queue.SaveChanges();
																Version = file.Version + 1;
																CheckOutString = null;
																CheckedOut = false;
															}
													}
													else
													{
														string ptitle;
														string pinstruction;
														if (file.Version == Version && file.CRCwert == oldCRC32 && file.f.Status == (int)Raldero.Types.Enums.BibliothekFileStatus.CheckedOut)
														{
															ptitle = "Zugriffskonflikt";
															pinstruction = "Die Datei wird gerade auf einem anderen PC bearbeitet.<br />{0}Wählen Sie das weitere Vorgehen.";
														}
														else if (file.f.Status == (int)Raldero.Types.Enums.BibliothekFileStatus.CheckedOut)
														{
															ptitle = "Zugriffs- und Versionskonflikt";
															pinstruction = "Die Datei liegt auf dem Datenbestand in einer neueren Version vor und wird zudem gerade auf einem anderen PC bearbeitet.<br />{0}Wählen Sie das weitere Vorgehen.";
														}
														else
														{
															ptitle = "Versionskonflikt";
															pinstruction = "Die Datei liegt auf dem Datenbestand in einer neueren Version vor.<br />{0}Wählen Sie das weitere Vorgehen.";
														}
														// Jemand anderes hat diese Datei bearbeitet
														if (!string.IsNullOrEmpty(pinstruction) && file.f.Status == (int)Raldero.Types.Enums.BibliothekFileStatus.CheckedOut)
														{
															// Names the other editor and workstation from the
															// newest version's metadata and inserts them at the
															// {0} placeholder.
															string details = "Datei: " + file.Meta.ArbeitsbereichFilename + "<br/>Bearbeitung durch: " + file.Meta.TechDaten.GeaendertUser + " (" + file.Meta.ArbeitsbereichUsername + ")<br/>Arbeitsplatz: " + file.Meta.ArbeitsbereichHost + "@" + file.Meta.ArbeitsbereichDomain;
															pinstruction = string.Format(pinstruction, "<br/>" + details + "<br/><br/>");
														}
														Raldero.Components.Dialogs.MsgResult res = Raldero.Components.Dialogs.Msg.Show("Bearbeitete Dateien", ptitle, pinstruction, new Raldero.Components.Dialogs.MsgCustomButtons { MsgButtons = Raldero.Components.Dialogs.MsgButtons.YesNoCustom, Button1Content = "Als neue Datei speichern", Button2Content = "Überschreiben", Button3Content = "Abbrechen" }, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.Cancel);
														switch (res)
														{
															case Raldero.Components.Dialogs.MsgResult.Yes:
																using (FileStream fs = new(FullPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
																{
																	data.EntityClasses.Dokumente newfile = OnlineDokumentenBibliothek.CreateCopy(queue, fs, file.f, Filename);
																	if (newfile != null)
																	{
																		queue.SaveChanges();
																		FileID = newfile.ID;
																		Version = 1;
																		CheckOutString = null;
																		CheckedOut = false;
																	}
																}
																break;
															case Raldero.Components.Dialogs.MsgResult.No:
																using (FileStream fs = new(FullPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
																	if (OnlineDokumentenBibliothek.CreateVersion(queue, fs, file.f, (file.Version + 1)))
																	{
																		queue.SaveChanges();
																		Version = file.Version + 1;
																		CheckOutString = null;
																		CheckedOut = false;
																	}
																break;
															case Raldero.Components.Dialogs.MsgResult.Cancel:
																return false;
														}
													}
												}
												else
												{
													// The document row is looked up without the deleted
													// filter, so a removed document can still supply the
													// location for re-creation.
													data.EntityClasses.Dokumente pfad = queue.Dokumente.Where(f => f.ID == FileID).FirstOrDefault();
													if (pfad != null)
													{
														Raldero.Components.Dialogs.MsgResult res = Raldero.Components.Dialogs.Msg.Show("Bearbeitung abschließen", "Datei wurde entfernt", "Die Datei wurde aus dem Datenbestand entfernt.<br/>Möchten Sie die Datei wieder als neue Datei ablegen?<br/><br/><b>Achtung! Die Antwort \"Nein\" löscht die Datei unwiderruflich.</b>", Raldero.Components.Dialogs.MsgButtons.YesNoCancel, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Cancel);
														switch (res)
														{
															case Raldero.Components.Dialogs.MsgResult.Yes:
																using (FileStream fs = new(FullPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
																{
																	data.EntityClasses.Dokumente newfile = OnlineDokumentenBibliothek.CreateCopy(queue, fs, pfad, Filename);
                                                                    if (newfile != null)
																	{
																		queue.SaveChanges();
																		FileID = newfile.ID;
																		Version = 1;
																		CheckOutString = null;
																		CheckedOut = false;
																	}
																}
																break;
															case Raldero.Components.Dialogs.MsgResult.No:
																if (OnlineDokumentCache.FileDateDict[LastAccess].Count > 1)
																	OnlineDokumentCache.FileDateDict[LastAccess].Remove(this);
																else
																	OnlineDokumentCache.FileDateDict.Remove(LastAccess);
																Free();
																break;
															case Raldero.Components.Dialogs.MsgResult.Cancel:
																return false;
														}
													}
													else
														Raldero.Components.Dialogs.Msg.Show("Bearbeitete Dateien", "Datei wurde entfernt", "Die Datei wurde aus der Datenbank entfernt, und das Verzeichnis kann nicht mehr ermittelt werden.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Critical, Raldero.Components.Dialogs.MsgResult.None);
												}
											}
										}
									}
									else
									{
										// Nothing was checked out, so the local copy is removed
										// from disk.
										Free();
									}
								}
								finally
								{
								}
							Log.Debug($"OnlineDokumentCache::CheckIn() - COFilesChanged() {FullPath}");
							// Notifies after every completed attempt, whichever branch ran.
							OnlineDokumentCache.COFilesChanged();
							break;
						}
						catch (IOException err)
						{
							Raldero.Components.Dialogs.MsgResult res =
								Raldero.Components.Dialogs.Msg.Show(
									"Eincheckvorgang",
									"Speichern nicht möglich",
									"Das Dokument \"" + Filename + "\" kann nicht gespeichert werden. Es ist wahrscheinlich in einem anderen Programm geöffnet, welches den Zugriff auf die Datei sperrt. Schließen Sie das Programm, mit dem Sie die Datei bearbeiten haben und klicken Sie dann auf \"Wiederholen\".",
									Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.Cancel,
									err);
							switch (res)
							{
								case Raldero.Components.Dialogs.MsgResult.Cancel:
									return false;
								case Raldero.Components.Dialogs.MsgResult.Retry:
									continue;
							}
						}
						catch (Exception err)
						{
							Raldero.Components.Dialogs.MsgResult res =
								Raldero.Components.Dialogs.Msg.Show(
									"Eincheckvorgang",
									"Fehler beim Speichern",
									"Beim Speichern des Dokuments \"" + Filename + "\" ist ein Fehler aufgetreten. Weitere Angaben finden Sie in den Fehlerdetails.", Raldero.Components.Dialogs.MsgButtons.RetryCancel,
									Raldero.Components.Dialogs.MsgIcons.Critical, Raldero.Components.Dialogs.MsgResult.Cancel, err);
							switch (res)
							{
								case Raldero.Components.Dialogs.MsgResult.Cancel:
									return false;
								case Raldero.Components.Dialogs.MsgResult.Retry:
									continue;
							}
						}
						finally
						{
							// Released on every pass, so a retry starts with a fresh wait instead
							// of stacking ownership.
							mutex.ReleaseMutex();
						}
					}
				}
				Log.Debug($"OnlineDokumentCache::CheckIn() - END {FullPath}");
				return true;
			}

			/// <summary>
			/// Verwirft alle lokalen Änderungen, stellt vorherigen Stand in den Lokalen Cache ein und löscht es von der Festplatte wenn es als geändert aufgelistet wird
			/// </summary>
			public void Undo()
			{
				using (SynclockObject.EnterScope())
				{
					if (FileDateDict.ContainsKey(LastAccess))
					{
						if (FileDateDict[LastAccess].Count > 1)
							FileDateDict[LastAccess].Remove(this);
						else
							FileDateDict.Remove(LastAccess);
					}
					if (CheckedOut)
					{
						if (!string.IsNullOrWhiteSpace(CheckOutString))
						{
							var queue = ConnectionManager.NewDataContext("Undo", DBString);
							var file = (from f in queue.Dokumente
										join v in queue.DokumenteMeta on f.ID equals v.DokumentID
										where f.ID == FileID && !v.TechDaten.Geloescht
										orderby v.Version descending
										select new
										{
											f = f,
											Version = v.Version,
											ArbeitsbereichDomain = v.ArbeitsbereichDomain,
											ArbeitsbereichFilename = v.ArbeitsbereichFilename,
											ArbeitsbereichHost = v.ArbeitsbereichHost,
											ArbeitsbereichPath = v.ArbeitsbereichPath,
											ArbeitsbereichUsername = v.ArbeitsbereichUsername
										}).FirstOrDefault();
							if (file != null && file.f.Status == (int)Raldero.Types.Enums.BibliothekFileStatus.CheckedOut && file.Version == Version && CheckOutString == file.ArbeitsbereichDomain + ":" + file.ArbeitsbereichHost + ":" + file.ArbeitsbereichUsername + ":" + file.ArbeitsbereichPath + ":" + file.ArbeitsbereichFilename)
							{
								file.f.Status = (int)Raldero.Types.Enums.BibliothekFileStatus.CheckedIn;
								queue.SaveChanges();
							}
							// File.Exists alone already leads to Free, so the else branch only
							// runs when the file is already gone.
							if ((file != null && IsChanged) || System.IO.File.Exists(FullPath))
							{
								Free();
							}
							else
							{
								CheckOutString = null;
								CheckedOut = false;
							}
						}
						else
							Free();
					}
					else
						Free();
				}
				OnlineDokumentCache.COFilesChanged();
			}

			/// <summary>
			/// Detaches the watcher first, so deleting the file raises no events for this entry. It
			/// then deletes the file, the sidecar and the folder if it is now empty, and resets the
			/// size and paths.
			/// </summary>
			public override void Free()
			{
				if (watcher != null)
				{
					watcher.EnableRaisingEvents = false;
					watcher.Changed -= FileChanged;
					watcher.Created -= FileCreated;
					watcher.Deleted -= FileDeleted;
					watcher.Renamed -= FileRenamed;

					watcher.Dispose();
					watcher = null;
				}

				if (!string.IsNullOrWhiteSpace(FolderPath) && Directory.Exists(FolderPath))
				{
					using (Mutex mutex = CreateMutexAndWait(FullPath))
					{
						try
						{
							if (!string.IsNullOrWhiteSpace(FullPath) && System.IO.File.Exists(FullPath))
							{
								try
								{
									// Cached files are usually read-only, so the attribute is
									// reset before deleting; a failed delete is ignored, and the
									// sidecar is still removed.
									System.IO.File.SetAttributes(FullPath, FileAttributes.Normal);
									System.IO.File.Delete(FullPath);
								}
								catch (Exception)
								{
								}
							}
							var latest_cache = Filename + ".cache";
							var latest_cache_path = Path.Combine(FolderPath, latest_cache);
							if (!string.IsNullOrWhiteSpace(Filename) && System.IO.File.Exists(latest_cache_path))
							{
								System.IO.File.SetAttributes(latest_cache_path, FileAttributes.Normal);
								System.IO.File.Delete(latest_cache_path);
							}
							// Only the folder's direct files are counted, and Directory.Delete
							// without recursion fails if a subfolder remains.
							if (Directory.GetFiles(FolderPath).Length == 0)
								Directory.Delete(FolderPath);
						}
						finally
						{
							mutex.ReleaseMutex();
						}
					}
				}
				// Resetting Size lowers HDD_Used. With the paths set to null, a later Save finds
				// no file name and writes nothing.
				Size = 0;
				Filename = null;
				FullPath = null;
				FolderPath = null;
				CheckOutString = null;
				// The field is set directly, because the property setter would change file
				// attributes and save a sidecar for a file that no longer exists.
				_CheckedOut = false;
			}

			/// <summary>
			/// Moves the entry to the bucket for the current time and saves the sidecar so the new
			/// access time persists. An unregistered entry is left alone, unlike
			/// StreamCache.newAccess, which requires its key to exist.
			/// </summary>
			public override void newAccess()
			{
				LinkedList<FileCache> _list;
				lock (SynclockObject)
				{
					if (FileDateDict.ContainsKey(LastAccess))
					{
						_list = FileDateDict[LastAccess];
						if (_list.Count > 1)
							_list.Remove(this);
						else
							FileDateDict.Remove(LastAccess);
						LastAccess = DateTime.Now;
						if (!FileDateDict.ContainsKey(LastAccess))
							FileDateDict.Add(LastAccess, new LinkedList<FileCache>());
						FileDateDict[LastAccess].AddFirst(this);
						Save(3);
					}
				}
				OnlineDokumentCache.COFilesChanged();
			}

			/// <summary>
			/// Restores one entry from a sidecar path. For "...\Report.docx.cache" the data file is
			/// "...\Report.docx". A sidecar whose data file is missing, or that is empty, is
			/// deleted together with the folder if that folder is then empty.
			/// </summary>
			public static void Load(string FilePath)
			{
				if (File.Exists(FilePath))
				{
					using (Mutex mutex = CreateMutexAndWait(FilePath))
					{
						try
						{
							string path = Path.GetDirectoryName(FilePath);
							string filename = Path.Combine(path, Path.GetFileNameWithoutExtension(FilePath));
							if (!File.Exists(filename) || new FileInfo(FilePath).Length == 0)
							{
								File.SetAttributes(FilePath, FileAttributes.Normal);
								File.Delete(FilePath);
								if (Directory.GetFiles(path).Length == 0)
									Directory.Delete(path);
							}
							else
							{
								try
								{
									// NoSave stops the property setters that call Save during
									// deserialization and StartWatching from writing half-built
									// state; the single Save afterwards writes the final state.
									// The flag is static, so saves by other entries during this
									// time are skipped too.
									NoSave = true;
									FileCache fc;
									using (FileStream fs = new(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
									{
										MemoryStream ms = CompressionHelper.DecompressCacheZipStream(fs);
										 fc = (FileCache)ManagedXmlSerializer.Create(typeof(FileCache)).Deserialize(ms);
										fc.FolderPath = path;
										// FullPath is rebuilt from the sidecar's own location. For
										// "Report.docx.cache", ext is ".docx" and the base name is
										// "Report", trimmed the same way as in GetFile.
										string ext = Path.GetExtension(Path.GetFileNameWithoutExtension(FilePath));
										fc.FullPath = Path.Combine(fc.FolderPath, Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(FilePath)).TrimString(250 - fc.FolderPath.Length - ext.Length, 0) + ext);
										fc.StartWatching();
										ms.Close();
									}
									NoSave = false;
									fc.Save(3);
								}
								catch (Exception)
								{
									// Any failure while reading drops the sidecar, and the folder
									// only if it is left empty; NoSave is reset here too so later
									// saves are not blocked.
									NoSave = false;
									File.SetAttributes(FilePath, FileAttributes.Normal);
									File.Delete(FilePath);
									if (Directory.GetFiles(path).Length == 0)
										Directory.Delete(path);
								}
							}
						}
						finally
						{
							mutex.ReleaseMutex();
						}
					}
				}

			}

			private static bool NoSave = false;
			/// <summary>
			/// Runs Save again after a delay with the retry count it is started with; reset mode
			/// restarts the delay when it is triggered again.
			/// </summary>
			private readonly DelayedProcess<int> SaveLater;
			protected void Save(int RetryCount = 3)
			{
				if (NoSave)
					return;
				string filename = Path.GetFileName(FullPath);
				if (!string.IsNullOrWhiteSpace(filename))
				{
					using (Mutex mutex = CreateMutexAndWait(FullPath))
					{
						string latest_cache = (filename + ".cache");
						try
						{
							if (File.Exists(Path.Combine(FolderPath, latest_cache)))
							{
								File.SetAttributes(Path.Combine(FolderPath, latest_cache), FileAttributes.Normal);
							}
							using (FileStream fs = new(Path.Combine(FolderPath, latest_cache), FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
							using (MemoryStream ms = new())
							using (var writer = new StreamWriter(ms))
							{
								ManagedXmlSerializer.Create(typeof(FileCache)).Serialize(writer, this);
								writer.Flush();
								ms.Seek(0, SeekOrigin.Begin);
								// The serialized XML is compressed and only then copied into the
								// sidecar; FileMode.Create truncates any older content first.
								CompressionHelper.CompressCacheZipStream(ms).CopyTo(fs);
								writer.Close();
							}

							File.SetAttributes(Path.Combine(FolderPath, latest_cache), FileAttributes.ReadOnly | FileAttributes.Hidden);
						}
						catch (System.IO.IOException)
						{
							RetrySave(RetryCount);
						}
						catch (System.UnauthorizedAccessException)
						{
							RetrySave(RetryCount);
						}
						catch (Exception err)
						{
							if (RetryCount > 0 && Raldero.Components.Dialogs.Msg.ShowThreadWait("OnlineBibliothek", "Fehler beim Schreiben von MetaDaten", "Es gab einen Fehler beim Speichern der MetaDaten in der Datei '" + Path.Combine(FolderPath, latest_cache) + "'. Dies könnte z.B. daran liegen das sie keine Berechtigungen für Ihr Arbeitsverzeichnis haben.<br />Die genaue Fehlermeldung entnehmen sie den Details.", Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Critical, Raldero.Components.Dialogs.MsgResult.Retry, err) == Raldero.Components.Dialogs.MsgResult.Retry)
								RetrySave(RetryCount);
						}
						finally
						{
							mutex.ReleaseMutex();
						}
					}
				}
			}

			/// <summary>
			/// Removes a possibly partial sidecar, or renames it to ".del" when deletion fails. It
			/// then schedules Save with one retry fewer, for example Save(2) after a first failure
			/// at 3. It also reschedules when the data file exists without a sidecar.
			/// </summary>
			protected void RetrySave(int RetryCount)
			{
				string latest_cache = (Filename + ".cache");
				try
				{
					if (System.IO.File.Exists(Path.Combine(FolderPath, latest_cache)))
						System.IO.File.Delete(Path.Combine(FolderPath, latest_cache));
				}
				catch (Exception)
				{
					try
					{
						System.IO.File.Move(Path.Combine(FolderPath, latest_cache), Path.Combine(FolderPath, Filename + ".del"));
					}
					catch (Exception) { }
				}
				if (RetryCount > 0 || (System.IO.File.Exists(Path.Combine(FolderPath, Filename)) && !System.IO.File.Exists(Path.Combine(FolderPath, latest_cache))))
					SaveLater.StartWith(RetryCount - 1);
			}

			/// <summary>
			/// Brings the window of the last started process to the front if that process still
			/// runs; otherwise it opens the file with the shell's default program. Errors set
			/// HasError and show a message instead of throwing.
			/// </summary>
			public Process Open([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] ref bool HasError)
			{
				try
				{
					if (lastProcess == null || lastProcess.HasExited || lastProcess.Id == 0)
					{
						lastProcess = ProcessStart(FullPath);
					}
					else
					{
						try
						{
							Raldero.Components.SystemUtils.Windows.AppActivate(lastProcess.Id);
						}
						catch (Exception)
						{
							lastProcess = ProcessStart(FullPath);
						}
					}
					return lastProcess;
				}
				catch (Exception err)
				{
					HasError = true;
					Raldero.Components.Dialogs.Msg.ShowThread("Datei öffnen", "Fehler beim Öffnen", "Es gab einen Fehler beim Öffnen der Datei '" + Filename + "'. Dies könnte z.B. daran liegen das in Windows kein Standardprogramm für die Dateiendung angegeben ist.<br />Die genaue Fehlermeldung entnehmen sie den Details.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Critical, Raldero.Components.Dialogs.MsgResult.OK, err);
				}
				return lastProcess;
			}
			private Process lastProcess;
			/// <summary>
			/// With UseShellExecute, Start returns false when no new process was started, and null
			/// is returned. The next Open then starts again.
			/// </summary>
			private Process ProcessStart(string fullPath)
			{
				Process process = new();
				process.StartInfo = new ProcessStartInfo(FullPath);
				process.StartInfo.UseShellExecute = true;
				return process.Start() ? process : null;
			}
		}
	}
}
