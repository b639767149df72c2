/*
 * Represents a read-only directory node whose children come from a database query made through
 * Dir.db.CheckChildren. Reading ChildrenArray starts a refresh when nothing is loaded yet or the
 * MinCheckTime interval has passed. The refresh runs on the calling thread while Children is empty
 * and on a background task otherwise. EndCheckChildren applies the returned additions, edits and
 * removals to Children, the path index Dir.FS, the mount's change notifications and the cache. It
 * then reports the path as changed and may start background loading, with a flag guarded by
 * CheckingForChildrenSync allowing one refresh at a time per entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using DbInterface;
using CBFS_Connect;
using Microsoft.VisualBasic;

namespace Priletra.life.drive
{
    internal class QLEntryDirEntry : QLEntry
    {
        internal int? KategorieID;
        internal int EntryID = 0;
        internal string EntryName = "";
        internal QLEnumerations.InterneBibliotheksarten EntryArt;

        /// <summary>
        /// When Filename matches QLDbEntry.internNameRegEx, only its Name group becomes the shown
        /// FileName; otherwise the name is used unchanged.
        /// </summary>
        internal QLEntryDirEntry(QLCBFileSystem dir, string Filename, QLEnumerations.InterneBibliotheksarten EntryArt, int EntryID, string EntryName) : base(dir)
        {
            this.EntryArt = EntryArt;
            this.EntryID = EntryID;
            this.EntryName = EntryName;

            var match = QLDbEntry.internNameRegEx.Match(Filename);
            if (match.Success)
            {
                FileName = match.Groups["Name"].Value;
            }
            else
                FileName = Filename;

        }
        public override bool HasRight()
        {
            return true;
        }
        /// <summary>
        /// Always true, so this entry and each base-class entry beneath it report read-only and get
        /// the ReadOnly attribute merged in.
        /// </summary>
        internal override bool ReadonlyRight()
        {
            return true;
        }

        /// <summary>
        /// CheckingForChildren marks a refresh in progress, and the loaded flag marks that a
        /// refresh has finished without error. The last-error field is cleared at the start of each
        /// refresh.
        /// </summary>
        private readonly object CheckingForChildrenSync = new();
        internal bool CheckingForChildren = false;
        private bool CheckingForChildrenIsLoaded = false;
        private QLEntry CheckingForChildrenLastError = null;
        public override IEnumerable<QLEntry> ChildrenArray
        {
            get
            {
                if (IsDirectory && ID != null)
                {
                    // A refresh is due when nothing has loaded or MinCheckTime milliseconds have
                    // passed since _LastCheck. For example, with 5000 and a check at 10:00:00, a
                    // read at 10:00:03 uses the current list and one at 10:00:06 refreshes.
                    if (!CheckingForChildrenIsLoaded || DateTime.Compare(_LastCheck.AddMilliseconds(MinCheckTime), DateAndTime.Now) < 0)
                    {
                        if (!CheckingForChildren && (!CheckingForChildrenIsLoaded || DateTime.Compare(_LastCheck.AddMilliseconds(MinCheckTime), DateAndTime.Now) < 0))
                        {
                            // The test is repeated under the lock so two readers cannot both start
                            // a refresh; the unlocked test avoids taking the lock when no refresh
                            // is due.
                            lock (CheckingForChildrenSync)
                            {
                                if (!CheckingForChildren && (!CheckingForChildrenIsLoaded || DateTime.Compare(_LastCheck.AddMilliseconds(MinCheckTime), DateAndTime.Now) < 0))
                                {
                                    CheckingForChildren = true;
                                    BeginCheckChildren();
                                }
                            }
                        }
                    }
                    // Until a refresh has succeeded, an empty list is returned rather than a
                    // partial one. After that, the sorted children are returned even while a
                    // refresh is running.
                    if (CheckingForChildrenLastError == null && CheckingForChildrenIsLoaded == false)
                        return new QLEntry[]
                        {

                        };
                    else
                        lock (Children)
                        {
                            return (from x in Children
                                    orderby x.FileName ascending
                                    select x).ToArray();
                        }
                }
                else
                {
                    return new QLEntry[]
                        {

                        };
                }
            }
        }
        /// <summary>
        /// _LastCheck drives the refresh interval; _LastCheckDb is the database's own timestamp,
        /// passed back into each query.
        /// </summary>
        public DateTime _LastCheck = DateTime.MinValue;
        public DateTime _LastCheckDb = DateTime.MinValue;
        /// <summary>
        /// Called under CheckingForChildrenSync with CheckingForChildren already set. When children
        /// exist, the query runs in the background and the caller keeps the current list; with
        /// none, it runs on this thread, so the same ChildrenArray read returns the loaded result.
        /// </summary>
        private void BeginCheckChildren()
        {
            CheckingForChildrenLastError = null;
            if (Children.Any())
            {
                // Stamped now so the interval counts from the start of the query; EndCheckChildren
                // replaces it with the time the query reports.
                _LastCheck = DateAndTime.Now;
                Task.Run(() =>
                {
                    System.Threading.Thread.CurrentThread.Name = "Priletra.drive.CheckChildrenThread";
                    return Dir.db.CheckChildren(this, _LastCheckDb);
                }).ContinueWith(EndCheckChildren);
            }
            else
            {
                EndCheckChildren(Dir.db.CheckChildren(this, _LastCheckDb));
            }
        }
        /// <summary>
        /// Continuation for the background query. Task.Result rethrows a failed query wrapped in an
        /// AggregateException, which is logged; the entry is left unloaded with the busy flag
        /// cleared, so the next read starts a new query.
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
                    CheckingForChildren = false;
            }
        }
        /// <summary>
        /// Timestamps are taken even from a failed query. A reported LastError is logged and no
        /// changes are applied; otherwise each change is applied while Dir.FS and this entry are
        /// locked. The synchronous path re-enters CheckingForChildrenSync in the finally block,
        /// which Monitor allows on the same thread.
        /// </summary>
        private void EndCheckChildren(QLDbInterface.CheckChildrenObject Result)
        {
            _LastCheck = Result.LastCheckTime;
            _LastCheckDb = Result.LastCheckDbTime;
            try
            {
                if (Result.LastError != null)
                {
                    MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + FileName, 80, Result.LastError);
                }
                else
                {
                    lock (Dir.FS)
                        lock (this)
                        {
                            foreach (var item in Result.Changes)
                            {
                                switch (item.Mode)
                                {
                                    case QLDbInterface.CheckChildrenChange.Modus.Added:
                                        {
                                            // Added: a new entry is indexed, listed, announced and
                                            // passed to the cache only if its lower-cased path is
                                            // free. If the path is taken, the existing entry gets
                                            // the new times and size; it must be a QLDbEntry, or
                                            // the cast throws.
                                            var db = new QLDbEntry(Dir, item, this);
                                            if (!Dir.FS.ContainsKey(db.Pfad.ToLower()))
                                            {
                                                Dir.FS.Add(db.Pfad.ToLower(), db);
                                                lock (Children)
                                                    Children.Add(db);
                                                if (Dir.cbfs.StoragePresent)
                                                    Dir.cbfs.NotifyDirectoryChange(db.Pfad, CBNotifyFileAction.caAdded, false);
                                                Dir.Cache.NewDirectory(db);
                                            }
                                            else
                                            {
                                                db = (QLDbEntry)Dir.FS[db.Pfad.ToLower()];
                                                db.CreationTime = item.CreateDate.Value;
                                                db.LastAccessTime = item.LastAccessDate.Value;
                                                db.LastWriteTime = item.LastWriteDate.Value;
                                                db.Length = item.Size;
                                            }
                                            break;
                                        }
                                    case QLDbInterface.CheckChildrenChange.Modus.Edited:
                                        QLDbEntry qLDbEntry;
                                        // Edited: the child is found by database ID.
                                        // SingleOrDefault throws if two children share that ID,
                                        // and the exception ends the whole batch in the catch
                                        // below.
                                        lock (Children)
                                            qLDbEntry = (QLDbEntry)Children.SingleOrDefault(x => x.ID.HasValue && x.ID.Value == item.ID.Value);
                                        if (qLDbEntry != null)
                                        {
                                            lock (qLDbEntry)
                                            {
                                                // While the entry is being renamed, its name and
                                                // path are left alone; its times and size are still
                                                // refreshed.
                                                if (!qLDbEntry.RenamingFile)
                                                {
                                                    // A changed database name, or a path that no longer
                                                    // equals this directory's path plus FileName, moves
                                                    // the entry and every key under it in the index.
                                                    if (qLDbEntry.DBFilename != item.Bezeichnung || qLDbEntry.Pfad != System.IO.Path.Combine(Pfad, qLDbEntry.FileName))
                                                    {
                                                        qLDbEntry.DBFilename = item.Bezeichnung;
                                                        MoveEntryinFS(qLDbEntry.Pfad, System.IO.Path.Combine(Pfad, qLDbEntry.FileName));
                                                    }
                                                }
                                                qLDbEntry.CreationTime = item.CreateDate.Value;
                                                qLDbEntry.LastAccessTime = item.LastAccessDate.Value;
                                                qLDbEntry.LastWriteTime = item.LastWriteDate.Value;
                                                qLDbEntry.Length = item.Size;
                                            }
                                        }
                                        else
                                        {
                                            // An edited record with no matching child is added as
                                            // a new entry.
                                            qLDbEntry = new QLDbEntry(Dir, item, this);
                                            Dir.FS.Add(qLDbEntry.Pfad.ToLower(), qLDbEntry);
                                            lock (Children)
                                                Children.Add(qLDbEntry);
                                            if (Dir.cbfs.StoragePresent)
                                                Dir.cbfs.NotifyDirectoryChange(qLDbEntry.Pfad, CBNotifyFileAction.caAdded, false);
                                            Dir.Cache.NewDirectory(qLDbEntry);
                                        }
                                        break;
                                    case QLDbInterface.CheckChildrenChange.Modus.Removed:
                                        // Removed: the child found by ID loses its index key, if
                                        // it has a path, and is taken out of Children.
                                        QLEntry qLDBFileSystemEntry;
                                        lock (Children)
                                            qLDBFileSystemEntry = Children.SingleOrDefault(x => x.ID.HasValue && x.ID.Value == item.ID.Value);
                                        if (qLDBFileSystemEntry != null)
                                        {
                                            lock (qLDBFileSystemEntry)
                                            {
                                                if (qLDBFileSystemEntry.Pfad != null)
                                                {
                                                    Dir.FS.Remove(qLDBFileSystemEntry.Pfad.ToLower());
                                                    if (Dir.cbfs.StoragePresent)
                                                        Dir.cbfs.NotifyDirectoryChange(qLDBFileSystemEntry.Pfad, CBNotifyFileAction.caRemoved, false);
                                                }
                                                lock (Children)
                                                    Children.Remove(qLDBFileSystemEntry);
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                }
                // The shell is told of the change on the first load, on an error, or when any
                // change arrived. Pfad loses its leading separator so Path.Combine keeps the root;
                // for example, root X:\ with Pfad \Docs gives X:\Docs.
                if (!CheckingForChildrenIsLoaded || Result.LastError != null || Result.Changes.Any())
                {
                    CheckingForChildrenIsLoaded = Result.LastError == null;
                    APIFunctions.PathChanged(System.IO.Path.Combine(Dir.RootPath, Pfad.Substring(1)));
                }                    
            }
            catch (Exception ex)
            {
                MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + FileName, 80, ex);
                // An exception while applying changes marks the entry unloaded, so the next read
                // returns an empty list and starts a new query.
                CheckingForChildrenIsLoaded = false;
            }
            finally
            {
                // Cleared on every path so that a later read can start a new refresh.
                lock (CheckingForChildrenSync)
                    CheckingForChildren = false;
            }

            // Background loading starts only after a successful load, and only while
            // StartedBackgroundLoading is still false.
            if (BackgroundLoadingEnabled && CheckingForChildrenIsLoaded && !StartedBackgroundLoading)
            {
                Dir.LoadInBackground(this);
            }
        }
        /// <summary>
        /// Resetting _LastCheck makes the next ChildrenArray read treat the interval as passed and
        /// query again, while the current list is still returned in the meantime; _LastCheckDb is
        /// kept for that query.
        /// </summary>
        public override void Reload()
        {
            _LastCheck = DateTime.MinValue;
        }
    }
}
