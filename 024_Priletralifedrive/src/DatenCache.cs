/*
 * Keeps file contents for each database in a two-level cache: byte arrays in memory and XOR-coded
 * files in a disk folder, with one DatenCache instance per database name held in a static pool.
 * Callers read through GetData or GetTempData and write through SetData or SetTempData. A write
 * marks an item unsaved and starts a per-item background worker that waits for the configured
 * delay after the last change before handing the data to the database interface. Every access
 * stamps the item's LetzterZugriff and queues it in time-sorted lists, which background cleanup
 * tasks drain oldest first, spilling idle memory data to disk and deleting saved disk files while
 * the totals exceed their limits. Static counters track both totals and notify registered
 * handlers, and at startup the disk folder is scanned so leftover files, unsaved ones included,
 * are handed to the instance for their database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Microsoft.VisualBasic;
using Priletra.life.drive.My;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Infrastructure.Threading;

namespace Priletra.life.drive
{
    /// <summary>
    /// The static members are shared by every database: the size counters, the cleanup and
    /// delayed-save queues, the disk folder and the pool of instances. Instance members hold the
    /// item dictionaries of one database, reached through GetCache. Locks are taken on the
    /// dictionaries, the lists and the CacheData items themselves, usually a dictionary before an
    /// item, so new code should keep that order.
    /// </summary>
    public class DatenCache
    {
        #region "Static funktions/variables"

        // Festplatten Cache
        public static string FileCachePath
        {
            get
            {
                return Priletra.life.drive.My.MySettingsProperty.Settings.DriveCachePath;
            }
        }
        /// <summary>
        /// Switches the disk cache folder and copies every cached file of all instances, and of the
        /// not yet claimed leftovers, into it. Returns false when the new folder cannot be created
        /// or a copy fails; the setting then points at the old folder again. Returns true once the
        /// copies are in place, even if deleting the old files fails afterwards.
        /// </summary>
        public static bool MoveCache(string value)
        {
            string oldPath = Priletra.life.drive.My.MySettingsProperty.Settings.DriveCachePath;
            string oldPathLower = oldPath.ToLower();
            // Try creating the new directory first
            if (!String.IsNullOrWhiteSpace(value) && !System.IO.Directory.Exists(value))
            {
                // The target folder is created before anything else changes, so a path that cannot
                // be created leaves settings and files untouched. An empty or whitespace value
                // skips this step and is stored as the new path below.
                try
                {
                    System.IO.Directory.CreateDirectory(value);
                }

                catch (Exception ex)
                {
                    Msg.DbName = "keine";
                    Msg.Username = string.Empty;
                    Msg.LoginName = string.Empty;
                    // BeginInvoke queues the error dialog on the UI thread and does not wait for
                    // it, so this method can return false while the dialog is still open.
                    MainWindow.Singelton.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DialogModern.Error(ex, new UICommand[] { new UICommand(DialogResult.Ok, "Ok", null, true, true) }, "Priletra.drive", "Fehler beim Erstellen des Cache-Verzeichnisses", "Das Verzeichnis für den Festplatten-Cache konnte nicht erstellt werden. Erstellen Sie das Verzeichnis manuell.<br /><br />Verzeichnis: " + value, DialogIcons.ErrorMsg, DialogResult.Ok);
                    }));
                    CacheLog.AddLogEntry("Error changeing cachedirectory: " + ex.ToString());
                    return false;
                }
            }

            // The leftover list must exist because the search below also walks CachePoolData;
            // without this a move before any GetCache call would fail on a null dictionary.
            lock (CachePool)
            {
                if (CachePoolData == null)
                {
                    LoadFileCache();
                }
            }

            // Set the new cache folder
            Priletra.life.drive.My.MySettingsProperty.Settings.DriveCachePath = value;

            // Move the cache files
            List<string> SucessfulMovedFiles = new List<string>();

            // The setting already holds the new folder at this point, so AddToFileCache running on
            // other threads writes new files there while the old ones are being copied.
            try
            {
                if (!String.IsNullOrWhiteSpace(oldPath) && Directory.Exists(oldPath))
                {
                    IEnumerable<CacheData> OldCache;
                    bool MoveMore;
                    // Passes repeat until one finds no existing file left under the old folder.
                    // Each successful copy points the item at the new folder, so a second pass
                    // normally only finds items whose path pointed into the old folder after the
                    // previous snapshot was taken.
                    do
                    {
                        MoveMore = false;
                        lock (CachePool)
                        {
                            // The snapshot is taken under the CachePool lock and turned into an
                            // array, so the slow file copies below run without holding that lock.
                            // The prefix test lowercases both sides, so folder names differing
                            // only in case still match.
                            OldCache = CachePool.Values.SelectMany((x) => x.CacheDict.Values.Where((y) => y.Path != null && y.Path.ToLower().StartsWith(oldPathLower)).ToArray()).Concat(CachePoolData.Values.SelectMany((x) => x.Where((y) => y.Path != null && y.Path.ToLower().StartsWith(oldPathLower)))).ToArray();
                        }
                        foreach (var i in OldCache)
                        {
                            if (File.Exists(i.Path))
                            {
                                MoveMore = true;
                                lock (i)
                                {
                                    // The new file name swaps the old folder prefix for the new
                                    // one, e.g. a path "\\old\\a.tmp" with oldPath "\\old" and
                                    // value "\\new" becomes "\\new\\a.tmp"; the file name itself
                                    // is kept.
                                    var oldFilePath = i.Path.Replace(oldPath, value);
                                    // Files are copied, not moved, and the item's Path is switched
                                    // only after the copy, so an exception here leaves the item
                                    // pointing at a file that still exists. The originals are
                                    // collected and deleted only after the settings are saved.
                                    File.Copy(i.Path, oldFilePath);
                                    SucessfulMovedFiles.Add(i.Path);
                                    i.Path = oldFilePath;
                                }
                            }
                            else
                            {
                                // An entry whose file has vanished is dropped from the disk cache,
                                // which also lowers CurrentHDDCache by its recorded size.
                                RemoveFromFileCache(i);
                            }
                        }
                    } while (MoveMore);
                }
                // Settings are persisted only after every copy has succeeded, so a failure in the
                // loop never leaves the new folder saved as the cache path.
                Priletra.life.drive.My.MySettingsProperty.Settings.Save();

            }
            catch (Exception ex)
            {
                Msg.DbName = "keine";
                Msg.Username = string.Empty;
                Msg.LoginName = string.Empty;
                MainWindow.Singelton.Dispatcher.BeginInvoke(new Action(() =>
                {
                    DialogModern.Error(ex, new UICommand[] { new UICommand(DialogResult.Ok, "Ok", null, true, true) }, "Priletra.drive", "Fehler beim Verschieben", "Beim Verschieben des Caches in ein neues Verzeichnis ist ein Fehler aufgetreten. Bitte beachten Sie, dass aus Sicherheitsgründen während des Vorgangs die doppelte Menge an Festplatten-Cache genutzt wird.<br />Weitere Details entnehmen Sie der Fehleranalyse.", DialogIcons.ErrorMsg, DialogResult.Ok);
                }));
                // On a copy failure the stored path goes back to the old folder, and the setting
                // is saved again so the next start uses the old folder as well.
                Priletra.life.drive.My.MySettingsProperty.Settings.DriveCachePath = oldPath;
                Priletra.life.drive.My.MySettingsProperty.Settings.Save();

                CacheLog.AddLogEntry("Error changeing cachedirectory: " + ex.ToString());
                return false;
            }

            // Delete the old files
            try
            {
                // Only files that were copied successfully are deleted; missing files were already
                // dropped from the cache during the passes.
                foreach (var i in SucessfulMovedFiles)
                {
                    File.Delete(i);
                }
                // The old folder is removed only when no file is left in it, so anything else
                // stored there survives; a folder that still has subfolders makes Delete throw,
                // which lands in the catch below.
                if (Directory.EnumerateFiles(oldPath).Any() == false)
                {
                    Directory.Delete(oldPath);
                }
            }
            catch (Exception ex)
            {
                Msg.DbName = "keine";
                Msg.Username = string.Empty;
                Msg.LoginName = string.Empty;
                MainWindow.Singelton.Dispatcher.BeginInvoke(new Action(() =>
                {
                    DialogModern.Error(ex, new UICommand[] { new UICommand(DialogResult.Ok, "Ok", null, true, true) }, "Priletra.drive", "Fehler beim Löschen", "Beim Löschen der nicht mehr benötigten Cache-Dateien ist ein Fehler aufgetreten. Bitte räumen sie das alte Verzeichnis vom Cache \"" + oldPath + "\" manuell auf, um den Speicherplatz freizugeben.", DialogIcons.ErrorMsg, DialogResult.Ok);
                }));
                CacheLog.AddLogEntry("Error changing cachedirectory: " + ex.ToString());
                // Failing to delete leftovers still counts as success because every item already
                // points to its copy in the new folder.
                return true;
            }
            return true;
        }
        // RAM Cache
        public static ulong MaxMemoryCache
        {
            get
            {
                return Priletra.life.drive.My.MySettingsProperty.Settings.DriveRAMCacheSize;
            }
            set
            {
                Priletra.life.drive.My.MySettingsProperty.Settings.DriveRAMCacheSize = value;
            }
        }

        private static ulong _CurrentMemoryCache = 0;
        public static ulong CurrentMemoryCache
        {
            get
            {
                return _CurrentMemoryCache;
            }
            // The setter is private so the total changes only through the cache's own bookkeeping.
            // RAMChanged is started only when the value really changes; its action then raises the
            // RAM notification for all registered handlers.
            private set
            {
                if (_CurrentMemoryCache != value)
                {
                    _CurrentMemoryCache = value;
                    RAMChanged.Start();
                }
            }
        }

        public static ulong MaxHDDCache
        {
            get
            {
                return Priletra.life.drive.My.MySettingsProperty.Settings.DriveHDDCacheSize;
            }
            set
            {
                Priletra.life.drive.My.MySettingsProperty.Settings.DriveHDDCacheSize = value;
            }
        }

        /// <summary>
        /// A handler that is already in the list (by delegate equality) is not added twice, so it
        /// is never invoked twice per change.
        /// </summary>
        public static void AddChangedHandler(Action<ChangedCache> handler)
        {
            lock (CacheChanged)
            {
                if (CacheChanged.Contains(handler) == false)
                {
                    CacheChanged.Add(handler);
                }
            }
        }

        public static void RemoveChangedHandler(Action<ChangedCache> handler)
        {
            lock (CacheChanged)
            {
                if (CacheChanged.Contains(handler) == true)
                {
                    CacheChanged.Remove(handler);
                }
            }
        }

        /// <summary>
        /// The list doubles as its own lock object for adding, removing and raising.
        /// </summary>
        public static List<Action<ChangedCache>> CacheChanged = new List<Action<ChangedCache>>();

        /// <summary>
        /// Run-once delayed process whose action raises ChangedCache.RAM; it is created with 1000
        /// and int.MaxValue as its timing arguments and is started from the CurrentMemoryCache
        /// setter.
        /// </summary>
        private static DelayedSubProcess RAMChanged = new DelayedSubProcess(ProcessExecutionMode.RunOnce, new Action(() => { RaiseChangedHandler(ChangedCache.RAM); }), 1000, int.MaxValue, false, System.Windows.Threading.DispatcherPriority.Normal);
        /// <summary>
        /// Handlers run one after another while the CacheChanged lock is held. A handler that adds
        /// or removes a handler would change the list during the foreach, which throws
        /// InvalidOperationException.
        /// </summary>
        private static void RaiseChangedHandler(ChangedCache changed)
        {
            lock (CacheChanged)
            {
                foreach (var i in CacheChanged)
                {
                    i.Invoke(changed);
                }
            }
        }

        public enum ChangedCache
        {
            RAM,
            HDD
        }

        private static ulong _CurrentHDDCache = 0;
        public static ulong CurrentHDDCache
        {
            get
            {
                return _CurrentHDDCache;
            }
            // Same pattern as CurrentMemoryCache: private setter, and HDDChanged is started only
            // on a real change.
            private set
            {
                if (_CurrentHDDCache != value)
                {
                    _CurrentHDDCache = value;
                    HDDChanged.Start();
                }
            }
        }

        private static DelayedSubProcess HDDChanged = new DelayedSubProcess(ProcessExecutionMode.RunOnce, new Action(() => { RaiseChangedHandler(ChangedCache.HDD); }), 1000, int.MaxValue, false, System.Windows.Threading.DispatcherPriority.Normal);

        // Speichern
        private static int _CheckSave = 0;
        /// <summary>
        /// Each setter stores the delay and resets _CheckSave to 0, which makes CheckSave recompute
        /// its polling step from the new values on its next read.
        /// </summary>
        public static int SaveDelay
        {
            get
            {
                return Priletra.life.drive.My.MySettingsProperty.Settings.DriveFileSaveDelay;
            }
            set
            {
                Priletra.life.drive.My.MySettingsProperty.Settings.DriveFileSaveDelay = value;
                _CheckSave = 0;
            }
        }
        /// <summary>
        /// Reads and writes the same DriveFileSaveDelay setting as SaveDelay, so changing one
        /// changes the other; it is used by BeginSettingSave and SettingSaveLater to space out
        /// rewrites of disk files.
        /// </summary>
        public static int SaveSettingsDelay
        {
            get
            {
                return Priletra.life.drive.My.MySettingsProperty.Settings.DriveFileSaveDelay;
            }
            set
            {
                Priletra.life.drive.My.MySettingsProperty.Settings.DriveFileSaveDelay = value;
                _CheckSave = 0;
            }
        }
        public static int SaveEmptyDelay
        {
            get
            {
                return Priletra.life.drive.My.MySettingsProperty.Settings.DriveEmptyFileSaveDelay;
            }
            set
            {
                Priletra.life.drive.My.MySettingsProperty.Settings.DriveEmptyFileSaveDelay = value;
                _CheckSave = 0;
            }
        }
        /// <summary>
        /// Polling step, in milliseconds, for the save workers in BeginSavingFile: a Euclid-style
        /// common divisor of SaveDelay and SaveEmptyDelay, never below a fifth of the smaller one.
        /// Example 3000 and 2000: min 2000, floor 400, remainder 1000, then max 2000, min 1000,
        /// remainder 0, giving 1000. A zero delay is replaced by the other one, e.g. 0 and 500
        /// gives 500. If both are 0 the result is 0 and is recomputed on every read.
        /// </summary>
        public static int CheckSave
        {
            get
            {
                if (_CheckSave == 0)
                {
                    int max, min;
                    if (SaveDelay < SaveEmptyDelay)
                    {
                        max = SaveEmptyDelay;
                        min = SaveDelay;
                    }
                    else
                    {
                        max = SaveDelay;
                        min = SaveEmptyDelay;
                    }
                    if (min == 0)
                    {
                        min = max;
                    }
                    int minimum = (int)Math.Round((double)min / 5),
                        remainder = min == 0 ? 0 : max % min;
                    // The division chain stops early once min falls to the floor or below. Example
                    // 3000 and 1100: floor 220, then remainders 800, 300, 200; with min 200 the
                    // loop ends and Math.Max returns 220 instead of the true divisor 100.
                    while (remainder != 0 & min > minimum)
                    {
                        max = min;
                        min = remainder;
                        remainder = max % min;
                    }
                     
                    _CheckSave = Math.Max(min, minimum);
                }
                return _CheckSave;
            }
        }

        // Ram Cleaning
        public static void BeginRAMCleanup()
        {
            // The running flag is checked and set under RAMCleanUpSync, so at most one RAMCleanUp
            // task runs at a time; further calls while it runs do nothing.
            lock (RAMCleanUpSync)
            {
                if (RAMCleanUpRunning == false)
                {
                    RAMCleanUpRunning = true;
                    Task.Run(() => RAMCleanUp());
                }
            }
        }

        /// <summary>
        /// Called by the save worker once an item is saved, because saved items become eligible for
        /// cleanup; each check holds the matching size lock so the comparison sees a consistent
        /// total.
        /// </summary>
        private static void CheckCacheSize()
        {
            lock (RAMCacheSizeSync)
            {
                if (CurrentMemoryCache > MaxMemoryCache)
                {
                    BeginRAMCleanup();
                }
            }
            lock (HDDCacheSizeSync)
            {
                if (CurrentHDDCache > MaxHDDCache)
                {
                    BeginHDDCleanup();
                }
            }
        }

        private static object RAMCacheSizeSync = new object();
        private static object HDDCacheSizeSync = new object();

        /// <summary>
        /// Queues keyed by the timestamp at which an item was queued. An item can appear many
        /// times; only the entry whose key still equals the item's current timestamp counts, and
        /// older ones are skipped when they reach the front. DublicateKeyComparer lets equal keys
        /// coexist.
        /// </summary>
        private static SortedList<DateTime, CacheData> CleaningRAMList = new SortedList<DateTime, CacheData>(new DublicateKeyComparer<DateTime>());
        private static SortedList<DateTime, CacheData> CleaningHDDList = new SortedList<DateTime, CacheData>(new DublicateKeyComparer<DateTime>());
        private static SortedList<DateTime, CacheData> SaveSettingsList = new SortedList<DateTime, CacheData>(new DublicateKeyComparer<DateTime>());

        /// <summary>
        /// Stamps the item with the current time and queues it for both cleanups and for a delayed
        /// disk rewrite. Each call makes every earlier queue entry for this item stale, because
        /// cleanup only acts on entries whose key equals LetzterZugriff.
        /// </summary>
        private static void UpdateCacheTimer(CacheData cache)
        {
            lock (cache)
            {
                cache.LetzterZugriff = DateAndTime.Now;
                // Only items that are new and still marked saved are skipped: a freshly created
                // temp file has no content to keep yet. As soon as such an item is written,
                // IsSaved turns false and it is queued.
                if (!cache.IsNewFile || !cache.IsSaved)
                {
                    lock (CleaningRAMList)
                    {
                        CleaningRAMList.Add(cache.LetzterZugriff, cache);
                    }
                    // Without a disk file there is nothing to rewrite or delete on disk, so only
                    // the RAM queue receives the item.
                    if (!String.IsNullOrWhiteSpace(cache.Path))
                    {
                        BeginSettingSave(cache);
                        lock (CleaningHDDList)
                        {
                            CleaningHDDList.Add(cache.LetzterZugriff, cache);
                        }
                    }
                }
            }
        }

        private static bool RAMCleanUpRunning = false;
        private static object RAMCleanUpSync = new object();

        /// <summary>
        /// Drains CleaningRAMList oldest first on a pool thread started by BeginRAMCleanup. It
        /// stops when the list is empty or when the memory total drops to MaxMemoryCache after an
        /// item was handled; the finally block clears the running flag so a later call can start a
        /// new worker.
        /// </summary>
        public static void RAMCleanUp()
        {
            Thread.CurrentThread.Name = "Priletra.drive.MemoryCleanupThread";
            try
            {
                KeyValuePair<DateTime, CacheData> prev;
                CacheData current;
                bool WriteLog = true;
                while (true)
                {
                    bool longSleep = false;
                    lock (CleaningRAMList)
                    {
                        if (CleaningRAMList.Any())
                        {
                            prev = CleaningRAMList.First();
                            CleaningRAMList.RemoveAt(0);
                        }
                        else
                        {
                            RAMCleanUpRunning = false;
                            return;
                        }
                        // An entry younger than one second is put back and the thread sleeps 200
                        // ms. The same entry is still examined below; if it is handled, its Data
                        // becomes null, so the copy put back is skipped when it comes up again.
                        if (DateTime.Compare(prev.Key.AddMilliseconds(1000), DateAndTime.Now) > 0)
                        {
                            CleaningRAMList.Add(prev.Key, prev.Value);
                            longSleep = true;
                        }
                    }

                    if (longSleep)
                    {
                        Thread.Sleep(200);
                    }

                    // A key that differs from LetzterZugriff means the item was touched again and
                    // queued anew; this old entry is skipped, and so is an item whose data has
                    // already left memory.
                    if (DateTime.Compare(prev.Key, prev.Value.LetzterZugriff) == 0)
                    {
                        if (prev.Value.Data != null)
                        {
                            current = prev.Value;
                            lock (current)
                            {
                                // Data still in use, counted by CurrentUses, is never evicted; it
                                // is stamped and queued again so it is checked later.
                                if (current.CurrentUses > 0)
                                {
                                    UpdateCacheTimer(current);
                                }
                                else
                                {
                                    // Eviction order: queue for disk cleanup, write the bytes to
                                    // disk (a new file when there is no path, otherwise a
                                    // rewrite), then free the memory. The disk copy exists before
                                    // Data is dropped, so the content is never only in the
                                    // database queue.
                                    lock (CleaningHDDList)
                                    {
                                        CleaningHDDList.Add(current.LetzterZugriff, current);
                                    }
                                    if (current.Path == null)
                                    {
                                        AddToFileCache(current);
                                    }
                                    else
                                    {
                                        UpdateFileCache(current, current.Size);
                                    }
                                    RemoveFromRAMCache(current);
                                    lock (CleaningHDDList)
                                    {
                                        if (CurrentHDDCache > MaxHDDCache)
                                        {
                                            BeginHDDCleanup();
                                        }
                                    }
                                }
                            }

                            // The loop ends as soon as the memory total is back within the limit;
                            // items still queued stay in the list for the next cleanup run.
                            lock (RAMCacheSizeSync)
                            {
                                WriteLog = CurrentMemoryCache > MaxMemoryCache;
                            }

                            if (!WriteLog)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops this cleanup run; it is reported and logged, and the finally
                // block still clears the running flag.
                MainWindow.AddError(null, "RAM aufräumen", 20, ex);
                CacheLog.AddLogEntry("Error cleaning memory cache: " + ex.ToString());
            }
            finally
            {
                lock (RAMCleanUpSync)
                {
                    RAMCleanUpRunning = false;
                }
            }

        }

        // Cache Log
        internal static FastLogger CacheLog = new FastLogger("Cache", MySettingsProperty.Settings.CacheLogAktiv);
        /// <summary>
        /// The setter persists the choice in the settings and switches the running logger at once.
        /// </summary>
        public static bool CacheLogAktiv
        {
            get
            {
                return CacheLog.LogAktiv;
            }
            set
            {
                Priletra.life.drive.My.MySettingsProperty.Settings.CacheLogAktiv = value;
                CacheLog.LogAktiv = value;
            }
        }

        // Cache Code
        private static string allowedChars = "ef^!(tNcdTUCDv#-klBSab@hiJwxyMj~YZ$XPzK}'_rsVWmnQR)O{opLugqAGHI&EF";
        /// <summary>
        /// Bytes of allowedChars used as the repeating XOR key in Code; changing allowedChars makes
        /// all existing disk cache files and strings from CodeString unreadable.
        /// </summary>
        private static byte[] codearray = UnicodeEncoding.ASCII.GetBytes(allowedChars);

        /// <summary>
        /// Writes an item's memory data into a new file in the cache folder and adds the file size
        /// to CurrentHDDCache. Does nothing to an item that already has a path. When the folder
        /// setting is empty or the folder is missing, no file is written and the item stays
        /// memory-only.
        /// </summary>
        private static void AddToFileCache(CacheData cache)
        {
            CacheLog.AddLogEntry("Add to FileCache: " + cache.Filename + "[#" + cache.ID.ToString() + "] - " + MainWindowViewModel.ByteToString((ulong)cache.Size));
            if (String.IsNullOrWhiteSpace(FileCachePath) == false && Directory.Exists(FileCachePath) == true)
            {
                // len is 8 to 13, and the loop runs from len down to 0, so key and padding are
                // each 9 to 14 characters long.
                int len = 8 + RandomNumberGenerator.GetInt32(6);
                string padding = "", key = "";
                for (int i = len; i >= 0; i--)
                {
                    var index = RandomNumberGenerator.GetInt32(allowedChars.Length - 1);
                    key += allowedChars[index];
                    // Each padding character is the one 17 places after the key character in
                    // allowedChars, wrapping past the end.
                    padding += allowedChars[(index + 17) % allowedChars.Length];
                }

                lock (cache)
                {
                    // The path check runs under the item lock, so two threads cannot both create a
                    // file for the same item.
                    if (cache.Path != null)
                    {
                        return;
                    }
                    // New GUID names are drawn until one does not exist in the folder, so an
                    // existing file is never overwritten.
                    do
                    {
                        cache.Path = System.IO.Path.Combine(FileCachePath, Guid.NewGuid().ToString() + ".tmp");

                    } while (File.Exists(cache.Path) == true);
                    cache.LetzterDataSave = DateAndTime.Now;
                    using (var s = new System.IO.FileStream(cache.Path, System.IO.FileMode.Create))
                    {
                        int dataSize = cache.Size;
                        // dataSize starts as the raw size and comes back from CompressData as the
                        // stored length; only that many bytes are XOR-coded and written, and that
                        // length becomes HDDCacheSize.
                        byte[] data = Code(QLDbInterface.CompressData(cache.Data, key, ref dataSize, padding, ref cache.CRC, cache), dataSize);
                        s.Write(data, 0, dataSize);
                        s.Flush();
                        cache.HDDCacheSize = dataSize;
                    }
                    if (cache.Entry != null)
                    {
                        cache.Entry.IsCached = true;
                    }
                    lock (HDDCacheSizeSync)
                    {
                        // The sum is done in decimal and converted back, so a total that goes out
                        // of the ulong range throws OverflowException instead of wrapping.
                        CurrentHDDCache = Convert.ToUInt64(Decimal.Add(CurrentHDDCache, cache.HDDCacheSize));
                        if (CurrentHDDCache > MaxHDDCache)
                        {
                            BeginHDDCleanup();
                        }
                    }
                }
            }
            else
            {
                // With no usable cache folder the item is memory-only; its entry is marked as not
                // cached only if the memory copy is gone too.
                cache.Path = null;
                if (cache.Data == null && cache.Entry != null)
                {
                    cache.Entry.IsCached = false;
                }
            }
        }
        /// <summary>
        /// Rewrites the item's disk file from its memory data, with a fresh key and padding, and
        /// updates Size to length. Preconditions: Path is set and the caller either holds or
        /// accepts the item lock. Items without memory data are left unchanged.
        /// </summary>
        private static void UpdateFileCache(CacheData cache, int length)
        {
            lock (cache)
            {
                if (cache.Data != null)
                {
                    long oldHDDCacheSize = cache.HDDCacheSize;
                    cache.Size = length;
                    int len = 8 + RandomNumberGenerator.GetInt32(6);
                    string pad = "", key = "";
                    for (int i = len; i >= 0; i--)
                    {
                        var index = RandomNumberGenerator.GetInt32(allowedChars.Length - 1);
                        key += allowedChars[index];
                        pad += allowedChars[(index + 17) % allowedChars.Length];
                    }
                    cache.LetzterDataSave = DateAndTime.Now;
                    using (var s = new System.IO.FileStream(cache.Path, System.IO.FileMode.Create))
                    {
                        int dataSize = cache.Size;
                        byte[] data = Code(QLDbInterface.CompressData(cache.Data, key, ref dataSize, pad, ref cache.CRC, cache), dataSize);
                        s.Write(data, 0, dataSize);
                        s.Flush();
                        cache.HDDCacheSize = dataSize;
                    }
                    lock (HDDCacheSizeSync)
                    {
                        // Only the size difference is applied. Example: old file 400 bytes, new
                        // 250 bytes, so the total falls by 150.
                        CurrentHDDCache = Convert.ToUInt64(Decimal.Add(CurrentHDDCache, cache.HDDCacheSize - oldHDDCacheSize));
                        if (CurrentHDDCache > MaxHDDCache)
                        {
                            BeginHDDCleanup();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// XORs the first length bytes with codearray repeated, working in place and returning the
        /// same array. Applying it twice restores the input, so the same call codes and decodes.
        /// Bytes past length are left unchanged.
        /// </summary>
        private static byte[] Code(byte[] data, int length)
        {
            for (int i = length - 1; i >= 0; i--)
            {
                data[i] = (byte)(data[i] ^ codearray[i % codearray.Length]);
            }
            return data;
        }

        /// <summary>
        /// Turns a string into its UTF-16 bytes, XOR-codes them and returns Base64; EnCodeString
        /// reverses these steps, so both are needed to round-trip a value.
        /// </summary>
        public static string CodeString(string data)
        {
            byte[] dataArray = UnicodeEncoding.Unicode.GetBytes(data);
            return Convert.ToBase64String(Code(dataArray, dataArray.Length));
        }

        /// <summary>
        /// Input must be valid Base64, otherwise Convert.FromBase64String throws FormatException.
        /// </summary>
        public static string EnCodeString(string data)
        {
            byte[] dataArray = Convert.FromBase64String(data);
            return UnicodeEncoding.Unicode.GetString(Code(dataArray, dataArray.Length));
        }

        /// <summary>
        /// Reads an item's disk file back into memory: the file length becomes HDDCacheSize, the
        /// bytes read become Size, and after XOR decoding DeCompressData returns the data and may
        /// change Size and CRC by reference. LoadFileCache relies on this call to fill a bare item
        /// read at startup.
        /// </summary>
        private static void GetFromFileCache(CacheData cache)
        {
            using (var s = new System.IO.FileStream(cache.Path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                cache.HDDCacheSize = s.Length;
                // The buffer is one byte larger than the file, but only HDDCacheSize bytes are
                // requested.
                byte[] filedata = new byte[cache.HDDCacheSize + 1];
                cache.Size = s.Read(filedata, 0, (int)cache.HDDCacheSize);
                s.Flush();
                cache.Data = QLDbInterface.DeCompressData(Code(filedata, cache.Size), ref cache.Size, allowedChars, ref cache.CRC, cache);
                cache.LetzterDataSave = DateAndTime.Now;
            }
        }

        /// <summary>
        /// Deletes the item's disk file if it still exists, clears Path and subtracts the recorded
        /// file size from CurrentHDDCache. Items without a path are left unchanged, so repeated
        /// calls subtract only once.
        /// </summary>
        private static void RemoveFromFileCache(CacheData cache)
        {
            lock (cache)
            {
                if (cache.Path != null)
                {
                    CacheLog.AddLogEntry("Remove from FileCache: " + cache.Filename + "[#" + cache.ID.ToString() + "] - " + MainWindowViewModel.ByteToString((ulong)cache.Size));
                    if (System.IO.File.Exists(cache.Path) == true)
                    {
                        System.IO.File.Delete(cache.Path);
                    }
                    cache.Path = null;
                    // The entry is marked as not cached only when no memory copy remains either.
                    if (cache.Data == null && cache.Entry != null)
                    {
                        cache.Entry.IsCached = false;
                    }
                    lock (HDDCacheSizeSync)
                    {
                        CurrentHDDCache = Convert.ToUInt64(Decimal.Subtract(CurrentHDDCache, cache.HDDCacheSize));
                    }
                }
            }
        }

        /// <summary>
        /// Drops the memory copy and subtracts Size from CurrentMemoryCache; nothing happens when
        /// Data is already null, so the total is never reduced twice.
        /// </summary>
        private static void RemoveFromRAMCache(CacheData cache)
        {
            lock (cache)
            {
                if (cache.Data != null)
                {
                    CacheLog.AddLogEntry("Remove from RAMCache: " + cache.Filename + "[#" + cache.ID.ToString() + "] - " + MainWindowViewModel.ByteToString((ulong)cache.Size));
                    cache.Data = null;
                    if (cache.Path == null && cache.Entry != null)
                    {
                        cache.Entry.IsCached = false;
                    }
                    lock (RAMCacheSizeSync)
                    {
                        CurrentMemoryCache = Convert.ToUInt64(Decimal.Subtract(CurrentMemoryCache, cache.Size));
                    }
                }
            }
        }

        private static bool SettingSaveLaterRunning = false;
        private static object SettingSaveLaterSync = new object();

        /// <summary>
        /// Decides whether a disk file gets rewritten now or later. If the last disk write is older
        /// than SaveSettingsDelay relative to the latest access, it is rewritten at once. Example
        /// with 2000 ms: last write 10:00:00.000 and access 10:00:03 rewrites now, access 10:00:01
        /// queues the item under its last write time. A single SettingSaveLater worker is started
        /// if the queue is not empty.
        /// </summary>
        private static void BeginSettingSave(CacheData cache)
        {
            lock (cache)
            {
                if (DateTime.Compare(cache.LetzterDataSave.AddMilliseconds(SaveSettingsDelay), cache.LetzterZugriff) < 0)
                {
                    UpdateFileCache(cache, cache.Size);
                }
                else
                {
                    lock (SaveSettingsList)
                    {
                        SaveSettingsList.Add(cache.LetzterDataSave, cache);
                    }
                }
            }
            lock (SettingSaveLaterSync)
            {
                if (SettingSaveLaterRunning == false)
                {
                    bool any;
                    lock (SaveSettingsList)
                    {
                        any = SaveSettingsList.Any();
                    }
                    if (any)
                    {
                        SettingSaveLaterRunning = true;
                        Task.Run(() => SettingSaveLater());
                    }
                }
            }
        }

        /// <summary>
        /// Works through SaveSettingsList in order of last disk write. An entry that is not due yet
        /// is put back and the thread sleeps until it is due, then the same entry is handled. The
        /// rewrite sets a new LetzterDataSave, so the copy put back no longer matches and is
        /// skipped later.
        /// </summary>
        public static void SettingSaveLater()
        {
            Thread.CurrentThread.Name = "Priletra.drive.SettingDelayedSaveThread";
            try
            {
                while (true)
                {
                    KeyValuePair<DateTime, CacheData> next;
                    int sleep = 0;
                    lock (SaveSettingsList)
                    {
                        if (SaveSettingsList.Any())
                        {
                            next = SaveSettingsList.First();
                            SaveSettingsList.RemoveAt(0);
                        }
                        else
                        {
                            SettingSaveLaterRunning = false;
                            return;
                        }
                        if (DateTime.Compare(next.Key.AddMilliseconds(SaveSettingsDelay), DateAndTime.Now) > 0)
                        {
                            SaveSettingsList.Add(next.Key, next.Value);
                            sleep = (int)Math.Round((next.Key.AddMilliseconds(SaveSettingsDelay) - DateAndTime.Now).TotalMilliseconds);
                        }
                    }
                    if (sleep > 0)
                    {
                        Thread.Sleep(sleep);
                    }
                    // The rewrite runs only when the key still equals LetzterDataSave (no newer
                    // disk write happened) and the item still has both a disk file and memory
                    // data.
                    if (!(DateTime.Compare(next.Key, next.Value.LetzterDataSave) != 0 | next.Value.Path == null | next.Value.Data == null))
                    {
                        var current = next.Value;
                        UpdateFileCache(current, current.Size);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends this worker; the finally block clears the flag so
                // BeginSettingSave can start a new one.
                MainWindow.AddError(null, "Speichern der Änderung im Cache", 80, ex);
                CacheLog.AddLogEntry("Error saving changes: " + ex.ToString());
            }
            finally
            {
                lock (SettingSaveLaterSync)
                {
                    SettingSaveLaterRunning = false;
                }
            }
        }

        private static bool HDDCleanUpRunning = false;
        private static object HDDCleanUpSync = new object();
        /// <summary>
        /// Same single-worker guard as BeginRAMCleanup, with its own flag and lock.
        /// </summary>
        public static void BeginHDDCleanup()
        {
            lock (HDDCleanUpSync)
            {
                if (HDDCleanUpRunning == false)
                {
                    HDDCleanUpRunning = true;
                    Task.Run(() => HDDCleanUp());
                }
            }
        }
        /// <summary>
        /// Drains CleaningHDDList oldest first, deleting disk files of saved items until
        /// CurrentHDDCache is at or below MaxHDDCache or the list is empty. It uses the same
        /// one-second hold-back and stale-key test as RAMCleanUp.
        /// </summary>
        public static void HDDCleanUp()
        {
            Thread.CurrentThread.Name = "Priletra.drive.HddCleanupThread";
            try
            {
                KeyValuePair<DateTime, CacheData> prev;
                bool WriteLog = true;
                while (true)
                {
                    bool longSleep = false;
                    lock (CleaningHDDList)
                    {
                        if (CleaningHDDList.Any())
                        {
                            prev = CleaningHDDList.First();
                            CleaningHDDList.RemoveAt(0);
                        }
                        else
                        {
                            HDDCleanUpRunning = false;
                            return;
                        }
                        if (DateTime.Compare(prev.Key.AddMilliseconds(1000), DateAndTime.Now) > 0)
                        {
                            CleaningHDDList.Add(prev.Key, prev.Value);
                            longSleep = true;
                        }
                    }

                    if (longSleep)
                    {
                        Thread.Sleep(200);
                    }

                    if (DateTime.Compare(prev.Key, prev.Value.LetzterZugriff) == 0 & prev.Value.Path != null)
                    {
                        var current = prev.Value;
                        bool removeEntry = false;
                        lock (current)
                        {
                            if (current.Path != null)
                            {
                                // Unsaved items keep their file, which may be their only copy
                                // outside memory, and are queued again with the current time as
                                // key.
                                if (current.IsSaved)
                                {
                                    RemoveFromFileCache(current);
                                    // An item left with neither memory data nor a disk file is
                                    // also removed from its instance's dictionary, but only if it
                                    // belongs to an instance; bare leftover items have no Parent.
                                    removeEntry = current.Data == null && current.Parent != null;
                                }
                                else
                                {
                                    lock (CleaningHDDList)
                                    {
                                        CleaningHDDList.Add(DateAndTime.Now, prev.Value);
                                    }
                                }
                            }
                        }
                        if (removeEntry)
                        {
                            // The dictionary is locked before the item, the same order GetData
                            // uses, and Data is checked again because another thread may have
                            // reloaded it in between.
                            lock (current.Parent.CacheDict)
                            {
                                lock (current)
                                {
                                    if (current.Data == null)
                                    {
                                        current.Parent.CacheDict.Remove(current.ID);
                                    }
                                }
                            }
                        }

                        lock (HDDCacheSizeSync)
                        {
                            WriteLog = CurrentHDDCache > MaxHDDCache;
                        }
                        if (!WriteLog)
                        {
                            break;
                        }
                    }

                } 
            }
            catch (Exception ex)
            {
                MainWindow.AddError(null, "Festplatten Cache aufräumen", 20, ex);
                CacheLog.AddLogEntry("Error cleaning disk cache: " + ex.ToString());
            }
            finally
            {
                lock (HDDCleanUpSync)
                {
                    HDDCleanUpRunning = false;
                }
            }

        }
        #endregion

        /// <summary>
        /// State of one cached file. Data is the memory copy, Path the disk file, and CurrentUses
        /// counts open reads and pending saves. IsNewFile marks files not yet in the database, and
        /// IsSaved is false while changes wait to be saved. The three timestamps drive the queues:
        /// LetzterZugriff for cleanup, LetzterDataSave for disk rewrites and LetzterUserZugriff for
        /// access times.
        /// </summary>
        internal class CacheData
        {
            /// <summary>
            /// Owning instance; null for items read at startup until an instance claims them in its
            /// constructor.
            /// </summary>
            public DatenCache Parent = null;
            public int ID = 0;
            public QLDbEntry Entry = null;
            public string Filename = null;
            public byte[] Data = null;
            public string Path = null;
            public bool IsNewFile = false,
                IsSaved = true;
            public DateTime LetzterDataSave;
            public DateTime LetzterZugriff;
            public DateTime Erstellt,
                LetztesSpeichern,
                LetzterUserZugriff;
            /// <summary>
            /// Size is the raw data length, HDDCacheSize the length of the coded disk file; they
            /// feed different counters.
            /// </summary>
            public int Size = 0;
            public long HDDCacheSize = 0;
            /// <summary>
            /// While above zero the item is never evicted from memory; GetData and the save path
            /// raise it, and SetData and the save worker lower it.
            /// </summary>
            public int CurrentUses = 0;
            public int CRC = 0;
            public int Version = 0;
            public string DbName;

            /// <summary>
            /// DbName is taken from the owner's database interface; with a null owner it stays
            /// unset.
            /// </summary>
            public CacheData(DatenCache Parent)
            {
                this.Parent = Parent;
                if (Parent != null)
                {
                    this.DbName = Parent.db.dbName;
                }
            }

            /// <summary>
            /// Reads the layout written by ToString, fields separated by the 0x1E character. With
            /// more than ten fields the extra one at index 7 is skipped and the dates come from 8
            /// to 10; the ten fields that ToString writes take the dates from 7 to 9. A Filename
            /// containing 0x1E shifts every later field. Dates are parsed with the current culture,
            /// as ToString writes them.
            /// </summary>
            public void ParseString(string data)
            {
                string[] parts = data.Split(new char[] { '\x1e' });

                ID = Int32.Parse(parts[0]);
                LetzterZugriff = DateTime.Parse(parts[1]);
                Version = Int32.Parse(parts[2]);
                DbName = parts[3];
                IsSaved = parts[4] == "S";
                IsNewFile = parts[5] == "N";
                Filename = parts[6];
                // Count() above 10 means eleven or more parts.
                if (parts.Count() > 10)
                {
                    Erstellt = DateTime.Parse(parts[8]);
                    LetztesSpeichern = DateTime.Parse(parts[9]);
                    LetzterUserZugriff = DateTime.Parse(parts[10]);
                }
                else
                {
                    Erstellt = DateTime.Parse(parts[7]);
                    LetztesSpeichern = DateTime.Parse(parts[8]);
                    LetzterUserZugriff = DateTime.Parse(parts[9]);
                }
            }

            /// <summary>
            /// Writes ten fields: ID, LetzterZugriff, Version, DbName, "S" or "N" for IsSaved, "N"
            /// or "O" for IsNewFile, Filename, and the three remaining dates.
            /// </summary>
            public override string ToString()
            {
                return ID.ToString() + "\x1e" +
                    LetzterZugriff.ToString() + "\x1e" +
                    Version.ToString() + "\x1e" +
                    DbName + "\x1e" +
                    (IsSaved == true ? "S" : "N") + "\x1e" +
                    (IsNewFile == true ? "N" : "O") + "\x1e" +
                    Filename + "\x1e" +
                    Erstellt.ToString() + "\x1e" +
                    LetztesSpeichern.ToString() + "\x1e" +
                    LetzterUserZugriff.ToString();
            }
        }

        // Custom comparer for the SortedList
        private class DublicateKeyComparer<T> : IComparer<T>
                where T : IComparable
        {

            #region IComparer<T> Members

            /// <summary>
            /// Never returns 0, so the SortedList keeps items with equal timestamps instead of
            /// throwing on duplicate keys. As a consequence, lookups or removal by key never match;
            /// the queues are only read and trimmed with First and RemoveAt(0).
            /// </summary>
            public int Compare(T x, T y)
            {
                int result = x.CompareTo(y);

                if (result != 0)
                    return result;
                else
                    return 1;
            }
            #endregion 
        } 

        /// <summary>
        /// CacheDict holds files known to the database, keyed by database ID; TempCacheDict holds
        /// new files under temporary IDs until BeginSavingFile has added them to the database and
        /// moved them over.
        /// </summary>
        private Dictionary<int, CacheData> CacheDict = new Dictionary<int, CacheData>(),
            TempCacheDict = new Dictionary<int, CacheData>();

        /// <summary>
        /// Per item: true while a save worker from BeginSavingFile is running for it.
        /// </summary>
        private Dictionary<CacheData, bool> SavingFile = new Dictionary<CacheData, bool>();

        /// <summary>
        /// Per item: time of the latest change, which each save worker reads to push its deadline
        /// back.
        /// </summary>
        private Dictionary<CacheData, DateTime> SavingFileLastChange = new Dictionary<CacheData, DateTime>();

        /// <summary>
        /// MaxID and IDStack hand out temporary IDs: released IDs are reused first, otherwise MaxID
        /// is raised by one.
        /// </summary>
        private int MaxID = 0;

        private Stack<int> IDStack = new Stack<int>();

        /// <summary>
        /// One instance per database name; GetCache creates them and Clear removes them.
        /// </summary>
        private static Dictionary<string, DatenCache> CachePool = new Dictionary<string, DatenCache>();
        // Wird bei jedem Programm Start geleert
        private static Dictionary<string, List<CacheData>> CachePoolData;
        /// <summary>
        /// New files read at startup whose folder does not exist yet, keyed by lowercase folder
        /// path, until NewDirectory is called for that folder.
        /// </summary>
        private Dictionary<string, List<CacheData>> CachedNewFiles = new Dictionary<string, List<CacheData>>();

        private QLDbInterface db;
        private FastLogger Log;

        /// <summary>
        /// Reports whether the entry's content is held in memory or on disk and, if so, copies the
        /// cached size and times into the entry. An entry without an ID counts as cached.
        /// </summary>
        public bool IsCached(QLDbEntry entry)
        {
            lock (entry)
            {
                if (entry.ID == null)
                {
                    return true;
                }
            }
            lock (CacheDict)
            {
                if (CacheDict.ContainsKey((int)entry.ID))
                {
                    CacheData data = CacheDict[(int)entry.ID];
                    if (data.Path != null || data.Data != null)
                    {
                        lock (entry.Dir)
                        {
                            // The directory's free bytes change by the cached size minus the
                            // entry's old length. Example: totalFreeBytes 1000, cached size 150,
                            // entry length 100 gives 1050. A result below zero throws
                            // OverflowException.
                            entry.Dir.totalFreeBytes = Convert.ToUInt64(Decimal.Subtract(Decimal.Add(entry.Dir.totalFreeBytes, data.Size), entry.Length));
                        }
                        entry.Length = data.Size;
                        entry.CreationTime = data.Erstellt;
                        // The later of the two last-access times wins and is written to the side
                        // that had the earlier one.
                        if (DateTime.Compare(data.LetzterZugriff, entry.LastAccessTime) > 0)
                        {
                            entry.LastAccessTime = data.LetzterZugriff;
                        }
                        else
                        {
                            data.LetzterZugriff = entry.LastAccessTime;
                        }
                        entry.LastWriteTime = data.LetztesSpeichern;

                        if (data.Entry == null)
                        {
                            data.Entry = entry;
                        }
                        return true;
                    }
                    return false;
                }

            }
            return false;
        }

        /// <summary>
        /// Checks a saved, cached existing file against the database and drops its memory and disk
        /// copies when db.MustReload says it is outdated, so the next GetData loads it again. New
        /// or unknown entries are ignored.
        /// </summary>
        public void Update(QLDbEntry entry)
        {
            CacheData data = null;
            lock (CacheDict)
            {
                if (entry.NewEntry == false && entry.ID != null && CacheDict.ContainsKey((int)entry.ID))
                {
                    data = CacheDict[(int)entry.ID];
                    lock (data)
                    {
                        // The use count is raised while checking, so RAM cleanup cannot evict the
                        // item during the database call.
                        data.CurrentUses++;
                    }
                }
            }
            if (data != null)
            {
                lock (data)
                {
                    if (data.IsSaved == true)
                    {
                        if (db.MustReload(data, entry) == true)
                        {
                            CacheLog.AddLogEntry("Update from DB: " + data.Filename + "[#" + data.ID.ToString() + "] - " + MainWindowViewModel.ByteToString((ulong)data.Size));
                            RemoveFromRAMCache(data);
                            RemoveFromFileCache(data);
                        }
                    }
                    lock (data)
                    {
                        // The use taken above is released, and cleanup starts if this was the last
                        // use and memory is over the limit.
                        data.CurrentUses--;
                        if (data.CurrentUses == 0 && CurrentMemoryCache > MaxMemoryCache)
                        {
                            BeginRAMCleanup();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the content of a database file: from memory, else from its disk file, else from
        /// the database. A missing item is created first. The use count is raised and left raised;
        /// SetData lowers it again. The returned array is the cached one itself, so changes to it
        /// change the cache.
        /// </summary>
        public byte[] GetData(QLDbEntry entry)
        {
            CacheData data;
            lock (CacheDict)
            {
                if (CacheDict.ContainsKey((int)entry.ID) == false)
                {
                    // A new item copies the entry's times and has no data or path, so the load
                    // below always runs for it.
                    CacheDict.Add((int)entry.ID, new CacheData(this)
                    {
                        ID = (int)entry.ID,
                        LetzterZugriff = DateAndTime.Now,
                        Erstellt = entry.CreationTime,
                        LetzterUserZugriff = entry.LastAccessTime,
                        LetztesSpeichern = entry.LastWriteTime
                    });
                }
                data = CacheDict[(int)entry.ID];
                data.Filename = entry.Pfad;
                lock (data)
                {
                    if (data.Entry == null)
                    {
                        data.Entry = entry;
                    }
                    data.CurrentUses++;
                }
            }
            byte[] ret;
            var cache = data;
            lock (cache)
            {
                if (cache.Data == null)
                {
                    // A recorded path whose file no longer exists is treated like no file: the
                    // path is dropped and the data comes from the database.
                    if (cache.Path != null && File.Exists(cache.Path) == true)
                    {
                        var lg = CacheLog.AddLogEntry("Load from FileCache to RAMCache: " + cache.Filename + "[#" + cache.ID.ToString() + "]");
                        GetFromFileCache(cache);
                        CacheLog.AddLogEntry(lg, "Size: " + MainWindowViewModel.ByteToString((ulong)cache.Data.Length));
                    }
                    else
                    {
                        var lg = CacheLog.AddLogEntry("Load from Database to RAMCache: " + cache.Filename + "[#" + cache.ID.ToString() + "]");
                        if (cache.Path != null)
                        {
                            RemoveFromFileCache(cache);
                        }
                        cache.Data = db.LoadData(cache.ID, ref cache.CRC, ref cache.Size, ref cache.Version, ref cache.LetzterDataSave, ref cache.LetzterUserZugriff);
                        CacheLog.AddLogEntry(lg, "Size: " + MainWindowViewModel.ByteToString((ulong)cache.Data.Length));
                        entry.IsCached = true;
                        lock (HDDCacheSizeSync)
                        {
                            // A disk copy is written only if it fits under MaxHDDCache, using the
                            // known file size or, before the first write, the raw size as the
                            // estimate.
                            if (Decimal.Compare(Decimal.Add(CurrentHDDCache, cache.HDDCacheSize > 0 ? cache.HDDCacheSize : cache.Size), MaxHDDCache) < 0)
                            {
                                AddToFileCache(cache);
                            }
                        }
                    }
                    // Only data that was loaded just now is added to the memory total; data
                    // already in memory only gets a new timestamp.
                    UpdateCacheTimer(cache);
                    lock (RAMCacheSizeSync)
                    {
                        CurrentMemoryCache = Convert.ToUInt64(Decimal.Add(CurrentMemoryCache, cache.Size));
                    }
                }
                else
                {
                    UpdateCacheTimer(cache);
                }
                lock (RAMCacheSizeSync)
                {
                    if (CurrentMemoryCache > MaxMemoryCache)
                    {
                        BeginRAMCleanup();
                    }
                }
                ret = cache.Data;
            }
            return ret;
        }


        /// <summary>
        /// Stores new content for an item that GetData loaded, releasing the use GetData took.
        /// Throws when the ID is not in CacheDict. Unchanged content (same length and CRC-32) only
        /// restores the entry's write time and returns. Otherwise the item is marked unsaved, its
        /// memory and disk copies are updated, a delayed database save is started and the file
        /// system is notified.
        /// </summary>
        public void SetData(QLDbEntry Entry, byte[] Data)
        {
            CacheData cache;
            int id = (int)Entry.ID;
            lock (CacheDict)
            {
                if (CacheDict.ContainsKey(id) == false)
                {
                    throw new Exception("ID nicht im Cache vorhanden...");
                }
                cache = CacheDict[id];
            }
            lock (cache)
            {
                var oldcrc = cache.CRC;
                cache.CurrentUses--;
                // The later of the two access times wins and is copied to the other side.
                if (DateTime.Compare(cache.LetzterUserZugriff, Entry.LastAccessTime) < 0)
                {
                    cache.LetzterUserZugriff = Entry.LastAccessTime;
                }
                else
                {
                    Entry.LastAccessTime = cache.LetzterUserZugriff;
                }
                UpdateCacheTimer(cache);
                if (cache.CurrentUses == 0 && CurrentMemoryCache > MaxMemoryCache)
                {
                    BeginRAMCleanup();
                }
                // The CRC is compared only when the length is unchanged; a different length always
                // counts as a change.
                if (Entry.Length == cache.Size)
                {
                    var newcrc = GetCrc32(Data, (int)Entry.Length);
                    if (newcrc == oldcrc)
                    {
                        Entry.LastWriteTime = cache.LetztesSpeichern;
                        return;
                    }
                    cache.LetztesSpeichern = Entry.LastWriteTime;
                    oldcrc = newcrc;
                }
                else
                {
                    cache.LetztesSpeichern = Entry.LastWriteTime;
                }
                var oldsize = cache.Size;
                // The extra use is held for the pending save and is released by the save worker
                // once the database has the data, so the data stays in memory until then.
                cache.IsSaved = false;
                cache.CurrentUses++;
                cache.Data = Data;
                cache.CRC = oldcrc;
                if (cache.Path != null)
                {
                    UpdateFileCache(cache, (int)Entry.Length);
                }
                else
                {
                    cache.Size = (int)Entry.Length;
                }
                lock (RAMCacheSizeSync)
                {
                    // Only the size change is added. Example: 100 bytes before and 160 now adds
                    // 60.
                    CurrentMemoryCache = Convert.ToUInt64(Decimal.Add(CurrentMemoryCache, cache.Size - oldsize));
                    if (CurrentMemoryCache > MaxMemoryCache)
                    {
                        BeginRAMCleanup();
                    }
                }
                BeginSavingFile(cache);
                if (cache.Entry != null && cache.Entry.Dir.cbfs.StoragePresent)
                {
                    cache.Entry.Dir.cbfs.NotifyDirectoryChange(cache.Entry.Pfad, CBFS_Connect.CBNotifyFileAction.FileWritten, false);
                    cache.Entry.Dir.cbfs.NotifyDirectoryChange(cache.Entry.Pfad, CBFS_Connect.CBNotifyFileAction.FileChanged, false);
                }
            }
        }

        /// <summary>
        /// Debounced save of one item. If a worker for it is already running, only its last-change
        /// time moves; otherwise a background task starts. The task waits until SaveDelay
        /// (SaveEmptyDelay for size 0) has passed since the last change, then hands the item to the
        /// database. It repeats when new changes arrived during the save and retries after another
        /// delay when the database call fails.
        /// </summary>
        private void BeginSavingFile(CacheData cacheData)
        {
            lock (SavingFile)
            {
                if (!SavingFileLastChange.ContainsKey(cacheData))
                {
                    SavingFileLastChange.Add(cacheData, DateAndTime.Now);
                    SavingFile.Add(cacheData, true);
                }
                else
                {
                    SavingFileLastChange[cacheData] = DateAndTime.Now;
                    if (SavingFile[cacheData] == true)
                    {
                        return;
                    }
                    SavingFile[cacheData] = true;
                }
            }

            // The worker thread is started outside the SavingFile lock; it looks up the item's
            // timestamps itself on each round.
            Task.Run(new Action(() =>
            {
                Thread.CurrentThread.Name = "Priletra.drive.BeginSavingFileThread";
                while (true)
                {
                    DateTime maxSleepTime, lastChange;
                    lock (SavingFile)
                    {
                        lastChange = SavingFileLastChange[cacheData];
                        maxSleepTime = lastChange.AddMilliseconds(cacheData.Size == 0 ? DatenCache.SaveEmptyDelay : DatenCache.SaveDelay);
                    }
                    // Sleeps in steps of at most CheckSave ms (at least 1) and re-reads the last
                    // change each time, so later writes push the deadline. Example: SaveDelay
                    // 3000, CheckSave 1000, change at 0: about three sleeps, leaving near 3000
                    // once now plus 20 ms reaches the deadline. A change at 1500 moves the
                    // deadline to 4500.
                    do
                    {
                        Thread.Sleep((int)Math.Round(Math.Max(1, Math.Min((maxSleepTime - DateAndTime.Now).TotalMilliseconds, CheckSave))));
                        lock (SavingFile)
                        {
                            lastChange = SavingFileLastChange[cacheData];
                            maxSleepTime = lastChange.AddMilliseconds(cacheData.Size == 0 ? DatenCache.SaveEmptyDelay : DatenCache.SaveDelay);
                        }
                        lastChange = DateAndTime.Now;
                    } while (DateTime.Compare(lastChange.AddMilliseconds(20), maxSleepTime) < 0);
                    if (cacheData.IsNewFile == true)
                    {
                        QLDbEntry entry;
                        lock (TempCacheDict)
                        {
                            lock (cacheData)
                            {
                                // A new file that is no longer in TempCacheDict was removed in the
                                // meantime, so the worker ends without saving it.
                                if (TempCacheDict.ContainsKey(cacheData.ID) == false)
                                {
                                    break;
                                }
                                entry = cacheData.Entry;
                            }
                        }
                        lock (entry)
                        {
                            // id keeps the temporary ID; after a successful AddFile the item is
                            // filed under the entry's current ID in CacheDict, and the temporary
                            // ID goes back on IDStack for reuse.
                            var id = entry.ID;
                            if (db.AddFile(entry, cacheData) == true)
                            {
                                entry.NewEntry = false;
                                cacheData.IsNewFile = false;
                                lock (CacheDict)
                                {
                                    CacheDict.Add((int)entry.ID, cacheData);
                                }
                                lock (TempCacheDict)
                                {
                                    TempCacheDict.Remove((int)id);
                                }
                                lock (IDStack)
                                {
                                    IDStack.Push((int)id);
                                }
                                UpdateCacheTimer(cacheData);
                                lock (cacheData)
                                {
                                    cacheData.IsSaved = true;
                                    cacheData.CurrentUses--;
                                }
                                bool WriteLog;
                                lock (SavingFile)
                                {
                                    lastChange = SavingFileLastChange[cacheData];
                                    maxSleepTime = lastChange.AddMilliseconds(cacheData.Size == 0 ? SaveEmptyDelay : SaveDelay);
                                    lastChange = DateAndTime.Now;
                                    // The worker stops only when no change arrived during the
                                    // save, i.e. now plus 20 ms has reached the deadline;
                                    // otherwise the loop runs again, now as an existing file, to
                                    // save the newer data.
                                    WriteLog = DateTime.Compare(lastChange.AddMilliseconds(20), maxSleepTime) >= 0;
                                    if (WriteLog)
                                    {
                                        SavingFile[cacheData] = false;
                                    }
                                }
                                if (WriteLog)
                                {
                                    CheckCacheSize();
                                    break;
                                }
                            }
                            else
                            {
                                // A failed add moves the last change to now, so the next attempt
                                // waits a full delay.
                                SavingFileLastChange[cacheData] = DateAndTime.Now;
                            }
                        }

                    }
                    else
                    {
                        lock (CacheDict)
                        {
                            // An item removed from CacheDict in the meantime is not saved, and the
                            // worker ends.
                            if (CacheDict.ContainsKey(cacheData.ID) == false)
                            {
                                break;
                            }
                        }
                        if (db.SaveFile(cacheData) == true)
                        {
                            UpdateCacheTimer(cacheData);
                            lock (cacheData)
                            {
                                cacheData.IsSaved = true;
                                cacheData.CurrentUses--;
                            }
                            bool WriteLog;
                            lock (SavingFile)
                            {
                                lastChange = SavingFileLastChange[cacheData];
                                maxSleepTime = lastChange.AddMilliseconds(cacheData.Size == 0 ? SaveEmptyDelay : SaveDelay);
                                lastChange = DateAndTime.Now;
                                WriteLog = DateTime.Compare(lastChange.AddMilliseconds(20), maxSleepTime) >= 0;
                                if (WriteLog)
                                {
                                    SavingFile[cacheData] = false;
                                }
                            }
                            if (WriteLog)
                            {
                                CheckCacheSize();
                                break;
                            }
                        }
                        else
                        {
                            SavingFileLastChange[cacheData] = DateAndTime.Now;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Stores content for a new file created through GetTempData. The ID must be in
        /// TempCacheDict, otherwise the indexer throws KeyNotFoundException. Later access and write
        /// times win on both sides.
        /// </summary>
        public void SetTempData(QLDbEntry Entry, byte[] Data)
        {
            CacheData cache;
            lock (TempCacheDict)
            {
                cache = TempCacheDict[(int)Entry.ID];
            }
            lock (cache)
            {
                cache.Entry = Entry;
                if (DateTime.Compare(cache.LetzterUserZugriff, Entry.LastAccessTime) < 0)
                {
                    cache.LetzterUserZugriff = Entry.LastAccessTime;
                }
                else
                {
                    Entry.LastAccessTime = cache.LetzterUserZugriff;
                }
                if (DateTime.Compare(cache.LetztesSpeichern, Entry.LastWriteTime) < 0)
                {
                    cache.LetztesSpeichern = Entry.LastWriteTime;
                }
                else
                {
                    Entry.LastWriteTime = cache.LetztesSpeichern;
                }
                cache.Data = Data;
                var oldsize = cache.Size;
                // A file that is still saved and empty needs no save: its use is released and only
                // its timestamp moves. Any content, or earlier unsaved changes, mark it unsaved,
                // update or create its disk copy, and start the delayed save, which then holds the
                // use.
                if (cache.IsSaved == false || Entry.Length > 0)
                {
                    cache.IsSaved = false;
                    UpdateCacheTimer(cache);
                    cache.Data = Data;
                    if (cache.Path != null)
                    {
                        UpdateFileCache(cache, (int)Entry.Length);
                    }
                    else
                    {
                        cache.Size = (int)Entry.Length;
                        AddToFileCache(cache);
                    }
                    BeginSavingFile(cache);
                }
                else
                {
                    cache.CurrentUses--;
                    cache.LetzterZugriff = DateAndTime.Now;
                }

                lock (RAMCacheSizeSync)
                {
                    CurrentMemoryCache = Convert.ToUInt64(Decimal.Add(CurrentMemoryCache, cache.Size - oldsize));
                    if (CurrentMemoryCache > MaxMemoryCache)
                    {
                        BeginRAMCleanup();
                    }
                }

            }
        }

        /// <summary>
        /// Returns the buffer for a new file, creating the item on the first call when the entry
        /// has no ID yet. Each call raises the use count, which SetTempData or the save worker
        /// releases.
        /// </summary>
        public byte[] GetTempData(QLDbEntry Entry)
        {
            CacheData data;
            lock (TempCacheDict)
            {
                if (Entry.ID == null)
                {
                    lock (IDStack)
                    {
                        // Released temporary IDs are reused first; only when none are left does
                        // MaxID grow.
                        if (IDStack.Count == 0)
                        {
                            MaxID++;
                            Entry.ID = MaxID;
                        }
                        else
                        {
                            Entry.ID = IDStack.Pop();
                        }
                    }

                    // The buffer has one byte more than Entry.Length, e.g. length 0 gives a 1-byte
                    // array with Size 0. IsSaved starts true so that UpdateCacheTimer does not
                    // queue the still empty file.
                    var cache = new CacheData(this)
                    {
                        ID = (int)Entry.ID,
                        IsNewFile = true,
                        IsSaved = true,
                        LetzterZugriff = DateAndTime.Now,
                        Data = new byte[Entry.Length + 1],
                        Size = (int)Entry.Length,
                        Erstellt = Entry.CreationTime,
                        LetzterUserZugriff = Entry.LastAccessTime,
                        LetztesSpeichern = Entry.LastWriteTime
                    };
                    TempCacheDict.Add((int)Entry.ID, cache);
                    lock (RAMCacheSizeSync)
                    {
                        CurrentMemoryCache = Convert.ToUInt64(Decimal.Add(CurrentMemoryCache, cache.Size));
                        if (CurrentMemoryCache > MaxMemoryCache)
                        {
                            BeginRAMCleanup();
                        }
                    }
                }
                data = TempCacheDict[(int)Entry.ID];
                data.Filename = Entry.Pfad;
                data.CurrentUses++;
            }
            byte[] ret;
            var cache2 = data;
            lock (cache2)
            {
                if (cache2.Entry == null)
                {
                    cache2.Entry = Entry;
                }
                // A saved new file is only stamped, not queued, so it does not enter the cleanup
                // or rewrite queues before it has content.
                if (cache2.IsSaved == false)
                {
                    UpdateCacheTimer(cache2);
                }
                else
                {
                    cache2.LetzterZugriff = DateAndTime.Now;
                }
                ret = cache2.Data;
            }
            return ret;
        }

        /// <summary>
        /// Returns the single instance for the database name, creating it on the first call. The
        /// first creation in the process also scans the disk folder. The leftovers for this name
        /// are handed to the new instance and removed from CachePoolData, so they are claimed only
        /// once.
        /// </summary>
        public static DatenCache GetCache(QLDbInterface db, QLCBFileSystem Filesystem)
        {
            lock (CachePool)
            {
                if (CachePool.ContainsKey(db.dbName) == false)
                {
                    IEnumerable<CacheData> OldData = new CacheData[0];
                    if (CachePoolData == null)
                    {
                        LoadFileCache();
                    }
                    if (CachePoolData.ContainsKey(db.dbName))
                    {
                        OldData = CachePoolData[db.dbName];
                        CachePoolData.Remove(db.dbName);
                    }
                    DatenCache.CachePool.Add(db.dbName, new DatenCache(db, OldData, Filesystem));
                }
                return CachePool[db.dbName];
            }
        }
        /// <summary>
        /// Starts delayed saves for every unsaved item of this database that has no save worker
        /// entry yet. Items already tracked in SavingFile are skipped, so no second worker is
        /// created for them.
        /// </summary>
        public static void StartSave(QLDbInterface db)
        {
            lock (CachePool)
            {
                if (CachePool.ContainsKey(db.dbName))
                {
                    var cache = DatenCache.CachePool[db.dbName];
                    var Saving = cache.SavingFile;
                    foreach (var coll in new[] { cache.CacheDict, cache.TempCacheDict })
                    {
                        lock (coll)
                        {
                            foreach (var data in coll.Values)
                            {
                                if (data.IsSaved == false)
                                {
                                    lock (Saving)
                                    {
                                        if (Saving.ContainsKey(data) == false)
                                        {
                                            cache.BeginSavingFile(data);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Scans the disk folder at startup into CachePoolData, grouped by database name, and
        /// rebuilds both size counters and cleanup queues from the files. With an empty path the
        /// result is an empty list and no disk cache.
        /// </summary>
        private static void LoadFileCache()
        {
            lock (CachePool)
            {
                CachePoolData = new Dictionary<string, List<CacheData>>();
                if (!String.IsNullOrWhiteSpace(FileCachePath))
                {
                    if (Directory.Exists(FileCachePath) == false)
                    {
                        try
                        {
                            Directory.CreateDirectory(FileCachePath);
                        }
                        catch (Exception ex)
                        {
                            Msg.DbName = "keine";
                            Msg.Username = string.Empty;
                            Msg.LoginName = string.Empty;
                            CacheLog.AddLogEntry("Error creating cachedirectory: " + ex.ToString());
                            // Invoke blocks until the user has chosen: the cancel button closes
                            // the application, any other result continues without a disk cache
                            // with CachePoolData left empty. The wait cursor is cleared for the
                            // dialog and set again afterwards.
                            MainWindow.Singelton.Dispatcher.Invoke(new Action(() =>
                            {
                                Mouse.OverrideCursor = null;
                                if (DialogModern.Error(ex, new[] { new UICommand(DialogResult.Yes, "Ohne Festplatten-Cache fortfahren", null, true, false), new UICommand(DialogResult.Cancel, "Beenden", null, false, true) }, "Priletra.drive", "Fehler beim Erstellen des Cache-Verzeichnis", "Das Verzeichnis für den Festplatten-Cache konnte nicht erstellt werden. Erstellen Sie das Verzeichnis manuell oder ändern Sie die Einstellungen.<br /><br />Verzeichnis: " + FileCachePath + "<br /><br />Ohne Festplatten-Cache kann nur der Arbeitspeichercache verwendet werden.", DialogIcons.ErrorMsg, DialogResult.Yes)?.IsCancel ?? false)
                                {
                                    MainWindow.Singelton.ViewModel.HardClose(); ;
                                }
                                Mouse.OverrideCursor = Cursors.Wait;
                            }));
                            return;
                        }

                    }
                    CacheLog.AddLogEntry("Begin loading cache");
                    // Only .tmp files are read, the names AddToFileCache creates; a file that
                    // cannot be read is logged and skipped, and it stays in the folder.
                    foreach (var file in Directory.EnumerateFiles(FileCachePath, "*.tmp"))
                    {
                        CacheData data = new CacheData(null)
                        {
                            Path = file,
                            CurrentUses = 0
                        };
                        try
                        {
                            GetFromFileCache(data);
                        }
                        catch (Exception ex)
                        {
                            CacheLog.AddLogEntry("Error in cached file \"" + file + "\". File will be ignored: " + ex.ToString());
                            continue;
                        }
                        if (!CachePoolData.ContainsKey(data.DbName))
                        {
                            CachePoolData.Add(data.DbName, new List<CacheData>());
                        }
                        CachePoolData[data.DbName].Add(data);
                        // Saved files drop their memory data at once, as the disk copy is enough.
                        // Unsaved files keep it in memory, count toward CurrentMemoryCache and are
                        // queued for RAM cleanup until they are saved.
                        if (data.IsSaved == true)
                        {
                            data.Data = null;
                        }
                        else
                        {
                            lock (CleaningRAMList)
                            {
                                CleaningRAMList.Add(data.LetzterZugriff, data);
                            }
                            lock (RAMCacheSizeSync)
                            {
                                CurrentMemoryCache = Convert.ToUInt64(Decimal.Add(CurrentMemoryCache, data.Size));
                            }
                        }
                        lock (CleaningHDDList)
                        {
                            CleaningHDDList.Add(data.LetzterZugriff, data);
                        }
                        lock (HDDCacheSizeSync)
                        {
                            CurrentHDDCache = Convert.ToUInt64(Decimal.Add(CurrentHDDCache, data.HDDCacheSize));
                        }
                    }
                    CacheLog.AddLogEntry("Loading of cache complete.");
                }
            }
        }

        /// <summary>
        /// Called when a folder appears: file entries parked under its lowercase path are attached
        /// as its children and registered as temp items, and unsaved ones start their delayed save
        /// when db.Kürzel is set.
        /// </summary>
        public void NewDirectory(QLEntry entry)
        {
            IEnumerable<CacheData> Data = new CacheData[0];
            string path;
            lock (CachedNewFiles)
            {
                path = entry.Pfad.ToLower();
                if (CachedNewFiles.ContainsKey(path))
                {
                    Data = CachedNewFiles[path];
                    CachedNewFiles.Remove(path);
                }
            }
            foreach (var cache in Data)
            {
                cache.Entry.Parent = entry;
                lock (entry.Children)
                {
                    entry.Children.Add(cache.Entry);
                }
                lock (TempCacheDict)
                {
                    TempCacheDict.Add(cache.ID, cache);
                }
                if (cache.IsSaved == false && String.IsNullOrWhiteSpace(db.Kürzel) == false)
                {
                    BeginSavingFile(cache);
                }
            }
        }

        /// <summary>
        /// Lists a path and all its ancestors from the root down, e.g. "\\a\\b" gives "\\", "\\a",
        /// "\\a\\b". The path must be rooted at "\\" for the recursion to reach the base case.
        /// </summary>
        private static IEnumerable<string> GetParents(string path)
        {
            return path == "\\" ? new[] { path } : GetParents(System.IO.Path.GetDirectoryName(path)).Concat(new[] { path });
        }
        /// <summary>
        /// Claims the leftover files of one database. Files that no longer exist are ignored. Known
        /// database files go to CacheDict under their stored ID. New files get fresh temporary IDs
        /// and an entry in the file system, created if needed, then go to TempCacheDict. Unsaved
        /// items start a delayed save when db.Kürzel is set.
        /// </summary>
        private DatenCache(QLDbInterface db, IEnumerable<CacheData> oldData, QLCBFileSystem Filesystem)
        {
            this.db = db;
            this.Log = Filesystem.Log;
            lock (CacheDict)
            {
                foreach (var item in oldData)
                {
                    lock (item)
                    {
                        if (File.Exists(item.Path))
                        {
                            item.Parent = this;
                            if (item.IsNewFile == true)
                            {
                                lock (IDStack)
                                {
                                    if (IDStack.Count == 0)
                                    {
                                        MaxID++;
                                        item.ID = MaxID;
                                    }
                                    else
                                    {
                                        item.ID = IDStack.Pop();
                                    }
                                }
                                lock (Filesystem.FS)
                                {
                                    QLEntry parent;
                                    // If the file system already knows the path, the cache adopts
                                    // that entry and takes its new-file state from it, and the
                                    // entry's length is set from the cached size.
                                    if (Filesystem.FS.ContainsKey(item.Filename))
                                    {

                                        var entry = Filesystem.FS[item.Filename];
                                        if (entry is QLDbEntry newEntry)
                                        {
                                            item.IsNewFile = newEntry.NewEntry;
                                            item.Entry = newEntry;

                                            // Laenge Unbekannt
                                            entry.Length = item.Size;
                                        }


                                    }
                                    else
                                    {

                                        QLDbEntry newEntry = new QLDbEntry(Filesystem, System.IO.Path.GetFileName(item.Filename))
                                        {
                                            Pfad = item.Filename,
                                            CreationTime = item.Erstellt,
                                            LastAccessTime = item.LetzterZugriff,
                                            LastWriteTime = item.LetztesSpeichern,
                                            IsCached = true,
                                            NewEntry = true,
                                            Length = item.Size,
                                            ID = item.ID
                                        };
                                        item.Entry = newEntry;
                                        var directory = System.IO.Path.GetDirectoryName(item.Filename);
                                        if (Filesystem.FS.ContainsKey(directory))
                                        {
                                            newEntry.Parent = Filesystem.FS[directory];
                                            lock (newEntry.Parent.Children)
                                            {
                                                newEntry.Parent.Children.Add(newEntry);
                                            }
                                        }
                                        else
                                        {
                                            // Check if a new parent folder was created after the creation of the file.
                                            var paths = GetParents(directory.ToLower()).ToArray();
                                            // The walk follows existing ancestors. Example: folder
                                            // "\\a\\b\\c" with only "\\" and "\\a" present: parent
                                            // becomes "\\a", at "\\a\\b" the code waits while
                                            // "\\a" has exactly one non-database child, then
                                            // checks again. If "\\a\\b" is still missing, parent
                                            // becomes null and stays null for "\\a\\b\\c".
                                            parent = null;
                                            foreach (var p in paths)
                                            {
                                                // If there is an existing folder use this
                                                if (Filesystem.FS.ContainsKey(p))
                                                {
                                                    parent = Filesystem.FS[p];
                                                    continue;
                                                }
                                                // If the last folder was empty, wait for it to be a database enty or no children
                                                if (parent != null)
                                                {
                                                    // The wait loop blocks this constructor, and with it
                                                    // the CacheDict and file system locks, in 500 ms
                                                    // steps for as long as the condition holds.
                                                    while (parent.ChildrenArray.Count() == 1 && // Has exactly one child
                                                        parent.ChildrenArray.First() is QLDbEntry == false) // Shouldn't be a database file
                                                    {
                                                        // If the only child has an location the last child will be deleted.
                                                        System.Threading.Thread.Sleep(500);
                                                    }
                                                    if (Filesystem.FS.ContainsKey(p))
                                                    {
                                                        parent = Filesystem.FS[p];
                                                        continue;
                                                    }
                                                }
                                                parent = null;
                                            }
                                            if (parent == null)
                                            {

                                                lock (CachedNewFiles)
                                                {
                                                    if (CachedNewFiles.ContainsKey(directory.ToLower()) == false)
                                                    {
                                                        CachedNewFiles.Add(directory.ToLower(), new List<CacheData>());
                                                    }
                                                    CachedNewFiles[directory.ToLower()].Add(item);
                                                    // The continue skips the rest of this item,
                                                    // including the file system entry, TempCacheDict and
                                                    // the save start; NewDirectory does these later when
                                                    // the folder appears.
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                newEntry.Parent = parent;
                                                lock (parent.Children)
                                                {
                                                    parent.Children.Add(newEntry);
                                                }
                                            }

                                        }
                                        // Keys are added in lowercase, matching the lowercase
                                        // paths that GetParents produces.
                                        Filesystem.FS.Add(item.Filename.ToLower(), newEntry);
                                        if (Filesystem.cbfs.StoragePresent)
                                        {
                                            Filesystem.cbfs.NotifyDirectoryChange(item.Filename, CBFS_Connect.CBNotifyFileAction.FileAdded, false);
                                        }
                                    }
                                    TempCacheDict.Add(item.ID, item);
                                }
                            }
                            else
                            {
                                CacheDict.Add(item.ID, item);
                            }
                            if (item.IsSaved == false && String.IsNullOrWhiteSpace(db.Kürzel) == false)
                            {
                                BeginSavingFile(item);
                            }
                        }

                    }
                }

            }
        }

        /// <summary>
        /// Writes every item that is only in memory to disk, oldest access first, and queues each
        /// one for disk cleanup so the new files can be trimmed again.
        /// </summary>
        public void Save()
        {
            lock (CacheDict)
            {
                var data = CacheDict.Values.OrderBy(x => x.LetzterZugriff).ToArray();
                for (int i = 0; i < data.Length; i++)
                {
                    var current = data[i];
                    if (current.Path == null && current.Data != null)
                    {
                        lock (CleaningHDDList)
                        {
                            CleaningHDDList.Add(current.LetzterZugriff, current);
                        }
                        AddToFileCache(current);
                    }
                }
            }
        }

        /// <summary>
        /// Drops all saved items from memory, disk and CacheDict, works on an array copy so removal
        /// does not disturb enumeration, and removes this instance from the pool. Unsaved items
        /// stay only in this detached instance; the next GetCache for the name builds a new
        /// instance.
        /// </summary>
        public void Clear()
        {
            lock (CacheDict)
            {
                var data = CacheDict.Values.OrderBy(x => x.LetzterZugriff).ToArray();
                for (int i = 0; i < data.Length; i++)
                {
                    var current = data[i];
                    lock (current)
                    {
                        if (current.IsSaved == true)
                        {
                            if (current.Data != null)
                            {
                                RemoveFromRAMCache(current);
                            }
                            if (current.Path != null)
                            {
                                RemoveFromFileCache(current);
                            }
                            CacheDict.Remove(current.ID);
                        }
                    }
                }
            }
            lock (CachePool)
            {
                CachePool.Remove(db.dbName);
            }
        }

        private static int[] crc32Table = new int[0];

        /// <summary>
        /// Table-driven CRC-32 over the first length bytes, using the reflected polynomial
        /// 0xEDB88320. The table is built once, on first use. The register starts at -1 (all bits
        /// set) and the result is inverted, so length 0 returns 0.
        /// </summary>
        public static int GetCrc32(byte[] data, int length)
        {
            lock (crc32Table)
            {
                if (crc32Table.Length == 0)
                {
                    int Crc;
                    int poly = unchecked((int)0xEDB88320);
                    int[] crctab = new int[257];
                    for (int i = 0; i <= 255; i++)
                    {
                        Crc = i;
                        for (int j = 8; j >= 1; j += -1)
                        {
                            if ((Crc & 1) > 0)
                            {
                                // The mask clears the sign bit after the arithmetic shift, so the
                                // signed int behaves like an unsigned 32-bit shift.
                                Crc = (Crc >> 1) & 0x7FFFFFFF;
                                Crc = Crc ^ poly;
                            }
                            else
                            {
                                Crc = (Crc >> 1) & 0x7FFFFFFF;
                            }
                        }
                        crctab[i] = Crc;
                    }
                    crc32Table = crctab;
                }
            }
            int res = -1;
            int temp;
            for (int i = 0; i <= length - 1; i++)
            {
                temp = (res & 0xFF) ^ data[i];
                // Same unsigned-shift emulation for the running register: the top byte is cleared
                // before the table value is XORed in.
                res = (res >> 8) & 0x00FFFFFF;
                res = res ^ crc32Table[temp];
            }
            return ~res;
        }

        /// <summary>
        /// Frees the cache of a removed entry: memory and disk copies are dropped with their
        /// counters and the item leaves its dictionary. TempCacheDict is checked first, then
        /// CacheDict.
        /// </summary>
        public void Removed(QLEntry entry)
        {
            if (entry.ID != null)
            {
                CacheData cache;
                lock (TempCacheDict)
                {
                    if (TempCacheDict.ContainsKey((int)entry.ID))
                    {
                        cache = TempCacheDict[(int)entry.ID];
                        lock (cache)
                        {
                            if (cache.Data != null)
                            {
                                RemoveFromRAMCache(cache);
                            }
                            if (cache.Path != null)
                            {
                                RemoveFromFileCache(cache);
                            }
                        }
                        TempCacheDict.Remove((int)entry.ID);
                        return;
                    }
                }
                lock (CacheDict)
                {
                    if (CacheDict.ContainsKey((int)entry.ID))
                    {
                        cache = CacheDict[(int)entry.ID];
                        lock (cache)
                        {
                            if (cache.Data != null)
                            {
                                RemoveFromRAMCache(cache);
                            }
                            if (cache.Path != null)
                            {
                                RemoveFromFileCache(cache);
                            }
                        }
                        CacheDict.Remove((int)entry.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the cached file name after a rename or move and stamps the item, so its queue
        /// entries and disk rewrite follow; an item without an entry takes this one if it is a
        /// database entry.
        /// </summary>
        public void PathChanged(QLEntry entry)
        {
            if (entry.ID != null)
            {
                CacheData cache;
                lock (TempCacheDict)
                {
                    if (TempCacheDict.ContainsKey((int)entry.ID))
                    {
                        cache = TempCacheDict[(int)entry.ID];
                        lock (cache)
                        {
                            cache.Filename = entry.Pfad;
                            UpdateCacheTimer(cache);
                            if (cache.Entry == null && entry is QLDbEntry)
                            {
                                cache.Entry = (QLDbEntry)entry;
                            }
                        }
                        return;
                    }
                }
                lock (CacheDict)
                {
                    if (CacheDict.ContainsKey((int)entry.ID))
                    {
                        cache = CacheDict[(int)entry.ID];
                        lock (cache)
                        {
                            cache.Filename = entry.Pfad;
                            UpdateCacheTimer(cache);
                            if (cache.Entry == null && entry is QLDbEntry)
                            {
                                cache.Entry = (QLDbEntry)entry;
                            }
                        }
                    }
                }
            }
        }

    }
}
