/*
 * Keeps one file's contents in memory and tracks byte-range locks on it for a QLCBFileSystem.
 * Reads, writes and size changes work on a private Buffer, which CheckBuffer fills lazily with a
 * copy of the base Data. FlushData then hands that Buffer over as the new Data and Length, so
 * changes reach Data only after a flush. Length plus AllocatedLength is the reserved size, kept in
 * step by AllocateLength and FlushData. Lock regions sit in a list guarded by its own monitor,
 * each tied to the QLFileAccessBuffer that owns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CBFS_Connect;
using Microsoft.VisualBasic;

namespace Priletra.life.drive;

public class QLDataEntry : QLEntry
{
    /// <summary>
    /// Bytes reserved beyond Length, so Length + AllocatedLength is the total reserved size.
    /// </summary>
    public long AllocatedLength;

    internal List<LockRegion> LockRegions;

    /// <summary>
    /// Working copy of Data. It is null until CheckBuffer runs and null again after FlushData, and
    /// the array can be longer than BufferLength.
    /// </summary>
    private byte[] Buffer;

    /// <summary>
    /// Count of valid bytes in Buffer. It stays -1 until the first CheckBuffer and is not reset by
    /// FlushData.
    /// </summary>
    public long BufferLength = -1L;

    public QLDataEntry(QLCBFileSystem Dir, string Filename)
        : base(Dir)
    {
        AllocatedLength = 0L;
        LockRegions = new List<LockRegion>();
        Buffer = null;
        BufferLength = -1L;
        FileName = Filename;
    }

    public QLDataEntry(QLCBFileSystem Dir)
        : base(Dir)
    {
        AllocatedLength = 0L;
        LockRegions = new List<LockRegion>();
        Buffer = null;
        BufferLength = -1L;
    }

    public virtual void AddError(string Herkunft, Exception ex)
    {
    }

    public bool IsLocked(QLFileAccessBuffer buffer, long offset, long length)
    {
        lock (LockRegions)
        {
            long mylast = checked(offset + length);
            // Both ends are inclusive, so touching ranges count as overlapping. Example: another
            // owner holds 10..20, and a query with offset 20, length 5 gives mylast 25; 20 >= 20
            // and 10 <= 25, so the range is locked. Regions owned by the caller's own buffer never
            // block it.
            if (LockRegions.Any((LockRegion x) => x.Allowed != buffer && x.Last >= offset && x.First <= mylast))
            {
                return true;
            }
        }
        return false;
    }

    public uint Lock(QLFileAccessBuffer buffer, long offset, long length)
    {
        lock (LockRegions)
        {
            // Records the region without checking for overlaps and always returns 0.
            LockRegion item = new LockRegion
            {
                Allowed = buffer,
                First = offset,
                Last = checked(offset + length)
            };
            LockRegions.Add(item);
            return 0u;
        }
    }

    public uint Unlock(QLFileAccessBuffer buffer, long offset, long length)
    {
        lock (LockRegions)
        {
            long mylast = checked(offset + length);
            // Only a region with the same owner and the same exact bounds matches, otherwise 5 is
            // returned. If duplicates exist, only the first is removed.
            LockRegion lockRegion = LockRegions.FirstOrDefault((LockRegion x) => x.Allowed == buffer && x.First == offset && x.Last == mylast);
            if (lockRegion == null)
            {
                return 5u;
            }
            LockRegions.Remove(lockRegion);
            return 0u;
        }
    }

    public void RemoveLocks(QLFileAccessBuffer buffer)
    {
        lock (LockRegions)
        {
            // The matches are copied to an array first, because removing items from the list while
            // the Where query still enumerates it would throw.
            LockRegion[] array = LockRegions.Where((LockRegion x) => x.Allowed == buffer).ToArray();
            for (int i = 0; i < array.Length; i++)
            {
                LockRegion item = array[i];
                LockRegions.Remove(item);
            }
        }
    }

    internal IEnumerable<LockRegion> GetLockedRegions(QLFileAccessBuffer buffer)
    {
        lock (LockRegions)
        {
            // ToArray runs the query while the lock is held. A deferred query would only enumerate
            // the list later, after the lock is released.
            return LockRegions.Where((LockRegion x) => x.Allowed != buffer).OrderBy((LockRegion x) => x.First).ToArray();
        }
    }

    public virtual bool AllocateLength(long len)
    {
        lock (this)
        {
            // Only grows, and always returns true. Example: Length 100, AllocatedLength 20, len
            // 150 gives 150 > 120, so AllocatedLength becomes 20 + 30 = 50 and the reserved size
            // is 150.
            if (len > Length && len > checked(Length + AllocatedLength))
            {
                long num = len;
                long num2 = checked(Length + AllocatedLength);
                AllocatedLength = checked(AllocatedLength + (num - num2));
            }
        }
        return true;
    }

    private void CheckBuffer()
    {
        if (Buffer != null)
        {
            return;
        }
        lock (this)
        {
            // The check is repeated under the lock so two threads cannot both copy Data. The array
            // size works out to exactly Length, which is 0 for an empty file. Buffer is set only
            // after the copy, so no other thread sees it before the data is in.
            if (Buffer == null)
            {
                LastAccessTime = DateAndTime.Now;
                BufferLength = Length;
                byte[] buffer = new byte[checked((int)(BufferLength - 1) + 1)];
                System.Array.Copy(Data, buffer, BufferLength);
                Buffer = buffer;
            }
        }
    }

    public uint ReadData(byte[] buffer, ref int readBytes, long offset, int BytesToRead = -1)
    {
        try
        {
            if (BytesToRead < 0)
            {
                BytesToRead = buffer.Length;
            }
            CheckBuffer();
            lock (Buffer)
            {
                // The count is clamped to the bytes left after offset. Example: BufferLength 100,
                // offset 90, BytesToRead 50 gives readBytes 10. An offset past the end makes the
                // count negative, Array.Copy throws, and the method returns 30.
                readBytes = checked((int)Math.Min(Math.Min(BytesToRead, BufferLength - offset), 2147483647L));
                System.Array.Copy(Buffer, offset, buffer, 0L, readBytes);
            }
            return 0u;
        }
        catch (ECBFSConnectError ex)
        {
            MainWindow.AddError(Dir.Mandant, "Lesen der Datei: " + FileName, 80, ex);
            return checked((uint)ex.ErrorCode);
        }
        catch (Exception ex2)
        {
            MainWindow.AddError(Dir.Mandant, "Lesen der Datei: " + FileName, 60, ex2);
            return 30u;
        }
    }

    public uint WriteData(byte[] buffer, ref int writtenBytes, long offset, int BytesToWrite = -1)
    {
        try
        {
            if (BytesToWrite < 0)
            {
                BytesToWrite = buffer.Length;
            }
            CheckBuffer();
            // CheckBuffer runs before the rights check, so even a refused write fills Buffer.
            if (IsReadOnly || !HasRight())
            {
                return 5u;
            }
            lock (Buffer)
            {
                // Writes never extend the file. Bytes past BufferLength are dropped and
                // writtenBytes reports the shorter count, so growing needs SetEndOfFile first.
                writtenBytes = checked((int)Math.Min(Math.Min(BytesToWrite, BufferLength - offset), 2147483647L));
                System.Array.Copy(buffer, 0L, Buffer, offset, writtenBytes);
            }
            return 0u;
        }
        catch (ECBFSConnectError ex)
        {
            MainWindow.AddError(Dir.Mandant, "Speichern der Datei: " + FileName, 80, ex);
            return checked((uint)ex.ErrorCode);
        }
        catch (Exception ex2)
        {
            MainWindow.AddError(Dir.Mandant, "Speichern der Datei: " + FileName, 80, ex2);
            return 29u;
        }
    }

    public uint FlushData()
    {
        try
        {
            lock (this)
            {
                if (Buffer != null)
                {
                    lock (Buffer)
                    {
                        LastWriteTime = DateAndTime.Now;
                        // Keeps the reserved size while Length moves. Example: Length 100,
                        // AllocatedLength 50, BufferLength 130 gives Length 130 and
                        // AllocatedLength 150 - 130 = 20.
                        long num = checked(Length + AllocatedLength);
                        Length = BufferLength;
                        // The array is handed over, not copied. Clearing Buffer makes the next
                        // CheckBuffer copy Data afresh, so later writes do not change Data before
                        // the next flush.
                        Data = Buffer;
                        Buffer = null;
                        AllocatedLength = checked(num - Length);
                    }
                }
            }
            return 0u;
        }
        catch (ECBFSConnectError ex)
        {
            MainWindow.AddError(Dir.Mandant, "Speichern der Datei: " + FileName, 80, ex);
            return checked((uint)ex.ErrorCode);
        }
        catch (Exception ex2)
        {
            MainWindow.AddError(Dir.Mandant, "Speichern der Datei: " + FileName, 80, ex2);
            return 29u;
        }
    }

    public uint SetEndOfFile(long length, bool TempAllocation = false)
    {
        try
        {
            CheckBuffer();
            lock (Buffer)
            {
                if (!AllocateLength(length))
                {
                    return 112u;
                }
                if (!TempAllocation && length < BufferLength)
                {
                    // Example: BufferLength 100, length 60 zeroes bytes 60..99. The array keeps
                    // its 100 slots and BufferLength becomes 60 further down.
                    System.Array.Clear(Buffer, checked((int)length), checked((int)(BufferLength - length)));
                }
                // The array only grows. Shrinking clears the bytes beyond the new end and lowers
                // BufferLength.
                if (length > Buffer.Length)
                {
                    byte[] array = Buffer;
                    Buffer = new byte[checked((int)(length - 1) + 1)];
                    System.Array.Copy(array, Buffer, array.Length);
                }
                // A temporary allocation only enlarges the array and reserves space. It leaves the
                // visible size and the existing bytes unchanged.
                if (!TempAllocation)
                {
                    BufferLength = length;
                }
            }
            return 0u;
        }
        catch (Exception ex)
        {
            MainWindow.AddError(Dir.Mandant, "Ändern der Dateigröße: " + FileName, 80, ex);
            return 112u;
        }
    }

    /// <summary>
    /// One byte range held by the Allowed buffer, with First and Last both inclusive, where Last =
    /// offset + length.
    /// </summary>
    internal class LockRegion
    {
        public QLFileAccessBuffer Allowed;

        public long First;

        public long Last;
    }
}
