/*
 * Driver callbacks of the virtual file system. Each one turns the driver's file or directory info
 * into a QLEntry and forwards reads, writes, size and attribute changes, deletes, moves and
 * listings to it. The entry comes from a GCHandle pointer stored in the file's UserContext, and
 * each open handle carries a second GCHandle around its HandlerData; CloseFile frees both. A
 * directory listing pins its filtered child array in the enumeration context until
 * CloseDirectoryEnumeration frees it.
 */
using System.IO;
using System.Runtime.InteropServices;
using CBFS_Connect;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Raldero.Types.Enums;

namespace Priletra.life.drive
{
    /// <summary>
    /// The driver callbacks the constructor hooks up that no file of the part holds. They hand each request to the
    /// entry tree (GetEntry, RemoveEntry, MoveEntry and the entry's own data calls); a non-zero result goes back to
    /// the driver as an ECBFSConnectError.
    /// </summary>
    public partial class QLCBFileSystem
    {
        /// <summary>
        /// Resolves the GCHandle pointer held in UserContext, so it works only until CloseFile
        /// frees that handle.
        /// </summary>
        private static QLEntry EntryOf(CBFileInfo FileInfo) => (QLEntry)GCHandle.FromIntPtr(FileInfo.UserContext).Target;

        private static void Check(uint result)
        {
            if (result != (uint)ErrorCodes.CBFS_ERROR_SUCCESS)
                throw new ECBFSConnectError(result);
        }

        private void CloseFile(CBFSConnect Sender, CBFileInfo FileInfo, CBHandleInfo HandleInfo)
        {
            var entry = EntryOf(FileInfo);
            var handle = GCHandle.FromIntPtr(HandleInfo.UserContext);
            // The share access this handle registered is removed before its GCHandle is freed,
            // because HandlerData can no longer be reached afterwards.
            entry.RemoveZugriff(((HandlerData)handle.Target).Share);
            handle.Free();
            // The file's own handle is freed as well, so EntryOf must not be called on this
            // FileInfo after close.
            GCHandle.FromIntPtr(FileInfo.UserContext).Free();
        }

        private void ReadFile(CBFSConnect Sender, CBFileInfo FileInfo, long Position, byte[] Buffer, int BytesToRead, ref int BytesRead)
        {
            // The cast to QLDataEntry means a read on a directory entry throws
            // InvalidCastException instead of returning an error code; WriteFile, SetEndOfFile and
            // SetAllocationSize cast the same way.
            Check(((QLDataEntry)EntryOf(FileInfo)).ReadData(Buffer, ref BytesRead, Position, BytesToRead));
        }

        private void WriteFile(CBFSConnect Sender, CBFileInfo FileInfo, long Position, byte[] Buffer, int BytesToWrite, ref int BytesWritten)
        {
            Check(((QLDataEntry)EntryOf(FileInfo)).WriteData(Buffer, ref BytesWritten, Position, BytesToWrite));
        }

        private void FlushFile(CBFSConnect Sender, CBFileInfo FileInfo)
        {
            // Unlike the other data calls, flush accepts a null FileInfo or a non-data entry and
            // then does nothing.
            if (FileInfo != null && EntryOf(FileInfo) is QLDataEntry entry)
                Check(entry.FlushData());
        }

        private void SetEndOfFile(CBFSConnect Sender, CBFileInfo FileInfo, long EndOfFile)
        {
            Check(((QLDataEntry)EntryOf(FileInfo)).SetEndOfFile(EndOfFile));
        }

        private void SetAllocationSize(CBFSConnect Sender, CBFileInfo FileInfo, long AllocationSize)
        {
            // AllocateLength reports failure as false, which goes back to the driver as access
            // denied.
            if (!((QLDataEntry)EntryOf(FileInfo)).AllocateLength(AllocationSize))
                throw new ECBFSConnectError((uint)ErrorCodes.CBFS_ERROR_ACCESS_DENIED);
        }

        private void SetValidDataLength(CBFSConnect Sender, CBFileInfo FileInfo, long ValidDataLength)
        {
        }

        /// <summary>Times and attributes the driver leaves at their default value stay as they are.</summary>
        private void SetFileAttributes(CBFSConnect Sender, CBFileInfo FileInfo, CBHandleInfo HandleInfo, DateTime CreationTime, DateTime LastAccessTime, DateTime LastWriteTime, DateTime ChangeTime, uint FileAttributes)
        {
            var entry = EntryOf(FileInfo);
            // This is the same lock EnumerateDirectory takes, so a listing never reads
            // half-updated times.
            lock (entry)
            {
                if (CreationTime != default) entry.CreationTime = CreationTime;
                // ChangeTime is not stored; EnumerateDirectory reports LastWriteTime in its place.
                if (LastAccessTime != default) entry.LastAccessTime = LastAccessTime;
                if (LastWriteTime != default) entry.LastWriteTime = LastWriteTime;
                if (FileAttributes != 0) entry.Attribute = (System.IO.FileAttributes)FileAttributes;
            }
        }

