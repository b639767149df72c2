/*
 * Extends Client with the two events the Manager can trigger, a token request that awaits a string
 * answer and incoming sync data, and with a call that fetches the calendar list and waits for the
 * reply.
 */
using Priletra.OutlookSync.Client.Messages;

namespace Priletra.OutlookSync.Client{
    public partial class Client:ComBase{
        public delegate Task<string?> TokenRequestedEventHandler(RequestToken e);
        public event TokenRequestedEventHandler? TokenRequested;
        public delegate void RecivedSyncEventHandler(SyncData e);
        public event RecivedSyncEventHandler? RecievedSync;
        public  Task<CalendarData[]> GetCalendarListAsync()
            =>SendRequest<CalendarDataRequest,CalendarData[]>(new CalendarDataRequest(),true);      
    }
}
