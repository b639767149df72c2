/*
 * Holds one sync job's options: target calendar and resource, access token, sync direction, entry
 * flags and timing.
 */
using System;

namespace Priletra.OutlookSync.Client.Messages
{
    public class SyncSettings
    {
        public int SyncID { get; set; }
        /// <summary>
        /// A null RepeatDelayMS makes the job one-time, while any value, even zero, makes it
        /// repeating.
        /// </summary>
        public bool OneTime => !RepeatDelayMS.HasValue;
        public int ResourceID { get; set; }
        public string CalendarID { get; set; }
        public int ParentProcessID { get; set; }
        public int SessionID { get; set; }
        public bool OutlookToPriletra { get; set; }
        public bool PriletraToOutlook { get; set; }
        public string AccessToken { get; set; }
        public DateTime LastSyncTime { get; set; }
        public int? RepeatDelayMS { get; set; }
        public int OutlookDelayMS { get; set; }
        public bool Recurring { get; set; }
        public bool NonRecurring { get; set; }
        public bool DontCreateNew { get; set; }
        public bool DontDelete { get; set; }
        public bool Private { get; set; }

        /// <summary>
        /// Returns true when CalendarID or AccessToken is null, empty or whitespace, or when
        /// ResourceID is zero or negative.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrWhiteSpace(CalendarID) || string.IsNullOrWhiteSpace(AccessToken) || ResourceID <= 0;
        }
    }
}
