/*
 * Presents a client's libraries as a drive through CBFS Connect callbacks. Every known entry sits
 * in FS, a dictionary keyed by lower-cased path, which the lookup, create, remove and move methods
 * change under lock(FS). MountMandant builds the instance on a task: the constructor reads space
 * figures from the database, builds the root entries and wires the callbacks, then AddMountPoint
 * creates the storage and MountDrive mounts it, in that order. Open callbacks pin entries and
 * per-handle data in GCHandle pointers. Unmount or ejection runs UnMountMandant, which detaches
 * the storage, clears registry entries and saves the cache. A queue loads folder listings in the
 * background.
 */
using CBFS_Connect;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Ql.Communication;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.Security;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.VisualBasic;
using DevExpress.Mvvm;

namespace Priletra.life.drive
{
    public partial class QLCBFileSystem : IDisposable
    {
        /// <summary>
        /// AddMountPoint ORs this into the flags of every mounting point it adds, whatever flags
        /// the caller passes.
        /// </summary>
        private const uint ManualUnmountMountingFlag = 268435456u;
        /// <summary>
        /// MountMandant passes these flags for network-drive mount points, and AddMountPoint adds
        /// ManualUnmountMountingFlag on top.
        /// </summary>
        private const uint NetworkDriveMountingFlags = 262145u;

