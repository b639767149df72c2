/*
 * Models one node of a virtual drive tree mounted through CBFS Connect: its times, length,
 * attributes, parent and children, and the counters that decide which sharing modes a new open may
 * use. Subclasses supply rights, data loading and removal through the virtual hooks. This base
 * keeps the owning file system's path index (Dir.FS, keyed by lower-cased path) and its cache in
 * step, and raises directory change notifications whenever storage is present. Opens are counted
 * through AddZugriff and RemoveZugriff. When the last one closes, the share counters reset, and an
 * entry marked RemoveWhenFree is removed from its parent, the index and the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using System.IO;

using CBFS_Connect;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Priletra.life.drive
{
    /// <summary>
    /// Nodes form a tree through Parent and Children, and each is also reachable by its lower-cased
    /// Pfad in Dir.FS; code that changes one of these must keep the others in step.
    /// </summary>
    public abstract class QLEntry
    {
        public DateTime CreationTime;
        public DateTime LastAccessTime;
        public DateTime LastWriteTime;
        /// <summary>
        /// Public view of the attributes, recomputed by both Attribute accessors from _Attribute.
        /// Offline is stripped from it for names matching an offline filter on non-network mounts,
        /// while _Attribute keeps the flag.
        /// </summary>
        public FileAttributes Attributes = FileAttributes.Normal;
        internal string _FileName = null;
        public virtual string FileName { get => _FileName; set => _FileName = value; }
        public QLCBFileSystem Dir;
        private long _Length = 0;
        public int? ID = null;
        public string Pfad;
        public virtual bool HasRight()
        {
            return true;
        }
        /// <summary>
        /// The base result is whatever the parent reports, so a read-only ancestor makes its
        /// subtree read-only; an entry without a parent reports false.
        /// </summary>
        internal virtual bool ReadonlyRight()
        {
            return Parent != null && Parent.ReadonlyRight();
        }
       

        private FileAttributes _Attribute = 0;

        private byte[] _Data = null;

        public QLEntry Parent = null;
        public List<QLEntry> Children = new List<QLEntry>();

        public bool StartedBackgroundLoading = false;

        /// <summary>
        /// Settings-backed values shared by all entries; MinCheckTime is read as milliseconds when
        /// directory listings decide whether to query again.
        /// </summary>
        public static int MinCheckTime { get => drive.My.MySettingsProperty.Settings.DriveMinVersionCheckTime; set => drive.My.MySettingsProperty.Settings.DriveMinVersionCheckTime = value; }
        public static ulong MinFreeSpace { get => drive.My.MySettingsProperty.Settings.DriveMinFreeSpace; set => drive.My.MySettingsProperty.Settings.DriveMinFreeSpace = value; }
        /// <summary>
        /// Any mode above zero counts as enabled; the delay for each mode comes from
        /// QLEnumerations.GetModeDelay.
        /// </summary>
        public static bool BackgroundLoadingEnabled => BackgroundLoading > 0;
        public static int BackgroundLoadingDelay => QLEnumerations.GetModeDelay(BackgroundLoading);
        public static int BackgroundLoading { get => drive.My.MySettingsProperty.Settings.BackgroundLoadingMode; set => drive.My.MySettingsProperty.Settings.BackgroundLoadingMode = value; }

        /// <summary>
        /// A new entry starts as an empty Normal file stamped with the current local time; Pfad, ID
        /// and Parent are left for the caller to set.
        /// </summary>
        public QLEntry(QLCBFileSystem Dir)
        {
            this.Dir = Dir;
            this.Attributes = FileAttributes.Normal;
            this.CreationTime = DateAndTime.Now;
            this.LastAccessTime = DateAndTime.Now;
            this.LastWriteTime = DateAndTime.Now;
            this.Length = 0;
        }
        public long Length { get => _Length; set => _Length = value; }

        /// <summary>
        /// Wildcard patterns are split on ';' from the settings string on first read and then
        /// cached. Assigning replaces the cache, and assigning null makes the next read load from
        /// settings again.
        /// </summary>
        public static IEnumerable<string> AsOfflineFilters
        {
            get
            {
                if (_AsOfflineFilters == null)
                    _AsOfflineFilters = drive.My.MySettingsProperty.Settings.DriveOfflineSimulationsfilter.Split(';');
                return _AsOfflineFilters;
            }
            set => _AsOfflineFilters = value;
        }

        private static IEnumerable<string> _AsOfflineFilters = null;
        public FileAttributes Attribute
        {
            get
            {
                // The read-only right is merged into the stored flags on every read, so the flag
                // cannot be cleared while the right holds.
                if (ReadonlyRight())
                    _Attribute = _Attribute | FileAttributes.ReadOnly;
                // VB Like patterns with binary, case-sensitive comparison: a filter such as *.pdf
                // strips Offline from Attributes for report.pdf but not for REPORT.PDF. The getter
                // still returns _Attribute with Offline intact.
                Attributes = (!Dir.MountAsNetworkworkDrive && AsOfflineFilters.Any(x => LikeOperator.LikeString(FileName, x, CompareMethod.Binary))) ? _Attribute & ~FileAttributes.Offline : _Attribute;
                return _Attribute;
            }
            set
            {
                // Zero becomes Normal, and Normal combined with other flags such as Hidden is
                // dropped; for example, Normal|Hidden (130) is stored as Hidden (2).
                if (value == 0)
                    value = FileAttributes.Normal;
                else if ((int)(value & FileAttributes.Normal) > 1 && (int)(value & ~FileAttributes.Normal) > 1)
                    value = value & ~FileAttributes.Normal;
                if (ReadonlyRight())
                {
                    value = value | FileAttributes.ReadOnly;
                }
                // Only a real change is announced to the mount, and only for an entry that already
                // has a path.
                if (_Attribute != value)
                {
                    _Attribute = value;
                    if (Pfad != null && Dir.cbfs.StoragePresent)
                    {
                        if (Dir.cbfs.StoragePresent)
                            Dir.cbfs.NotifyDirectoryChange(Pfad, CBNotifyFileAction.caModified, false);
                    }
                }
                // Recomputed after every assignment, even when nothing changed, so the public
                // Attributes view follows the current filters and mount mode.
                Attributes = (!Dir.MountAsNetworkworkDrive && AsOfflineFilters.Any(x => LikeOperator.LikeString(FileName, x, CompareMethod.Binary))) ? _Attribute & ~FileAttributes.Offline : _Attribute;
            }
        }

        /// <summary>
        /// Both flag properties go through Attribute, so their setters get the same normalisation,
        /// read-only merge and change notification.
        /// </summary>
        public bool IsDirectory
        {
            get
            {
                return Attribute.HasFlag(FileAttributes.Directory);
            }
            set
            {
                if (value)
                    Attribute = Attribute | FileAttributes.Directory;
                else
                    Attribute = Attribute & ~FileAttributes.Directory;
            }
        }

        /// <summary>
        /// The base always reports read-only and ignores assignments; this is separate from the
        /// ReadOnly attribute flag.
        /// </summary>
        public virtual bool IsReadOnly { get => true; set { } }

        public bool IsHidden
        {
            get
            {
                return Attribute.HasFlag(FileAttributes.Hidden);
            }
            set
            {
                if (value)
                    Attribute = Attribute | FileAttributes.Hidden;
                else
                    Attribute = Attribute & ~FileAttributes.Hidden;
            }
        }

        public virtual byte[] Data { get => _Data; set => _Data = value; }

        /// <summary>
        /// Returns a sorted copy taken under the Children lock, so callers can enumerate it while
        /// other threads add or remove children; a non-directory gets an empty array.
        /// </summary>
        public virtual IEnumerable<QLEntry> ChildrenArray
        {
            get
            {
                if (IsDirectory)
                {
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
        /// A sharing mode is offered only while its lock counter is zero. For example, after
        /// AddShare(FileShare.Read), WriteLock and DeleteLock are 1 and this returns Read alone.
        /// </summary>
        public System.IO.FileShare CurrentShare
        {
            get
            {
                lock (LockSync)
                    return (ReadLock == 0 ? FileShare.Read : 0) | (WriteLock == 0 ? FileShare.Write : 0) | (DeleteLock == 0 ? FileShare.Delete : 0);
            }
        }
        /// <summary>
        /// Guards the three counters below; each counts current opens that refused that kind of
        /// sharing.
        /// </summary>
        private readonly object LockSync = new();
        private int ReadLock = 0;
        private int WriteLock = 0;
        private int DeleteLock = 0;

        /// <summary>
        /// When set, the last RemoveZugriff removes the entry instead of leaving it in place.
        /// </summary>
        public bool RemoveWhenFree = false;
        /// <summary>
        /// Every sharing flag the opener leaves out adds one to its counter, so FileShare.None
        /// raises all three counters and FileShare.ReadWrite raises only DeleteLock.
        /// </summary>
        public void AddShare(System.IO.FileShare Share)
        {
            lock (LockSync)
            {
                if (!Share.HasFlag(FileShare.Read))
                    ReadLock += 1;
                if (!Share.HasFlag(FileShare.Write))
                    WriteLock += 1;
                if (!Share.HasFlag(FileShare.Delete))
                    DeleteLock += 1;
            }
        }

        /// <summary>
        /// Must receive the same flags that were given to AddShare for the counters to return to
        /// their earlier values; any count below zero is clamped to zero.
        /// </summary>
        public void RemoveShare(System.IO.FileShare Share)
        {
            lock (LockSync)
            {
                if (!Share.HasFlag(FileShare.Read))
                    ReadLock -= 1;
                if (!Share.HasFlag(FileShare.Write))
                    WriteLock -= 1;
                if (!Share.HasFlag(FileShare.Delete))
                    DeleteLock -= 1;
                if (ReadLock < 0)
                    ReadLock = 0;
                if (WriteLock < 0)
                    WriteLock = 0;
                if (DeleteLock < 0)
                    DeleteLock = 0;
            }
        }

        /// <summary>
        /// Only Read and Write access are checked, not Delete. The nested lock taken through
        /// CurrentShare works because Monitor locks are re-entrant on the same thread.
        /// </summary>
        public bool AccessDenied(FileAccess access)
        {
            lock (LockSync)
            {
                return access.HasFlag(FileAccess.Read) && !CurrentShare.HasFlag(FileShare.Read)
                    || access.HasFlag(FileAccess.Write) && !CurrentShare.HasFlag(FileShare.Write);
            }
        }

        /// <summary>
        /// Guards ZugriffCount, the number of current opens of this entry.
        /// </summary>
        public readonly object ZugriffSync = new();
        private int ZugriffCount = 0;

        public static string ErrorFilename = "Fehler.log";

        public void AddZugriff()
        {
            lock (ZugriffSync)
                ZugriffCount += 1;
        }

        /// <summary>
        /// The default passes all three sharing flags, which makes RemoveShare change nothing;
        /// callers that used AddShare pass the same flags to release them. Locks nest in the order
        /// ZugriffSync, LockSync, this entry, Dir.FS.
        /// </summary>
        public void RemoveZugriff(FileShare share = FileShare.Read | FileShare.Write | FileShare.Delete)
        {
            lock (ZugriffSync)
            {
                RemoveShare(share);
                ZugriffCount -= 1;
                // When the last open closes, the hook runs first. The count is then checked again
                // because the hook may register a new open on this thread while ZugriffSync is
                // still held.
                if (ZugriffCount == 0)
                {
                    OnZugriffIsNull();
                    if (ZugriffCount == 0)
                    {
                        lock (LockSync)
                        {
                            // With no opens left, any leftover counters are cleared so the next
                            // open starts from full sharing.
                            ReadLock = 0;
                            WriteLock = 0;
                            DeleteLock = 0;
                            if (RemoveWhenFree == true)
                            {
                                lock (this)
                                {
                                    // If the path is no longer in the index, only the pending flag
                                    // is cleared.
                                    if (!Dir.FS.ContainsKey(Pfad.ToLower()))
                                    {
                                        RemoveWhenFree = false;
                                        return;
                                    }
                                    // Remove() is the subclass's own deletion. The base returns
                                    // false, which leaves the entry in the tree, the index and the
                                    // cache.
                                    if (Remove())
                                    {
                                        if (Parent != null)
                                            lock (Parent.Children)
                                                Parent.Children.Remove(this);
                                        // A file has a single index key and a cache entry; for a
                                        // directory, its whole subtree is dropped from the index.
                                        if (!IsDirectory)
                                        {
                                            Dir.Cache.Removed(this);
                                            Dir.FS.Remove(Pfad.ToLower());
                                            if (Dir.cbfs.StoragePresent)
                                                Dir.cbfs.NotifyDirectoryChange(Pfad, CBNotifyFileAction.caRemoved, false);
                                        }
                                        else
                                        {
                                            lock (Dir.FS)
                                            {
                                                // For a directory, every index key under its path is
                                                // dropped, the directory's own key included. Only the
                                                // key itself and keys below it followed by a path
                                                // separator match.
                                                foreach (var item in (from x in Dir.FS.Keys
                                                                      where x.ToLower() == Pfad.ToLower() || x.ToLower().StartsWith(Pfad.ToLower().TrimEnd('\\') + "\\")
                                                                      select x).ToArray())
                                                {
                                                    // For example, with Pfad \A\B the keys \a\b and
                                                    // \a\b\c.txt are removed but \a\bc is kept; each
                                                    // removed key is announced to the mount.
                                                    Dir.FS.Remove(item);
                                                    if (Dir.cbfs.StoragePresent)
                                                        Dir.cbfs.NotifyDirectoryChange(item, CBNotifyFileAction.caRemoved, false);
                                                }
                                            }
                                        }

                                        // The removal of Pfad is announced once more after 200 ms
                                        // from a background task, outside the locks held here.
                                        Task.Run(() =>
                                        {
                                            System.Threading.Thread.CurrentThread.Name = "Priletra.drive.WaitForPathChangedThread";
                                            System.Threading.Thread.Sleep(200);
                                            if (Dir.cbfs.StoragePresent)
                                                Dir.cbfs.NotifyDirectoryChange(Pfad, CBNotifyFileAction.caRemoved, false);
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hook run when the open count reaches zero, with ZugriffSync held.
        /// </summary>
        public virtual void OnZugriffIsNull()
        {
        }

        /// <summary>
        /// The base reports no error and leaves Entry unchanged.
        /// </summary>
        public virtual bool GetError(ref QLEntry Entry)
        {
            return false;
        }

        public virtual void Reload()
        {
        }

        /// <summary>
        /// The base removes nothing and returns false, so an entry marked RemoveWhenFree stays in
        /// place.
        /// </summary>
        public virtual bool Remove()
        {
            return false;
        }

        public virtual bool CanRemove()
        {
            return false;
        }

        /// <summary>
        /// Re-keys every index entry whose key is oldname or lies below it, rewriting each path. The match
        /// is case-sensitive against lower-cased keys, so callers pass paths in matching case.
        /// </summary>
        protected void MoveEntryinFS(string oldname, string newname)
        {
            lock (Dir.FS)
            {
                // Matching keys are copied into an array first, because the loop removes and adds
                // keys in the same index.
                foreach (var item in (from x in Dir.FS.Keys
                                      where x == oldname || x.StartsWith(oldname.TrimEnd('\\') + "\\")
                                      select x).ToArray())
                {
                    var x = Dir.FS[item];
                    lock (x)
                    {
                        Dir.FS.Remove(item);
                        // Only the leading oldname part of the path is swapped for newname.
                        x.Pfad = newname + x.Pfad.Substring(oldname.Length);
                        // For example, with oldname \a\old and newname \a\new, the Pfad
                        // \a\old\f.txt becomes \a\new\f.txt and is stored under its lower-cased
                        // form. The prefix is replaced by position, using the length of oldname.
                        Dir.FS.Add(x.Pfad.ToLower(), x);
                        if (Dir.cbfs.StoragePresent)
                        {
                            // The mount sees the old key removed and the new path added, and then
                            // the cache is told of the new path.
                            Dir.cbfs.NotifyDirectoryChange(item, CBNotifyFileAction.caRemoved, false);
                            Dir.cbfs.NotifyDirectoryChange(x.Pfad, CBNotifyFileAction.caAdded, false);
                        }
                        Dir.Cache.PathChanged(x);
                    }
                }
            }
        }
    }
}
