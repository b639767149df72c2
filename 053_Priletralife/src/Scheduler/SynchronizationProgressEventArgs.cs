/*
 * Event data that carries import and export progress counters, a maximum, a current value and a
 * status text.
 */
using System;

namespace Priletra.life.Scheduler
{
    public class SynchronizationProgressEventArgs : EventArgs
    {
        public int ImportProgressValue { get; set; }

        public int ExportProgressValue { get; set; }

        public int MaxValue { get; set; }

        public string StateText { get; set; }

        public int Value { get; set; }
       
    }
}
