/*
 * Keeps log entries in a singly linked chain ordered by ascending Index, and inserts new entries
 * without locks. Several threads may add at once.
 */
using Microsoft.VisualBasic;
using System;
using System.ComponentModel;
using System.Threading;

namespace Priletra.life.drive
{
    public class FastLogEntry
    {
        internal readonly DateTime Time;

        /// <summary>
        /// Sort key of the chain. AddNextLogEntry keeps each entry's successor at an Index no lower
        /// than its own.
        /// </summary>
        internal readonly ulong Index;

        internal readonly string LogEntry;

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal FastLogEntry NextLogEntry;

        public FastLogEntry(ulong Index, string LogEntry)
        {
            Time = DateAndTime.Now;
            this.Index = Index;
            this.LogEntry = LogEntry;
        }

        /// <summary>
        /// Walks forward while the successor's Index is lower, then swaps in Entry with
        /// CompareExchange and retries if another thread got there first. Example: chain 1→5,
        /// inserting 3 from node 1 reads 5, sees 5 is not below 3, and swaps to get 1→3→5.
        /// </summary>
        internal void AddNextLogEntry(FastLogEntry Entry)
        {
            Entry.NextLogEntry = NextLogEntry;
            if (Entry.NextLogEntry != null && Entry.NextLogEntry.Index < Entry.Index)
            {
                Entry.NextLogEntry.AddNextLogEntry(Entry);
                return;
            }
            while (true)
            {
                FastLogEntry current = Interlocked.CompareExchange(ref NextLogEntry, Entry, Entry.NextLogEntry);
                if (current == Entry.NextLogEntry)
                {
                    break;
                }
                if (current.Index < Entry.Index)
                {
                    current.AddNextLogEntry(Entry);
                    return;
                }
                Entry.NextLogEntry = current;
            }
        }
    }
}