        // RegularExpressions Cached Files (MS Excel, MS Powerpoint, MS Word)
        private static Regex TempWordFileRegEx = new Regex("^~WR[^\\W\\d][0-9A-F]{4}.tmp$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Matches eight hex digits, optionally followed by any one character and "tmp", so both
        /// "1A2B3C4D" and "1A2B3C4D.tmp" match. GetOrCreateEntry tests it both for names exactly
        /// eight characters long and for names ending in ".tmp".
        /// </summary>
        private static Regex TempExcelFileRegEx = new Regex("^[0-9A-F]{8}(.tmp)?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Matches "pub", four hex digits, any one character and "tmp", case-insensitively, e.g.
        /// "pubA1B2.tmp".
        /// </summary>
        private static Regex TempPublFileRegEx = new Regex("^pub[0-9A-F]{4}.tmp$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Unlike the other three patterns this one has no start anchor. Any name ending in "~RF",
        /// eight hex digits, one character and "tmp" therefore matches, e.g. "copy~RF1A2B3C4D.tmp".
        /// </summary>
        private static Regex TempTmpFileRegEx = new Regex("~RF[0-9a-fA-F]{8}.tmp$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private bool _MountAsNetworkworkDrive;

        /// <summary>
        /// The constructor sets this from Mandant.IsNetworkDrive and reads it once to choose the
        /// storage type. MountMandant reads it again to choose the mounting-point form and flags.
        /// </summary>
        public bool MountAsNetworkworkDrive
        {
            get => _MountAsNetworkworkDrive;

            set => _MountAsNetworkworkDrive = value;
        }

        /// <summary>
        /// Drains BackgroundLoadingQueue on one worker task. Each pass takes the next entry under
        /// the queue lock. Unless that entry has already started loading or is busy checking for
        /// children, the pass starts a child task whose only job is to read ChildrenArray, so the
        /// listing gets loaded. The worker ends as soon as the queue is empty or
        /// QLEntry.BackgroundLoadingEnabled is false, and LoadInBackground starts a new one on
        /// demand.
        /// </summary>
        private void BackgroundLoader()
        {
            Task.Run(() => {
                Thread.CurrentThread.Name = "Priletra.drive.BackgroundDirectoryLoaderThread";
                while (true)
                {
                    QLEntry qq;
                    lock (BackgroundLoadingQueue)
                    {
                        // The flag is cleared under the same lock LoadInBackground takes. An entry
                        // enqueued after the worker stopped on an empty queue therefore finds
                        // LoadingInBackground false and starts a fresh worker.
                        if (BackgroundLoadingQueue.Count == 0 || !QLEntry.BackgroundLoadingEnabled)
                        {
                            LoadingInBackground = false;
                            break;
                        }
                        // Entries are taken in the order LoadInBackground queued them, parents'
                        // children before anything queued later.
                        qq = BackgroundLoadingQueue.Dequeue();
                    }

                    try
                    {
                        Log.AddLogEntry("Caching directorylisting: " + qq.Pfad);
                        if (!qq.StartedBackgroundLoading)
                        {
                            // QLDbEntry and QLLibEntry entries whose CheckingForChildren is set
                            // get no child task. Any other entry type only needs
                            // StartedBackgroundLoading to be false.
                            if (!(qq is QLDbEntry && ((QLDbEntry)qq).CheckingForChildren))
                            {
                                if (!(qq is QLLibEntry && ((QLLibEntry)qq).CheckingForChildren))
                                {
                                    Task.Run(() =>
                                    {
                                        Thread.CurrentThread.Name = "Priletra.drive.BackgroundDirectoryLoaderChildThread";
                                        // The value is discarded; reading ChildrenArray is what
                                        // loads the listing. The read runs apart from the worker,
                                        // so a slow listing does not delay the next dequeue.
                                        var tmp = qq.ChildrenArray;
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.AddLogEntry("Couldn't load listing: ", ex);
                    }
                    // The pause grows with depth: the path is split on backslashes, and every ten
                    // parts add one more BackgroundLoadingDelay. "\a\b" splits into three parts,
                    // so a delay of 100 gives Floor(100 × 1.3) = 130 ms, and the root "\" gives
                    // 120 ms.
                    Thread.Sleep((int)Math.Floor(QLEntry.BackgroundLoadingDelay * (1d + (qq.Pfad.Split('\\').Count() / 10d))));
                }
            });
        }

        /// <summary>
        /// Marks Entry as started, queues each child directory that has not started background
        /// loading, and then starts the worker if none is running and the queue holds something.
        /// All of this happens under the queue lock, which is also where BackgroundLoader decides
        /// to stop.
        /// </summary>
        public void LoadInBackground(QLEntry Entry)
        {
            lock (BackgroundLoadingQueue)
            {
                if (!Entry.StartedBackgroundLoading)
                {
                    Entry.StartedBackgroundLoading = true;
                }
                // ChildrenArray is read on the caller's thread while the queue lock is held, so
                // the worker cannot dequeue until this loop has finished.
                foreach (var e in Entry.ChildrenArray)
                {
                    if (e.IsDirectory && !e.StartedBackgroundLoading)
                        BackgroundLoadingQueue.Enqueue(e);
                }
                if (!LoadingInBackground && BackgroundLoadingQueue.Any())
                {
                    LoadingInBackground = true;
                    BackgroundLoader();
                }
            }
        }

        public FastLogger Log;
        public QLDbInterface db;
        public DatenCache Cache;
        /// <summary>
        /// Holds every known entry, keyed by its path in lower case, e.g. "\docs\a.txt". The keys
        /// make lookups case-insensitive, while each entry's Pfad keeps the original casing. Each
        /// method here that reads or changes the dictionary locks FS first.
        /// </summary>
        public Dictionary<string, QLEntry> FS = new Dictionary<string, QLEntry>();
        /// <summary>
        /// Lower-cased process names, matched against the end of the caller's process name. These
        /// processes are refused access below the top level instead of being asked to log in.
        /// </summary>
        private IEnumerable<string> LoginBlockedProcesses = new[] { "RuntimeBroker.exe" }.Select(x => x.ToLower()).ToArray();
        /// <summary>
        /// True while a BackgroundLoader worker runs; it is read and written only under the
        /// BackgroundLoadingQueue lock.
        /// </summary>
        private bool LoadingInBackground = false;
        private Queue<QLEntry> BackgroundLoadingQueue = new();
        /// <summary>
        /// Icon bytes served as the hidden "\_icon_\icon.ico". CreateRootEntry reads
        /// IconData.Length, so IconData must be set before any instance is constructed.
        /// </summary>
        public static byte[] IconData;
        /// <summary>
        /// Time of the last space warning. The default value lets the first warning through at
        /// once; later ones wait five or ten minutes.
        /// </summary>
        private DateTime _LastWarning = new DateTime();
        /// <summary>
        /// Time of the last database query in totalBytes. The totalFreeBytes setter moves it back
        /// to force an early refresh.
        /// </summary>
        private DateTime _totalBytesLoaded;
        /// <summary>
        /// Cached volume size; it is null until totalBytes is first read.
        /// </summary>
        private ulong? _totalBytes;

        /// <summary>
        /// Returns the volume size, refreshing it from the database when there is no cached value
        /// or the last query is older than QLEntry.MinCheckTime milliseconds. With db cleared by
        /// Dispose it returns 0. A refresh may post a quota warning and raises the size so at least
        /// MinFreeSpace stays free. When the size changes, it shifts totalFreeBytes by the same
        /// difference and updates the client's megabyte figures.
        /// </summary>
        public ulong totalBytes
        {
            get
            {
                if (db is null)
                    return 0U;
                else if (!_totalBytes.HasValue || DateTime.Compare(_totalBytesLoaded.AddMilliseconds(QLEntry.MinCheckTime), DateAndTime.Now) < 0)
                {
                    ulong AllocatedFilesystemBytes;
                    // The timestamp is taken before the database calls, so the next MinCheckTime
                    // window counts from the start of this query.
                    _totalBytesLoaded = DateAndTime.Now;
                    AllocatedFilesystemBytes = Convert.ToUInt64(db.OnlineLibrarySize(true));
                    long UsedBytes = db.UsedSpace;
                    // Only clients with a free-space warning get messages. Over quota warns at
                    // most every five minutes, near quota at most every ten. Both share
                    // _LastWarning, so one message delays the other.
                    if (db.HasFreeSpaceWarning)
                    {
                        if (Convert.ToDecimal(AllocatedFilesystemBytes) < Convert.ToDecimal(UsedBytes))
                        {
                            if (DateTime.Compare(_LastWarning.AddMinutes(5.0d), DateAndTime.Now) < 0)
                            {
                                _LastWarning = DateAndTime.Now;
                                MainWindow.AddError(Mandant, "Das Datenvolumen wurde überschritten.", 60, new Exception("Das in Priletra.life für den Mandanten eingestellte Datenvolumen wurde überschritten."));
                            }
                        }
                        else if ((DateTime.Compare(_LastWarning.AddMinutes(10.0d), DateAndTime.Now) < 0) && (AllocatedFilesystemBytes * db.FreeSpaceWarning < UsedBytes))
                        {
                            // Gives the share used in percent. With 1000 allocated, a
                            // FreeSpaceWarning of 0.9 and 950 used, 1000 × 0.9 = 900 < 950 opens
                            // this branch, and the message shows 95.00%.
                            double prozent = ((100.0d * UsedBytes) / AllocatedFilesystemBytes);
                            _LastWarning = DateAndTime.Now;
                            MainWindow.AddError(Mandant, "Das Datenvolumen wird bald überschritten.", (int)Math.Round(40 + (20 * prozent)), new Exception($"Das in Priletra.life für den Mandanten eingestellte Datenvolumen ist zu {prozent:f2}% aufgebraucht."));
                        }
                    }

                    // The reported size never leaves less than MinFreeSpace free. With 1000
                    // allocated, 980 used and MinFreeSpace 50, the size becomes 1030.
                    if (Convert.ToDecimal(AllocatedFilesystemBytes) < Convert.ToDecimal(UsedBytes) + Convert.ToDecimal(QLEntry.MinFreeSpace))
                        AllocatedFilesystemBytes = Convert.ToUInt64(Convert.ToDecimal(UsedBytes) + Convert.ToDecimal(QLEntry.MinFreeSpace));
                    // Nothing below runs when the refreshed size equals the cached one.
                    // SizeChanged is therefore raised only on the first load or for a new value.
                    if (!(_totalBytes.HasValue && AllocatedFilesystemBytes == _totalBytes))
                    {
                        // On the first load there is no old size to subtract; the constructor sets
                        // the free bytes itself.
                        if (_totalBytes.HasValue)
                        {
                            lock (this)
                            {
                                // Free space moves by the same amount as the size: a change from
                                // 1000 to 1200 turns 300 free into 500. The decimal arithmetic
                                // avoids unsigned wrap-around in the middle step. A result below
                                // zero makes Convert.ToUInt64 throw an OverflowException.
                                totalFreeBytes = Convert.ToUInt64(Convert.ToDecimal(totalFreeBytes) - Convert.ToDecimal(_totalBytes) + Convert.ToDecimal(AllocatedFilesystemBytes));
                            }
                        }

                        _totalBytes = AllocatedFilesystemBytes;
                        // Mandant keeps both figures in megabytes, e.g. 1073741824 bytes become
                        // 1024.0.
                        Mandant.SpeicherGesamt = AllocatedFilesystemBytes / 1024.0d / 1024.0d;
                        Mandant.SpeicherBelegt = UsedBytes / 1024.0d / 1024.0d;
                        APIFunctions.SizeChanged(RootPath);
                    }
                }
                return (ulong)_totalBytes;
            }
        }

        protected ulong _totalFreeBytes;

        /// <summary>
        /// The setter acts only on a real change, and every change reports a size change for
        /// RootPath. A value below MinFreeSpace also moves the last-query time back, so the next
        /// totalBytes read queries the database again.
        /// </summary>
        public ulong totalFreeBytes
        {
            get => _totalFreeBytes;

            set
            {
                if (_totalFreeBytes != value)
                {
                    _totalFreeBytes = value;
                    if (_totalFreeBytes < QLEntry.MinFreeSpace)
                        _totalBytesLoaded = DateAndTime.Now.AddMilliseconds(-(QLEntry.MinCheckTime * 2));
                    APIFunctions.SizeChanged(RootPath);
                }
            }
        }

        public string Bezeichnung;
        private string _RootPath;

        /// <summary>
        /// The mount point copied from Mandant.MountPoint, e.g. "P:\". ShowDriveIcon takes its
        /// first character as the drive letter, and shell notifications build full paths from it.
        /// </summary>
        public string RootPath
        {
            get => _RootPath;

            set => _RootPath = value;
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException if "\" is missing. CreateRootEntry adds that key
        /// during construction.
        /// </summary>
        public QLEntry GetRootEntry()
        {
            lock (FS)
                return FS["\\"];
        }

        #region IDisposable Support
        private bool disposedValue = false; // So ermitteln Sie überflüssige Aufrufe
        public string endingdebug = "";

        /// <summary>
        /// The first call with disposing true saves the cache, then clears Cache and db under
        /// lock(this), the lock GetVolumeSize and totalBytes also take. Once db is null, totalBytes
        /// answers 0. disposedValue is set on every path, so later calls do nothing, and so does
        /// any call after a first call with disposing false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    Cache.Save();
                    lock (this)
                    {
                        Cache = null;
                        db = null;
                    }
                }
            }

            disposedValue = true;
        }

        public void Dispose()
        {
            // Auf diesen Code nicht ändern. Fügen Sie oben in Dispose(bool disposing) Bereinigungscode ein.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion  // IDisposable Support
        internal MandantViewModel Mandant;
        /// <summary>
        /// The CBFS Connect component. The constructor creates and configures it, and the mount,
        /// unmount and close methods drive it.
        /// </summary>
        internal CBFS_Connect.CBFSConnect cbfs;
        /// <summary>
        /// True from CreateStorage in AddMountPoint until DeleteStorage in Close.
        /// </summary>
        private bool Initialized;
        /// <summary>
        /// True from MountDrive until Close resets it; UnMountDrive does nothing unless it is set.
        /// </summary>
        private bool Mounted;
        private bool _ShowDriveIcon = false;
        /// <summary>
        /// The hidden "\_icon_" folder built by CreateRootEntry. It holds the icon that the
        /// registry entries written by ShowDriveIcon point to.
        /// </summary>
        private QLEntry iconFolder;

        /// <summary>
        /// Copies the client's settings, opens the database interface, computes the initial space
        /// figures, builds the root entries and the cache, configures the CBFS component and wires
        /// each callback to a method of this class. It neither creates storage nor mounts;
        /// MountMandant calls AddMountPoint and MountDrive afterwards.
        /// </summary>
        public QLCBFileSystem(MandantViewModel Mandant)
        {
            cbfs = new CBFSConnect();
            Initialized = false;
            Mounted = false;
            Log = Mandant.Log;
            this.Mandant = Mandant;
            Bezeichnung = Mandant.Bezeichnung;
            RootPath = Mandant.MountPoint;
            MountAsNetworkworkDrive = Mandant.IsNetworkDrive;
            // Mandant, RootPath and db must be assigned before totalBytes is read below, because
            // its getter uses all three.
            db = new QLDbInterface(Mandant.DbInfo, Mandant);
            long AllocatedFilesystemBytes;
            AllocatedFilesystemBytes = db.UsedSpace;
            // This is the first read of totalBytes, so it queries the database and caches the
            // size. Free space is that size minus the used bytes, e.g. 1030 − 980 = 50. It is
            // written to the field directly, bypassing the setter's checks.
            _totalFreeBytes = Convert.ToUInt64(Convert.ToDecimal(totalBytes) - Convert.ToDecimal(AllocatedFilesystemBytes));
            Mandant.SpeicherGesamt = totalBytes / 1024.0d / 1024.0d;
            Mandant.SpeicherBelegt = AllocatedFilesystemBytes / 1024.0d / 1024.0d;
            // Adds "\" and the library folders to FS. GetRootEntry and every path lookup depend on
            // these entries.
            CreateRootEntry(this, Mandant.Bibliotheken);
            Cache = DatenCache.GetCache(db, this);
            // MountAsNetworkworkDrive picks the storage type; only the virtual-disk type gets the
            // extra characteristics value.
            if (MountAsNetworkworkDrive)
                cbfs.StorageType = CBFS_Connect.CBStorageType.stDisk;
            else
            {
                cbfs.StorageType = CBFS_Connect.CBStorageType.stVirtualDisk;
                cbfs.StorageCharacteristics = 49168;
            }

            cbfs.FileSystemName = "QDriveFS";
            cbfs.CallAllOpenCloseCallbacks = true;
            cbfs.CaseSensitiveFileNames = false;
            cbfs.MetaDataCacheEnabled = false; // Caching durch G-plugin bzw/u.a. im Explorer des lokalen Systems führt zu Zugriff wann immer...
            // With callbacks unserialized and parallel processing on, handlers can run at the same
            // time. The FS, entry and child-list locks in the handlers serialize access to the
            // shared tree.
            cbfs.SerializeCallbacks = false;
            cbfs.ParallelProcessingAllowed = true;
            cbfs.ChangeTimeAttributeSupported = true;

            // Set the number of threads to create in the thread pool:
            long Value;
            {
                var withBlock = Process.GetCurrentProcess().ProcessorAffinity;
                Value = withBlock.ToInt64();
            }

            // These six mask-and-shift steps add neighbouring bit groups of growing width (1, 2,
            // 4, 8, 16 and 32 bits). They leave in Value the number of set bits in the affinity
            // mask, that is, the number of processors the process may run on.
            Value = unchecked((Value & 6148914691236517205L) + ((Value & -6148914691236517206L) >> 1));
            Value = unchecked((Value & 3689348814741910323L) + ((Value & -3689348814741910324L) >> 2));
            Value = unchecked((Value & 506381209866536711L) + ((Value & 8102099357864587376L) >> 4));
            Value = unchecked((Value & 4222189076152335L) + ((Value & 1080880403494997760L) >> 8));
            Value = unchecked((Value & 133143986207L) + ((Value & 8725724280061952L) >> 16));
            Value = unchecked((Value & 63L) + ((Value & 270582939648L) >> 32));
            // Allows one worker per usable processor, capped by ProcessorCount, plus one. An
            // affinity mask of 0b1111 counts 4, and with eight logical processors the maximum
            // becomes min(4, 8) + 1 = 5.
            Value = unchecked(Math.Min(Value, Environment.ProcessorCount) + 1L);
            cbfs.MinWorkerThreadCount = 1;
            cbfs.MaxWorkerThreadCount = unchecked((uint)Value);

            // File size and read/write block size are both capped at int.MaxValue bytes.
            cbfs.MaxFileSize = 2147483647L;
            cbfs.MaxReadWriteBlockSize = 2147483647;
            // Each driver event goes to a method of this class. CreateFile and OpenFile both end
            // in createOrOpenFile, while Unmount and StorageEjected both end in UnMountMandant.
            cbfs.OnCanFileBeDeleted = CanFileBeDeleted;
            cbfs.OnCleanupFile = CleanupFile;
            cbfs.OnCloseDirectoryEnumeration = CloseDirectoryEnumeration;
            cbfs.OnCloseFile = CloseFile;
            cbfs.OnCreateFile = CreateFile;
            cbfs.OnDeleteFile = DeleteFile;
            cbfs.OnEnumerateDirectory = EnumerateDirectory;
            cbfs.OnFlushFile = FlushFile;
            cbfs.OnGetFileInfo = GetFileInfo;
            cbfs.OnGetVolumeId = GetVolumeId;
            cbfs.OnGetVolumeLabel = GetVolumeLabel;
            cbfs.OnGetVolumeSize = GetVolumeSize;
            cbfs.OnIsDirectoryEmpty = IsDirectoryEmpty;
            cbfs.OnMount = Mount;
            cbfs.OnOpenFile = OpenFile;
            cbfs.OnRenameOrMoveFile = RenameOrMoveFile;
            cbfs.OnSetAllocationSize = SetAllocationSize;
            cbfs.OnSetEndOfFile = SetEndOfFile;
            cbfs.OnSetFileAttributes = SetFileAttributes;
            cbfs.OnFsctl = Fsctl;
            cbfs.OnSetValidDataLength = SetValidDataLength;
            cbfs.OnSetVolumeLabel = SetVolumeLabel;
            cbfs.OnStorageEjected = StorageEjected;
            cbfs.OnUnmount = Unmount;
            cbfs.OnWriteFile = WriteFile;
            cbfs.OnReadFile = ReadFile;
        }

        /// <summary>
        /// Creates the storage on the first call only, then adds the mounting point with
        /// ManualUnmountMountingFlag always ORed in. It must run before MountDrive, which does
        /// nothing until Initialized is true.
        /// </summary>
        public void AddMountPoint(string Path, uint Flags)
        {
            if (!Initialized)
            {
                cbfs.CreateStorage();
                Initialized = true;
            }

            cbfs.AddMountingPoint(Path, Flags | ManualUnmountMountingFlag, null);
        }

        /// <summary>
        /// Mounted is set before MountMedia. If MountMedia throws, the flag therefore stays true,
        /// and Close will still try to delete the mounting point.
        /// </summary>
        public void MountDrive()
        {
            if (Initialized & !Mounted)
            {
                Mounted = true;
                cbfs.MountMedia(0);
            }
        }

        /// <summary>
        /// Runs UnmountMedia on a background task, so the caller does not wait. On failure the
        /// error is logged and Mandant.IsMounting is reset, while Mounted and Initialized stay as
        /// they were.
        /// </summary>
        public void UnMountDrive(string MountPoint)
        {
            if (Mounted)
            {
                Task.Run(() =>
                {
                    Thread.CurrentThread.Name = "Priletra.drive.UnMountDriveThread";
                    try
                    {
                        cbfs.UnmountMedia(true);
                    }
                    catch (Exception ex)
                    {
                        Log.AddLogEntry("Couldn't unmount Media: ", ex);
                        Mandant.IsMounting = false;
                    }
                });
            }
        }

        /// <summary>
        /// Driver callback that hands over to UnMountMandant, the same teardown StorageEjected
        /// runs.
        /// </summary>
        protected void Unmount(CBFSConnect Sender)
        {
            UnMountMandant();
        }

        /// <summary>
        /// Detaches in reverse order of setup: the first mounting point goes first, then the
        /// storage. Each step logs its own failure and carries on. The flags are reset even after a
        /// failure, so a second call does nothing.
        /// </summary>
        public void Close()
        {
            if (Initialized)
            {
                if (Mounted)
                {
                    try
                    {
                        cbfs.DeleteMountingPoint(0);
                    }
                    catch (Exception ex)
                    {
                        Log.AddLogEntry($"Error Eject-Disk: {ex}");
                    }

                    Mounted = false;
                }

                try
                {
                    cbfs.DeleteStorage();
                }
                catch (Exception ex)
                {
                    Log.AddLogEntry($"Error Eject-Disk: {ex}");
                }

                Initialized = false;
            }
        }

        /// <summary>
        /// Setting this writes or removes per-drive entries under
        /// HKCU\Software\Classes\Applications\Explorer.exe\Drives\&lt;letter&gt;. When true,
        /// DefaultIcon points to the hidden icon file on the drive itself and DefaultLabel is set
        /// to Bezeichnung. When false, both subkeys are deleted, and then the letter key too if
        /// nothing is left in it. The getter only reports the last value set.
        /// </summary>
        public bool ShowDriveIcon
        {
            get => _ShowDriveIcon;

            set
            {
                _ShowDriveIcon = value;
                Microsoft.Win32.RegistryKey DrivesKey;
                Microsoft.Win32.RegistryKey DriveKey;
                Microsoft.Win32.RegistryKey DefaultIconKey;
                Microsoft.Win32.RegistryKey LabelKey;
                {
                    var withBlock = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes", true);
                    DrivesKey = withBlock.CreateSubKey("Applications").CreateSubKey("Explorer.exe").CreateSubKey("Drives");
                }

                // The key name is the upper-cased first character of RootPath: "p:\" gives "P". A
                // longer folder path would still contribute only its first character.
                DriveKey = DrivesKey.CreateSubKey(RootPath.ToUpper().Substring(0, 1));
                DefaultIconKey = DriveKey.CreateSubKey("DefaultIcon");
                LabelKey = DriveKey.CreateSubKey("DefaultLabel");
                if (value)
                {
                    // Path.Combine("P:\", "_icon_\icon.ico") gives "P:\_icon_\icon.ico", the file
                    // CreateRootEntry adds to FS.
                    DefaultIconKey.SetValue("", Path.Combine(RootPath, "_icon_\\icon.ico"));
                    LabelKey.SetValue("", Bezeichnung);
                }
                else
                {
                    // Path.GetFileName on a registry key name returns its last part, e.g.
                    // "DefaultIcon", which is the name DeleteSubKeyTree expects relative to
                    // DriveKey.
                    DriveKey.DeleteSubKeyTree(Path.GetFileName(DefaultIconKey.Name));
                    DriveKey.DeleteSubKeyTree(Path.GetFileName(LabelKey.Name));
                    // The letter key is removed only when it holds no values and no subkeys, so
                    // anything else stored under the same letter survives.
                    if (!DriveKey.GetValueNames().Any() && DriveKey.SubKeyCount == 0)
                        DrivesKey.DeleteSubKey(Path.GetFileName(DriveKey.Name));
                }
            }
        }

        /// <summary>
        /// Mounts a client on a background task. It trims a drive-root mount point, builds the file
        /// system, publishes it as Mandant.Root, writes the icon registry entries, adds the
        /// mounting point and mounts. Any failure is logged, shown in an error dialog on the UI
        /// thread, and followed by cleanup.
        /// </summary>
        public static void MountMandant(MandantViewModel Mandant)
        {
            System.Threading.Tasks.Task.Run(() =>
                {
                    System.Threading.Thread.CurrentThread.Name = "Priletra.drive.MountClientThread";
                    var Path = Mandant.MountPoint;
                    // Only a three-character path loses its last character: "P:\" becomes "P:",
                    // while "C:\Mounts\x" is kept as it is.
                    Path = Path.Length == 3 ? Path.Substring(0, 2) : Path;
                    try
                    {
                        var Root = new QLCBFileSystem(Mandant);
                        Mandant.Root = Root;
                        Root.ShowDriveIcon = true;
                        // A network drive on a drive letter gets a MountPoints2 label entry and a
                        // mount-point string of the form "path;Priletra.drive;label". Both use the
                        // same AsFilenameName form of the label so they match.
                        if (Path.Length <= 3 && Root.MountAsNetworkworkDrive)
                        {
                            Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion", true).CreateSubKey("Explorer").CreateSubKey("MountPoints2").CreateSubKey($"##Priletra.drive#{QLEnumerations.AsFilenameName(Root.Bezeichnung)}").SetValue("_LabelFromReg", QLEnumerations.AsFilenameName(Root.Bezeichnung));
                            Root.AddMountPoint($"{Path};Priletra.drive;{QLEnumerations.AsFilenameName(Root.Bezeichnung)}", NetworkDriveMountingFlags);
                        }
                        else
                            Root.AddMountPoint(Path, Path.Length < 3 && Root.MountAsNetworkworkDrive ? NetworkDriveMountingFlags : 0);
                        // This runs only when AddMountPoint did not throw, so Initialized is set
                        // and MountDrive really mounts. Mandant.Mounted and DriveAdded run only
                        // after MountDrive returns.
                        Root.MountDrive();
                        Mandant.Log.AddLogEntry("Mounting drive successfull.");
                        Mandant.Mounted();
                        APIFunctions.DriveAdded(Mandant.MountPoint);
                    }
                    catch (Exception ex)
                    {
                        Mandant.Log.AddLogEntry("Mounting drive error:", ex);

                        // Before the dialog is queued, the database name and the encrypted user
                        // name are stored in Msg.
                        Msg.DbName = Mandant.DbInfo.Databasename;
                        Msg.Username = Crypto.Encrypt(Mandant.UserName);
                        Msg.LoginName = Crypto.Encrypt(Mandant.UserName);
                        // The dialog is queued on the application dispatcher because this code
                        // runs on a worker task. BeginInvoke does not wait, so the cleanup below
                        // runs before the user answers.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            DialogModern.Error(ex, new[] { new DevExpress.Mvvm.UICommand(DialogResult.Ok, "Ok", (DevExpress.Mvvm.ICommand<System.ComponentModel.CancelEventArgs>)null, true, true) }, $"Priletra.drive - {Mandant.MountPoint}", "Unerwarteter Fehler", $"Das Laufwerk {Mandant.MountPoint} konnte nicht aktiviert werden, schauen sie In die Details für eine bessere Fehleranalyse.", DialogIcons.ErrorMsg, DialogResult.Ok);
                        }));
                        // Mandant.Root is set right after construction, so a failed mount
                        // still runs the full unmount cleanup; a failed construction leaves no
                        // root, and only the mounting state is reset.
                        if (Mandant.Root != null)
                            Mandant.Root.UnMountMandant();
                        else
                            Mandant.UnMounted();
                    }
                });
        }

        /// <summary>
        /// Tears down in this order: Close detaches the storage, DriveRemoved announces the
        /// removal, ShowDriveIcon false removes the registry entries, Mandant.Root is cleared, and
        /// Dispose saves the cache. A failure is logged and rethrown, and Mandant.UnMounted runs in
        /// every case through finally.
        /// </summary>
        public void UnMountMandant()
        {
            try
            {
                Close();
                APIFunctions.DriveRemoved(RootPath);
                ShowDriveIcon = false;
                Mandant.Root = null;
                Dispose(); // save cache at least
                Log.AddLogEntry("Unmounting drive successfull.");
            }
            catch (Exception ex)
            {
                Log.AddLogEntry("Unmounting drive error:", ex);

                throw ex;
            }
            finally
            {
                Mandant.UnMounted();
            }
        }

        /// <summary>
        /// Öffnet die Datei oder das Verzeichnis
        /// </summary>
        /// <param name="filename">Name der Datei bzw. des Directorys</param>
        /// <param name="share">Art der Freigabe</param>
        /// <param name="access">In welcher Art geöffnet werden soll.</param>
        /// <returns>0 = erfolgreich, sonst der Fehlercode</returns>
        /// <remarks></remarks>
        public uint GetEntry(string filename, ref QLEntry Entry, System.IO.FileAccess access = 0, System.IO.FileShare share = System.IO.FileShare.Read | System.IO.FileShare.Write | System.IO.FileShare.Delete)
        {
            // Looks filename up by its lower-cased key and returns CBFS_ERROR_SUCCESS in most
            // cases, including when nothing is found. Callers must check whether Entry is still
            // null. Access denied is returned only for a library entry, other than the root, whose
            // HasRight fails.
            lock (FS)
            {
                // A request for QLEntry.ErrorFilename inside a folder is answered by that folder's
                // GetError. For "\docs\" + ErrorFilename, the entry under "\docs" is asked. If it
                // supplies nothing, the normal lookup follows.
                if (filename.EndsWith("\\" + QLEntry.ErrorFilename))
                {
                    var QLEFolder = Path.GetDirectoryName(filename);
                    if (!string.IsNullOrWhiteSpace(QLEFolder))
                        if (FS.ContainsKey(QLEFolder.ToLower()))
                            if (FS[QLEFolder.ToLower()].GetError(ref Entry))
                                return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
                }

                if (FS.ContainsKey(filename.ToLower()))
                {
                    // A key whose entry now carries a different path is stale. It is dropped, a
                    // removal is reported when storage is present, and success is returned with
                    // Entry as passed in, so the caller treats the name as missing.
                    if (FS[filename.ToLower()].Pfad.ToLower() != filename.ToLower())
                    {
                        FS.Remove(filename.ToLower());
                        if (cbfs.StoragePresent)
                        {
                            cbfs.NotifyDirectoryChange(filename, CBFS_Connect.CBNotifyFileAction.naRemoved, false);
                        }

                        return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
                    }

                    Entry = FS[filename.ToLower()];
                    // The root "\" skips this right check even when it is itself a QLLibEntry,
                    // which CreateRootEntry makes it when there is a single library.
                    if (filename != "\\" && Entry is QLLibEntry && !((QLLibEntry)Entry).HasRight())
                        return (uint)ErrorCodes.CBFS_ERROR_ACCESS_DENIED;
                    Entry.AccessDenied(access);
                    // Directories always register full sharing, whatever share mode was asked for;
                    // files register the requested mode.
                    if (Entry.IsDirectory)
                    {
                        Entry.AddShare(System.IO.FileShare.Read | System.IO.FileShare.Write | System.IO.FileShare.Delete);
                    }
                    else
                        Entry.AddShare(share);
                    // AddZugriff is called only for a non-zero access. Lookups that pass the
                    // default 0, such as parent and info queries, skip it.
                    if (access > 0)
                        Entry.AddZugriff();
                    return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
                }

                return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
            }
        }

        /// <summary>
        /// Builds the top of the tree in FS. With exactly one library that has an ID, the root
        /// itself becomes a QLLibEntry for it. Otherwise a QLRootEntry gets one child per usable
        /// library. The hidden "_icon_" folder with "icon.ico" is added in both cases.
        /// Dictionary.Add throws on a duplicate key, so two libraries whose names give the same
        /// lower-cased path make construction fail.
        /// </summary>
        public void CreateRootEntry(QLCBFileSystem dir, IEnumerable<BibliothekViewModel> Kategorien)
        {
            lock (FS)
            {
                var Pfad = @"\";
                QLEntry Root;
                // The count ignores libraries without an ID. One library with an ID plus any
                // number without one still takes this branch, and Single below picks the one with
                // the ID.
                if (Kategorien.Where(x => x.ID is not null).Count() == 1)
                {
                    Root = new QLLibEntry(this, Pfad)
                    {
                        Attribute = System.IO.FileAttributes.Directory | System.IO.FileAttributes.System | System.IO.FileAttributes.Device | System.IO.FileAttributes.Offline,
                        ID = Kategorien.Single(x => x.ID.HasValue).ID,
                        Pfad = Pfad
                    };
                    FS.Add(Pfad.ToLower(), Root);
                }
                else
                {
                    Root = new QLRootEntry(this, Pfad)
                    {
                        Attribute = System.IO.FileAttributes.Directory | System.IO.FileAttributes.System | System.IO.FileAttributes.Device | System.IO.FileAttributes.Offline,
                        Pfad = Pfad
                    };
                    FS.Add(Pfad.ToLower(), Root);

                    foreach (var Kategorie in Kategorien.ToArray())
                    {
                        // Ordinary libraries (Bibliotheksart None) need an ID and a non-blank
                        // AsFilenameName form of their name, which becomes the folder name. All
                        // others become QLSpecialLibEntry folders named by the raw _Bezeichnung,
                        // with no ID check.
                        if (Kategorie.Bibliotheksart == QLEnumerations.InterneBibliotheksarten.None)
                        {
                            if ((Kategorie.ID is not null) && !string.IsNullOrWhiteSpace(QLEnumerations.AsFilenameName(Kategorie._Bezeichnung)))
                            {
                                var FilenameName = QLEnumerations.AsFilenameName(Kategorie._Bezeichnung);
                                // Path.Combine("\", "Docs") gives "\Docs", which is stored under
                                // the key "\docs".
                                QLLibEntry Directory = new(dir, FilenameName)
                                {
                                    IsDirectory = true,
                                    Pfad = Path.Combine(Pfad, FilenameName),
                                    ID = Kategorie.ID,
                                    Parent = Root
                                };
                                lock (Root.Children)
                                    Root.Children.Add(Directory);
                                FS.Add(Directory.Pfad.ToLower(), Directory);
                            }
                        }
                        else
                        {
                            QLSpecialLibEntry Directory = new(dir, Root, null, (int)Kategorie.Bibliotheksart, Kategorie._Bezeichnung, Kategorie.SpecialLibType, QLSpecialLibEntry.LibEntryType.BaseEntry)
                            {
                                IsDirectory = true,
                                Pfad = Path.Combine(Pfad, Kategorie._Bezeichnung),
                                Parent = Root
                            };
                            lock (Root.Children)
                                Root.Children.Add(Directory);
                            FS.Add(Directory.Pfad.ToLower(), Directory);
                        }
                    }
                }

                // The icon folder is not added to the root's Children. It is reached by its path,
                // as in the registry entry ShowDriveIcon writes, but it is not linked below the
                // root.
                iconFolder = new QLRootEntry(dir, "_icon_")
                {
                    Pfad = Path.Combine(Pfad, "_icon_"),
                    IsHidden = true
                };
                FS.Add(iconFolder.Pfad.ToLower(), iconFolder);
                // Data and Length come from the static IconData, which must be non-null at this
                // point.
                var IconFile = new QLDataEntry(dir, "icon.ico")
                {
                    Pfad = Path.Combine(Pfad, "_icon_\\icon.ico"),
                    Data = IconData,
                    Length = IconData.Length,
                    IsHidden = true
                };
                FS.Add(IconFile.Pfad.ToLower(), IconFile);
                iconFolder.Children.Add(IconFile);
            }
        }

        /// <summary>
        /// Returns the entry for filename, creating it below an existing parent when the key is
        /// missing or stale. Creation needs a parent that has an ID and is not read-only. A
        /// directory is created in the database at once, and a file only in memory, flagged as new
        /// and cached. An existing entry is reused after its AccessDenied check. In every
        /// successful case the share is registered, and AddZugriff is called for a non-zero access.
        /// </summary>
        public uint GetOrCreateEntry(string ProcessName, QLCBFileSystem dir, string filename, ref QLEntry Entry, System.IO.FileAccess access = 0, System.IO.FileShare share = System.IO.FileShare.Read | System.IO.FileShare.Write | System.IO.FileShare.Delete, bool IsDirectory = false)
        {
            lock (FS)
            {
                // The same staleness rule as in GetEntry applies: a key whose entry has another
                // path counts as missing. It is dropped and reported as removed before a fresh
                // entry is created under that path.
                if (!(FS.ContainsKey(filename.ToLower())) || FS[filename.ToLower()].Pfad.ToLower() != filename.ToLower())
                {
                    if (FS.ContainsKey(filename.ToLower()))
                    {
                        FS.Remove(filename.ToLower());
                        if (cbfs.StoragePresent)
                        {
                            cbfs.NotifyDirectoryChange(filename, CBFS_Connect.CBNotifyFileAction.naRemoved, false);
                        }
                    }

                    var name = Path.GetFileName(filename);
                    var Pfad = Path.GetDirectoryName(filename);
                    QLEntry Parent = null;
                    // The parent key is the lower-cased directory part: "\Docs\a.txt" looks for
                    // "\docs". A missing parent gives PATH_NOT_FOUND, and nothing is added.
                    if (!string.IsNullOrWhiteSpace(Pfad))
                        if (FS.ContainsKey(Pfad.ToLower()))
                            Parent = FS[Pfad.ToLower()];
                    if (Parent == null)
                        return (uint)ErrorCodes.CBFS_ERROR_PATH_NOT_FOUND;

                    if (!Parent.ID.HasValue || Parent.ReadonlyRight())
                        return (uint)ErrorCodes.CBFS_ERROR_ACCESS_DENIED;
                    else if (IsDirectory)
                    {
                        // A new folder gets its database record through CreateDirectory, which is
                        // passed the process name. A false result returns CANNOT_MAKE before
                        // anything is linked or added to FS.
                        Entry = new QLDbEntry(dir, name) { Pfad = filename, IsDirectory = true };
                        if (!(dir.db.CreateDirectory(Parent, Entry, ProcessName)))
                            return (uint)ErrorCodes.CBFS_ERROR_CANNOT_MAKE;
                    }
                    else
                    {
                        // isOfficeFlö is set for eight-character names matching
                        // TempExcelFileRegEx, for names starting with "~$" or ending in ".laccdb",
                        // and for ".tmp" names matching one of the four patterns. Because && binds
                        // tighter than ||, the ".tmp" test guards only the last group. "1A2B3C4D",
                        // "~$Report.docx" and "pubA1B2.tmp" are flagged; "notes.tmp" is not.
                        Entry = new QLDbEntry(dir, name) { Pfad = filename, IsDirectory = false, IsCached = true, NewEntry = true, isOfficeFlö = (name.Length == 8 && TempExcelFileRegEx.IsMatch(name)) || name.StartsWith("~$") || name.EndsWith(".laccdb") || name.ToLower().EndsWith(".tmp") && (TempPublFileRegEx.IsMatch(name) || TempWordFileRegEx.IsMatch(name) || TempExcelFileRegEx.IsMatch(name) || TempTmpFileRegEx.IsMatch(name)) };
                    }

                    // The entry is linked to its parent and added to FS only after every check has
                    // passed, so a refused creation leaves the tree unchanged.
                    Entry.Parent = Parent;
                    lock (Entry.Parent.Children)
                        Entry.Parent.Children.Add(Entry);
                    Entry.FileName = name;
                    FS.Add(Entry.Pfad.ToLower(), Entry);
                }
                else
                {
                    // Here the key exists and its entry carries the same path, so the existing
                    // entry is returned after its AccessDenied check.
                    Entry = FS[filename.ToLower()];
                    Entry.AccessDenied(access);
                }
                Entry.AddShare(share);
                if (access > 0)
                    Entry.AddZugriff();
                return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
            }
        }

        /// <summary>
        /// Answers whether filename could be removed, without removing it. The entry must be
        /// writable and pass HasRight, and an exclusive share is registered before the answer. With
        /// ForceRemove on a directory, each child is checked without ForceRemove, so grandchildren
        /// are not examined, and a failing child takes the exclusive share back off. A missing key
        /// gives false; after true, the exclusive share stays registered.
        /// </summary>
        public bool CanRemoveEntry(string filename, bool ForceRemove = false)
        {
            lock (FS)
            {
                if (FS.ContainsKey(filename.ToLower()))
                {
                    var Entry = FS[filename.ToLower()];
                    lock (Entry)
                    {
                        lock (Entry.ZugriffSync)
                        {
                            if (Entry.IsReadOnly || !Entry.HasRight())
                                return false;
                            Entry.AddShare(System.IO.FileShare.None);
                        }

                        if (ForceRemove && Entry.IsDirectory)
                        {
                            if (Entry.ChildrenArray == null)
                                return false;

                            foreach (var c in Entry.ChildrenArray)
                            {
                                // Each child path is built from the parent path and the child's
                                // FileName, e.g. "\docs" and "a.txt" give "\docs\a.txt". The
                                // recursive call locks FS again on the same thread, which Monitor
                                // locks allow.
                                if (!CanRemoveEntry(filename + @"\" + c.FileName))
                                {
                                    Entry.RemoveShare(System.IO.FileShare.None);
                                    return false;
                                }
                            }
                        }

                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Removes filename from the entry tree, FS and the cache after the same rights check
        /// CanRemoveEntry makes. A missing key counts as success. When Entry.Remove reports
        /// failure, the user is asked whether to delete the contents. Yes repeats the call with
        /// ForceRemove; no leaves everything in place and still returns success.
        /// </summary>
        public uint RemoveEntry(string filename, bool ForceRemove = false)
        {
            lock (FS)
            {
                if (FS.ContainsKey(filename.ToLower()))
                {
                    var Entry = FS[filename.ToLower()];
                    lock (Entry)
                    {
                        lock (Entry.ZugriffSync)
                        {
                            if (Entry.IsReadOnly || !Entry.HasRight())
                                return (uint)ErrorCodes.CBFS_ERROR_ACCESS_DENIED;
                            Entry.AddShare(System.IO.FileShare.None);
                        }

                        if (ForceRemove && Entry.IsDirectory)
                        {
                            if (Entry.ChildrenArray == null)
                                return (uint)ErrorCodes.CBFS_ERROR_PATH_NOT_FOUND;

                            foreach (var c in Entry.ChildrenArray)
                            {
                                // Children are removed without ForceRemove, so a subdirectory that
                                // still has contents raises its own question through the branch
                                // below.
                                var result = RemoveEntry(filename + @"\" + c.FileName, false);
                                if (result != (uint)ErrorCodes.CBFS_ERROR_SUCCESS)
                                {
                                    Entry.RemoveShare(System.IO.FileShare.None);
                                    return result;
                                }
                            }
                        }

                        if (!Entry.Remove())
                        {
                            // Verzeichnis nicht leer.
                            Entry.RemoveShare(System.IO.FileShare.None);
                            // MessageBoxOptions.ServiceNotification shows the box on the active
                            // desktop without an owner window, and the call waits for the answer.
                            var result = MessageBox.Show("Der Verzeichnisbaum enthält noch Dateien, sollen diese mit gelöscht werden?", "Verzeichnis löschen?", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No, MessageBoxOptions.ServiceNotification);
                            if (result == MessageBoxResult.Yes)
                                return RemoveEntry(filename, true);
                            else
                            {
                                // When the user declines, the parent folder is reported as changed
                                // after 200 ms. Its full path is RootPath joined with the parent's
                                // Pfad minus the leading backslash: "P:\" and "\Docs" give
                                // "P:\Docs".
                                Task.Run(() =>
                                {
                                    Thread.CurrentThread.Name = "Priletra.drive.WaitForPathChangedThread";
                                    Thread.Sleep(200);
                                    APIFunctions.PathChanged(Path.Combine(RootPath, Entry.Parent.Pfad.Substring(1)));
                                });
                                return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
                            }
                        }

                        if (Entry.Parent != null)
                        {
                            lock (Entry.Parent.Children)
                                Entry.Parent.Children.Remove(Entry);
                        }

                        // After unlinking, the removal is reported at once and again from a task
                        // 200 ms later; Cache.Removed gets the entry in between.
                        FS.Remove(filename.ToLower());
                        if (cbfs.StoragePresent)
                            cbfs.NotifyDirectoryChange(filename, CBFS_Connect.CBNotifyFileAction.naRemoved, false);
                        Cache.Removed(Entry);
                        Task.Run(() =>
                        {
                            Thread.CurrentThread.Name = "Priletra.drive.WaitForPathChangedThread";
                            Thread.Sleep(200);
                            if (cbfs.StoragePresent)
                                cbfs.NotifyDirectoryChange(Entry.Pfad, CBFS_Connect.CBNotifyFileAction.naRemoved, false);
                        });
                    }

                    return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
                }

                return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
            }
        }

        /// <summary>
        /// Renames or moves filename to newname. Only QLDbEntry entries can move; any other type
        /// gives ACCESS_DENIED. Renames between a temporary-file name (per the regex fields) and a
        /// normal name get special handling, so content written to a temporary file can end up in
        /// the entry already known under the real name. Every other rename takes the general path,
        /// which moves a database entry when its parent changes and then re-keys the entry and all
        /// keys below it.
        /// </summary>
        public uint MoveEntry(string filename, string newname, bool replace, QLFileAccessBuffer buffer = null)
        {
            try
            {
                lock (FS)
                {
                    if (FS.ContainsKey(filename.ToLower()))
                    {
                        // An existing target is removed first when replace is set. Otherwise
                        // ALREADY_EXISTS is returned and nothing changes.
                        if (FS.ContainsKey(newname.ToLower()))
                        {
                            if (replace)
                                RemoveEntry(newname);
                            else
                                return (uint)ErrorCodes.CBFS_ERROR_ALREADY_EXISTS;
                        }

                        var Entry = FS[filename.ToLower()];
                        lock (Entry)
                        {
                            if (Entry is QLDbEntry dbentry)
                            {
                                var name = Path.GetFileName(filename);
                                var newfilename = Path.GetFileName(newname);
                                // isOldOfficeFlo classifies the source name and isNewOfficeFlo the
                                // target name. The temporary-file handling below runs only when
                                // the two differ.
                                var isOldOfficeFlo = (filename.ToLower().EndsWith(".tmp")
                                                      && (TempWordFileRegEx.IsMatch(name) || TempPublFileRegEx.IsMatch(name)))
                                                      || filename.StartsWith("~$")
                                                      || TempExcelFileRegEx.IsMatch(name);
                                var isNewOfficeFlo = newname.ToLower().EndsWith(".tmp")
                                                     && (TempWordFileRegEx.IsMatch(newfilename)
                                                         || TempExcelFileRegEx.IsMatch(newfilename)
                                                         || TempPublFileRegEx.IsMatch(newfilename)
                                                         || TempTmpFileRegEx.IsMatch(newfilename));

                                if (isOldOfficeFlo != isNewOfficeFlo)
                                {
                                    if (isOldOfficeFlo)
                                    {
                                        var newpath = Path.GetDirectoryName(newname);
                                        var directory = FS[newpath.ToLower()];
                                        // Looks for an entry that recorded newname as its
                                        // WordPfad, which the branch further down sets when a
                                        // normal file is renamed to a temporary name. If one
                                        // exists, that entry takes this entry's data and length
                                        // and is stored under newname, so the entry known under
                                        // the real name carries the new content. The moved entry's
                                        // own key is removed.
                                        var pair = FS.FirstOrDefault(x => x.Value is QLDbEntry dbe && dbe.WordPfad == newname.ToLower());
                                        if (pair.Value is not null)
                                        {
                                            var source = pair.Value;
                                            lock (source)
                                            {
                                                if (source is null)
                                                {
                                                    dbentry.Pfad = newname;
                                                    dbentry.FileName = Path.GetFileName(newname);
                                                    var olddata = dbentry.Data;
                                                    dbentry.isOfficeFlö = false;
                                                    var Inhalt = dbentry.Data;
                                                    dbentry.Data = olddata;
                                                    FS.Remove(filename.ToLower());
                                                    FS.Add(dbentry.Pfad.ToLower(), dbentry);
                                                    if (cbfs.StoragePresent)
                                                    {
                                                        cbfs.NotifyDirectoryChange(filename, CBFS_Connect.CBNotifyFileAction.naRemoved, false);
                                                        cbfs.NotifyDirectoryChange(dbentry.Pfad, CBFS_Connect.CBNotifyFileAction.naAdded, false);
                                                    }
                                                    Cache.PathChanged(dbentry);
                                                }
                                                else
                                                {
                                                    // source takes over the content and the name, and
                                                    // dbentry is placed under pair.Key before the
                                                    // newname key is set to source. When pair.Key equals
                                                    // newname in lower case, the second assignment
                                                    // replaces the first.
                                                    var olddata = source.Data;
                                                    source.Length = dbentry.Length;
                                                    source.Data = dbentry.Data;
                                                    source.Pfad = newname;
                                                    source.FileName = Path.GetFileName(newname);
                                                    dbentry.FileName = Path.GetFileName(pair.Key);
                                                    FS[pair.Key.ToLower()] = dbentry;
                                                    FS[newname.ToLower()] = source;
                                                    FS.Remove(filename.ToLower());
                                                    if (cbfs.StoragePresent)
                                                    {
                                                        cbfs.NotifyDirectoryChange(filename, CBFS_Connect.CBNotifyFileAction.naRemoved, false);
                                                        cbfs.NotifyDirectoryChange(newname, CBFS_Connect.CBNotifyFileAction.naModified, false);
                                                        cbfs.NotifyDirectoryChange(pair.Key, CBFS_Connect.CBNotifyFileAction.naModified, false);
                                                    }
                                                    Cache.PathChanged(source);
                                                }
                                            }

                                            return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
                                        }
                                        else if (dbentry.isOfficeFlö)
                                        {
                                            dbentry.Pfad = newname;
                                            dbentry.FileName = Path.GetFileName(newname);
                                            // Data is read before isOfficeFlö is cleared and
                                            // written back afterwards, so the content held while
                                            // the entry was flagged stays its data.
                                            var wasFlö = dbentry.Data;
                                            dbentry.isOfficeFlö = false;
                                            var Inhalt = dbentry.Data;
                                            dbentry.Data = wasFlö;
                                            FS.Remove(filename.ToLower());
                                            FS.Add(dbentry.Pfad.ToLower(), dbentry);
                                            if (cbfs.StoragePresent)
                                            {
                                                cbfs.NotifyDirectoryChange(filename, CBFS_Connect.CBNotifyFileAction.naRemoved, false);
                                                cbfs.NotifyDirectoryChange(dbentry.Pfad, CBFS_Connect.CBNotifyFileAction.naAdded, false);
                                            }
                                            Cache.PathChanged(dbentry);
                                            return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
                                        }
                                    }
                                    else
                                    {
                                        // Only one entry may point at a given original path, so
                                        // older entries with this WordPfad are cleared before this
                                        // one records filename.
                                        foreach (var open in FS.Values.OfType<QLDbEntry>().Where(x => x.WordPfad != null && x.WordPfad == filename.ToLower()).ToArray())
                                            open.WordPfad = null;
                                        dbentry.WordPfad = filename.ToLower();
                                        // FileName takes the temporary name, but Pfad is left
                                        // unchanged. The entry is therefore stored again under its
                                        // old key, where the WordPfad lookup above can find it.
                                        dbentry.FileName = Path.GetFileName(newname);
                                        FS.Remove(filename.ToLower());
                                        FS.Add(dbentry.Pfad.ToLower(), dbentry);
                                        if (cbfs.StoragePresent)
                                        {
                                            cbfs.NotifyDirectoryChange(filename, CBFS_Connect.CBNotifyFileAction.naRemoved, false);
                                            cbfs.NotifyDirectoryChange(dbentry.Pfad, CBFS_Connect.CBNotifyFileAction.naAdded, false);
                                        }
                                        Cache.PathChanged(dbentry);
                                        return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
                                    }
                                }
                            }
                            else
                                return (uint)ErrorCodes.CBFS_ERROR_ACCESS_DENIED;

                            // On the general path, when the parent folder changes, an entry that
                            // exists in the database (it has an ID and is not NewEntry) is moved
                            // there first. An entry held only in memory is just relinked.
                            var oldParentPath = Path.GetDirectoryName(filename);
                            var newParentPath = Path.GetDirectoryName(newname);
                            if (oldParentPath != newParentPath)
                            {
                                var destination = FS[newParentPath.ToLower()];
                                var source = Entry.Parent;
                                lock (destination)
                                {
                                    if (Entry.ID.HasValue && !dbentry.NewEntry)
                                    {
                                        var result = dbentry.Move(destination);
                                        if (result != (uint)ErrorCodes.CBFS_ERROR_SUCCESS)
                                        {
                                            if (result == (uint)ErrorCodes.CBFS_ERROR_PATH_NOT_FOUND)
                                            {
                                                // Reload Source Folder (Falls Mobiltelefon). Unter diesem Umständen sind Pfad und Verzeichnis nicht mehr synchron.
                                                Entry.Parent.Reload();
                                                APIFunctions.PathChanged(Path.Combine(RootPath, Entry.Parent.Pfad.Substring(1)));
                                            }
                                            // Any database error returns before the in-memory
                                            // links change, so the tree keeps the entry at its old
                                            // place.
                                            return result;
                                        }
                                    }

                                    // The child lists are updated under their own locks, old
                                    // parent first, while destination stays locked for the whole
                                    // relink.
                                    lock (source.Children)
                                        source.Children.Remove(Entry);
                                    Entry.Parent = destination;
                                    lock (destination.Children)
                                        destination.Children.Add(Entry);
                                }
                            }

                            // The entry's own path, name and key are updated before its
                            // descendants, because their new paths are built from Entry.Pfad.
                            Entry.Pfad = newname;
                            Entry.FileName = Path.GetFileName(newname);
                            FS.Remove(filename.ToLower());
                            FS.Add(Entry.Pfad.ToLower(), Entry);
                            if (cbfs.StoragePresent)
                            {
                                cbfs.NotifyDirectoryChange(filename, CBFS_Connect.CBNotifyFileAction.naRemoved, false);
                                cbfs.NotifyDirectoryChange(Entry.Pfad, CBFS_Connect.CBNotifyFileAction.naAdded, false);
                            }
                            Cache.PathChanged(Entry);

                            // Every key beginning with the old path is moved under the new one,
                            // shortest first. The prefix test includes the trailing backslash, so
                            // siblings such as "\a\b2" are not touched when "\a\b" is moved.
                            foreach (var key in FS.Keys.Where(x => x.ToLower().StartsWith(filename.ToLower() + "\\")).OrderBy(x => x.Length).ToArray())
                            {
                                var file = FS[key];
                                if (file != Entry)
                                {
                                    lock (file)
                                    {
                                        // When "\a\b" moves to "\x\b", the descendant "\a\b\c.txt"
                                        // keeps the tail after filename's length and becomes
                                        // "\x\b\c.txt".
                                        file.Pfad = Entry.Pfad + file.Pfad.Substring(filename.Length);
                                        FS.Remove(key);
                                        FS.Add(file.Pfad.ToLower(), file);
                                        if (cbfs.StoragePresent)
                                        {
                                            cbfs.NotifyDirectoryChange(key, CBFS_Connect.CBNotifyFileAction.naRemoved, false);
                                            cbfs.NotifyDirectoryChange(file.Pfad, CBFS_Connect.CBNotifyFileAction.naAdded, false);
                                        }
                                        Cache.PathChanged(file);
                                    }
                                }
                            }
                        }

                        return (uint)ErrorCodes.CBFS_ERROR_SUCCESS;
                    }

                    // A missing source name gives FILENAME_NOT_FOUND, unlike RemoveEntry, which
                    // treats a missing name as success.
                    return (uint)ErrorCodes.CBFS_ERROR_FILENAME_NOT_FOUND;
                }
            }
            catch (ECBFSConnectError ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception is passed to MainWindow.AddError with the source name and
                // reaches the driver as an ECBFSConnectError; CBFS errors pass through unchanged.
                MainWindow.AddError(Mandant, "Löschen: " + filename, 80, ex);
                throw new ECBFSConnectError($"Fehler beim Löschen: {filename}");
            }
        }

        /// <summary>
        /// Per-handle data: the share mode and the name of the process that opened the handle.
        /// createOrOpenFile pins one instance in HandleInfo.UserContext.
        /// </summary>
        public class HandlerData
        {
            public System.IO.FileShare Share;
            public string ProcessName;

            public HandlerData(System.IO.FileShare Share, string ProcessName)
            {
                this.Share = Share;
                this.ProcessName = ProcessName;
            }
        }

        /// <summary>
        /// Returns the name of the process behind the current request, or null when there is no
        /// sender or the lookup fails.
        /// </summary>
        private string GetProcessname(CBFSConnect Sender)
        {
            var tmp = string.Empty;
            if (Sender is not null && Sender.GetOriginatorProcessName(ref tmp))
                return tmp;
            else
                return null;
        }

        /// <summary>
        /// Erstellt eine neue bzw. öffnet eine existierende Datei
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="mode">Erstelle neu oder öffne vorhandene?</param>
        private void createOrOpenFile(CBFSConnect Sender, string FileName, uint DesiredAccess, uint FileAttributes, uint ShareMode, CBFileInfo FileInfo, CBHandleInfo HandleInfo, System.IO.FileMode mode)
        {
            // Shared body of CreateFile (CreateNew) and OpenFile (Open). It maps the requested
            // access, requires login below the top level, looks up the entry and its parent,
            // applies the mode, and on success pins the entry and a HandlerData for the handle.
            // Failures become an ECBFSConnectError carrying a CBFS error code, and every path
            // completes one log entry in finally.
            FastLogEntry Entry = null;
            try
            {
                // Bits from the first mask give Read and bits from the second give Write, and both
                // may be set. A request with neither is treated as Read.
                System.IO.FileAccess access = ((DesiredAccess & 0x20089u) != 0 ? System.IO.FileAccess.Read : 0) | ((DesiredAccess & 0xD0110u) != 0 ? System.IO.FileAccess.Write : 0);
                if (access == 0)
                    access = System.IO.FileAccess.Read;
                // ShareMode is cast directly, so its bits are taken as System.IO.FileShare values.
                var share = (System.IO.FileShare)ShareMode;

                // Begin Activation Of Single User System: Output of Log In Window, if file access is different from root folder
                var ProcessName = GetProcessname(Sender);
                // A backslash after the first character means the path lies below a top-level
                // folder: "\Docs" needs no login, "\Docs\a.txt" does. The hidden icon folder is
                // always exempt. Processes listed in LoginBlockedProcesses are refused outright at
                // this level.
                if (FileName.IndexOf("\\", 1) >= 0 && !FileName.ToLower().StartsWith(@"\_icon_"))
                {
                    if (LoginBlockedProcesses.Any(x => ProcessName.ToLower().EndsWith(x)) || !db.EnsureUserIsLoggedIn(true, $@"Die Anmeldung ist aufgrund des Zugriffs auf folgende Ressource erforderlich: {Path.Combine(RootPath + @"\", FileName.Substring(1))}", Mandant, ProcessName))
                        throw new ECBFSConnectError((uint)ErrorCodes.CBFS_ERROR_ACCESS_DENIED);
                }
                // End Activation Of Single User System

                Entry = Log.AddLogEntry("createOrOpen", FileName + "[kein Handle]", "Attributes: " + FileAttributes + "; Access: " + access + "(" + DesiredAccess + "); Share: " + share + "; Mode: " + mode);

                QLEntry Entry1 = null;
                // GetEntry returns success for a missing name, so a null Entry1 is the sign of
                // absence. The parent must then exist, or PATH_NOT_FOUND is thrown.
                uint result = GetEntry(FileName, ref Entry1, access, share);
                if (Entry1 == null)
                {
                    QLEntry Parent = null;
                    uint result2 = GetEntry(Path.GetDirectoryName(FileName), ref Parent);
                    if (result2 != (uint)ErrorCodes.CBFS_ERROR_SUCCESS)
                        throw new ECBFSConnectError("Fehler beim Öffnen der Datei: " + FileName + "(" + result2 + ")", result2);
                    if (Parent == null)
                        throw new ECBFSConnectError((uint)ErrorCodes.CBFS_ERROR_PATH_NOT_FOUND);
                }
                else if (Entry1.IsDirectory)
                    share = System.IO.FileShare.Read | System.IO.FileShare.Write | System.IO.FileShare.Delete; // because of no possible sharing a directory is shared on this access

                // CreateFile and OpenFile pass only CreateNew and Open. The Create, OpenOrCreate,
                // Append and Truncate cases apply only to other callers passing those modes.
                switch (mode)
                {
                    case System.IO.FileMode.Create:
                    case System.IO.FileMode.OpenOrCreate:
                    case System.IO.FileMode.Append:
                        {
                            // Create, OpenOrCreate and Append create a missing file. Create on an
                            // existing hidden entry is refused, so "\_icon_\icon.ico" cannot be
                            // overwritten this way.
                            if (Entry1 == null)
                                result = GetOrCreateEntry(ProcessName, this, FileName, ref Entry1, access, share);
                            else if (mode == System.IO.FileMode.Create && Entry1.IsHidden)
                                result = (uint)ErrorCodes.CBFS_ERROR_ACCESS_DENIED;
                            break;
                        }

                    case System.IO.FileMode.Open:
                    case System.IO.FileMode.Truncate:
                        {
                            if (Entry1 == null)
                            {
                                // The directory attribute chooses the error: PATH_NOT_FOUND for a
                                // missing folder, FILENAME_NOT_FOUND for a missing file.
                                if ((FileAttributes & (uint)System.IO.FileAttributes.Directory) != 0)
                                    result = (uint)ErrorCodes.CBFS_ERROR_PATH_NOT_FOUND;
                                else
                                    result = (uint)ErrorCodes.CBFS_ERROR_FILENAME_NOT_FOUND;
                            }

                            break;
                        }

                    case System.IO.FileMode.CreateNew:
                        {
                            // CreateNew creates a folder when the directory attribute is set and a
                            // file otherwise, and fails with ALREADY_EXISTS for any existing name.
                            if (Entry1 == null)
                                result = GetOrCreateEntry(ProcessName, this, FileName, ref Entry1, access, share, (FileAttributes & (uint)System.IO.FileAttributes.Directory) != 0);
                            else
                                result = (uint)ErrorCodes.CBFS_ERROR_ALREADY_EXISTS;
                            break;
                        }
                }

                // A success code without an entry is still reported as FILENAME_NOT_FOUND, so no
                // handle is opened on a null entry.
                if (Entry1 == null && result == (uint)ErrorCodes.CBFS_ERROR_SUCCESS)
                    result = (uint)ErrorCodes.CBFS_ERROR_FILENAME_NOT_FOUND;
                if (result != 0U)
                {
                    // On failure, RemoveZugriff is called on the entry found earlier, with the
                    // share that was registered for this open.
                    if (Entry1 != null)
                        Entry1.RemoveZugriff(share);
                    throw new ECBFSConnectError("Fehler beim Öffnen der Datei: " + FileName + " (" + ((ErrorCodes)result).ToString() + ")", result);
                }

                // GCHandle.Alloc keeps the entry, and below the HandlerData, alive while the
                // driver holds only the IntPtr. Each handle stays allocated until GCHandle.Free is
                // called on the handle recovered from that pointer.
                FileInfo.UserContext = GCHandle.ToIntPtr(GCHandle.Alloc(Entry1));
                Log.AddLogEntry(Entry, "createOrOpen", FileInfo, "Attributes: " + FileAttributes + "; Access: " + access + "(" + DesiredAccess + "); Share: " + share + "; Mode: " + mode);
                HandleInfo.UserContext = GCHandle.ToIntPtr(GCHandle.Alloc(new HandlerData(share, ProcessName)));
                Entry1.RemoveWhenFree = Entry1.RemoveWhenFree;
            }
            catch (ECBFSConnectError ex)
            {
                // If the failure came before the opening log entry existed, a new one is made from
                // FileInfo. Either way the error code and its name are logged before rethrowing.
                if (Entry is null)
                    Entry = Log.AddLogEntry("createOrOpenFile", FileInfo, $"ErrorCode: {ex.ErrorCode}({((ErrorCodes)ex.ErrorCode).ToString()})", ex);
                else
                {
                    Log.AddLogEntry(Entry, $"ErrorCode: {ex.ErrorCode}({((ErrorCodes)ex.ErrorCode).ToString()})", ex);
                }

                throw ex;
            }
            catch (Exception ex)
            {
                if (Entry is null)
                    Entry = Log.AddLogEntry("createOrOpenFile", FileInfo, "Details:", ex);
                else
                {
                    Log.AddLogEntry(Entry, ex);
                }

                // Unexpected exceptions also go to the client's error list and leave as an
                // ECBFSConnectError.
                MainWindow.AddError(Mandant, "Öffnen der Datei: " + FileName, 80, ex);
                throw new ECBFSConnectError("Fehler beim Öffnen der Datei: " + FileName);
            }
            finally
            {
                // Completes the log entry opened in the try or in a catch, on every path.
                Log.AddLogEntry(Entry);
            }
        }

        /// <summary>
        /// Driver callback for a new file or folder. It runs createOrOpenFile in CreateNew mode, so
        /// an existing name fails with ALREADY_EXISTS.
        /// </summary>
        private void CreateFile(CBFSConnect Sender, string FileName, uint DesiredAccess, uint FileAttributes, uint ShareMode, CBFileInfo FileInfo, CBHandleInfo HandleInfo)
        {
            createOrOpenFile(Sender, FileName, DesiredAccess, FileAttributes, ShareMode, FileInfo, HandleInfo, System.IO.FileMode.CreateNew);
        }

        /// <summary>
        /// Fills the driver's file information for FileName. A missing name inside an existing
        /// folder sets FileExists to false. A missing folder, a login refusal or a lookup error
        /// throws with the matching code. A found entry is read under its own lock, so size,
        /// attributes and times all come from one state.
        /// </summary>
        private void GetFileInfo(CBFSConnect Sender, string FileName, ref bool FileExists, ref global::System.DateTime CreationTime, ref global::System.DateTime LastAccessTime, ref global::System.DateTime LastWriteTime, ref global::System.DateTime ChangeTime, ref long EndOfFile, ref long AllocationSize, ref long FileId, ref uint FileAttributes, ref uint NumberOfLinks, ref string ShortFileName, ref string RealFileName)
        {
            // The log entry is created before the try so both catches and finally can extend it.
            var entry = Log.AddLogEntry("GetFileInfo", FileName, ""); try
            {
                var ProcessName = GetProcessname(Sender);
                if (FileName.IndexOf("\\", 1) >= 0 && !FileName.ToLower().StartsWith(@"\_icon_"))
                {
                    if (LoginBlockedProcesses.Any(x => ProcessName.ToLower().EndsWith(x)) || !db.EnsureUserIsLoggedIn(true, $@"Die Anmeldung ist aufgrund des Zugriffs auf folgende Ressource erforderlich: {Path.Combine(RootPath + @"\", FileName.Substring(1))}", Mandant, ProcessName))
                        throw new ECBFSConnectError((uint)ErrorCodes.CBFS_ERROR_ACCESS_DENIED);
                }

                QLEntry e = null;
                GetEntry(FileName, ref e);
                if (e == null)
                {
                    QLEntry Pfad = null;
                    // The parent lookup passes access 0, so AddZugriff is not called for the
                    // folder.
                    uint ErrorCode = GetEntry(Path.GetDirectoryName(FileName), ref Pfad, 0, System.IO.FileShare.Read | System.IO.FileShare.Write | System.IO.FileShare.Delete);
                    if (ErrorCode != 0U)
                        throw new ECBFSConnectError($"Fehler beim Ermitteln der Dateiinformationen: {FileName} ({ErrorCode})", ErrorCode);
                    if (Pfad == null)
                        throw new ECBFSConnectError($"Fehler beim Ermitteln der Dateiinformationen: {FileName} Pfad der Datei nicht gefunden.", (uint)ErrorCodes.CBFS_ERROR_PATH_NOT_FOUND);
                    FileExists = false;
                }
                else
                {
                    FileExists = true;
                    lock (e)
                    {
                        var f = e;
                        // The lookup is case-insensitive, but RealFileName returns the stored name
                        // with its original casing.
                        RealFileName = f.FileName;
                        EndOfFile = f.Length;
                        // Allocation is the data length plus, for QLDataEntry, its
                        // AllocatedLength: Length 100 and AllocatedLength 28 give 128. ChangeTime
                        // reuses LastWriteTime.
                        AllocationSize = f.Length + (e is QLDataEntry ? ((QLDataEntry)e).AllocatedLength : 0);
                        var attribs = f.Attribute;
                        FileAttributes = (uint)f.Attributes;
                        CreationTime = f.CreationTime;
                        LastWriteTime = f.LastWriteTime;
                        LastAccessTime = f.LastAccessTime;
                        ChangeTime = f.LastWriteTime;
                    }
                }
            }
            catch (ECBFSConnectError ex)
            {
                Log.AddLogEntry(entry, $"ErrorCode: {ex.ErrorCode}({((ErrorCodes)ex.ErrorCode).ToString()})", ex);
                throw ex;
            }
            catch (Exception ex)
            {
                Log.AddLogEntry(entry, ex); MainWindow.AddError(Mandant, "Ermitteln der Dateiinformationen: " + FileName, 80, ex);
                throw new ECBFSConnectError("Fehler beim Ermitteln der Dateiinformationen: " + FileName);
            }
            finally
            {
                Log.AddLogEntry(entry);
            }
        }

        private void GetVolumeId(CBFSConnect Sender, ref uint VolumeID)
        {
            // A fixed value, the same for every instance and every call.
            VolumeID = 305432421;
        }

        private void GetVolumeLabel(CBFSConnect Sender, ref string VolumeLabel)
        {
            // The label is the client's Bezeichnung; SetVolumeLabel leaves it unchanged.
            VolumeLabel = Bezeichnung;
        }

        /// <summary>
        /// Converts the byte figures to allocation units by dividing by SectorSize and rounding
        /// down: 1,048,576 free bytes with 512-byte sectors give 2048 units.
        /// </summary>
        private void GetVolumeSize(CBFSConnect Sender, ref long TotalAllocationUnits, ref long AvailableAllocationUnits)
        {
            ulong VolumeSize;
            ulong FreeSpace;
            lock (this) // synclocked so values can't get out of sync
            {
                // totalBytes takes lock(this) itself when it adjusts the free bytes. Monitor locks
                // are re-entrant, so that works while this lock is held.
                FreeSpace = totalFreeBytes;
                VolumeSize = totalBytes;
            }

            AvailableAllocationUnits = Convert.ToInt64(FreeSpace / cbfs.SectorSize);
            TotalAllocationUnits = Convert.ToInt64(VolumeSize / cbfs.SectorSize);
        }

        /// <summary>
        /// The mount event needs no work here.
        /// </summary>
        private void Mount(CBFSConnect Sender)
        {
        }

        /// <summary>
        /// Driver callback for an existing file or folder. It runs createOrOpenFile in Open mode,
        /// so a missing name gives FILENAME_NOT_FOUND or PATH_NOT_FOUND.
        /// </summary>
        private void OpenFile(CBFSConnect Sender, string FileName, uint DesiredAccess, uint FileAttributes, uint ShareMode, CBFileInfo FileInfo, CBHandleInfo HandleInfo)
        {
            createOrOpenFile(Sender, FileName, DesiredAccess, FileAttributes, ShareMode, FileInfo, HandleInfo, System.IO.FileMode.Open);
        }

        /// <summary>
        /// Label changes are accepted and ignored; GetVolumeLabel keeps returning Bezeichnung.
        /// </summary>
        private void SetVolumeLabel(CBFSConnect Sender, string VolumeLabel)
        {
        }

        /// <summary>
        /// Ejection of the storage runs the same teardown as an unmount.
        /// </summary>
        private void StorageEjected(CBFSConnect Sender)
        {
            UnMountMandant();
        }

        /// <summary>
        /// Control codes are accepted with no output, and BytesReturned is left as the driver
        /// passed it.
        /// </summary>
        private void Fsctl(CBFSConnect Sender, CBFileInfo FileInfo, uint Code, IntPtr InputBuffer, uint InputBufferLength, IntPtr OutputBuffer, uint OutputBufferLength, ref uint BytesReturned)
        {
        }

        /// <summary>
        /// Nothing is done at cleanup time.
        /// </summary>
        private void CleanupFile(CBFSConnect Sender, CBFileInfo FileInfo, CBHandleInfo HandleInfo)
        {
        }
    }
}
