/*
 * Keeps an appointment-database account for one resource of a sync pair and reads and writes its
 * scheduler appointments. The static ConnectToPriletraKonto validates an access token and only
 * then constructs the account, which opens a data context from the user's connection string and
 * starts a ten-minute timer. Each timer tick runs CheckToken, which requests a fresh token over
 * the client connection when the current one fails validation; if that fails, it stops the timer
 * and reports the error as SyncData. GetOutlookIDs and the two GetAppointments overloads filter
 * appointments by resource and Type according to the SyncRecurring and SyncNonRecurring flags, and
 * SetAppointments saves them back. Dispose releases the context and the timer, so no query may run
 * after it.
 */
using System;
using System.Threading.Tasks;
using Priletra.life.data;
using Raldero.connect.core;
using System.Security;
using Raldero.connect.core.Clients;
using Priletra.OutlookSync.Client.Messages;

using Priletra.life.data.EntityClasses;
using SchedulerAppointments = Priletra.life.data.EntityClasses.SchedulerAppointments;
using Priletra.life.data.ValueTypeClasses;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.OutlookSync.Client;
using System.Timers;
using Priletra.OutlookSync.Systems.Com;


namespace Priletra.OutlookSync.Synchronisierung
{
    /// <summary>
    /// Account for one resource: every query below is restricted to appointments whose ResourceID
    /// equals the ResourceID field.
    /// </summary>
    internal class PriletraKonto : KontoBase
    {
        /// <summary>
        /// Shared context for all queries and saves; nulled by Dispose.
        /// </summary>
        QlDataContext db;
        SecureString ConnectionString;
        ClientConnected Connection;
        int ResourceID;
        /// <summary>
        /// Built once in the constructor as "Konto_{DbName}_{ResourceID}", e.g. DbName "A" and
        /// resource 7 give "Konto_A_7"; also sent as PriletraCalendarID in error reports.
        /// </summary>
        public readonly string CalendarID;
        /// <summary>
        /// Nulled by CheckToken on failure and by Dispose, so both paths stop it at most once.
        /// </summary>
        System.Timers.Timer CheckTokenTimer;
        /// <summary>
        /// Replaced by CheckToken when a new token is fetched; the constructor reads
        /// IdClient.Result.User, so it needs a client that has already passed GetUserInfoAsync.
        /// </summary>
        public QlIdentityClient IdClient { get; private set; }

        public PriletraKonto(SyncPair sync, ClientConnected Connection, int ResourceID, QlIdentityClient IdClient)
            :base(sync)
        {
            // Static value: it applies to every instance, not only this account.
            CommonValueTypeBase.UserAcronym = "SYNC";
            Log?.Enter(".ctor");
            this.Connection = Connection;
            this.ResourceID = ResourceID;
            this.IdClient = IdClient;
            this.CalendarID = $"Konto_{IdClient.Result.User.DbName}_{ResourceID}";
            this.ConnectionString = IdClient.Result.User.CN;
            this.db = NewDataContext("OutlookSync", ConnectionString);
            // 600000 ms is ten minutes; with AutoReset the tick repeats until the timer is
            // stopped.
            CheckTokenTimer = new System.Timers.Timer(600000);
            CheckTokenTimer.AutoReset = true;
            CheckTokenTimer.Elapsed += TimerElapsed;
            CheckTokenTimer.Start();
            Log?.Exit(".ctor");
        }

