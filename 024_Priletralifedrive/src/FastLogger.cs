/*
 * Collects log lines from concurrent callers into a linked chain of numbered entries without a
 * lock, then a timer writes them in order to daily, size-limited files under the cache folder's
 * Logs directory. AddLogEntry numbers each entry from a shared counter and links it in.
 * UpdateCurrentLog moves CurrentLog forward over consecutive numbers, and GetNextLogs walks from
 * FirstLog to CurrentLog to hand finished entries to Log. Log runs every five seconds, keeps the
 * newest TailingCount entries in TailingList for bound views and appends the batch to the file.
 * Switching LogAktiv off adds a stop entry and starts CloseLoop, which keeps writing until that
 * entry is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CBFS_Connect;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Priletra.life.drive;

public class FastLogger : INotifyPropertyChanged
{
    /// <summary>
    /// Shared counter raised by Interlocked.Increment in AddLogEntry, so the first entry gets index
    /// 1 and every later entry a unique, higher one.
    /// </summary>
    private long NextIndex;

    /// <summary>
    /// Before the first write this is the entry with index 1; afterwards GetNextLogs moves it to
    /// the last entry it handed out, so writing resumes at its successor.
    /// </summary>
    private FastLogEntry FirstLog;

    /// <summary>
    /// End of the gap-free run of linked entries: everything from FirstLog up to here is complete
    /// and may be written.
    /// </summary>
    private FastLogEntry CurrentLog;

    public readonly string Bezeichnung;

    private readonly string Filename;

    private string FileDate;

    private int FileIndex;

    /// <summary>
    /// Index of the "Stop Logging" entry that a shutdown must still write, stored as the signed bit
    /// pattern of the unsigned index; 0 means no shutdown is pending.
    /// </summary>
    private long LastIndex;

    /// <summary>
    /// Built active during type initialization, so its timer runs from first use of the class until
    /// CloseLogErrors switches it off.
    /// </summary>
    private static FastLogger LogErrors = new FastLogger("LogErrors", true);

    public event PropertyChangedEventHandler PropertyChanged;

    private string Path
    {
        get
        {
            return System.IO.Path.Combine(DatenCache.FileCachePath, "Logs");
        }
    }

    public bool LogAktiv
    {
        get
        {
            return _LogAktiv;
        }
        // Order matters when switching off: the stop entry is added while _LogAktiv is still true,
        // because AddLogEntry returns null once logging is inactive.
        set
        {
            if (_LogAktiv && !value)
            {
                FastLogEntry fastLogEntry = AddLogEntry("Stop Logging");
                // Reinterprets the unsigned index as a long without a range check, so Interlocked
                // can later compare and reset it.
                LastIndex = BitConverter.ToInt64(BitConverter.GetBytes(fastLogEntry.Index), 0);
                LogTimer.Change(-1, -1);
                LogTimer.Dispose();
                LogTimer = null;
                object closeLoopSync = CloseLoopSync;
                ObjectFlowControl.CheckForSyncLockOnValueType(closeLoopSync);
                lock (closeLoopSync)
                {
                    // The lock plus the running flag keep at most one CloseLoop alive, even if
                    // logging is toggled off repeatedly before the first loop ends.
                    if (LastIndex != 0L && !CloseLoopRunning)
                    {
                        CloseLoopRunning = true;
                        Task.Run(CloseLoop);
                    }
                }
            }
            else if (value && !_LogAktiv)
            {
                // Switching back on before the close finished clears the pending stop index, which
                // makes a running CloseLoop exit on its next check.
                LastIndex = 0L;
            }

            _LogAktiv = value;
            if (_LogAktiv && LogTimer == null)
            {
                AddLogEntry("Start Logging");
                // First write happens 5 seconds after starting and then every 5 seconds.
                LogTimer = new Timer(Log, null, 5000, 5000);
            }
        }
    }

    private bool _LogAktiv;

    private object CloseLoopSync;

    private bool CloseLoopRunning;

    /// <summary>
    /// Drains the queue after the timer is gone: it writes batches every 100 ms until Log resets
    /// LastIndex to 0, which happens when the batch containing the stop entry has been processed.
    /// </summary>
    private void CloseLoop()
    {
        try
        {
            Thread.CurrentThread.Name = "Priletra.drive.CloseThread";
            while (true)
            {
                // Needs CurrentLog to be non-null; this holds because a stop entry exists whenever
                // LastIndex is nonzero.
                UpdateCurrentLog();
                Log(null);
                ObjectFlowControl.CheckForSyncLockOnValueType(CloseLoopSync);
                lock (CloseLoopSync)
                {
                    if (LastIndex == 0L)
                    {
                        CloseLoopRunning = false;
                        return;
                    }
                }

                Thread.Sleep(100);
            }
        }
        catch (TaskCanceledException ex)
        {
            ProjectData.SetProjectError(ex);
            TaskCanceledException ex2 = ex;
            ProjectData.ClearProjectError();
        }
    }

    public int TailingCount
    {
        get
        {
            return _TailingCount;
        }
        set
        {
            _TailingCount = value;
        }
    }

    public IEnumerable<FastLogEntry> TailingList
    {
        get
        {
            return _TailingList;
        }
        set
        {
            _TailingList = value;
        }
    }

    private int _TailingCount;

    private IEnumerable<FastLogEntry> _TailingList;

    private Timer LogTimer;

    private object LogSync;

    public FastLogger(string LogName, bool logAktiv)
    {
        NextIndex = 0L;
        FileDate = DateAndTime.Today.ToString("yyyy-MM-dd_");
        FileIndex = 1;
        LastIndex = 0L;
        _LogAktiv = false;
        CloseLoopSync = RuntimeHelpers.GetObjectValue(new object());
        CloseLoopRunning = false;
        // Starts empty rather than null so the Concat in Log has a source; with TailingCount left
        // at 0 the list stays empty.
        TailingList = Array.Empty<FastLogEntry>();
        LogTimer = null;
        LogSync = RuntimeHelpers.GetObjectValue(new object());
        Bezeichnung = LogName;
        Filename = QLEnumerations.AsFilenameName(LogName);
        // Assigned last so the setter runs with every field ready; when true it adds "Start
        // Logging" and starts the timer.
        LogAktiv = logAktiv;
    }

    public void Close()
    {
        LogAktiv = false;
    }

    public FastLogEntry AddLogEntry(string Funktion, CBFileInfo FileInfo, string LogEntry, Exception ex)
    {
        // Begin overloads tag the line with "[Begin:]" and return the entry, whose Index later
        // pairs it with the matching End or Error line; FileInfo must not be null while logging is
        // active.
        return !LogAktiv
            ? null
            : AddLogEntry(
                "[Begin:]\t" + Funktion + "\t" + FileInfo.FileName + "[#" + FileInfo.UserContext + "]\t" + LogEntry,
                ex);
    }

    public FastLogEntry AddLogEntry(string Funktion, CBFileInfo FileInfo, string LogEntry = "")
    {
        return !LogAktiv
            ? null
            : AddLogEntry(
                "[Begin:]\t" + Funktion + "\t" + FileInfo.FileName + "[#" + FileInfo.UserContext + "]\t" + LogEntry);
    }

    public FastLogEntry AddLogEntry(FastLogEntry Begin, string Funktion, CBFileInfo FileInfo, string LogEntry = "")
    {
        return !LogAktiv
            ? null
            : AddLogEntry("[" + Begin.Index.ToString("0000000") + "]\t" + Funktion + "\t" + FileInfo.FileName + "[#" +
                          FileInfo.UserContext + "]\t" + LogEntry);
    }

    public FastLogEntry AddLogEntry(string Funktion, string Filename, string LogEntry = "")
    {
        return !LogAktiv ? null : AddLogEntry("[Begin:]\t" + Funktion + "\t" + Filename + "\t" + LogEntry);
    }

    public FastLogEntry AddLogEntry(FastLogEntry Begin, string LogEntry)
    {
        return Begin != null && LogAktiv ? AddLogEntry("[" + Begin.Index.ToString("0000000") + "]\t" + LogEntry) : null;
    }

    public FastLogEntry AddLogEntry(FastLogEntry Begin, string ErrorMessage, Exception ex)
    {
        if (Begin == null || !LogAktiv)
        {
            return null;
        }

        // Elapsed time since the begin entry; F2 keeps two decimals, so 12.345 ms becomes
        // "12.35ms".
        double num = (DateAndTime.Now - Begin.Time).TotalMilliseconds;
        return AddLogEntry("[Error:" + Begin.Index.ToString("0000000") + "]\tTime: " + num.ToString("F2") + "ms" +
                           Environment.NewLine + "\t\t\t[Error:" + Begin.Index.ToString("0000000") + "]\t" + ErrorMessage +
                           ":" + Environment.NewLine + "\t\t\t[Error:" + Begin.Index.ToString("0000000") + "]\t" +
                           ex.ToString().Replace(Environment.NewLine,
                               Environment.NewLine + "\t\t\t[Error:" + Begin.Index.ToString("0000000") + "]\t"));
    }

    public FastLogEntry AddLogEntry(FastLogEntry Begin, Exception ex)
    {
        return AddLogEntry(Begin, "Details", ex);
    }

    public FastLogEntry AddLogEntry(FastLogEntry Begin)
    {
        return Begin != null && LogAktiv
            ? AddLogEntry("[End:" + Begin.Index.ToString("0000000") + "]\tTime: " +
                          (DateAndTime.Now - Begin.Time).TotalMilliseconds.ToString("F2") + "ms\t" +
                          Begin.LogEntry.Split('\t')[2])
            : null;
    }

    public FastLogEntry AddLogEntry(string ErrorMessage, Exception ex)
    {
        return !LogAktiv
            ? null
            : AddLogEntry("[Error:]\t" + ErrorMessage + Environment.NewLine + "\t\t\t[Error:]\t" +
                          ex.ToString().Replace(Environment.NewLine, Environment.NewLine + "\t\t\t[Error:]\t"));
    }

    public FastLogEntry AddLogEntry(string LogEntry)
    {
        if (!LogAktiv)
        {
            return null;
        }

        try
        {
            // Lines without a bracketed tag get two tabs, so their text lines up with the tagged
            // lines in the written file.
            if (!LogEntry.StartsWith("["))
            {
                LogEntry = "\t\t" + LogEntry;
            }

            ulong num = BitConverter.ToUInt64(BitConverter.GetBytes(Interlocked.Increment(ref NextIndex)), 0);
            FastLogEntry fastLogEntry = new FastLogEntry(num, LogEntry);
            FastLogEntry prevLogEntry = CurrentLog;
            if (FirstLog != null)
            {
                UpdateCurrentLog();
            }

            // Index 0 is reached only after the counter wraps; such an entry is returned without
            // being linked, so it is never written.
            if ((decimal)num == 0m)
            {
                return fastLogEntry;
            }

            // The first entry becomes CurrentLog and FirstLog, which starts the chain that
            // GetNextLogs walks.
            if ((decimal)num == 1m)
            {
                fastLogEntry.NextLogEntry = CurrentLog;
                while (Interlocked.CompareExchange(ref CurrentLog, fastLogEntry, fastLogEntry.NextLogEntry) !=
                       fastLogEntry.NextLogEntry)
                {
                    fastLogEntry.NextLogEntry = CurrentLog;
                }

                FirstLog = fastLogEntry;
                return fastLogEntry;
            }

            // The new index is lower than the CurrentLog read above, or there was none yet. The
            // entry then tries to become CurrentLog itself. If another thread's lower-or-equal
            // entry wins meanwhile, it is appended after that winning entry instead.
            if (prevLogEntry == null || prevLogEntry.Index > num)
            {
                fastLogEntry.NextLogEntry = prevLogEntry;
                FastLogEntry fastLogEntry2;
                while ((fastLogEntry2 = Interlocked.CompareExchange(ref CurrentLog, fastLogEntry,
                           fastLogEntry.NextLogEntry)) != fastLogEntry.NextLogEntry)
                {
                    if (fastLogEntry2.Index <= num)
                    {
                        fastLogEntry2.AddNextLogEntry(fastLogEntry);
                        return fastLogEntry;
                    }
                    else
                    {
                        fastLogEntry.NextLogEntry = CurrentLog;
                    }
                }

                return fastLogEntry;
            }

            {
                // Normal case: the entry goes after the CurrentLog read before UpdateCurrentLog,
                // through AddNextLogEntry.
                prevLogEntry.AddNextLogEntry(fastLogEntry);
                return fastLogEntry;
            }
        }
        catch (Exception ex)
        {
            // Any failure while linking is swallowed and reported as a null return, just like
            // inactive logging.
            ProjectData.SetProjectError(ex);
            Exception ex2 = ex;
            ProjectData.ClearProjectError();
            return null;
        }
    }

    /// <summary>
    /// Advances while the next entry's index is at most one above the current one, so with 5 → 6 →
    /// 8 it stops at 6 until entry 7 is linked. A lost compare-exchange also ends the loop, since
    /// another thread has moved CurrentLog. Requires CurrentLog to be set.
    /// </summary>
    private void UpdateCurrentLog()
    {
        FastLogEntry fastLogEntry;
        FastLogEntry nextLogEntry;
        do
        {
            fastLogEntry = CurrentLog;
            nextLogEntry = fastLogEntry.NextLogEntry;
        } while (nextLogEntry != null && (decimal)fastLogEntry.Index + 1m >= nextLogEntry.Index &&
                 Interlocked.CompareExchange(ref CurrentLog, nextLogEntry, fastLogEntry) == fastLogEntry);
    }

    private IEnumerable<FastLogEntry> GetNextLogs()
    {
        if (FirstLog == null)
        {
            return new FastLogEntry[0];
        }

        List<FastLogEntry> list = new List<FastLogEntry>();
        UpdateCurrentLog();
        if (FirstLog != CurrentLog)
        {
            // An entry with index 1 has not been written yet and is included; otherwise FirstLog
            // was the last entry already returned, so the walk starts after it.
            for (FastLogEntry fastLogEntry = (decimal)FirstLog.Index == 1m ? FirstLog : FirstLog.NextLogEntry;
                 fastLogEntry != null;
                 fastLogEntry = fastLogEntry.NextLogEntry)
            {
                FirstLog = fastLogEntry;
                list.Add(fastLogEntry);
                if (fastLogEntry != CurrentLog)
                {
                    continue;
                }

                // On reaching CurrentLog, the walk only continues if more consecutive entries
                // arrived meanwhile.
                UpdateCurrentLog();
                if (fastLogEntry == CurrentLog)
                {
                    break;
                }
            }
        }

        return list.ToArray();
    }

    public static void CloseLogErrors()
    {
        LogErrors.Close();
    }

    public bool IsClosing
    {
        get
        {
            return CloseLoopRunning;
        }
    }

    /// <summary>
    /// Runs on the timer thread or CloseLoop; LogSync keeps two batches from interleaving in the
    /// file or from both advancing FirstLog.
    /// </summary>
    private void Log(object state)
    {
        object logSync = LogSync;
        ObjectFlowControl.CheckForSyncLockOnValueType(logSync);
        lock (logSync)
        {
            long lastIndex = LastIndex;
            ulong tx = BitConverter.ToUInt64(BitConverter.GetBytes(lastIndex), 0);
            // Returns only when logging is off and no stop entry awaits writing.
            if (!LogAktiv && !((decimal)tx > 0m))
            {
                return;
            }

            // During a shutdown, only entries up to the stop entry's index are written.
            FastLogEntry[] logs = GetNextLogs().TakeWhile(x => (tx == 0 || !(x.Index > tx))).ToArray();
            if (logs.Any(x => x.Index == tx))
            {
                // Writing the stop entry clears LastIndex, which is CloseLoop's signal to finish;
                // the compare-exchange leaves LastIndex unchanged if logging was restarted in the
                // meantime.
                Interlocked.CompareExchange(ref LastIndex, 0L, lastIndex);
            }

            if (!logs.Any())
            {
                return;
            }

            // Keeps the newest TailingCount entries in ascending order; with TailingCount 3, a
            // list [5, 6, 7] plus new [8, 9] becomes [7, 8, 9].
            IEnumerable<FastLogEntry> source = TailingList.Concat(logs).OrderByDescending(x => x.Index).Take(TailingCount).OrderBy(x => x.Index);
            TailingList = source.ToArray();
            Changed("TailingList");
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }

            if (FileDate != DateAndTime.Today.ToString("yyyy-MM-dd_"))
            {
                FileDate = DateAndTime.Today.ToString("yyyy-MM-dd_");
                FileIndex = 1;
            }

            // The name is the day prefix, a three-digit part number such as "001", " - ", and the
            // logger's file name.
            string text = System.IO.Path.Combine(Path, FileDate + FileIndex.ToString("000") + " - " + Filename + ".log");
            // 26214400 bytes is 25 MiB; a part larger than that moves the write to the next part
            // number.
            while (File.Exists(text) && new FileInfo(text).Length > 26214400L)
            {
                FileIndex++;
                text = System.IO.Path.Combine(Path,
                    FileDate + FileIndex.ToString("000") + " - " + Filename + ".log");
            }

            try
            {
                using StreamWriter streamWriter = new StreamWriter(text, true);
                foreach (FastLogEntry fastLogEntry in logs)
                {
                    streamWriter.Write(fastLogEntry.Index.ToString("0000000"));
                    streamWriter.Write('\t');
                    streamWriter.Write(fastLogEntry.Time.ToString("hh:mm:ss.fff"));
                    streamWriter.Write('\t');
                    streamWriter.Write(fastLogEntry.LogEntry);
                    streamWriter.WriteLine();
                }

                streamWriter.Flush();
            }
            catch (IOException ex)
            {
                ProjectData.SetProjectError(ex);
                IOException ex2 = ex;
                if (Bezeichnung != "LogErrors")
                {
                    // The unsaved lines go back into this logger with the target path included, so
                    // a later batch tries to write them again.
                    AddLogEntry(string.Format("Couldn't Save {0} Log-Entry/ies in \"{1}\"", logs.Count(), text));
                    foreach (FastLogEntry fastLogEntry2 in logs)
                    {
                        AddLogEntry(text + "\t" + fastLogEntry2.Index.ToString("0000000") + "\t" +
                                    fastLogEntry2.Time.ToString("hh:mm:ss.fff") + "\t" + fastLogEntry2.LogEntry);
                    }
                }
                else
                {
                    // The error logger cannot log to itself, so it reports through
                    // MainWindow.AddError and passes the first tab field of the first entry as
                    // text.
                    MainWindow.AddError(null,
                        "Loggen: " + logs.Select(x => x.LogEntry.Split('\t')[0]).FirstOrDefault(), 40, ex2);
                }

                ProjectData.ClearProjectError();
            }
        }
    }

    public void Changed(string Propname = null)
    {
        if (Propname == null)
        {
            // A null name throws instead of raising the event.
            throw new InvalidOperationException("Changed benötigt einen Property namen oder eine einfache Funktion mit Object.Property");
        }

        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propname));
    }

    public void Changed(Expression<Func<LoginViewModel, object>> Expression)
    {
        // Only a conversion node wrapping a property access on the lambda's parameter is accepted;
        // the compiler emits that conversion to object when the property's type is a value type,
        // so other shapes throw.
        if (Expression.Body is UnaryExpression unaryExpression &&
            unaryExpression.Operand is MemberExpression memberExpression &&
            memberExpression.Expression is ParameterExpression &&
            memberExpression.Member is PropertyInfo)
        {
            Changed(memberExpression.Member.Name);
            return;
        }

        throw new InvalidOperationException("Changed benötigt einen Property namen, eine einfache Funktion mit Object.Property oder muss aus der gewünschten Property aus aufgerufen werden");
    }
}
