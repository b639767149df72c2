/*
 * Buffers one open handle's view of a drive entry's data in a MemoryStream, so reads and writes
 * work on memory and only reach the entry's Data array when FlushData runs. CheckBuffer builds the
 * stream on the first read, write or resize and seeds it from File.Data according to the FileMode.
 * Length is the logical size of the buffered content: WriteData and SetEndOfFile keep it current,
 * and FlushData stores exactly that many bytes back. Locks nest as File, then Stream, then
 * File.LockRegions. The read, write, flush and resize methods log failures and return a numeric
 * error code, with 0 for success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Priletra.sdk.DataAccess;
using IOPath = System.IO.Path;
using QLDBTypes = Priletra.life.model;

namespace Priletra.life.drive
{

    /// <summary>
    /// File is state shared with other code: CheckBuffer, FlushData and Close lock it, and the
    /// region checks pass this instance along with the byte range.
    /// </summary>
    public class QLFileAccessBuffer
    {
        // Windows-Fehlercodes
        private const uint ErrorAccessDenied = 5u;
        private const uint ErrorDiskFull = 112u;

        public QLDataEntry File;
        private System.IO.FileMode Mode;
        private System.IO.FileOptions Options;
        private System.IO.FileAccess Access;
        private System.IO.FileShare Share;
        /// <summary>
        /// Null until CheckBuffer runs and null again after Close; all data work goes through this
        /// stream while it exists.
        /// </summary>
        private System.IO.MemoryStream Stream;

        /// <summary>
        /// Länge der Daten, die geschrieben oder gelesen wurden sollen
        /// -1 bedeutet, nicht existente Daten (etwa beim Lesen auf die Länge 0 setzen)
        /// </summary>
        public long Length;

        public QLFileAccessBuffer(QLDataEntry File, System.IO.FileMode mode, System.IO.FileOptions options, System.IO.FileAccess access, System.IO.FileShare share)
        {
            // Stays -1 until CheckBuffer sets it from the mode; FlushData only reads it once the
            // stream exists, so the -1 never reaches the entry.
            Length = -1L;
            this.File = File;
            Mode = mode;
            Options = options;
            Access = access;
            Share = share;
        }

        /// <summary>
        /// Puffer für die Datei erstellen, falls noch nicht vorhanden.
        /// </summary>
        private void CheckBuffer()
        {
            // Double-checked creation: the outer test skips the lock once the buffer exists, and
            // the inner test stops a second thread that waited on the lock from building another
            // stream.
            if (Stream == null)
                lock (File)
                {
                    if (Stream == null)
                    {
                        // im Puffer ist noch nichts gespeichert
                        File.LastAccessTime = DateAndTime.Now;
                        System.IO.MemoryStream stream = new System.IO.MemoryStream();

                        // Je nach Modus die (evtl. noch nicht vorhandenen) Daten initialisieren
                        switch (Mode)
                        {
                            // These modes start with an empty buffer and Length 0, so File.Data is
                            // not copied and the stored content is replaced on the next flush.
                            case System.IO.FileMode.Create:
                            case System.IO.FileMode.CreateNew:
                            case System.IO.FileMode.Truncate:
                                Length = 0L;
                                byte[] Data = File.Data;
                                break;
                            case System.IO.FileMode.Open:
                            case System.IO.FileMode.OpenOrCreate:
                                // The checked cast throws OverflowException for data over
                                // int.MaxValue bytes, and the calling method logs it and returns
                                // its generic error code.
                                Length = File.Length;
                                stream.Write(File.Data, 0, checked((int)File.Length));
                                stream.Flush();
                                stream.Position = 0L;
                                break;
                            // Append copies the stored data like Open but leaves the position at
                            // the end, so the buffer starts out positioned after the last byte.
                            case System.IO.FileMode.Append:
                                Length = File.Length;
                                stream.Write(File.Data, 0, checked((int)File.Length));
                                stream.Flush();
                                stream.Position = Length;
                                break;
                        }

                        // Erst nach dem Initialisieren für andere Threads sichtbar machen
                        Stream = stream;
                    }
                }
        }

        /// <summary>
        /// Datenbereich lesen
        /// Rückgabe: ErrorCode
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="readBytes"></param>
        /// <param name="offset"></param>
        public uint ReadData(byte[] buffer, ref uint readBytes, long offset)
        {
            uint r = 0u;
            try
            {
                CheckBuffer();
                // Position is shared by every reader and writer of this stream, so setting it and
                // reading must happen under one lock.
                lock (Stream)
                {
                    Stream.Position = offset;
                    // Read copies at most buffer.Length bytes from the offset on; for example a
                    // 100-byte stream, offset 90 and a 32-byte buffer give readBytes 10, and an
                    // offset at or past the end gives 0 with result 0. A negative offset throws
                    // and ends in the generic branch.
                    readBytes = checked((uint)Stream.Read(buffer, 0, unchecked(buffer.Length)));
                }
            }
            catch (CBFS_Connect.ECBFSConnectError e)
            {
                MainWindow.AddError(File.Dir.Mandant, "Lesen der Datei: " + File.FileName, 80, e);
                r = checked((uint)e.ErrorCode);
            }
            catch (Exception e)
            {
                MainWindow.AddError(File.Dir.Mandant, "Lesen der Datei: " + File.FileName, 60, e);
                r = 30u;
            }

            return r;
        }

        /// <summary>
        /// Datenbereich schreiben. Schreiben findet in den MemoryStream statt.
        /// Wird die Datei mit FileOptions.WriteThrough geoeffnet, wird sie direkt in die Datenbank geschrieben.
        /// Rückgabe: ErrorCode
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="writtenBytes"></param>
        /// <param name="offset"></param>
        public uint WriteData(byte[] buffer, ref uint writtenBytes, long offset)
        {
            uint r = 0u;

            try
            {
                // Puffer erstellen, falls noch nicht vorhanden
                CheckBuffer();
                // A rejected write returns before anything touches the stream and leaves
                // writtenBytes as it was.
                if (File.IsReadOnly || !File.HasRight())
                    return ErrorAccessDenied;
                if (File.IsLocked(this, offset, buffer.Length))
                    return ErrorAccessDenied;

                lock (Stream)
                {
                    // aktuelle Postition im Puffer
                    long pOrig = Stream.Position;

                    // Wert an der Offsetposition setzen
                    Stream.Position = offset;
                    // Writing past the end grows the stream and fills any gap with zeros: with
                    // Length 100, offset 120 and 8 bytes, bytes 100 to 119 become 0, writtenBytes
                    // is 8 and Length becomes 128.
                    Stream.Write(buffer, 0, buffer.Length);
                    long LastWrittenBytePosition = Stream.Position;
                    writtenBytes = checked((uint)(LastWrittenBytePosition - offset));

                    // die zum Schluss geschriebene Position ist evtl. größer als der bisher größte Wert
                    if (LastWrittenBytePosition > Length)
                        Length = LastWrittenBytePosition;
                }

                // Datei hat die Optionen: WriteThrough
                if (Options == System.IO.FileOptions.WriteThrough)
                    r = FlushData();
            }
            catch (CBFS_Connect.ECBFSConnectError e)
            {
                MainWindow.AddError(File.Dir.Mandant, "Speichern der Datei: " + File.FileName, 80, e);
                r = checked((uint)e.ErrorCode);
            }
            catch (Exception e)
            {
                MainWindow.AddError(File.Dir.Mandant, "Speichern der Datei: " + File.FileName, 80, e);
                r = 29u;
            }

            return r;
        }

        /// <summary>
        /// Datenstrom für weitere Operation in die Datenbank schreiben
        /// Rückgabe: ErrorCode
        /// </summary>
        public uint FlushData()
        {
            uint r = 0u;

            try
            {
                // Without a stream nothing was read or written, so nothing is stored and the
                // result stays 0.
                lock (File)
                {
                    if (Stream != null)
                        lock (Stream)
                        {
                            // Datenbereiche überprüfen
                            if (File.IsLocked(this, 0L, Length))
                                return ErrorAccessDenied;

                            // Puffer synchronisieren
                            Stream.Flush();
                            Stream.Position = 0L;

                            // vorhandene LockBytes zwischen einfügen
                            lock (File.LockRegions)
                            {
                                IEnumerable<QLDataEntry.LockRegion> LockRegions = File.GetLockedRegions(this);
                                // Inside each region the bytes already stored in File.Data
                                // overwrite the buffered ones, so writes there don't reach the
                                // entry. Example: region 10 to 19 is 10 bytes, but with 15 stored
                                // bytes only 10 to 14 are copied.
                                if (LockRegions.Any())
                                {
                                    using (System.IO.MemoryStream oldStream = new System.IO.MemoryStream())
                                    {
                                        // With no stored data the old stream stays empty, so every
                                        // region starts at or past its end and nothing is copied.
                                        if (File.Data != null)
                                        {
                                            oldStream.Write(File.Data, 0, checked((int)File.Length));
                                            oldStream.Flush();
                                            oldStream.Position = 0L;
                                        }

                                        foreach (QLDataEntry.LockRegion region in LockRegions)
                                        {
                                            int Length = checked((int)(region.Last - region.First));
                                            byte[] buf = new byte[checked(Length + 1)];
                                            oldStream.Position = region.First;
                                            Stream.Position = region.First;
                                            if (region.First < oldStream.Length)
                                            {
                                                Length = checked((int)Math.Min(Length + 1, oldStream.Length - region.First));
                                                oldStream.Read(buf, 0, Length);
                                                Stream.Write(buf, 0, Length);
                                            }
                                        }
                                    }
                                }
                            }

                            // File.Length, not the array size, tells how many bytes of Data are
                            // valid; the readers in CheckBuffer and above copy only File.Length
                            // bytes.
                            byte[] Buffer = new byte[checked((int)Length + 1)];
                            Stream.Position = 0L;
                            Stream.Read(Buffer, 0, checked((int)Length));

                            File.LastWriteTime = DateAndTime.Now;

                            // Nun die Dateigröße berechnen
                            long spaceForAlloc = checked(File.Length + File.AllocatedLength);
                            File.Length = Length;
                            File.Data = Buffer;
                            File.AllocatedLength = checked(spaceForAlloc - File.Length);
                        }
                }
            }
            catch (CBFS_Connect.ECBFSConnectError e)
            {
                MainWindow.AddError(File.Dir.Mandant, "Speichern der Datei: " + File.FileName, 80, e);
                r = checked((uint)e.ErrorCode);
            }
            catch (Exception e)
            {
                MainWindow.AddError(File.Dir.Mandant, "Speichern der Datei: " + File.FileName, 80, e);
                r = 88u;
            }

            return r;
        }


        /// <summary>
        /// Erstellt oder ändert den puffer der Datei auf die gewünschte Größe
        /// Rückgabe ErrorCode
        /// </summary>
        /// <param name="length"></param>
        /// <param name="TempAllocation"></param>
        public uint SetEndOfFile(long length, bool TempAllocation = false)
        {
            // Resizes only the buffer; the new size reaches File.Data on the next flush, and
            // AllocateLength decides first whether the space is there.
            uint r = 0u;
            try
            {
                CheckBuffer();
                lock (Stream)
                {
                    if (File.AllocateLength(length))
                    {
                        // Shrinking drops the bytes past the new end; growing pads with zeros.
                        Stream.SetLength(length);

                        // wenn TempAllocation dann muss SetEndOfFile bei CloseFile erneut aufgerufen werden, sonst ist es egal
                        if (!TempAllocation)
                            Length = length;
                    }
                    else
                    {
                        // The stream keeps its size when allocation is refused, and any exception
                        // is also reported as ErrorDiskFull.
                        r = ErrorDiskFull;
                    }
                }
            }
            catch (Exception e)
            {
                MainWindow.AddError(File.Dir.Mandant, "Ändern der Dateigröße: " + File.FileName, 80, e);
                r = ErrorDiskFull;
            }

            return r;
        }

        /// <summary>
        /// Lesen und Schreiben für diese Instanz beenden
        /// </summary>
        public void Close()
        {
            // Close doesn't flush, so buffered changes are stored only if FlushData ran before.
            // File is null afterwards, so the instance can't be used again.
            lock (File)
            {
                File.RemoveZugriff(Share);
                File.RemoveLocks(this);
                if (Stream != null)
                {
                    Stream.Close();
                    Stream = null;
                }

                File = null;
            }
        }

        /// <summary>
        /// Ist die Datei, die geöffnet wurde, als temporäre Datei geöffnet?
        /// Kann die Datei geändert oder gespeichert werden?
        /// </summary>
        public bool DeleteAfterClose
        {
            get
            {
                // Only the DeleteOnClose bit is read or changed; the other option bits keep their
                // values.
                return (Options & System.IO.FileOptions.DeleteOnClose) == System.IO.FileOptions.DeleteOnClose;
            }

            set
            {
                if (value)
                {
                    Options |= System.IO.FileOptions.DeleteOnClose;
                }
                else
                {
                    Options &= ~System.IO.FileOptions.DeleteOnClose;
                }
            }
        }
    }
}