        public async Task CheckToken()
        {
            // Repeats until the current token is valid or a new one passes GetUserInfoAsync. After
            // a failure has been reported, the timer is stopped and the loop ends.
            while(true)
            {
                try
                {
                    var Cancel = new System.Threading.CancellationTokenSource();
                    bool IsValid = false;
                    try
                    {
                        // A throw here is swallowed and counts as an invalid token, so network
                        // errors also lead to a token request.
                        IsValid = await IdClient.GetUserInfoAsync(IdClient.Result.AccessToken, Cancel.Token, false);
                    }
                    catch (Exception) { }
                    if (!IsValid)
                    {
                        int TryCount = 5;
                        string Token = null;
                        // TryCount-- > 0 allows five requests: the check sees 5, 4, 3, 2, 1 and
                        // stops at 0; an empty or whitespace answer triggers the next one.
                        while (string.IsNullOrWhiteSpace(Token) && TryCount-- > 0)
                            Token = await this.Connection.SendRequest<RequestToken, string>(new RequestToken(sync.SessionID), true);
                        // This reply means the session on the other side is gone; throwing goes
                        // straight to the failure branch, which stops the timer.
                        if (Token == "UnknownSession")
                            throw new Exception("Session wurde abgebrochen ohne die automatische Synchronisation zu beenden.");
                        // Same scopes as in ConnectToPriletraKonto; the old client is replaced
                        // before the new token is known to be good.
                        IdClient = new QlIdentityClient(true, true, true, QlIdentityConstants.AllApiScope.Append("Priletra.Id.CN").Append("Priletra.UserType.Employee"), null);
                        // If the fresh token is rejected, the loop starts over and the next pass
                        // checks this new client's token.
                        if (!await IdClient.GetUserInfoAsync(Token, Cancel.Token, false))
                            continue;
                    }
                    break;
                }
                catch (Exception e)
                {
                    // Taken into a local and nulled first so Dispose finds no timer to stop again
                    // and no further ticks arrive.
                    var t = this.CheckTokenTimer;
                    this.CheckTokenTimer = null;
                    t?.Stop();
                    t?.Dispose();
                    // This local shadows the sync field; the field is reached through this.sync.
                    // OneTime is true when the pair has no SyncTime.
                    SyncData sync = new SyncData()
                    {
                        SyncID = this.sync.SyncID,
                        OneTime = !this.sync.SyncTime.HasValue,
                        PriletraCalendarID = this.CalendarID,
                        OutlookCalendarID = this.sync.Outlook.CalendarID,
                    };
                    this.Log.Error(e, "Fehler beim Aktualisieren des Tokens");
                    sync.Exception = e;
                    var IsValid = false;
                    try
                    {
                        // Reports the failure to the connected client; a throw or a false reply
                        // leaves IsValid false.
                        IsValid = await this.Connection.SendRequest<SyncData, bool>(sync, true);
                    }
                    catch (Exception) { }
                    finally
                    {
                        // Only when the report did not go through is the error also written to the
                        // application log.
                        if(!IsValid)
                            Raldero.OutlookSync.App.Log?.Error(e, "Fehler beim Aktualisieren des Tokens");
                    }
                    // After any failure the loop ends, so no further token checks happen.
                    break;
                }
            }
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Fire-and-forget: the task is discarded; CheckToken catches its own errors, except
            // those thrown while reporting them.
            _ = this.CheckToken();
        }

        public async static Task<PriletraKonto> ConnectToPriletraKonto(SyncPair sync, ClientConnected Connection, int ResourceID, string AccessToken)
        {
            sync.Log?.Enter(nameof(ConnectToPriletraKonto));
            var client = new QlIdentityClient(true, true, true, QlIdentityConstants.AllApiScope.Append("Priletra.Id.CN").Append("Priletra.UserType.Employee"), null);
            var Cancel = new System.Threading.CancellationTokenSource();
            // The account is only created for a token that GetUserInfoAsync accepts; otherwise the
            // caller gets an exception.
            if (!await client.GetUserInfoAsync(AccessToken, Cancel.Token, false))
                throw new Exception("Token ungültig!");
            sync.Log?.Exit(nameof(ConnectToPriletraKonto));
            return new PriletraKonto(sync, Connection, ResourceID, client);
        }


        #region [ Disposing ]

        public override void Dispose()
        {
            Log?.Enter(nameof(Dispose));
            // Each field is nulled before it is disposed; base.Dispose runs last.
            var m = db;
            db = null;
            m?.Dispose();
            var t = this.CheckTokenTimer;
            this.CheckTokenTimer = null;
            t?.Stop();
            t?.Dispose();
            ConnectionString = null;
            Log?.Exit(nameof(Dispose));
            base.Dispose();
        }
        #endregion

        #region [ Aktuelle Termine holen ]

