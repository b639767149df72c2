/*
 * Represents a library folder of the drive whose child list is kept in step with the database.
 * Reading ChildrenArray decides whether a refresh is due; BeginCheckChildren then runs
 * Dir.db.CheckChildren on the calling thread while Children is empty and on a background task
 * otherwise. The EndCheckChildren overloads apply the reported additions, edits and removals to
 * Children, to the path map Dir.FS and to the CBFS change notifications. The flags
 * CheckingForChildren and CheckingForChildrenIsLoaded, guarded by CheckingForChildrenSync, and the
 * two timestamps are shared between the reading thread and that task. Rights are asked of the
 * database with the library ID and the mandant's user ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using Priletra.life.model;
using Priletra.sdk.DataAccess;
using IOPath = System.IO.Path;
using QLDBTypes = Priletra.life.model;

namespace Priletra.life.drive
{



    public class QLLibEntry : QLEntry
    {
        #region Lock-Vars

        /// <summary>
        /// Guards the test-and-set of CheckingForChildren and every reset of that flag.
        /// </summary>
        private object CheckingForChildrenSync;
        /// <summary>
        /// True while a check runs; ChildrenArray sets it and the finally blocks and the task's
        /// error branch clear it, so only one check starts at a time.
        /// </summary>
        internal bool CheckingForChildren;
        /// <summary>
        /// True after a check without error and false after a failure, so an empty result is told
        /// apart from nothing loaded yet.
        /// </summary>
        private bool CheckingForChildrenIsLoaded;
        private QLEntry CheckingForChildrenLastError;
        /// <summary>
        /// Start of the current refresh window; ChildrenArray starts no new check until
        /// MinCheckTime milliseconds have passed since it.
        /// </summary>
        public DateTime _LastCheck;
        /// <summary>
        /// Taken from the last result and passed back to the next CheckChildren call.
        /// </summary>
        public DateTime _LastCheckDb;
        #endregion

        public QLLibEntry(QLCBFileSystem dir, string Filename) : base(dir)
        {
            CheckingForChildrenSync = new object();
            CheckingForChildren = false;
            CheckingForChildrenIsLoaded = false;
            _LastCheck = DateTime.MinValue;
            _LastCheckDb = DateTime.MinValue;

            // Namen, die durch die Datenbank vergeben sind überprüfen. Wenn mit -  getrennt hinter dem Namen noch ein GUID angehängt ist diesen nicht als Namen verwenden
            System.Text.RegularExpressions.Match r = QLDbEntry.internNameRegEx.Match(Filename);
            // On a match only the Name group becomes the file name; other names are used as they
            // are.
            if (r.Success)
                FileName = r.Groups["Name"].Value;
            else
                FileName = Filename;
        }

        /// <summary>
        /// Prüft, ob der Benutzer des Mandanten Rechte an der Bibliothek hat.
        /// </summary>
        /// <returns></returns>
        public override bool HasRight()
        {
            // Without an ID, a user ID or a database connection the answer is false, with no
            // database call.
            if (ID != null)
            {
                if (Dir.Mandant.userID != null && Dir.db != null)
                {
                    return Dir.db.HasRightLibrary((int)ID, (int)Dir.Mandant.userID);
                }
            }
            return false;
        }

        internal override bool ReadonlyRight()
        {
            if (ID != null)
            {
                if (Dir.Mandant.userID != null && Dir.db != null)
                {
                    return Dir.db.HasReadonlyRightLibrary((int)ID, (int)Dir.Mandant.userID);
                }
            }
            return false;
        }


        /// <summary>
        /// Reihen der Unterelemente. Achtung! Wenn das Laden länger dauert, das FileSystem aber nicht aufgelockert wird wird von .NET ein Fehler gemeldet.
        /// </summary>
        public override IEnumerable<QLEntry> ChildrenArray
        {
            get
            {
                if (IsDirectory && ID != null)
                {
                    // Example: with MinCheckTime 5000, a read 3 s after _LastCheck keeps the
                    // current list and one 6 s after starts a check. The outer tests avoid the
                    // lock in the common case, and the inner ones repeat them because another
                    // thread may have started a check while this one waited.
                    if (CheckingForChildrenIsLoaded == false || DateTime.Compare(_LastCheck.AddMilliseconds(QLEntry.MinCheckTime), DateAndTime.Now) < 0)
                        // Prüfung brauchen wir nur wenn die Daten nicht schon geprüft wurden in einem Zeitraum dessen Ende noch in diese Prüfung fällt
                        if (!CheckingForChildren)
                            // Prüfung darf nur von einem Versuch gleichzeitig aufgerufen werden
                            lock (CheckingForChildrenSync)
                                if (CheckingForChildrenIsLoaded == false || DateTime.Compare(_LastCheck.AddMilliseconds(QLEntry.MinCheckTime), DateAndTime.Now) < 0)
                                    if (!CheckingForChildren)
                                    {
                                        // Set inside the lock so a thread that enters next sees
                                        // the check as running and doesn't start another.
                                        CheckingForChildren = true;
                                        BeginCheckChildren();
                                    }

                    // On the first read BeginCheckChildren has already run synchronously, so the
                    // list is filled here unless that load failed.
                    if ((CheckingForChildrenLastError == null) && (CheckingForChildrenIsLoaded == false))
                        // bisher nichts geladen
                        return new QLEntry[] { };
                    else
                        lock (Children)
                            return Children.OrderBy(x => x.FileName).ToArray();
                }
                else
                    return new QLEntry[] { };
            }
        }


        /// <summary>
        /// Starten des CheckChildrenThreads. Wird vom ChildrenArray (auf der GUI-Seite) gestartet.
        /// </summary>
        private void BeginCheckChildren()
        {
            CheckingForChildrenLastError = null;
            // With entries already shown, the refresh runs in the background and the caller gets
            // the current list without waiting for the database.
            if (Children.Any())
            {
                // Set before the task starts, so reads during the task fall inside the refresh
                // window.
                _LastCheck = DateAndTime.Now;
                Task.Run(() =>
                    {
                        Thread.CurrentThread.Name = "Priletra.drive.CheckChildrenThread";
                        return Dir.db.CheckChildren(this, _LastCheckDb);
                    }
                ).ContinueWith(EndCheckChildren);
            }
            else
            {
                try
                {
                    // The first load runs on this thread so the caller gets the children at once;
                    // without a database the result is null and nothing is applied.
                    EndCheckChildren(Dir.db?.CheckChildren(this, _LastCheckDb));
                }
                catch (Exception e)
                {
                    MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + FileName, 10, e);
                    CheckingForChildrenIsLoaded = false;
                }
                finally
                {
                    // Resetting the flag here lets the next read start a new attempt after an
                    // empty or failed first load.
                    lock (CheckingForChildrenSync)
                        CheckingForChildren = false;
                }
            }
        }


        /// <summary>
        /// Ergebnis des CheckChildrenThreads übernehmen
        /// </summary>
        /// <param name="Task"></param>
        private void EndCheckChildren(System.Threading.Tasks.Task<QLDbInterface.CheckChildrenObject> Task)
        {
            try
            {
                // Task.Result throws an AggregateException when the task failed, which lands in
                // the catch below.
                EndCheckChildren(Task.Result);
            }
            catch (Exception e)
            {
                MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + FileName, 10, e);
                CheckingForChildrenIsLoaded = false;
                lock (CheckingForChildrenSync)
                    CheckingForChildren = false;
            }
        }

        private void EndCheckChildren(QLDbInterface.CheckChildrenObject Result)
        {
            // A null result leaves children, timestamps and flags as they were.
            if (Result != null)
            {
                try
                {
                    // On a database error no changes are applied, but the timestamps below are
                    // still taken over.
                    if (Result.LastError != null)
                    {
                        // im DBInterface ist ein Fehler aufgetreten aufgetreten
                        MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + FileName, 80, Result.LastError);
                    }
                    else
                    {
                        // Suchen und einsortieren
                        lock (Dir.FS)
                        lock (this)
                            // brauchen wir zwei Syncs? manchmal kommt es zu Deadlocks: Suchen geht von FS -> Element aus, das RenamingFile macht aber umgekehrt. Doppelter Sync (so wie oben) scheint das Problem zu beheben, ist möglicherweise aber nicht so gut.
                            foreach (QLDbInterface.CheckChildrenChange c in Result.Changes)
                                switch (c.Mode)
                                {
                                    // Dir.FS keys are the lower-cased path, so each lookup and
                                    // insert here matches paths without regard to case.
                                    case QLDbInterface.CheckChildrenChange.Modus.Added:
                                        {
                                            // Built first only to get its path; when that path is
                                            // already in Dir.FS this new object is dropped and the
                                            // existing entry is updated.
                                            var Entry = new QLDbEntry(Dir, c, this);
                                            if (!Dir.FS.ContainsKey(Entry.Pfad.ToLower()))
                                            {
                                                // Neuer Eintrag
                                                Dir.FS.Add(Entry.Pfad.ToLower(), Entry);
                                                lock (Children)
                                                    Children.Add(Entry);
                                                if (Dir.cbfs.StoragePresent)
                                                    Dir.cbfs.NotifyDirectoryChange(Entry.Pfad, CBFS_Connect.CBNotifyFileAction.naAdded, false);
                                                Dir.Cache.NewDirectory(Entry);
                                            }
                                            else
                                            {
                                                // Ist der Platzhalter vorhanden -> einsortieren
                                                Entry = (QLDbEntry)Dir.FS[Entry.Pfad.ToLower()];
                                                Entry.CreationTime = (DateTime)c.CreateDate;
                                                Entry.LastAccessTime = (DateTime)c.LastAccessDate;
                                                Entry.LastWriteTime = (DateTime)c.LastWriteDate;
                                                Entry.Length = c.Size;
                                            }

                                            break;
                                        }

                                    case QLDbInterface.CheckChildrenChange.Modus.Edited:
                                        {
                                            // Eintrag über die ID suchen. Wenn der Dateiname nicht passt, ein Umbenennen ausführen. Wenn der Eintrag nicht gefunden wird wird eine neuer Eintrag angelegt.
                                            QLDbEntry Entry;
                                            // SingleOrDefault throws when two children share the
                                            // ID; the outer catch then logs it, marks the list as
                                            // not loaded, and the remaining changes are not
                                            // applied.
                                            lock (Children)
                                                Entry = (QLDbEntry)Children.SingleOrDefault(x => (x.ID != null) && (long)x.ID == (long)c.ID);
                                            if (Entry != null)
                                            {
                                                lock (Entry)
                                                {
                                                    // Namen abgleichen
                                                    if (!Entry.RenamingFile)
                                                        if (Operators.CompareString(Entry.DBFilename, c.Bezeichnung, false) != 0 || (Operators.CompareString(Entry.Pfad, IOPath.Combine(Pfad, Entry.FileName), false) != 0))
                                                        {
                                                            var OldFilename = Entry.Pfad;
                                                            // DBFilename is set before the target path is built,
                                                            // so the move uses the entry's state after the
                                                            // update.
                                                            Entry.DBFilename = c.Bezeichnung;
                                                            MoveEntryinFS(Entry.Pfad, IOPath.Combine(Pfad, Entry.FileName));
                                                        }

                                                    // Eintrag bearbeiten
                                                    Entry.CreationTime = (DateTime)c.CreateDate;
                                                    Entry.LastAccessTime = (DateTime)c.LastAccessDate;
                                                    Entry.LastWriteTime = (DateTime)c.LastWriteDate;
                                                    Entry.Length = c.Size;
                                                }
                                            }
                                            else
                                            {
                                                // kein Eintrag gefunden -> neuen Eintrag anlegen
                                                Entry = new QLDbEntry(Dir, c, this);
                                                // A path that is already taken, for example when
                                                // the renamed entry was not found by ID, is handled
                                                // like an addition.
                                                if (Dir.FS.ContainsKey(Entry.Pfad.ToLower()))
                                                {
                                                    goto case QLDbInterface.CheckChildrenChange.Modus.Added;
                                                }
                                                Dir.FS.Add(Entry.Pfad.ToLower(), Entry);
                                                lock (Children)
                                                    Children.Add(Entry);
                                                if (Dir.cbfs.StoragePresent)
                                                    Dir.cbfs.NotifyDirectoryChange(Entry.Pfad, CBFS_Connect.CBNotifyFileAction.naAdded, false);
                                                Dir.Cache.NewDirectory(Entry);
                                            }

                                            break;
                                        }

                                    // A removal whose ID is not among the children changes
                                    // nothing.
                                    case QLDbInterface.CheckChildrenChange.Modus.Removed:
                                        {
                                            // gefundenen Eintrag aus der Liste der Unterelemente (im Cache) löschen
                                            QLEntry Entry;
                                            lock (Children)
                                                Entry = Children.SingleOrDefault(x => (x.ID != null) && (long)x.ID == (long)c.ID);
                                            if (Entry != null)
                                                lock (Entry)
                                                {
                                                    // An entry without a path is only dropped from
                                                    // Children; Dir.FS and CBFS are left alone.
                                                    if (Entry.Pfad != null)
                                                    {
                                                        Dir.FS.Remove(Entry.Pfad.ToLower());
                                                        if (Dir.cbfs.StoragePresent)
                                                            Dir.cbfs.NotifyDirectoryChange(Entry.Pfad, CBFS_Connect.CBNotifyFileAction.naRemoved, false);
                                                    }

                                                    lock (Children)
                                                        Children.Remove(Entry);
                                                }

                                            break;
                                        }
                                }
                    }


                    // Zeitstempel übernehmen
                    _LastCheck = Result.LastCheckTime;
                    _LastCheckDb = Result.LastCheckDbTime;

                    // The GUI is told only on the first load, on an error or when something
                    // changed, so unchanged refreshes cause no update.
                    if (CheckingForChildrenIsLoaded == false || Result.LastError is not null || Result.Changes.Any())
                    {
                        // A database error leaves the list marked as not loaded, so the next read
                        // of ChildrenArray checks again.
                        CheckingForChildrenIsLoaded = Result.LastError is null;
                        // The first character of Pfad is dropped before combining; if Pfad starts
                        // with a separator, Path.Combine would otherwise ignore RootPath.
                        APIFunctions.PathChanged(IOPath.Combine(Dir.RootPath, Pfad[1..]));
                    }
                }
                catch (Exception e)
                {
                    MainWindow.AddError(Dir.Mandant, "Verzeichnis auflisten:" + FileName, 80, e);
                    CheckingForChildrenIsLoaded = false;
                }
                finally
                {
                    lock (CheckingForChildrenSync)
                        CheckingForChildren = false;
                }

                // Caching des Verzeichnisses einleiten
                if (BackgroundLoadingEnabled && CheckingForChildrenIsLoaded && !StartedBackgroundLoading)
                {
                    Dir.LoadInBackground(this);
                }
            }
        }

        public override void Reload()
        {
            // Only the time window is reset: the next read of ChildrenArray starts a check, and
            // the current children stay visible meanwhile.
            _LastCheck = DateTime.MinValue;
        }
    }
}