        private void CanFileBeDeleted(CBFSConnect Sender, CBFileInfo FileInfo, CBHandleInfo HandleInfo, ref bool CanBeDeleted)
        {
            CanBeDeleted = CanRemoveEntry(FileInfo.FileName);
        }

        private void DeleteFile(CBFSConnect Sender, CBFileInfo FileInfo)
        {
            Check(RemoveEntry(FileInfo.FileName));
        }

        private void RenameOrMoveFile(CBFSConnect Sender, CBFileInfo FileInfo, string NewFileName)
        {
            Check(MoveEntry(FileInfo.FileName, NewFileName, false));
        }

        private void IsDirectoryEmpty(CBFSConnect Sender, CBFileInfo DirectoryInfo, string DirectoryName, ref bool IsEmpty)
        {
            QLEntry entry = null;
            Check(GetEntry(DirectoryName, ref entry));
            // If GetEntry succeeds but leaves entry null, the directory is reported as empty.
            IsEmpty = entry == null || !entry.ChildrenArray.Any();
        }

        /// <summary>
        /// The children matching the mask are listed once per enumeration (on its first call or a restart) and kept
        /// with it; each call hands out the one at Index.
        /// </summary>
        private void EnumerateDirectory(CBFSConnect Sender, CBFileInfo DirectoryInfo, CBHandleInfo HandleInfo, CBDirectoryEnumerationInfo DirectoryEnumerationInfo, string Mask, int Index, bool Restart, ref bool FileFound, ref string FileName, ref string ShortFileName, ref DateTime CreationTime, ref DateTime LastAccessTime, ref DateTime LastWriteTime, ref DateTime ChangeTime, ref long EndOfFile, ref long AllocationSize, ref long FileId, ref uint FileAttributes)
        {
            // The first call of an enumeration finds UserContext at zero. A restart first drops
            // the earlier snapshot through CloseDirectoryEnumeration.
            if (Restart || DirectoryEnumerationInfo.UserContext == IntPtr.Zero)
            {
                CloseDirectoryEnumeration(Sender, DirectoryInfo, DirectoryEnumerationInfo);
                // An empty mask or *.* becomes *, because with LikeString's pattern rules *.*
                // needs a literal dot and would skip a name such as README.
                string like = string.IsNullOrEmpty(Mask) || Mask == "*.*" ? "*" : Mask;
                // Hidden children are left out, and CompareMethod.Text makes the match
                // case-insensitive.
                var list = EntryOf(DirectoryInfo).ChildrenArray.Where(x => !x.IsHidden && LikeOperator.LikeString(x.FileName, like, CompareMethod.Text)).ToArray();
                DirectoryEnumerationInfo.UserContext = GCHandle.ToIntPtr(GCHandle.Alloc(list));
            }
            var entries = (QLEntry[])GCHandle.FromIntPtr(DirectoryEnumerationInfo.UserContext).Target;
            // An index past the snapshot ends the listing with FileFound false. Children added
            // after the snapshot stay out of the listing until a restart.
            FileFound = Index >= 0 && Index < entries.Length;
            if (!FileFound)
                return;
            var e = entries[Index];
            lock (e)
            {
                FileName = e.FileName;
                CreationTime = e.CreationTime;
                LastAccessTime = e.LastAccessTime;
                LastWriteTime = e.LastWriteTime;
                ChangeTime = e.LastWriteTime;
                EndOfFile = e.Length;
                // For example, Length 1000 with AllocatedLength 24 reports 1024; an entry that is
                // not a QLDataEntry reports its Length alone.
                AllocationSize = e.Length + (e is QLDataEntry ? ((QLDataEntry)e).AllocatedLength : 0);
                FileAttributes = (uint)e.Attributes;
            }
        }

        private void CloseDirectoryEnumeration(CBFSConnect Sender, CBFileInfo DirectoryInfo, CBDirectoryEnumerationInfo DirectoryEnumerationInfo)
        {
            // Zero means no snapshot is held, so a second close, or a close before the first
            // enumeration, does nothing.
            if (DirectoryEnumerationInfo.UserContext != IntPtr.Zero)
            {
                GCHandle.FromIntPtr(DirectoryEnumerationInfo.UserContext).Free();
                DirectoryEnumerationInfo.UserContext = IntPtr.Zero;
            }
        }
    }
}
