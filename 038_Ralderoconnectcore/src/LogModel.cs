/*
 * Serializable record of one log entry: time, message, level, error number, machine, session and
 * an optional exception; the nullable ids and EventId may stay null.
 */
using System;

namespace Raldero.connect.core
{
    [Serializable]
    public class LogModel
    {
        public DateTime RecordTime { get; set; }
        public string Message { get; set; }
        public string Level { get; set; }
        public string ErrorNumber { get; set; }

        public Exception Exception { get; set; }
        public string MachineName { get; set; }

        public int SessionId { get; set; }
        public int? TnId { get; set; }
        public int? TnvId { get; set; }

        public int? EventId { get; set; } 
    }

}