        internal async Task<List<SchedulerAppointments>> GetAppointments(IEnumerable<string> OutlookIDs)
        {
            List<SchedulerAppointments> QLAppointments = new List<SchedulerAppointments>();
            int Skip = 0;
            // Fetches in batches of 100 IDs: 250 IDs give skips 0, 100 and 200, i.e. queries for
            // 100, 100 and 50. OutlookIDs is enumerated again for Count and Skip on every pass.
            while (OutlookIDs.Count() > Skip)
            { 
                var nextIDs = OutlookIDs.Skip(Skip).Take(100).ToArray();
                // An appointment matches when its OutlookCalendarId starts with one of the batch
                // IDs; within a batch, rows with Geloescht false come before deleted ones. Results
                // stay tracked by the context.
                QLAppointments.AddRange(await (
                    from x in db.SchedulerAppointments
                    where (x.ResourceID != null && x.ResourceID.Value == this.ResourceID && x.OutlookCalendarId != null && x.OutlookCalendarId.Trim() != "" && nextIDs.Any(id => x.OutlookCalendarId.StartsWith(id)))
                    orderby x.TechDaten.Geloescht ascending
                    select x).ToListAsync());
                Skip += 100;
            }
            return QLAppointments;
        }

        /// <summary>
        /// Loads without tracking; with neither flag set it returns an empty list and runs no
        /// query. Rows with a null Type are never returned.
        /// </summary>
        internal async Task<List<SchedulerAppointments>> GetAppointments(DateTime LastSync, DateTime CurrentSync)
        {
            List<SchedulerAppointments> QLAppointments = new List<SchedulerAppointments>();
            if (sync.SyncRecurring || sync.SyncNonRecurring)
            {
                if (sync.SyncRecurring)
                {
                    // With both flags, Type > 1 is taken, and Type 1 only when RecurrenceInfo
                    // contains Id=", so other Type 1 rows come from the date query below.
                    if(sync.SyncNonRecurring)
                        QLAppointments.AddRange((await (from x in db.SchedulerAppointments
                                                        where x.ResourceID != null && x.ResourceID.Value == this.ResourceID
                                                             && x.Type.HasValue && (
                                                                                    (x.Type.Value > 1) ||
                                                                                   (x.Type.Value >= 1 && x.RecurrenceInfo != null && x.RecurrenceInfo.Contains("Id=\"")))
                                                        select x).AsNoTracking().ToListAsync()));
                    else
                        QLAppointments.AddRange((await (from x in db.SchedulerAppointments
                                                        where x.ResourceID != null && x.ResourceID.Value == this.ResourceID
                                                             && x.Type.HasValue && x.Type.Value >= 1
                                                        select x).AsNoTracking().ToListAsync()));

                }
                // Types below 1 are only taken when they overlap the window: starting no later
                // than CurrentSync and ending no earlier than LastSync.
                if (sync.SyncNonRecurring)
                {
                    QLAppointments.AddRange((await (from x in db.SchedulerAppointments
                                                    where x.ResourceID != null && x.ResourceID.Value == this.ResourceID
                                                         && x.StartDate <= CurrentSync && x.EndDate >= LastSync
                                                         && x.Type.HasValue && x.Type.Value < 1
                                                    select x).AsNoTracking().ToListAsync()));
                }
                // The two queries can return the same row; keeping the first per UniqueID leaves
                // one entry each.
                QLAppointments = QLAppointments.GroupBy(x => x.UniqueID).Select(x => x.First()).ToList();
            }
            return QLAppointments;
        }

        /// <summary>
        /// Liefert eine Liste der OutlookIDs außer der Ressourcen-Termine, die noch
        /// nicht bearbeitet sind - oder unbekannt sind.
        /// </summary>
        /// <returns></returns>
        internal async Task<IEnumerable<string>> GetOutlookIDs()
        {
            // Deleted rows and rows with a blank OutlookCalendarId are left out.
            var toCheck = db.SchedulerAppointments.Where(x => // Die OutlookID darf nicht leer sein, da das Feld reserviert ist für den Priletra AppointmentKey
                                                                      x.ResourceID != null && x.ResourceID.Value == this.ResourceID && x.TechDaten.Geloescht == false && x.OutlookCalendarId != null && x.OutlookCalendarId.Trim() != "");
            if(sync.SyncRecurring)
            {
                // Both flags: everything except Type 2, null Type included.
                if (sync.SyncNonRecurring)
                    toCheck = toCheck.Where(x => x.Type == null || x.Type.Value != 2);
                else
                    // Nur Serienterminen, nicht serienbasiert, nicht e inzelne Termine
                    toCheck = toCheck.Where(x => x.Type != null && ((x.Type.Value == 1) || x.Type.Value > 2));

                    
            }
            else if(sync.SyncNonRecurring)
            {
                // Only non-recurring: null Type or Type below 1.
                toCheck = toCheck.Where(x => x.Type == null || x.Type.Value < 1);
            }
            else
            {
                // Neither flag: nothing to sync, and no query is sent.
                return Array.Empty<string>();
            }


            // Distinct runs in the database, so each OutlookCalendarId is returned once.
            return await (from x in toCheck select x.OutlookCalendarId).Distinct().ToListAsync();
        }
        #endregion

