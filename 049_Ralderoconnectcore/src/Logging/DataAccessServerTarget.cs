/*
 * Forwards NLog events to the data access server through the QlSpecialDataClient each event
 * carries in its "DataClient" property. Events without that client or without a non-zero integer
 * "SessionId" are dropped. Batches are grouped per client so each client sends one batch request,
 * and all those requests are awaited together; single events use the one-entry Log overload.
 */
using NLog.Targets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Raldero.connect.core;
using Raldero.connect.core.Clients;


namespace Raldero.connect.core.Logging
{
    /// <summary>
    /// Registered under the name DataAccessServer for use in NLog configuration.
    /// </summary>
    [Target( "DataAccessServer")]
    public class DataAccessServerTarget : AsyncTaskTarget
    {
        protected override Task WriteAsyncTask(IList<NLog.LogEventInfo> logEvents, CancellationToken cancellationToken)
        {
            // Grouping uses the client objects' equality, so events sharing one client instance
            // end up in one batch call.
            var parts = logEvents.Where(x => x.Properties.ContainsKey("DataClient") && x.Properties["DataClient"] != null).GroupBy(x => x.Properties["DataClient"]);
            var requests = new List<Task>();
            foreach (var part in parts)
            {
                var dataClient = (QlSpecialDataClient)part.First().Properties["DataClient"];
                var filteredPart = part.Where(x => CheckPrerequisites(x)).ToArray();
                if (filteredPart.Any())
                    requests.Add(dataClient.Log(filteredPart.Select<NLog.LogEventInfo, LogModel>(CreateLogModelEntry).ToArray(), cancellationToken));
            }
            if (requests.Any())
                return Task.WhenAll(requests);
            else return Task.CompletedTask;
        }

        protected override Task WriteAsyncTask(NLog.LogEventInfo logEvent, CancellationToken cancellationToken)
        {
            if (!(CheckPrerequisites(logEvent))) return Task.CompletedTask;
            var dataClient = (QlSpecialDataClient)logEvent.Properties["DataClient"];
            return dataClient.Log(CreateLogModelEntry(logEvent), cancellationToken);
        }

        private bool CheckPrerequisites(NLog.LogEventInfo logEvent)
        {
            if (!logEvent.Properties.ContainsKey("DataClient")) return false;
            var ssid = logEvent.Properties.TryGetValue("SessionId", out var sid) ? sid?.ToString() : null;
            // Missing, null, non-numeric and zero session ids fail, e.g. "0" or "abc" drop the
            // event while "17" passes.
            if (!(int.TryParse(ssid, out int sessionId) && sessionId != 0))
                return false;

            return true;

        }

        /// <summary>
        /// CreateLogModelEntry relies on CheckPrerequisites having run, since int.Parse needs a
        /// valid SessionId. RecordTime is the local time at conversion. The indexers require the
        /// MachineName, ErrorNumber, EventId, TnId and TnvId keys to be present, and the last three
        /// must hold ints or null.
        /// </summary>
        private static LogModel CreateLogModelEntry(NLog.LogEventInfo x)
        {
            return new LogModel
            {
                Level = x.Level.ToString(),
                Message = x.Message,
                RecordTime = DateTime.Now,
                Exception = x.Exception,
                MachineName = x.Properties["MachineName"]?.ToString(),
                SessionId = int.Parse(x.Properties["SessionId"]?.ToString()),
                ErrorNumber = x.Properties["ErrorNumber"]?.ToString(),
                EventId = (int?)x.Properties["EventId"],
                TnId = (int?)x.Properties["TnId"],
                TnvId = (int?)x.Properties["TnvId"]
            };
        }
    }
}
