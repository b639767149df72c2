/*
 * Tracks one sync run's duration, entry counts and error. Timing starts at construction. EndInfo
 * records the stop time only once, and after that the exception can no longer change.
 */
using System;

namespace Priletra.OutlookSync.Client.Messages
{
    public class SyncInfo
    {
        private readonly DateTime Starttime = DateTime.Now;
        private DateTime? Stoptime;
        private Exception _Exception;
        public int IgnoredArchivedEntryCount;
        public int OLEntryCount;
        public int QLEntryCount;

        public int SyncedEntryCount;

        /// <summary>
        /// Before EndInfo runs, Stoptime falls back to DateTime.MinValue, so Time comes out
        /// negative.
        /// </summary>
        public TimeSpan Time => Stoptime.GetValueOrDefault() - Starttime;

        public bool Success => Exception == null;

        public Exception Exception
        {
            get => _Exception;
            set
            {
                if (Stoptime == null) _Exception = value;
            }
        }

        public void EndInfo()
        {
            if (Stoptime == null) Stoptime = DateTime.Now;
        }
    }
}
