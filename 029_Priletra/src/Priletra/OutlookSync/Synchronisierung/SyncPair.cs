/*
 * Runs the calendar synchronisation between one Outlook calendar and one Priletra calendar for a
 * client connection. CreateSynchronisation builds a pair from the settings, opens both accounts,
 * creates a log named after both calendars and registers its semaphores. Synchronize then runs
 * once or in a loop. Each run loads appointments from both sides, merges them in memory with a
 * two-way or a one-way routine, writes the lists back and reports start and end to every
 * connection watching the same calendar pair. The semaphore dictionary and the connection map are
 * static, so all pairs in the process share them. When Synchronize ends, it disposes the pair and
 * tells its connection.
 */
using System.Collections;
using System.Text.RegularExpressions;
using Raldero.OutlookSync;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.OutlookSync.Client;
using Priletra.OutlookSync.Client.Messages;
using Priletra.OutlookSync.Synchronisierung.Helper;
using Priletra.OutlookSync.Systems;
using Priletra.OutlookSync.Systems.Com;


namespace Priletra.OutlookSync.Synchronisierung
{
    /// <summary>
    /// One synchronisation job between an Outlook calendar and a Priletra calendar. The constructor
    /// is private, so instances come only from CreateSynchronisation, which fills every setting
    /// before Synchronize may be called.
    /// </summary>
    class SyncPair : IDisposable
    {
        /// <summary>
        /// Case-insensitively captures, in group ID, the first non-empty double-quoted value that
        /// follows the first "=" after the text "Id".
        /// </summary>
        internal static Regex   IdReg                      = new (@"Id[^=]*=[^""]*""(?<ID>[^""]+)""", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// Same shape as IdReg, but the quoted value in group Index must be digits only.
        /// </summary>
        internal static Regex   IndexReg                   = new (@"Index[^=]*=[^""]*""(?<Index>[0-9]+)""", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Semaphores are keyed by calendar ID and by the "Priletra_Outlook" pair key. Each has a
        /// count of 1, so only one run touches a given calendar at a time.
        /// </summary>
        static readonly ReferenceCountingDictionary<string, SemaphoreSlim>               KalenderSemaphores        = new ();
        /// <summary>
        /// Keyed by the pair key "PriletraCalendarID_OutlookCalendarID", and lists every connection
        /// currently inside Synchronize for that pair, so progress messages reach all of them.
        /// Every access locks the dictionary itself, and an entry is removed once its list is
        /// empty.
        /// </summary>
        static readonly Dictionary<string, List<ClientConnected>>                        ClientConnections         = new ();

        /// <summary>
        /// Process-wide sequence number taken from IDcounter, used only to name the pair in the
        /// application log when the loop stops.
        /// </summary>
        public    readonly int                   ID;
        private   ClientConnected?               Connection;
        /// <summary>
        /// Incremented with Interlocked in the constructor, so pairs created concurrently still get
        /// distinct IDs; the first pair gets 1.
        /// </summary>
        private   static int                     IDcounter;
        /// <summary>
        /// Signalled by StopSyncLoop. The loop waits on it between runs, so setting it cuts the
        /// wait short and ends the loop.
        /// </summary>
        private   readonly ManualResetEvent      StopLoop                = new (false);
        
        /// <summary>
        /// Start time of the last finished run. Priletra and Outlook changes are loaded from this
        /// point, and it moves forward to Sync.start after each run.
        /// </summary>
        internal  DateTime                       LastSyncTime;
        internal  LogSystem?                     Log;
        internal  OutlookKonto?                  Outlook;
        /// <summary>
        /// When true, Outlook appointments are loaded and merged into the Priletra list; when
        /// false, only changed or removed Outlook IDs are looked up.
        /// </summary>
        internal  bool                           OutlookToPriletra;
        internal  int                            ParentProcessID;
        internal  PriletraKonto?                   Priletra;
        /// <summary>
        /// When true, the result is written to Outlook and the two-way merge is used; when false,
        /// the one-way merge is used and Outlook is not written.
        /// </summary>
        internal  bool                           PriletraToOutlook;
        /// <summary>
        /// True while a repeating loop is configured. Dispose reads it to decide between only
        /// stopping the loop and releasing everything, and Synchronize clears it before its own
        /// Dispose call.
        /// </summary>
        private   bool                           RunningInLoop;
        internal  int                            SessionID;
        internal  bool                           SyncDontCreateNew;
        internal  bool                           SyncDontDelete;
        internal  int                            SyncID;
        internal  bool                           SyncNonRecurring          = true;
        internal  bool                           SyncPrivate               = true;
        internal  bool                           SyncRecurring             = true;
        /// <summary>
        /// Delay between runs in milliseconds. The default is 5 * 60 * 1000 = 300000, five minutes,
        /// and CreateSynchronisation always overwrites it from the settings. Null means a single
        /// run.
        /// </summary>
        internal  int?                           SyncTime                  = 5 * 60 * 1000;
        
        private SyncPair()
        {
            this.ID = Interlocked.Increment(ref IDcounter);
        }
        
        public void Dispose()
        {
            this.Log?.Enter();

            // While the loop runs, Dispose only signals it to stop. Synchronize's finally block
            // later clears RunningInLoop and calls Dispose again, and that second call does the
            // real cleanup.
            if (this.RunningInLoop)
            {
                this.StopSyncLoop();
                return;
            }

            // The references are taken into locals and the fields set to null before anything is
            // disposed.
            OutlookKonto? OldOutlook    = this.Outlook;
            PriletraKonto?  OldPriletra     = this.Priletra;
            LogSystem?    OldLog        = this.Log;
            this.Log.Info("Synchronisation Entfernt");
            
            this.Outlook                = null;
            this.Priletra                 = null;
            this.Log                    = null;
            // Each Remove here matches one Add made in CreateSynchronisation for the same key,
            // including the pair key built as "Priletra_Outlook". The counts must stay balanced
            // with those Adds.
            if (OldOutlook != null)
            {
                if (OldPriletra != null) KalenderSemaphores.Remove(OldPriletra.CalendarID + "_" + OldOutlook.CalendarID);
                KalenderSemaphores.Remove(OldOutlook.CalendarID);
                OldOutlook.Dispose();
            }
            if (OldPriletra != null)
            {
                KalenderSemaphores        .Remove(OldPriletra.CalendarID);
                OldPriletra .Dispose();
            }
            OldLog    ?.Dispose();
        }
        /// <summary>
        /// Copies the settings into a new pair. It then opens the Outlook account and awaits the
        /// Priletra connection, both of which receive the pair. Only after that are the log and the
        /// semaphores set up, because both need the two calendar IDs.
        /// </summary>
        public static async Task<SyncPair> CreateSynchronisation(ClientConnected Connection, SyncSettings Settings)
        {
            SyncPair Pair               = new ();
            Pair           .SyncID      = Settings.SyncID;
            Pair           .SyncTime    = Settings.RepeatDelayMS;
            Pair           .SyncPrivate = Settings.Private;
            Pair           .SyncRecurring = Settings.Recurring;
            Pair           .SyncDontDelete = Settings.DontDelete;
            Pair           .SyncNonRecurring = Settings.NonRecurring;
            Pair           .SyncDontCreateNew = Settings.DontCreateNew;
            Pair           .LastSyncTime = Settings.LastSyncTime          ;
            Pair           .Connection = Connection;
            // Uses the same test that leaves SyncTime non-null, so a pair loops exactly when it
            // has a repeat delay.
            Pair           .RunningInLoop = Settings.RepeatDelayMS                != null;
            Pair           .ParentProcessID = Settings.ParentProcessID;
            Pair           .SessionID = Settings.SessionID;
            Pair           .PriletraToOutlook = Settings.PriletraToOutlook;
            Pair           .OutlookToPriletra = Settings.OutlookToPriletra;

            // Settings.CalendarID is the Outlook calendar, and the null-forgiving operator assumes
            // the caller has set it.
            Pair           .Outlook     = new OutlookKonto(Pair, Settings.CalendarID!, Settings.OutlookDelayMS);
            Pair           .Priletra      = await PriletraKonto.ConnectToPriletraKonto(Pair, Connection, Settings.ResourceID, Settings.AccessToken!);

            // Log name from both calendar IDs. Priletra "5_Team" and Outlook "Konto\Privat" give
            // "Team_Privat". Backslashes and doubled underscores are flattened afterwards.
            int             i           = Pair.Priletra.CalendarID.IndexOf("_");
            string          Kalender    = i < 0 ? Pair.Priletra.CalendarID : Pair.Priletra.CalendarID.Substring(i+1);
            i                           = Pair.Outlook.CalendarID.IndexOf("\\");
            Kalender                    = Kalender + "_" + (        i < 0 ? Pair.Outlook.CalendarID : Pair.Outlook.CalendarID.Substring(i+1));
            // Replace runs one pass, so three underscores in a row become two rather than one.
            Pair           .Log         = new LogSystem(Kalender.Replace("\\", "_").Replace("__", "_"), Pair.Priletra.IdClient, Settings.SessionID);
            Pair           .Log?.Info("Neue Synchronisation: " + System.Text.Json.JsonSerializer.Serialize(Settings));

            // The calendar keys and the pair key each get a single-slot semaphore. Pairs that
            // share a calendar ID share its semaphore, which serialises their runs on that
            // calendar.
            KalenderSemaphores.Add(Pair.Outlook.CalendarID                                                  , () => new SemaphoreSlim(1, 1));
            KalenderSemaphores.Add(Pair.Priletra.CalendarID                                                   , () => new SemaphoreSlim(1, 1));
            KalenderSemaphores.Add(Pair.Priletra.CalendarID + "_" + Pair.Outlook.CalendarID                   , () => new SemaphoreSlim(1, 1));
            
            return Pair;
        }
        /// <summary>
        /// Clears RunningInLoop and sets StopLoop. The run in progress finishes first; the loop
        /// then exits at the RunningInLoop check, or when WaitOne returns true.
        /// </summary>
        public void StopSyncLoop()
        {
            this.Log?.Enter();
            this.Log!.Info("Synchronisation wird angehalten");
            this.RunningInLoop = false;
            this.StopLoop.Set();
            this.Log?.Exit();
            App.Log.Info($"Synchronisation #{this.ID} beendet");
        }
        /// <summary>
        /// Registers the connection, holds the pair lock for the whole loop and repeats runs under
        /// both calendar locks. On failure it sends the exception to the client. The finally block
        /// always unregisters the connection, disposes the pair and reports the stop.
        /// </summary>
        public async Task Synchronize()
        {
            this.Log?.Enter();
            SyncData?       Sync = null;

            // Registration happens before waiting on the pair lock. A connection queued behind a
            // running pair therefore already receives that run's start and end messages.
            lock (ClientConnections)
            {
                if (!ClientConnections.ContainsKey(this.Priletra!.CalendarID + "_" + this.Outlook!.CalendarID)) ClientConnections.Add(this.Priletra.CalendarID + "_" + this.Outlook.CalendarID, new ());
                ClientConnections[this.Priletra.CalendarID + "_" + this.Outlook.CalendarID].Add(this.Connection!);
            }
            // Locks are always taken in this order: pair key, then Priletra calendar, then Outlook
            // calendar. They are released in reverse. Another pair that shares either calendar
            // waits instead of writing concurrently. The pair lock is held for the whole loop, the
            // calendar locks only for one run.
            await KalenderSemaphores[this.Priletra!.CalendarID + "_" + this.Outlook!.CalendarID].WaitAsync();
            try
            {
                // Remaining time in milliseconds before the next run. It starts at 0 and is
                // recomputed after each finished run.
                int Wartezeit = 0;
                do
                {
                    await KalenderSemaphores[this.Priletra!.CalendarID].WaitAsync();
                    try
                    {
                        await KalenderSemaphores[this.Outlook!.CalendarID].WaitAsync();
                        try
                        {
                            this.Log?.Debug("Synchronisation gestartet");
                            // A fresh message for each run. Sync.start is the upper bound of the
                            // Priletra load window and becomes the next LastSyncTime, so
                            // consecutive runs cover adjoining windows.
                            Sync               = new ()
                                                {
                                                    SyncID                      = this.SyncID,
                                                    OneTime                     = this.SyncTime      == null,
                                                    PriletraCalendarID            = this.Priletra.CalendarID,
                                                    OutlookCalendarID           = this.Outlook.CalendarID
                                                };
                            // The connection list is copied under the lock, so the awaited sends
                            // happen outside it. The same copy receives both the start and the end
                            // message.
                            IEnumerable<ClientConnected> Connections;
                            lock (ClientConnections)
                            {
                                Connections = ClientConnections[this.Priletra!.CalendarID + "_" + this.Outlook!.CalendarID].ToArray();
                            }
                            foreach (ClientConnected con in Connections)
                            {
                                await con.SendMessage(Sync);
                            }
                            this.Log?.Debug("Lade Termine aus Priletra");
                            // Loads the Priletra appointments changed between LastSyncTime and
                            // Sync.start.
                            List<SchedulerAppointments> QLAppointments   = await this.Priletra.GetAppointments(this.LastSyncTime, Sync.start);
                            // Stays null when deletions are switched off. It is passed on to both
                            // the Outlook change lookup and Outlook.SetAppointments.
                            IEnumerable<string>? KnownOutlookIDs         = this.SyncDontDelete ? null : await this.Priletra.GetOutlookIDs();
                            if (this.OutlookToPriletra)
                            {
                                this.Log?.Debug("Lade Termine aus Outlook");
                                // The Outlook IDs of Priletra masters and single items (Type null,
                                // 0 or 1) with a non-blank ID are passed to Outlook, so those
                                // items are fetched along with the changes. Entries of Type 2 or
                                // more are left out.
                                string[]                  OutlookIDs         = QLAppointments.Where(x => (x.Type == null || x.Type <= 1) && !String.IsNullOrWhiteSpace(x.OutlookCalendarId)).Select(x => x.OutlookCalendarId!).ToArray();
                                IList<SchedulerAppointments> OLAppointments      = await this.Outlook.GetAppointments(this.LastSyncTime, OutlookIDs);
                                Sync           .OLEntryCount     = OLAppointments.Count();
                                // For recurring masters and for new single items that are not yet
                                // in the Priletra list, the Priletra records are fetched by
                                // Outlook ID. This way the merge sees both sides of every pair.
                                OutlookIDs                       = OLAppointments.Where(x => !String.IsNullOrWhiteSpace(x.OutlookCalendarId) && (x.Type == 1 || ((x.Type == null || x.Type == 0) && !OutlookIDs.Contains(x.OutlookCalendarId)))).Select(x => x.OutlookCalendarId!).ToArray();
                                if (OutlookIDs.Any())
                                {
                                    foreach (SchedulerAppointments r in await this.Priletra.GetAppointments(OutlookIDs))
                                    {
                                        // The duplicate check keeps each Outlook ID at most once
                                        // in the Priletra list. The merge join relies on unique
                                        // IDs.
                                        if (!QLAppointments.Any(x => x.OutlookCalendarId == r.OutlookCalendarId))
                                        {
                                            QLAppointments.Add(r);
                                        }
                                    }
                                }
                                // Deleted Priletra entries are not counted.
                                Sync           .QLEntryCount     = QLAppointments.Where(x => !x.TechDaten.Geloescht).Count();
                                if (this.PriletraToOutlook)
                                {
                                    this.Log?.Debug("Synchronisiere die Outlook-Termine und die Priletra-Termine");
                                    // The merge edits both lists in place and appends the copies
                                    // it creates, so the counts below include new entries.
                                    this.SynchronizeAppointments(OLAppointments, QLAppointments, Sync.start);
                                    // Archived entries are counted apart from synced ones, and
                                    // deleted ones are counted in neither.
                                    Sync       .SyncedEntryCount        = QLAppointments.Where(x => !x.TechDaten.Geloescht && !x.TechDaten.Archiviert).Count();
                                    Sync       .IgnoredArchivedEntryCount = QLAppointments.Where(x => !x.TechDaten.Geloescht && x.TechDaten.Archiviert).Count();
                                }
                                else
                                {
                                    this.Log?.Debug("Erstelle Outlook-Termine für alle neuen Priletra-Termine");
                                    // Entries missing from Outlook are deleted in Priletra only
                                    // when deletions are allowed.
                                    this.SynchronizeAppointmentsOneWayFromOutlookToPriletra(OLAppointments, QLAppointments, Sync.start, !this.SyncDontDelete);
                                    Sync       .SyncedEntryCount        = QLAppointments.Where(x => !x.TechDaten.Geloescht && !x.TechDaten.Archiviert).Count();
                                    Sync       .IgnoredArchivedEntryCount = QLAppointments.Where(x => !x.TechDaten.Geloescht && x.TechDaten.Archiviert).Count();
                                }
                            }
                            else
                            {
                                // Without the Outlook-to-Priletra direction there is no merge.
                                // Only the Priletra records whose Outlook IDs changed or
                                // disappeared are added, with the same duplicate check as above,
                                // so the save below sees them.
                                IEnumerable<string>                   changedIDs;
                                changedIDs                               = await this.Outlook.GetChangedOrRemovedOutlookIDs(this.LastSyncTime, KnownOutlookIDs);
                                if (changedIDs.Any())
                                {
                                    foreach (SchedulerAppointments r in await this.Priletra.GetAppointments(changedIDs))
                                    {
                                        if (!QLAppointments.Any(x => x.OutlookCalendarId == r.OutlookCalendarId))
                                        {
                                            QLAppointments.Add(r);
                                        }
                                    }
                                }
                                Sync           .QLEntryCount     = QLAppointments.Where(x => !x.TechDaten.Geloescht).Count();
                            }
                            // Outlook is written before Priletra. An exception from the Priletra
                            // save is wrapped in a German message, while Outlook exceptions pass
                            // through unchanged.
                            if (this.PriletraToOutlook)
                            {
                                this.Log?.Debug("Speicher die Synchronisierten Termine in Outlook");
                                await this.Outlook.SetAppointments(QLAppointments, KnownOutlookIDs);
                            }
                            try
                            {
                                this.Log?.Debug("Speicher die Synchronisierten Termine in Priletra");
                                await this.Priletra.SetAppointments(QLAppointments, Sync.start);
                            }
                            catch (Exception e)
                            {
                                throw new Exception("Es trat ein Fehler beim Speichern der synchronisierten Termine in der Datenbank auf.", e);
                            }

                            Sync.end = DateTime.Now;

                            this.Log?.Debug("Synchronisierung abgeschlossen");
                            foreach (ClientConnected con in Connections)
                            {
                                await con.SendMessage(Sync);
                            }
                    
                            // Reached only after both saves and the end messages, so LastSyncTime
                            // moves forward only for a finished run.
                            this.LastSyncTime = Sync.start;
                            // A one-time run leaves the loop here, and the two finally blocks
                            // still release both calendar semaphores.
                            if (this.SyncTime == null) break;
                            // With SyncTime 300000 and a run of 12.5 s, Wartezeit is 300000 -
                            // 12500 = 287500. A run longer than SyncTime gives a negative value,
                            // and the loop condition then waits 1 ms.
                            Wartezeit = this.SyncTime.Value - (int)(DateTime.Now - Sync.start).TotalMilliseconds;
                        }
                        finally
                        {
                            KalenderSemaphores[this.Outlook!.CalendarID].Release();
                        }
                    }
                    finally
                    {
                        KalenderSemaphores[this.Priletra!.CalendarID].Release();
                    }
                    // Checked after both calendar locks are released, so a stop requested during a
                    // run takes effect here without another wait.
                    if (!this.RunningInLoop) break;
                } while (!this.StopLoop.WaitOne(Wartezeit > 0 ? Wartezeit : 1));
                this.Log?.Debug("Beende Synchronisierung");
            }
            catch (Exception e)
            {
                // A failure before the first message was built still needs a SyncData to carry the
                // exception to the client.
                if (Sync == null) Sync  = new ()
                                        {
                                            SyncID                      = this.SyncID,
                                            OneTime                     = this.SyncTime      == null,
                                            PriletraCalendarID            = this.Priletra.CalendarID,
                                            OutlookCalendarID           = this.Outlook.CalendarID
                                        };
                this.Log?.Error(e, "Fehler bei der Synchronisierung");
                Sync!      .Exception         = e;
                bool        handled             = false;
                try
                {
                    // The client answers whether it handled the error. If it answers false or the
                    // request throws, the error also goes to the application log.
                    handled = await this.Connection!.SendRequest<SyncData, bool>(Sync, true);
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (!handled)
                    {
                        App.Log?.Error(e, "Fehler bei der Synchronisierung");
                    }
                }
            }
            finally
            {
                // The pair lock is released and the connection unregistered even after a failure.
                // The pair-key list is dropped once no connection remains.
                KalenderSemaphores[this.Priletra!.CalendarID + "_" + this.Outlook!.CalendarID].Release();
                lock (ClientConnections)
                {
                    ClientConnections[this.Priletra.CalendarID + "_" + this.Outlook.CalendarID].Remove(this.Connection!);
                    if (!ClientConnections[this.Priletra.CalendarID + "_" + this.Outlook.CalendarID].Any()) ClientConnections.Remove(this.Priletra.CalendarID + "_" + this.Outlook.CalendarID);
                }
                // Cleared before Dispose, so Dispose does the full cleanup instead of only
                // signalling the loop to stop.
                this.RunningInLoop = false;
                this.Dispose();
                this.Connection!.SynchronisationStopped(this);
            }
            // Dispose has already set Log to null, so this call logs nothing.
            this.Log?.Exit();
        }
        
        /// <summary>
        /// Merge-join of the Outlook list (1) and the Priletra list (2). Both are sorted by
        /// OutlookCalendarId and walked in step, so each ID is matched at most once. When one side
        /// has no partner, the entry is copied across. The exception is an entry whose
        /// GeloeschtUser is "SYNC": that marks it as synced before, so its missing partner means it
        /// was deleted on the other side, and it is deleted too. Entries copied in are appended to
        /// the lists but never visited, because the enumerators run over sorted copies.
        /// </summary>
        private void SynchronizeAppointments(IList<SchedulerAppointments> AppointmentList1, IList<SchedulerAppointments> AppointmentList2, DateTime SyncTime)
        {
            this.Log?.Enter();

            // A set nextEntry flag means the current entry of that enumerator was not consumed in
            // the last step and must not be advanced. end1 records that the Outlook list ran out
            // first.
            bool        nextEntry1  = false;
            bool        nextEntry2  = false;
            bool        end1        = false;
            // Both sides are ordered with the default string comparer, which agrees with the
            // String.Compare used below to decide which side advances.
            IEnumerator enum1       = AppointmentList1.OrderBy(x => x.OutlookCalendarId).ToArray().GetEnumerator();
            IEnumerator enum2       = AppointmentList2.OrderBy(x => x.OutlookCalendarId).ToArray().GetEnumerator();
            while (true)
            {
                // If the Outlook list ends first, the loop stops with end1 set. If the Priletra
                // list ends first, enum1 has already advanced, so the trailing loop begins at
                // enum1.Current.
                if (!nextEntry1 && !enum1.MoveNext())
                {
                    end1 = true;
                    break;
                }
                if (!nextEntry2 && !enum2.MoveNext()) break;
                SchedulerAppointments   Entry1      = (SchedulerAppointments)enum1.Current;
                SchedulerAppointments   Entry2      = (SchedulerAppointments)enum2.Current;
                nextEntry1 = false;
                nextEntry2 = false;
                
                if (Entry1.OutlookCalendarId == Entry2.OutlookCalendarId)
                {
                    // Archived Priletra entries are never changed or deleted; their Outlook ID is
                    // only marked as deleted.
                    if      (!Entry2.TechDaten.Archiviert)
                    {
                        if      ( Entry2.TechDaten.Geloescht)
                        {
                            // When both sides are already deleted, only the Priletra ID is marked.
                            if  (!Entry1.TechDaten.Geloescht)
                                this.DeleteAppointment (     Entry1,     "Outlook",      Entry2,     "Priletra",       SyncTime);
                            else
                                this.MarkOutlookIDAsDeleted(Entry2);
                        }
                        else if  (Entry1.TechDaten.Geloescht)
                                this.DeleteAppointment (     Entry2,     "Priletra",       Entry1,     "Outlook",      SyncTime);
                        else
                        {
                            // The newer side wins, with a one-second tolerance so clock or
                            // rounding jitter does not cause ping-pong updates. Outlook at
                            // 10:00:03 against Priletra at 10:00:02.5 differs by 0.5 s, so nothing
                            // is copied. A missing date counts as MinValue and therefore always
                            // loses.
                            if      ((Entry1.TechDaten.GeaendertDatum ?? DateTime.MinValue) - (Entry2.TechDaten.GeaendertDatum ?? DateTime.MinValue) > TimeSpan.FromSeconds(1))
                                this.ChangeAppointment      (Entry2,    "Priletra",       Entry1,     "Outlook");
                            else if ((Entry1.TechDaten.GeaendertDatum ?? DateTime.MinValue) - (Entry2.TechDaten.GeaendertDatum ?? DateTime.MinValue) < TimeSpan.FromSeconds(-1))
                                this.ChangeAppointment      (Entry1,    "Outlook",      Entry2,     "Priletra");
                            // A matched, live pair gets the SYNC marker on both sides, so a later
                            // disappearance on one side is read as a deletion.
                            Entry2     .TechDaten.GeloeschtUser= "SYNC";
                            Entry1     .TechDaten.GeloeschtUser= "SYNC";
                        }
                    }
                    else
                        this.MarkOutlookIDAsDeleted(Entry2);
                }
                else if (String.Compare(Entry1.OutlookCalendarId, Entry2.OutlookCalendarId) < 0)
                {
                    nextEntry2 = true;
                    if      (!Entry1.TechDaten.Geloescht)
                    {
                        // A SYNC marker on an unmatched entry means it was synced before, so its
                        // partner was deleted and it is deleted as well.
                        if  (Entry1.TechDaten.GeloeschtUser == "SYNC")
                            this.DeleteAppointment (     Entry1,     "Outlook",      null,       "Priletra",       SyncTime);
                        else
                            AppointmentList2.Add(this.CopyAppointment(Entry1,        "Priletra",   "Outlook"));
                    }
                    else
                        this.MarkOutlookIDAsDeleted(Entry1);
                }
                else
                {
                    // Mirror case: the Priletra entry has no Outlook partner, so the Outlook
                    // enumerator is held.
                    nextEntry1 = true;
                    if      (!Entry2.TechDaten.Geloescht && !Entry2.TechDaten.Archiviert)
                    {
                        if  (Entry2.TechDaten.GeloeschtUser == "SYNC")
                            this.DeleteAppointment (     Entry2,     "Priletra",       null,       "Outlook",      SyncTime);
                        else
                            AppointmentList1.Add(this.CopyAppointment(Entry2,       "Outlook",  "Priletra"));
                    }
                    else
                        this.MarkOutlookIDAsDeleted(Entry2);
                }
            }
            // The Outlook entries left over are copied or deleted. Unlike in the main loop,
            // entries already deleted here keep their Outlook ID unmarked.
            if (!end1)
            {
                do
                {
                    SchedulerAppointments   Entry1      = (SchedulerAppointments)enum1.Current;
                    if      (!Entry1.TechDaten.Geloescht)
                    {
                        if  (Entry1.TechDaten.GeloeschtUser == "SYNC")
                            this.DeleteAppointment (     Entry1,     "Outlook",      null,       "Priletra",       SyncTime);
                        else
                            AppointmentList2.Add(this.CopyAppointment(Entry1,        "Priletra",   "Outlook"));
                    }
                } while (enum1.MoveNext());
            }
            else if (nextEntry2 || enum2.MoveNext())
            {
                do
                {
                    SchedulerAppointments   Entry2      = (SchedulerAppointments)enum2.Current;
                    if      (!Entry2.TechDaten.Geloescht && !Entry2.TechDaten.Archiviert)
                    {
                        if  (Entry2.TechDaten.GeloeschtUser == "SYNC")
                            this.DeleteAppointment (     Entry2,     "Priletra",       null,       "Outlook",      SyncTime);
                        else
                            AppointmentList1.Add(this.CopyAppointment(Entry2,       "Outlook",  "Priletra"));
                    }
                    else
                        this.MarkOutlookIDAsDeleted(Entry2);
                } while (enum2.MoveNext());
            }
            this.Log?.Exit();
        }
        /// <summary>
        /// One-way merge from Outlook into Priletra. Series exceptions are recognised by an Outlook
        /// ID that starts with the master's ID and by Type greater than 1. Masters and single items
        /// have Type null, 0 or 1.
        /// </summary>
        private void SynchronizeAppointmentsOneWayFromOutlookToPriletra(IList<SchedulerAppointments> Source, IList<SchedulerAppointments> Destination, DateTime SyncTime, bool DeleteUnknown)
        {
            this.Log?.Enter();

            // Pairs each source master or single item (Type null or at most 1, non-blank ID) with
            // every source entry whose ID starts with its ID, itself included. It groups by master
            // and keeps only Type greater than 1 as exceptions. Master "X" and "X_1" of Type 2
            // give group X with exception X_1. This builds n² pairs. The Concat adds blank-ID
            // items as groups with an always-empty exception list.
            var sourceTermine           = Source                    .Cast<SchedulerAppointments>()
                                                                    .SelectMany(src => Source.Cast<SchedulerAppointments>(), (src, subsrc) => new { src, subsrc })
                                                                    .Where(a => (a.src.Type == null || a.src.Type <= 1) && !String.IsNullOrWhiteSpace(a.src.OutlookCalendarId) && a.subsrc.OutlookCalendarId != null && a.subsrc.OutlookCalendarId.StartsWith(a.src.OutlookCalendarId!))
                                                                    .GroupBy(a => a.src, a => a.subsrc)
                                                                    .Select(Group => new { Appointment = Group.Key, Exceptions = Group.Where(x => x.Type > 1).ToArray() })
                                                                    .Concat(Source.Cast<SchedulerAppointments>()
                                                                                  .Where(src => (src.Type == null || src.Type <= 1) && String.IsNullOrWhiteSpace(src.OutlookCalendarId))
                                                                                  .Select(src => new { Appointment = src, Exceptions = new[] { src }.Where(x => x.Type > 1).ToArray() }))
                                                                    .ToArray();
            // The same grouping on the Priletra side, limited to entries that are not deleted.
            var destTermine             = Destination               .Cast<SchedulerAppointments>()
                                                                    .SelectMany(dst => Destination.Cast<SchedulerAppointments>(), (dst, subdst) => new { dst, subdst })
                                                                    .Where(a => !a.dst.TechDaten.Geloescht && !a.subdst.TechDaten.Geloescht && (a.dst.Type == null || a.dst.Type <= 1) && !String.IsNullOrWhiteSpace(a.dst.OutlookCalendarId) && a.subdst.OutlookCalendarId != null && a.subdst.OutlookCalendarId.StartsWith(a.dst.OutlookCalendarId!))
                                                                    .GroupBy(a => a.dst, a => a.subdst)
                                                                    .Select(Group => new { Appointment = Group.Key, Exceptions = Group.Where(x => x.Type > 1).ToArray() })
                                                                    .ToArray();

            // Live Priletra entries. Each one matched by a source master or its exceptions is
            // removed, and whatever remains is deleted at the end when DeleteUnknown is set.
            var destNoDeleted           = Destination               .Where(x => !x.TechDaten.Geloescht                                                     ).ToList();
            
            foreach (var sourceAppointment in sourceTermine)
            {
                // Only the Outlook-to-Priletra direction is supported, so a source entry without
                // an Outlook ID aborts the run.
                if (String.IsNullOrWhiteSpace(sourceAppointment.Appointment.OutlookCalendarId))
                    throw new NotImplementedException("Die Funktion SynchronizeAppointmentsOneWay wurde erstmal nur für die Richtung Outlook->Priletra.life imp0lementiert.");

                // The lookup is by exact Outlook ID among the Priletra masters.
                var a = destTermine.FirstOrDefault(x => x.Appointment.OutlookCalendarId == sourceAppointment.Appointment.OutlookCalendarId);
                if (a == null)
                {
                    // Hier ist uns ein neuer Termin aufgefallen, der den Metadaten nach noch nicht angelegt wurde!
                    Destination.Add(this.CopyAppointment(sourceAppointment.Appointment,      "Priletra",       "Outlook"));
                    // A new master brings all its exceptions along as new Priletra entries.
                    if (sourceAppointment.Exceptions.Any())
                        foreach (SchedulerAppointments Exception in sourceAppointment.Exceptions)
                            Destination.Add(this.CopyAppointment(Exception,         "Priletra",       "Outlook"));
                    continue;
                }
                // Hier ist uns ein Termin aufgefallen, der den Metadaten nach schon angelegt wurde!
                destNoDeleted.Remove(a.Appointment);
                foreach (var ex in a.Exceptions) destNoDeleted.Remove(ex);
                this.ChangeAppointment(a.Appointment, "Priletra", sourceAppointment.Appointment, "Outlook");
                // aktualisiert oder lösche ggf. ausserdem noch die Ausnahmetermine
                var anew                = sourceAppointment.Exceptions.Where(x => !a.Exceptions.Any(y => x.OutlookCalendarId == y.OutlookCalendarId)).ToArray();
                var intersection        = sourceAppointment.Exceptions.Join(a.Exceptions, src => src.OutlookCalendarId, dst => dst.OutlookCalendarId, (src, dst) => new { src, dst }).ToArray();
                var obsoleteExceptions  = a.Exceptions                .Where(x => !sourceAppointment.Exceptions.Any(y => x.OutlookCalendarId == y.OutlookCalendarId)).ToArray();
                
                foreach (var Exception in anew)
                {
                    Destination.Add(this.CopyAppointment(Exception,         "Priletra",       "Outlook"));
                }
                foreach (var v in intersection)
                    this.ChangeAppointment(v.dst, "Priletra", v.src, "Outlook");
                // Obsolete exceptions were already removed from destNoDeleted above, so the final
                // pass does not delete them a second time.
                if (DeleteUnknown)
                    foreach (var Exception in obsoleteExceptions)
                        this.DeleteAppointment(Exception, "Priletra", null, "Outlook", SyncTime);
            }
            if (DeleteUnknown)
                foreach (var Appointment in destNoDeleted)
                    this.DeleteAppointment(Appointment, "Priletra", null, "Outlook", SyncTime);
            
            this.Log?.Exit();
        }
        /// <summary>
        /// Prefixes the Outlook ID with "DEL_" once, so "X" becomes "DEL_X" and a repeated call
        /// leaves it as is. Blank IDs are left unchanged.
        /// </summary>
        private void MarkOutlookIDAsDeleted(SchedulerAppointments Termin)
        {
            this.Log?.Enter();
            if (!String.IsNullOrWhiteSpace(Termin.OutlookCalendarId) && !Termin.OutlookCalendarId!.StartsWith("DEL_"))
            {
                Termin     .OutlookCalendarId = "DEL_" + Termin.OutlookCalendarId;
            }
            this.Log?.Exit();
        }

        /// <summary>
        /// Marks ToDelete as deleted. When the partner carries a non-blank deleting user, that user
        /// and the partner's date are copied; otherwise the user is "SYNC" and the date falls back
        /// to SyncTime. With no partner (null), the result is always "SYNC" at SyncTime.
        /// </summary>
        private void DeleteAppointment(SchedulerAppointments ToDelete, string ToDeleteHerkunft, SchedulerAppointments? AlreadyDeleted, string AlreadyDeletedHerkunft, DateTime SyncTime)
        {
            this.Log?.Enter();
            ToDelete            .TechDaten.Geloescht        = true;
            ToDelete            .TechDaten.GeloeschtUser    = String.IsNullOrWhiteSpace(AlreadyDeleted?.TechDaten?.GeloeschtUser) ? "SYNC" : AlreadyDeleted.TechDaten.GeloeschtUser;
            ToDelete            .TechDaten.GeloeschtDatum   = AlreadyDeleted?.TechDaten?.GeloeschtDatum ?? SyncTime;
            this.MarkOutlookIDAsDeleted(ToDelete);

            if (AlreadyDeleted == null)
            {
                this.Log.Debug($"Lösche Termin {ToDelete.UniqueID} ({ToDelete.StartDate}: {ToDelete.Subject}) aus {ToDeleteHerkunft} da dieser in {AlreadyDeletedHerkunft} nicht existiert aber scheinbar schonmal synchronisiert wurde!");
            }
            else
            {
                this.Log.Debug($"Lösche Termin {ToDelete.UniqueID} ({ToDelete.StartDate}: {ToDelete.Subject}) aus {ToDeleteHerkunft} da dieser in {AlreadyDeletedHerkunft} am {AlreadyDeleted.TechDaten.GeloeschtDatum} von {AlreadyDeleted.TechDaten.GeloeschtUser} gelöscht wurde!");
            }
            this.Log?.Exit();
        }
        /// <summary>
        /// Copies the content and the creation and change data from Source onto Target. Target
        /// keeps its own Outlook ID, categories and resource fields. Setting the SYNC marker on
        /// every live side records that the two entries have been paired.
        /// </summary>
        private void ChangeAppointment(SchedulerAppointments Target, string TargetHerkunft, SchedulerAppointments Source, string SourceHerkunft)
        {
            this.Log?.Enter();
            Target      .AllDay             = Source.AllDay;
            Target      .TimeZoneId         = Source.TimeZoneId;
            Target      .StartDate          = Source.StartDate;
            Target      .EndDate            = Source.EndDate;
            Target      .Description        = Source.Description;
            Target      .Location           = Source.Location;
            // The recurrence info is taken from the Outlook account helper rather than assigned
            // from Source directly.
            Target      .RecurrenceInfo     = this.Outlook!.ReuseRecurrenceGuid(Target, Source);
            Target      .ReminderInfo       = Source.ReminderInfo;
            Target      .Status             = Source.Status;
            Target      .Subject            = Source.Subject;
            Target      .Type               = Source.Type;
            Target      .Label              = Source.Label;

            Target      .TechDaten.ErstelltUser          = Source.TechDaten.ErstelltUser;
            Target      .TechDaten.ErstelltDatum         = Source.TechDaten.ErstelltDatum;
            Target      .TechDaten.GeaendertUser         = Source.TechDaten.GeaendertUser;
            Target      .TechDaten.GeaendertDatum        = Source.TechDaten.GeaendertDatum;

            if (!Target.TechDaten.Geloescht) Target.TechDaten.GeloeschtUser = "SYNC";
            if (!Source.TechDaten.Geloescht) Source.TechDaten.GeloeschtUser = "SYNC";

            this.Log.Debug($"Aktualisiere Termin {Target.UniqueID} ({Target.StartDate}: {Target.Subject}) aus {TargetHerkunft} mit den Daten vom Termin {Source.UniqueID} ({Source.StartDate}: {Source.Subject}) aus {SourceHerkunft}!");
            this.Log?.Exit();
        }

        /// <summary>
        /// Builds a new entry from Source's fields, with a null Status turned into 0 and no
        /// UniqueID set. The caller appends it to the other side's list.
        /// </summary>
        private SchedulerAppointments CopyAppointment(SchedulerAppointments Source, string TargetHerkunft, string SourceHerkunft)
        {
            this.Log?.Enter();
            // The marker is set before TechDaten is assigned below, so the new entry also carries
            // "SYNC" whether TechDaten is shared or copied.
            Source                              .TechDaten.GeloeschtUser = "SYNC";
            SchedulerAppointments Target        = new ()
                            {
                                AllDay              = Source.AllDay,
                                Categories          = Source.Categories,
                                Description         = Source.Description,
                                EndDate             = Source.EndDate,
                                Label               = Source.Label,
                                Location            = Source.Location,
                                OutlookCalendarId   = Source.OutlookCalendarId,
                                RecurrenceInfo      = Source.RecurrenceInfo,
                                ReminderInfo        = Source.ReminderInfo,
                                ResourceID          = Source.ResourceID,
                                ResourceIDs         = Source.ResourceIDs,
                                StartDate           = Source.StartDate,
                                Status              = Source.Status ?? 0,
                                Subject             = Source.Subject,
                                Type                = Source.Type,
                                TimeZoneId          = Source.TimeZoneId,
                                TechDaten           = Source.TechDaten
                            };
            this.Log.Debug($"Neuer Termin {Source.UniqueID} ({Source.StartDate}: {Source.Subject}) für {TargetHerkunft} aus {SourceHerkunft}!");
            this.Log?.Exit();
            return Target;
        }
    }
}