        #region [ CRUD ]
        internal async Task SetAppointments(IList<SchedulerAppointments> Appointments, DateTime syncTime)
        {
            bool commit = false;
            // The loaded appointments are detached copies; the context takes this list (new ones are
            // added, known ones updated) in place of anything it still tracks from earlier reads.
            db.ChangeTracker.Clear();
            db.UpdateRange(Appointments);
            // Saves at least once; another pass runs only when an entry below sets commit back to
            // false.
            while(!commit)
            {
                int QLCount = await db.SaveChangesAsync();
                sync.Log?.Debug($"QLCount: {QLCount}");
                commit = true;

                /// Beim Speichern müssen einige Felder per Hand "beibehalten" werden.
                var Changed = db.ChangeTracker.Entries().Where(x => x.State == EntityState.Added);
                foreach (var item in Changed)
                {
                    // The value read through TechDatenProperty is written back to both the
                    // TechDaten property and its Internal.TechDaten counterpart.
                    var valueOld = SchedulerAppointments.TechDatenProperty.GetValue(item.Entity) as TechDaten;
                    var valueNew = item.Property(nameof(SchedulerAppointments.TechDaten)).CurrentValue as TechDaten;
                    try
                    {
                        item.Property(nameof(SchedulerAppointments.TechDaten)).CurrentValue = valueOld;
                        item.Property($"Internal.{nameof(SchedulerAppointments.TechDaten)}").CurrentValue = valueOld;
                    }
                    catch(Exception e)
                    {
                        sync.Log.Error(e, "Fehler in PriletraKonto.SetAppointments (changed),");
                    }

                    // Quick Fix: Wenn der OutlookCalendarIndex 0 ist, muss ein neuer Kalendereintrag
                    // erstellt werden im Rahmen der Synchronisation. Bei Create geht das aber eh schon
                    // automatisch - wenn der QlSchedulerDataProvider.CreateAppointments nicht gesetzt wird.
                    // Bei Change nicht -o die Zeile springt immer wieder, auch wenn der neue Kalendereintrag
                    // bereits erstellt wird. Trage als Zzeile bereits ein, damit die nächste Synchronisation
                    // keine neue Zeile setzt.
                    // 2019-03-26 

                    if (item.State == EntityState.Unchanged)
                    {
                        // Keine Versuche mehr!
                    }
                    else if (valueOld != null && valueOld.OutlookCalendarIndex == 0)
                    {
                        item.Property(nameof(SchedulerAppointments.TechDaten)).CurrentValue = valueOld;
                        item.Property($"Internal.{nameof(SchedulerAppointments.TechDaten)}").CurrentValue = valueOld;
                        item.Property(nameof(SchedulerAppointments.TechDaten)).IsModified = false;
                        commit = false;
                    }
                    else if (!(valueNew is null) && !(valueOld is null))
                    {
                        // A link that only exists in the new value is not written, so the stored
                        // TechDaten keeps a null link.
                        if (valueOld.OutlookCalendarLink == null && valueNew.OutlookCalendarLink != null)
                            item.Property(nameof(SchedulerAppointments.TechDaten)).IsModified = false;
                    }
                }
            }
        }
        #endregion

        /// <summary>Setting: builds the context for a connection string instead of SQL Server (tests use SQLite).</summary>
        internal static Func<SecureString, QlDataContext>? DataContextFactory;

        /// <summary>
        /// Uses DataContextFactory when it is set and returns a context; otherwise a QlDataContext
        /// for the connection string. ContainerName and NoDebugLog do not affect the result.
        /// </summary>
        public static QlDataContext NewDataContext(string ContainerName, SecureString ConnectionString, bool NoDebugLog = false)
        {
            return DataContextFactory?.Invoke(ConnectionString) ?? new QlDataContext(ConnectionString);
        }


    }
}
