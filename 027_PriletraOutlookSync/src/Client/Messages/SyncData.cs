/*
 * Carries one sync run's calendar IDs, timing and outcome. The constructor stamps start with the
 * local time. The end time, the exception and the nullable counts stay null until something sets
 * them.
 */
using System;

namespace Priletra.OutlookSync.Client.Messages
{
    public class SyncData
    {
        public int SyncID { get; set; }
        public bool OneTime { get; set; }

        public string PriletraCalendarID { get; set; }
        public string OutlookCalendarID { get; set; }

        public DateTime start { get; set; }
        /// <summary>
        /// Null means no end time has been recorded yet.
        /// </summary>
        public DateTime? end { get; set; }

        public Exception Exception { get; set; }
        public int? QLEntryCount { get; set; }
        public int? OLEntryCount { get; set; }
        public int? SyncedEntryCount { get; set; }
        public int? IgnoredArchivedEntryCount { get; set; }

        public SyncData()
        {
            start = DateTime.Now;
        }
    }
}
