/*
 * Synchronises appointments between the scheduler's SchedulerAppointments records and one Outlook
 * calendar folder through Outlook COM interop. Each public entry point runs inside
 * RunWithCalendar, which starts an Outlook Application, resolves the folder from CalendarID and
 * hands it to a callback together with a flag for Outlook major versions below 15. Reading goes
 * Outlook item → DevExpress Appointment (InitAppointment, FillRecurrenceInfo) → record
 * (CreateAppointment). Writing goes record → DevExpress Appointment (CreateUpdateAppointment) →
 * Outlook item (UpdateAppointmentItem, UpdateRecurrencePattern). Occurrence records carry the
 * parent EntryID with the recurrence index appended, which is why ID matching uses StartsWith.
 * Most COM objects are wrapped in DisposableComObject so they are released when their using block
 * ends.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Compatibility;
using DevExpress.XtraScheduler.Native;
using DevExpress.XtraScheduler.Xml;
using Microsoft.Office.Interop.Outlook;
using NLog;
using Priletra.life.data.EntityClasses;
using Priletra.OutlookSync.Synchronisierung.Helper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Exception = System.Exception;
using TimeZone = Microsoft.Office.Interop.Outlook.TimeZone;

namespace Priletra.OutlookSync.Synchronisierung
{
    /// <summary>
    /// Outlook side of a sync pair. Log, the sync settings object and CreateAppointmentBase come
    /// from KontoBase. Outlook is not held open between calls; every operation opens it again
    /// through RunWithCalendar.
    /// </summary>
    internal class OutlookKonto : KontoBase
    {
        #region Vars
        /// <summary>
        /// Either a folder ID alone, or a folder ID followed by a backslash-started,
        /// store-qualified folder path. RunWithCalendar splits it at the first backslash:
        /// "X\\\\Store\\Kalender" gives ID "X" and path "\\\\store\\kalender".
        /// </summary>
        public readonly string CalendarID;

        /// <summary>
        /// Pause in milliseconds after each processed Outlook item, used to throttle the COM loops.
        /// A value of zero or less means the loops only call Task.Yield.
        /// </summary>
        private readonly int OutlookSyncDelay;

        /// <summary>
        /// Captures the quoted value of the first attribute whose name begins with "Id",
        /// case-insensitively. For `&lt;RecurrenceInfo Id="abc" Index="3" /&gt;`, group ID is
        /// "abc". It links exception records to their pattern and lets ReuseRecurrenceGuid swap
        /// IDs.
        /// </summary>
        private static readonly Regex IdReg
            = new Regex("Id[^=]*=[^\"]*\"(?<ID>[^\"]+)\"", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// One label: its display name Bezeichnung is compared case-insensitively with Outlook
        /// category names, and ID is the scheduler's label key.
        /// </summary>
        public class LabelModel { public string Bezeichnung; public int? ID; }

        /// <summary>
        /// Static, so every instance shares it. The category helpers below read it, and when it is
        /// empty they find no label and return null.
        /// </summary>
        public static ObservableCollection<LabelModel> Labels = new ObservableCollection<LabelModel>();
        #endregion

        #region CTor
        /// <summary>
        /// Stores only the throttle delay and the calendar identifier. No Outlook access happens
        /// until a sync method runs.
        /// </summary>
        public OutlookKonto(SyncPair sync, string CalendarID, int delay) : base(sync)
        {
            Log?.Enter(".ctor");

            OutlookSyncDelay = delay;

            this.CalendarID = CalendarID;

            Log?.Exit(".ctor");
        }
        #endregion

        #region Funktionen
        /// <summary>
        /// Returns null when the calendar folder cannot be resolved or the Outlook version cannot
        /// be parsed, because the callback that assigns the result then never runs.
        /// </summary>
        public async Task<IList<SchedulerAppointments>> GetAppointments(DateTime LastSync, IEnumerable<string> NeededOutlookIDs)
        {
            Log?.Enter(nameof(GetAppointments));

            IList<SchedulerAppointments> Appointments = null;
            // The lambda assigns the captured local, so the result is available only after
            // RunWithCalendar has completed.
            await RunWithCalendar(async (calendar, Pre2013Version) => Appointments = await GetAppointments(calendar, LastSync, NeededOutlookIDs, Pre2013Version));


            Log?.Exit(nameof(GetAppointments));

            return Appointments;
        }

        /// <summary>
        /// Like GetAppointments, this yields null when the folder is not found or the version check
        /// fails.
        /// </summary>
        internal async Task<IEnumerable<string>> GetChangedOrRemovedOutlookIDs(DateTime LastSync, IEnumerable<string> KnownOutlookIDs)
        {
            Log?.Enter(nameof(GetChangedOrRemovedOutlookIDs));

            IEnumerable<string> OutlookIDs = null;
            await RunWithCalendar(async (calendar, Pre2013Version) => OutlookIDs = await GetChangedOrRemovedOutlookIDs(calendar, LastSync, KnownOutlookIDs, Pre2013Version));

            Log?.Exit(nameof(GetChangedOrRemovedOutlookIDs));

            return OutlookIDs;
        }

        /// <summary>
        /// Starts from a copy of the known IDs. Each item changed since LastSync adds its EntryID.
        /// Each unchanged item removes every known ID beginning with its EntryID, which also drops
        /// that item's occurrence IDs. Known {"A","A3","B"} with A unchanged and B and C changed
        /// ends as {"B","B","C"}. Known IDs whose item is no longer in the folder survive, so the
        /// result mixes changed items with removed ones.
        /// </summary>
        private async Task<IEnumerable<string>> GetChangedOrRemovedOutlookIDs(MAPIFolder calendar, DateTime LastSync, IEnumerable<string> KnownOutlookIDs, bool Pre2013Version)
        {
            Log?.Enter(nameof(GetChangedOrRemovedOutlookIDs));

            // A null KnownOutlookIDs is treated as an empty list.
            List<string> OutlookIDs = new List<string>(KnownOutlookIDs ?? new string[0]);

            // ToArray enumerates the whole COM collection first, so the loop works on a fixed
            // array of items.
            foreach (AppointmentItem e in calendar.Items.OfType<AppointmentItem>().ToArray())
            {
                using (DisposableComObject<AppointmentItem> item = new DisposableComObject<AppointmentItem>(e))
                {
                    // Uses >=, so an item modified exactly at LastSync still counts as changed.
                    if (item.Data.LastModificationTime >= LastSync)
                    {
                        OutlookIDs.Add(item.Data.EntryID);
                        // Only changed items are throttled here; unchanged ones are handled
                        // without any pause or yield.
                        if (OutlookSyncDelay > 0)
                        {
                            await Task.Delay(OutlookSyncDelay);
                            continue;
                        }
                        await Task.Yield();
                    }
                    else
                    {
                        // Prefix match: the EntryID "A" removes both "A" and occurrence IDs such
                        // as "A3".
                        OutlookIDs.RemoveAll(id => id.StartsWith(item.Data.EntryID));
                    }
                }
            }

            Log?.Exit(nameof(GetChangedOrRemovedOutlookIDs));

            return OutlookIDs;
        }
        /// <summary>
        /// Reports whether any exception of a recurring item was modified strictly after LastSync.
        /// An exception that throws while its pattern, item or timestamp is read is skipped, so
        /// read errors alone never make this return true.
        /// </summary>
        private bool CheckAppointmentExceptionChanges(AppointmentItem Appointment, DateTime LastSync)
        {
            using (DisposableComObject<RecurrencePattern> pattern = new DisposableComObject<RecurrencePattern>(Appointment.GetRecurrencePattern()))
            using (DisposableComObject<Exceptions> exceptions = new DisposableComObject<Exceptions>(pattern.Data.Exceptions))
                foreach (Microsoft.Office.Interop.Outlook.Exception e in exceptions.Data.OfType<Microsoft.Office.Interop.Outlook.Exception>())
                    try { using (var ex = new DisposableComObject<Microsoft.Office.Interop.Outlook.Exception>(e))
                    using (var exi = new DisposableComObject<AppointmentItem>(ex.Data.AppointmentItem))
                        if (exi.Data.LastModificationTime > LastSync) return true; }
                    catch (Exception) { }

            // Reached when no exception qualifies, including when the series has none.
            return false;
        }

        /// <summary>
        /// Collects records for items that changed since LastSync, that the caller explicitly
        /// needs, or whose series has a changed exception. CreateAppointments then applies the sync
        /// filters, so a qualifying item may still add nothing. Unlike the ID scan above, every
        /// item is throttled here.
        /// </summary>
        private async Task<IList<SchedulerAppointments>> GetAppointments(MAPIFolder calendar, DateTime LastSync, IEnumerable<string> NeededOutlookIDs, bool Pre2013Version)
        {
            Log?.Enter(nameof(GetAppointments));

            List<SchedulerAppointments> Appointments = new List<SchedulerAppointments>();

            foreach (AppointmentItem e in calendar.Items.OfType<AppointmentItem>().ToArray())
            {
                using (DisposableComObject<AppointmentItem> item = new DisposableComObject<AppointmentItem>(e))
                {
                    // The conditions are checked cheapest first. A needed ID matches when it
                    // starts with the EntryID or with "DEL_" plus the EntryID. The exception scan
                    // runs only for recurring items that did not already qualify. NeededOutlookIDs
                    // must be non-null here.
                    if (item.Data.LastModificationTime >= LastSync
                        || NeededOutlookIDs.Any(id => id.StartsWith(item.Data.EntryID) || id.StartsWith($"DEL_{item.Data.EntryID}"))
                        || (item.Data.IsRecurring && CheckAppointmentExceptionChanges(item.Data, LastSync)))
                        Appointments.AddRange(CreateAppointments(item.Data, Pre2013Version));

                    // The throttle applies after every item, whether it qualified or not.
                    if (OutlookSyncDelay > 0)
                    {
                        await Task.Delay(OutlookSyncDelay);
                        continue;
                    }
                    await Task.Yield();
                }
            }

            Log?.Exit(nameof(GetAppointments));

            return Appointments;
        }

        /// <summary>
        /// Writes the records into the calendar. It also changes the records themselves
        /// (OutlookCalendarId and TechDaten), and these changes are what the caller has to persist.
        /// </summary>
        public async Task SetAppointments(IList<SchedulerAppointments> Appointments, IEnumerable<string> KnownOutlookIDs)
        {
            Log?.Enter(nameof(SetAppointments));

            await RunWithCalendar(async (calendar, Pre2013Version) => await UpdateAppointments(calendar, Appointments, KnownOutlookIDs, Pre2013Version));

            Log?.Exit(nameof(SetAppointments));
        }

        /// <summary>
        /// Two passes. The first walks the existing Outlook items: it updates items matched by
        /// records, deletes unknown or deleted ones, and removes handled records from the working
        /// list. The second pass creates new Outlook items for main records left unmatched, then
        /// applies their exception records, unless SyncDontCreateNew is set. Records for item kinds
        /// excluded by the sync flags are neither updated nor recreated.
        /// </summary>
        private async Task UpdateAppointments(MAPIFolder calendar,
            IEnumerable<SchedulerAppointments> Appointments,
            IEnumerable<string> KnownOutlookIDs,
            bool Pre2013Version)
        {
            Log?.Enter(nameof(UpdateAppointments));

            // The working list shrinks as records are matched. Whatever remains after the first
            // pass has no Outlook counterpart and is created in the second pass.
            List<SchedulerAppointments> NotDeleted = Appointments.Where(x => !x.TechDaten.Geloescht).ToList();

            /*
             * Update Items in Calendar
             */
            foreach (AppointmentItem e in calendar.Items.OfType<AppointmentItem>().ToArray())
            {
                // The using statement has no braces and governs the whole if/else below. The three
                // filter checks are the same as in CreateAppointments, so excluded items are also
                // never read back.
                using (DisposableComObject<AppointmentItem> item = new DisposableComObject<AppointmentItem>(e))

                    if ((item.Data.IsRecurring && !sync.SyncRecurring) ||
                        (!item.Data.IsRecurring && !sync.SyncNonRecurring) ||
                        (item.Data.Sensitivity == OlSensitivity.olPrivate && !sync.SyncPrivate))
                    {
                        // Nicht mit der Schnittstelle syncronisieren
                        NotDeleted.RemoveAll(x => !string.IsNullOrWhiteSpace(x.OutlookCalendarId) && x.OutlookCalendarId.StartsWith(item.Data.EntryID));
                    }
                    else
                    {
                        // Matches the main record and all its occurrence records, because
                        // occurrence IDs are this EntryID plus an index.
                        var Modified = NotDeleted.Where(x =>
                            !string.IsNullOrWhiteSpace(x.OutlookCalendarId) && x.OutlookCalendarId.StartsWith(item.Data.EntryID)).ToArray();

                        // Matched records leave the working list first, so the creation pass
                        // cannot add a duplicate of this item.
                        if (Modified.Any()) // Modified
                        {
                            NotDeleted.RemoveAll(x =>
                                !string.IsNullOrWhiteSpace(x.OutlookCalendarId) && x.OutlookCalendarId.StartsWith(item.Data.EntryID));

                            Log.Debug($"Aktualisiere Termin {item.Data.EntryID} in Outlook");
                            // UpdateAppointment needs exactly one main record (Type null or at
                            // most Pattern) among these, because it uses Single.
                            UpdateAppointment(item.Data, Modified, Pre2013Version);
                        }
                        else if ((!sync.SyncDontDelete && KnownOutlookIDs != null && !KnownOutlookIDs.Contains(item.Data.EntryID))
                        || Appointments.Any(x => x.TechDaten.Geloescht && !string.IsNullOrWhiteSpace(x.OutlookCalendarId) && x.OutlookCalendarId.StartsWith(item.Data.EntryID))) // Deleted
                        {
                            // Deletion happens in two cases. The first is when deletion is
                            // allowed, a known-ID list was given, and it lacks this exact EntryID.
                            // The second is when a deleted record's ID begins with it. A null
                            // KnownOutlookIDs disables the first case.
                            Log.Debug($"Lösche Termin {item.Data.EntryID} aus Outlook");
                            item.Data.Delete();
                        }
                    }
            }

            // With this flag set, records without an Outlook item keep their missing
            // OutlookCalendarId and the creation pass is skipped.
            if (sync.SyncDontCreateNew)
            {
                Log?.Exit(nameof(UpdateAppointments));
                return;
            }
            /*
             * Create new Items in Calendar
             */
            foreach (SchedulerAppointments Appointment in NotDeleted.Where(x => (!x.Type.HasValue || x.Type.Value <= (int)AppointmentType.Pattern) && !x.TechDaten.Archiviert))
            {
                // The loop takes only main records that are not archived (the code treats Type
                // values above Pattern as occurrence records). Occurrence records are applied
                // below under their own pattern.
                DevExpress.XtraScheduler.Appointment Apt = CreateUpdateAppointment(Appointment);
                // A new item starts with Outlook's default time zones. These are read back so the
                // record's times can be converted into them.
                AppointmentItem OutlookAppointment = (AppointmentItem)calendar.Items.Add(OlItemType.olAppointmentItem);

                TimeZoneInfo StartTimeZone, EndTimeZone;
                // Outlook's time zone ID is looked up as a system zone ID; FindSystemTimeZoneById
                // throws if the ID is unknown, which aborts the whole pass.
                using (DisposableComObject<TimeZone> startTz = new DisposableComObject<TimeZone>(OutlookAppointment.StartTimeZone))
                    StartTimeZone = TimeZoneInfo.FindSystemTimeZoneById(startTz.Data.ID);
                using (DisposableComObject<TimeZone> endTz = new DisposableComObject<TimeZone>(OutlookAppointment.EndTimeZone))
                    EndTimeZone = TimeZoneInfo.FindSystemTimeZoneById(endTz.Data.ID);

                // The new item is not recurring yet, so UpdateAppointmentItem also writes Start
                // and End here.
                UpdateAppointmentItem(Apt, OutlookAppointment, StartTimeZone, EndTimeZone);
                if (Apt.Type == AppointmentType.Pattern)
                {
                    // The pattern's own Id, taken from its recurrence XML. Exception records carry
                    // the same Id in their short `<RecurrenceInfo Id=... Index=... />` tag.
                    string RecurrenceID = IdReg.Match(Appointment.RecurrenceInfo).Groups["ID"].Value;
                    using (DisposableComObject<RecurrencePattern> pattern = new DisposableComObject<RecurrencePattern>(OutlookAppointment.GetRecurrencePattern()))
                    {
                        UpdateRecurrencePattern(Apt, pattern.Data, StartTimeZone, EndTimeZone);
                        // The item is saved with the pattern before occurrences are fetched from
                        // it. This also gives it the EntryID used for the exception IDs below.
                        OutlookAppointment.Save();

                        // Counter shared by reference across every ExceptionIndex constructor call
                        // in this query.
                        int nextIndex = 0;
                        // Selects this pattern's non-archived occurrence records by matching the
                        // Id and handles them in ascending Index order.
                        foreach (ExceptionIndex item in NotDeleted.Where(x =>
                                x.Type.HasValue &&
                                x.Type.Value > (int)AppointmentType.Pattern &&
                                IdReg.Match(x.RecurrenceInfo).Groups["ID"].Value == RecurrenceID &&
                                !x.TechDaten.Archiviert)
                                .Select(x => new ExceptionIndex(x, Apt, ref nextIndex))
                                .OrderBy(x => x.Index).ToArray())
                            try
                            {
                                // Deleted occurrences are located by item.startDate and removed
                                // from the series; no record fields are stamped for them.
                                if (item.Exception.Type == (int)AppointmentType.DeletedOccurrence)
                                {
                                    using var DelItem = new DisposableComObject<AppointmentItem>(pattern.Data.GetOccurrence(item.startDate));
                                    DelItem.Data.Delete();
                                    Log.Debug($"Lösche Termin (SerienTerminItem) {DelItem.Data.EntryID} aus Outlook!");
                                    continue;
                                }

                                // The occurrence start is computed from the index through the
                                // pattern's RecurrenceInfo, so changed occurrences are fetched at
                                // their pattern time rather than at the record's own start.
                                var calc = OccurrenceCalculator.CreateInstance(Apt.RecurrenceInfo);
                                var oDT = calc.CalcOccurrenceStartTime(item.Index);

                                using var UpdItem = new DisposableComObject<AppointmentItem>(pattern.Data.GetOccurrence(oDT));
                                UpdateAppointmentItem(CreateUpdateAppointment(item.Exception), UpdItem.Data, StartTimeZone, EndTimeZone);

                                UpdItem.Data.Save();

                                Log.Debug($"Aktualisiere/Erstelle Termin (SerienTerminItem) {UpdItem.Data.EntryID} in Outlook!");
                                // The ID follows the parent-plus-index scheme, for example EntryID
                                // "ABC" with index 3 gives "ABC3", the same format
                                // CreateAppointment produces when reading.
                                item.Exception.OutlookCalendarId = OutlookAppointment.EntryID + item.Index;
                                item.Exception.TechDaten.GeaendertDatum = UpdItem.Data.LastModificationTime;
                                // Setting user "SYNC" and Outlook's own timestamp makes
                                // UpdateAppointment treat this record as unchanged on the next
                                // run, as long as the times stay within one second.
                                item.Exception.TechDaten.GeaendertUser = "SYNC";
                                item.Exception.TechDaten.GeloeschtUser = "SYNC";
                            }
                            catch (Exception ex) 
                            { Log.Error(ex, $"Der Serientermin " +
                                $"Id: {OutlookAppointment.EntryID} " +
                                $"Subject: {OutlookAppointment.Subject} " +
                                $"Start: {OutlookAppointment.Start} " +
                                $"End: {OutlookAppointment.End} konnte nicht gespeichert werden."); }
                    }
                }

                // The final save covers the non-recurring case and any changes made after the
                // pattern save.
                Log.Debug($"Erstelle Termin {OutlookAppointment.EntryID}\" in Outlook!");
                OutlookAppointment.Save();
                await Task.Yield();

                // The main record now points at the new item; together with the SYNC stamp this
                // lets the next run match it instead of creating it again.
                Appointment.OutlookCalendarId = OutlookAppointment.EntryID;
                Appointment.TechDaten.GeaendertUser = "SYNC";
                Appointment.TechDaten.GeaendertDatum = OutlookAppointment.LastModificationTime;
                Appointment.TechDaten.GeloeschtUser = "SYNC";

                // Only the local variable is cleared; the COM object behind it is not released
                // through a wrapper.
                OutlookAppointment = null;

            }


            Log?.Exit(nameof(UpdateAppointments));
        }

        /// <summary>
        /// Applies one main record and its occurrence records to an existing Outlook item. Nothing
        /// is written when the main record is archived, or when every record carries a SYNC stamp
        /// within one second of the item's LastModificationTime. A stamp at 10:00:00.4 against
        /// 10:00:00.9 differs by 0.5 s, so it counts as unchanged. A null GeaendertDatum or a
        /// different user forces the update.
        /// </summary>
        private void UpdateAppointment(AppointmentItem Appointment,
            IEnumerable<SchedulerAppointments> Recurrences, bool Pre2013Version)
        {
            Log?.Enter(nameof(UpdateAppointment));

            SchedulerAppointments

                 MainApp = Recurrences.Single(x => !x.Type.HasValue || x.Type.Value <= (int)AppointmentType.Pattern);


            // The null check comes first, so .Value is read only when a date exists.
            if (!MainApp.TechDaten.Archiviert && Recurrences.Any(x =>
                x.TechDaten.GeaendertDatum == null ||
                (Math.Abs((x.TechDaten.GeaendertDatum.Value - Appointment.LastModificationTime).TotalSeconds) >= 1 || x.TechDaten.GeaendertUser != "SYNC"))

                )
            {
                // Record times are converted into the item's current start and end zones.
                TimeZoneInfo StartTimeZone, EndTimeZone;
                using (DisposableComObject<TimeZone> startTz = new DisposableComObject<TimeZone>(Appointment.StartTimeZone))
                    StartTimeZone = TimeZoneInfo.FindSystemTimeZoneById(startTz.Data.ID);
                using (DisposableComObject<TimeZone> endTz = new DisposableComObject<TimeZone>(Appointment.EndTimeZone))
                    EndTimeZone = TimeZoneInfo.FindSystemTimeZoneById(endTz.Data.ID);

                DevExpress.XtraScheduler.Appointment Apt = CreateUpdateAppointment(MainApp);
                UpdateAppointmentItem(Apt, Appointment, StartTimeZone, EndTimeZone);

                // The main fields are saved before the pattern is touched.
                Appointment.Save();


                // For a series the pattern is rewritten, and then each occurrence record is
                // matched against Outlook's exception list by original date.
                if (Apt.Type == AppointmentType.Pattern)
                {
                    using (var pattern = new DisposableComObject<RecurrencePattern>(Appointment.GetRecurrencePattern()))
                    using (var exceptions = new DisposableComObject<Exceptions>(pattern.Data.Exceptions))
                    {
                        UpdateRecurrencePattern(Apt, pattern.Data, StartTimeZone, EndTimeZone);
                        Appointment.Save();

                        // Records are ordered by start date (records without one use the pattern
                        // start) before the indexes are assigned, then by the resulting index.
                        int nextIndex = 0;
                        foreach (ExceptionIndex item in Recurrences.Where(x =>
                                x.Type.HasValue &&
                                x.Type.Value > (int)AppointmentType.Pattern &&
                                !x.TechDaten.Archiviert)
                                .OrderBy(x => x.StartDate ?? Apt.Start)
                                .Select(x => new ExceptionIndex(x, Apt, ref nextIndex))
                                .OrderBy(x => x.Index).ToArray())
                        {
                            // Choosing the Outlook exception: an exact OriginalDate match always
                            // wins and releases any earlier pick. Otherwise the first exception on
                            // the same calendar day is kept. All other candidates are disposed. A
                            // same-day exception at 09:00 stands in for a 10:00 occurrence only
                            // until an exact 10:00 match appears.
                            DisposableComObject<Microsoft.Office.Interop.Outlook.Exception> OutlookException = null;
                            foreach (var candidate in exceptions.Data.OfType<Microsoft.Office.Interop.Outlook.Exception>()
                                .Select(x => new DisposableComObject<Microsoft.Office.Interop.Outlook.Exception>(x)))
                            {
                                if (candidate.Data.OriginalDate == item.startDate
                                    && (OutlookException == null || OutlookException.Data.OriginalDate != item.startDate))
                                {
                                    OutlookException?.Dispose();
                                    OutlookException = candidate;
                                    continue;
                                }
                                if (OutlookException == null && candidate.Data.OriginalDate.Date == item.startDate.Date)
                                {
                                    OutlookException = candidate;
                                    continue;
                                }
                                candidate.Dispose();
                            }

                            try
                            {
                                // A deleted record is pushed to Outlook only when it has a
                                // UniqueID, its GeaendertDatum is not MaxValue, and Outlook has
                                // not already deleted that occurrence.
                                if (item.Exception.Type == (int)AppointmentType.DeletedOccurrence)
                                {
                                    if (item.Exception.UniqueID != 0
                                        && item.Exception.TechDaten.GeaendertDatum != DateTime.MaxValue
                                        && (OutlookException == null || !OutlookException.Data.Deleted))
                                    {
                                        try
                                        {
                                            // When no Outlook exception matched, the occurrence is
                                            // fetched from the pattern by its start date instead.
                                            using (DisposableComObject<AppointmentItem> OutlookExceptionAppointment =
                                                new DisposableComObject<AppointmentItem>(OutlookException == null ? pattern.Data.GetOccurrence(item.startDate) : OutlookException.Data.AppointmentItem))
                                            {
                                                OutlookExceptionAppointment.Data.Delete();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // This message text is tolerated as "already gone";
                                            // any other error is rethrown wrapped and ends the
                                            // update of this item.
                                            if (!ex.Message.Contains("diese Instanz ist nicht mehr vorhanden."))
                                                throw new Exception("Fehler beim Löschen eines Serientermins in Outlook.", ex);
                                        }
                                    }
                                    // Deleted records never reach the change logic below.
                                    continue;
                                }

                                try
                                {
                                    using (DisposableComObject<AppointmentItem> OutlookExceptionAppointment =
                                        new DisposableComObject<AppointmentItem>(OutlookException == null ? pattern.Data.GetOccurrence(item.startDate) : OutlookException.Data.AppointmentItem))
                                    {
                                        // The original values are kept so the item can be put back
                                        // if Outlook refuses to save the change.
                                        bool wasAllDay = OutlookExceptionAppointment.Data.AllDayEvent;
                                        DateTime oStart = OutlookExceptionAppointment.Data.Start;
                                        DateTime oEnd = OutlookExceptionAppointment.Data.End;

                                        UpdateAppointmentItem(CreateUpdateAppointment(item.Exception), OutlookExceptionAppointment.Data, StartTimeZone, EndTimeZone);

                                        try
                                        {
                                            // If this save fails with that specific COM message,
                                            // the original times are restored. The record's start
                                            // and end are then overwritten with those times,
                                            // converted from the start zone to local, so record
                                            // and Outlook agree before saving again. Other COM
                                            // messages and any other exceptions here are
                                            // swallowed, so the stamp below is still written.
                                            OutlookExceptionAppointment.Data.Save();
                                        }
                                        catch (System.Runtime.InteropServices.COMException ex)
                                        {
                                            if (ex.Message == "Dieses Element kann nicht gespeichert werden.")
                                            {
                                                // AllDayEvent is cleared before the times are set
                                                // and restored afterwards, the same order
                                                // UpdateAppointmentItem uses.
                                                OutlookExceptionAppointment.Data.AllDayEvent = false;
                                                OutlookExceptionAppointment.Data.Start = oStart;
                                                OutlookExceptionAppointment.Data.End = oEnd;
                                                OutlookExceptionAppointment.Data.AllDayEvent = wasAllDay;

                                                item.Exception.StartDate = TimeZoneEngine.ConvertTime(oStart, StartTimeZone, TimeZoneInfo.Local);
                                                item.Exception.EndDate = TimeZoneEngine.ConvertTime(oEnd, StartTimeZone, TimeZoneInfo.Local);

                                                OutlookExceptionAppointment.Data.Save();
                                            }
                                        }
                                        catch (Exception) { }

                                        // The stamp takes Outlook's modification time, so a later
                                        // run sees this occurrence as unchanged.
                                        item.Exception.TechDaten.GeaendertDatum = OutlookExceptionAppointment.Data.LastModificationTime;
                                        item.Exception.TechDaten.GeaendertUser = "SYNC";
                                    }
                                }
                                catch (System.Runtime.InteropServices.COMException ex)
                                {
                                    // An occurrence that no longer exists in Outlook is recorded
                                    // as deleted, so the record follows Outlook.
                                    if (ex.Message.Contains("diese Instanz ist nicht mehr vorhanden."))
                                    {
                                        item.Exception.Type = (int)AppointmentType.DeletedOccurrence;
                                        continue;
                                    }

                                    // Any other COM error propagates out of UpdateAppointment
                                    // wrapped in a general exception.
                                    throw new Exception($"Fehler beim ändern eines Serientermins in Outlook.", ex);

                                }
                            }
                            finally
                            {
                                // Releases the chosen Outlook exception after each record,
                                // whichever branch ran.
                                OutlookException?.Dispose();
                            }
                        }
                    }
                }

                // Stamped only after all saves, so the timestamp reflects the last change this
                // method made to the item.
                MainApp.TechDaten.GeaendertDatum = Appointment.LastModificationTime;
                MainApp.TechDaten.GeaendertUser = "SYNC";
            }

            Log?.Exit(nameof(UpdateAppointment));
        }

        /// <summary>
        /// Maps DevExpress recurrence settings onto the Outlook pattern. The appointment's times
        /// are converted from its own zone into Outlook's start and end zones, and only their time
        /// of day is used. Any failure is rethrown as an ArgumentException that names the pattern
        /// parameter and carries the appointment's date and subject.
        /// </summary>
        private void UpdateRecurrencePattern(DevExpress.XtraScheduler.Appointment Apt, RecurrencePattern OutlookPattern, TimeZoneInfo StartTimeZoneInfo, TimeZoneInfo EndTimeZoneInfo)
        {
            Log?.Enter(nameof(UpdateRecurrencePattern));

            try
            {
                IRecurrenceInfo rinfo = Apt.RecurrenceInfo;

                TimeZoneInfo AptTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(Apt.TimeZoneId);
                DateTime Start = TimeZoneEngine.ConvertTime(Apt.Start, AptTimeZoneInfo, StartTimeZoneInfo);
                DateTime End = TimeZoneEngine.ConvertTime(Apt.End, AptTimeZoneInfo, EndTimeZoneInfo);

                switch (rinfo.Type)
                {
                    // Outlook has no minute or hour recurrence, so these types are written as
                    // daily. Periodicity is clamped to at least 1.
                    case RecurrenceType.Daily:
                    case RecurrenceType.Minutely:
                    case RecurrenceType.Hourly:
                        if (rinfo.WeekDays == WeekDays.EveryDay)
                        {
                            OutlookPattern.RecurrenceType = OlRecurrenceType.olRecursDaily;
                            OutlookPattern.Interval = Math.Max(1, rinfo.Periodicity);
                        }
                        else
                        {
                            // A daily rule limited to some weekdays becomes weekly with interval
                            // 1, for example WorkDays becomes a weekly Monday–Friday mask. The
                            // cast keeps the bit values, so each day must have the same flag value
                            // in both enums.
                            OutlookPattern.RecurrenceType = OlRecurrenceType.olRecursWeekly;
                            OutlookPattern.DayOfWeekMask = (OlDaysOfWeek)rinfo.WeekDays;
                            OutlookPattern.Interval = 1;
                        }
                        break;
                    case RecurrenceType.Weekly:
                        OutlookPattern.RecurrenceType = OlRecurrenceType.olRecursWeekly;
                        OutlookPattern.DayOfWeekMask = (OlDaysOfWeek)rinfo.WeekDays;
                        OutlookPattern.Interval = Math.Max(1, rinfo.Periodicity);
                        break;
                    case RecurrenceType.Monthly:
                        // A monthly rule without a week-of-month is by day number, and with one it
                        // is the "nth weekday" form, where Instance takes the week-of-month value
                        // as an int.
                        if (rinfo.WeekOfMonth == WeekOfMonth.None)
                        {
                            OutlookPattern.RecurrenceType = OlRecurrenceType.olRecursMonthly;
                            OutlookPattern.DayOfMonth = rinfo.DayNumber;
                            OutlookPattern.Interval = Math.Max(1, rinfo.Periodicity);
                        }
                        else
                        {
                            OutlookPattern.RecurrenceType = OlRecurrenceType.olRecursMonthNth;
                            OutlookPattern.DayOfWeekMask = (OlDaysOfWeek)rinfo.WeekDays;
                            OutlookPattern.Interval = Math.Max(1, rinfo.Periodicity);
                            OutlookPattern.Instance = (int)rinfo.WeekOfMonth;
                        }
                        break;
                    case RecurrenceType.Yearly:
                        // The yearly rules follow the same split as the monthly ones; the
                        // day-number form sets no Interval.
                        if (rinfo.WeekOfMonth == WeekOfMonth.None)
                        {
                            OutlookPattern.RecurrenceType = OlRecurrenceType.olRecursYearly;
                            OutlookPattern.DayOfMonth = rinfo.DayNumber;
                            OutlookPattern.MonthOfYear = rinfo.Month;
                        }
                        else
                        {
                            OutlookPattern.Interval = Math.Max(1, rinfo.Periodicity);
                            OutlookPattern.RecurrenceType = OlRecurrenceType.olRecursYearNth;
                            OutlookPattern.MonthOfYear = rinfo.Month;
                            OutlookPattern.DayOfWeekMask = (OlDaysOfWeek)rinfo.WeekDays;
                            OutlookPattern.Instance = (int)rinfo.WeekOfMonth;
                        }
                        break;
                }

                // The pattern starts on the date part of the recurrence start; StartTime and
                // EndTime are DateTimes that carry only a time of day.
                OutlookPattern.PatternStartDate = rinfo.Start.Date;
                OutlookPattern.StartTime = new DateTime(Start.TimeOfDay.Ticks);
                OutlookPattern.EndTime = new DateTime(End.TimeOfDay.Ticks);
                // Range mapping: no end, end by date, or otherwise an occurrence count.
                if (rinfo.Range == RecurrenceRange.NoEndDate)
                {
                    OutlookPattern.NoEndDate = true;
                }
                else if (rinfo.Range == RecurrenceRange.EndByDate)
                {
                    OutlookPattern.PatternEndDate = rinfo.End;
                }
                else
                {
                    OutlookPattern.Occurrences = rinfo.OccurrenceCount;
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Das Serienmuster konnte nicht synchronisiert werden. " +
                    $"{Apt.Start.ToShortDateString()} {Apt.Subject}", nameof(OutlookPattern), ex);
            }

            Log?.Exit(nameof(UpdateRecurrencePattern));
        }

        /// <summary>
        /// Writes a DevExpress appointment onto an Outlook item. Start and End are skipped only for
        /// a recurring item whose source is a pattern, because the pattern carries the times there.
        /// A description containing HTML is converted with Aspose.Words into both a plain Body and
        /// an RTFBody. One containing "\rtf" is stored as RTF bytes, and anything else becomes the
        /// plain Body.
        /// </summary>
        private void UpdateAppointmentItem(DevExpress.XtraScheduler.Appointment Apt, AppointmentItem OutlookAppointment, TimeZoneInfo StartTimeZoneInfo, TimeZoneInfo EndTimeZoneInfo)
        {
            Log?.Enter(nameof(UpdateAppointmentItem));
            // Logs the item's values from before this update.
            Log.Debug($"Aktualisiere Termin {OutlookAppointment.Start}: \"{OutlookAppointment.Subject}\" in Outlook.");

            TimeZoneInfo AptTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(Apt.TimeZoneId);
            DateTime Start = TimeZoneEngine.ConvertTime(Apt.Start, AptTimeZoneInfo, StartTimeZoneInfo);
            DateTime End = TimeZoneEngine.ConvertTime(Apt.End, AptTimeZoneInfo, EndTimeZoneInfo);

            if (!OutlookAppointment.IsRecurring || Apt.Type != AppointmentType.Pattern)
            {
                // AllDayEvent is cleared first so the exact converted times are set, and only then
                // is the all-day state applied.
                OutlookAppointment.AllDayEvent = false;
                OutlookAppointment.Start = Start;
                OutlookAppointment.End = End;
                OutlookAppointment.AllDayEvent = Apt.AllDay;
            }

            OutlookAppointment.Subject = Apt.Subject;
            OutlookAppointment.Location = Apt.Location;

            var o = OutlookAppointment;

            // Categories are added only for normal and pattern items with an int label. Existing
            // categories are kept, and the label name is appended if it is missing.
            if (Apt.Type == AppointmentType.Normal || Apt.Type == AppointmentType.Pattern)
            {
                if (Apt.LabelKey is int)
                    o.Categories = GetCategoriesForOutlook
                        (o.Categories, (int?)Apt.LabelKey);
            }

            // The HTML check comes before the RTF check, so a description containing both is
            // treated as HTML.
            if (Apt.Description.IndexOf("<html", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Aspose.Words.Document doc = new Aspose.Words.Document(new MemoryStream(Encoding.UTF8.GetBytes(Apt.Description)),
                    new Aspose.Words.Loading.LoadOptions() { LoadFormat = Aspose.Words.LoadFormat.Html });

                using (MemoryStream Body = new MemoryStream(),
                    RTFBody = new MemoryStream())
                {
                    doc.Save(Body, Aspose.Words.SaveFormat.Text);
                    doc.Save(RTFBody, Aspose.Words.SaveFormat.Rtf);

                    // Both streams are rewound after saving so they are read from the beginning.
                    Body.Seek(0, SeekOrigin.Begin);
                    RTFBody.Seek(0, SeekOrigin.Begin);

                    o.Body = DevExpress.Xpf.Core.Native.StreamExtension.ReadToString(Body);
                    o.RTFBody = RTFBody.ToArray();
                }
            }
            else if (Apt.Description.IndexOf("\\rtf", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                o.RTFBody = Encoding.UTF8.GetBytes(Apt.Description);
            }
            else
            {
                o.Body = Apt.Description;
            }

            OutlookAppointment.ReminderSet = Apt.HasReminder;
            // Without a reminder the lead time is reset to 5 minutes; with one it is the
            // reminder's whole minutes.
            OutlookAppointment.ReminderMinutesBeforeStart =
                Apt.HasReminder ? (int)Apt.Reminder.TimeBeforeStart.TotalMinutes : 5;
            // StatusKey is cast straight to Outlook's busy status, so both must use the same
            // numeric values.
            OutlookAppointment.BusyStatus = (OlBusyStatus)Apt.StatusKey;

            Log?.Exit(nameof(UpdateAppointmentItem));
        }

        /// <summary>
        /// Depth-first search for the folder whose trimmed, lowercased FullFolderPath equals Path.
        /// It only descends into folders whose path is a prefix of Path. For
        /// "\\\\store\\kalender\\team" it enters "\\\\store\\kalender" and then runs on
        /// "\\\\store\\kalender\\team". Path must already be lowercased, as RunWithCalendar does.
        /// </summary>
        private async Task RunWithCalendarSub(MAPIFolder Parent, string Path, Func<MAPIFolder,Task> Run)
        {
            Log?.Enter(nameof(RunWithCalendarSub));

            foreach (MAPIFolder f in Parent.Folders.OfType<MAPIFolder>())
                using (DisposableComObject<MAPIFolder> Folder = new DisposableComObject<MAPIFolder>(f))
                    if (Path.StartsWith(Folder.Data.FullFolderPath.Trim().ToLower()))
                    {
                        if (Path == Folder.Data.FullFolderPath.Trim().ToLower())
                            await Run(Folder.Data);
                        else
                            await RunWithCalendarSub(Folder.Data, Path, Run);
                    }

            Log?.Exit(nameof(RunWithCalendarSub));
        }
        /// <summary>
        /// Resolves the calendar and runs the callback on it. A folder found by ID takes
        /// precedence. Only if that lookup fails or yields nothing is the path searched, store by
        /// store, by matching the store display name. The callback may never run, for example when
        /// the version string does not parse or no folder matches; callers then keep their null
        /// results.
        /// </summary>
        private async Task RunWithCalendar(Func<MAPIFolder,bool, Task> Run)
        {
            Log?.Enter(nameof(RunWithCalendar));

            MAPIFolder OutlookCalendar = null;
            string path = null;

            // With no backslash, the whole identifier is the folder ID; otherwise the path keeps
            // its leading backslashes and is lowercased for comparison.
            int i = CalendarID.IndexOf('\\');
            string StoreId;
            if (i < 0) StoreId = CalendarID.Trim();
            else
            {
                StoreId = CalendarID.Substring(0, i).Trim();
                path = CalendarID.Substring(i).Trim().ToLower();
            }

            using (var app = new DisposableComObject<Application>(new Application()))
            {
                //nur von Outlook 2013 gibt es die Outlook.Exception.AppointmentItem Propertie.
                //Also nutzt die Late-Bound Methoden über Reflection für Versionen kleiner 2013.
                using (var Outlook = new DisposableComObject<Application>(app.Data.Application))
                    Outlook.Data.RefreshFormRegionDefinition("");
                bool Pre2013Version;
                // The major version is the text before the first dot: "16.0.x" gives 16, so
                // Pre2013Version is false, and "14.0.x" gives 14, so it is true. If the text is
                // not a number, nothing else runs.
                if (int.TryParse(app?.Data.Version.Substring(0, app.Data.Version.IndexOf(".")), out var res))
                {
                    Pre2013Version = res < 15;
                    using (DisposableComObject<NameSpace> OutlookNS = new(app.Data.GetNamespace("MAPI")))
                    {
                        NameSpace ns = OutlookNS.Data;
                        if (ns is not null)
                        {
                            if (!string.IsNullOrWhiteSpace(StoreId))
                                try
                                {
                                    // Lookup errors are ignored so the path search can be tried
                                    // instead.
                                    OutlookCalendar = ns.GetFolderFromID(StoreId);
                                }
                                catch (Exception) { }

                            // The found folder is wrapped so it is released after the callback
                            // finishes.
                            if (OutlookCalendar is not null)
                                using (DisposableComObject<MAPIFolder> x =
                                new DisposableComObject<MAPIFolder>(OutlookCalendar))
                                    await Run(OutlookCalendar, Pre2013Version);
                            else if (!string.IsNullOrWhiteSpace(path))
                                foreach (Store Store in ns.Stores.OfType<Store>())
                                    using (DisposableComObject<Store> Stor = new DisposableComObject<Store>(Store))
                                        if (path.StartsWith($@"\\{Stor.Data.DisplayName.Trim().ToLower()}\"))
                                            using (DisposableComObject<MAPIFolder> x =
                                                new DisposableComObject<MAPIFolder>(Stor.Data.GetRootFolder()))
                                                await RunWithCalendarSub(x.Data, path, async (c) => await Run(c, Pre2013Version));

                            // Logs off the MAPI session after the callback or the search, on the
                            // normal path only.
                            ns.Logoff();
                        }
                    }
                }
            }

            Log?.Exit(nameof(RunWithCalendar));
        }
        /// <summary>
        /// Turns one Outlook item into records: the main record first, followed by one record per
        /// exception of a series. Items excluded by the sync flags give an empty list. For a
        /// series, each exception's occurrence index is found by asking the OccurrenceCalculator
        /// for the first occurrence in a one-day window at its original date. A failing exception
        /// is logged and skipped.
        /// </summary>
        private IList<SchedulerAppointments> CreateAppointments(AppointmentItem Appointment, bool Pre2013Version)
        {
            Log?.Enter(nameof(CreateAppointments));

            if ((Appointment.IsRecurring && !sync.SyncRecurring)
                || (!Appointment.IsRecurring && !sync.SyncNonRecurring)
                || (Appointment.Sensitivity == OlSensitivity.olPrivate && !sync.SyncPrivate))
            {
                Log?.Exit(nameof(CreateAppointments));
                return new SchedulerAppointments[0];
            }

            List<SchedulerAppointments> Sia = new List<SchedulerAppointments>();
            TimeZoneInfo StartTimeZoneInfo, EndTimeZoneInfo;

            using (DisposableComObject<TimeZone> startTz = new DisposableComObject<TimeZone>(Appointment.StartTimeZone))
                StartTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(startTz.Data.ID);
            using (DisposableComObject<TimeZone> endTz = new DisposableComObject<TimeZone>(Appointment.EndTimeZone))
                EndTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(endTz.Data.ID);

            // Recurring items become DevExpress patterns and all others become normal
            // appointments.
            DevExpress.XtraScheduler.Appointment Apt = StaticAppointmentFactory.CreateAppointment(
                Appointment.IsRecurring ? AppointmentType.Pattern : AppointmentType.Normal);

            InitAppointment(Apt, Appointment, StartTimeZoneInfo, EndTimeZoneInfo);

            TimeZoneInfo AptTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(Apt.TimeZoneId);

            if (Appointment.IsRecurring)
            {
                int nextIndex = 0;
                List<DateTime> evm = new List<DateTime>();
                using (DisposableComObject<RecurrencePattern> pattern = new DisposableComObject<RecurrencePattern>(Appointment.GetRecurrencePattern()))
                {
                    IRecurrenceInfo rinfo = Apt.RecurrenceInfo;
                    FillRecurrenceInfo(rinfo, pattern.Data, Apt.AllDay, StartTimeZoneInfo, AptTimeZoneInfo);
                    // The start and duration are taken from the recurrence info filled above,
                    // replacing what InitAppointment set.
                    Apt.Start = TimeZoneEngine.ConvertTime(rinfo.Start, StartTimeZoneInfo, AptTimeZoneInfo);
                    Apt.Duration = rinfo.Duration;

                    OccurrenceCalculator occCalc =
                        OccurrenceCalculator.CreateInstance(rinfo);

                    using (DisposableComObject<Exceptions> exceptions = new DisposableComObject<Exceptions>(pattern.Data.Exceptions))
                    {
                        if (exceptions.Data.Count >= nextIndex)
                            nextIndex = 0;

                        // Older Outlook versions: a moved occurrence (original day differs from
                        // the series start day) is searched over the span between the series start
                        // day and its original day.
                        if (Pre2013Version)
                            foreach (var E in exceptions.Data.OfType<Microsoft.Office.Interop.Outlook.Exception>())
                                using (var Ex = new DisposableComObject<Microsoft.Office.Interop.Outlook.Exception>(E))
                                {
                                    DateTime appDate =
                                        Ex.Data.OriginalDate.Date;

                                    int foisTry = occCalc.FindFirstOccurrenceIndex(
                                       new DevExpress.XtraScheduler.TimeInterval(appDate, TimeSpan.FromDays(1)), Apt);

                                    int foi = foisTry;

                                    bool IsStartChange = !Ex.Data.Deleted && Ex.Data.OriginalDate.Date != Appointment.Start.Date;

                                    if (IsStartChange)
                                        foi = occCalc.FindFirstOccurrenceIndex(Appointment.Start.Date < appDate
                                            ? new DevExpress.XtraScheduler.TimeInterval(Appointment.Start.Date, appDate.AddDays(1))
                                            : new DevExpress.XtraScheduler.TimeInterval(appDate, Appointment.Start.Date.AddDays(1)), Apt);

                                    try
                                    {
                                        if (Ex.Data.Deleted)
                                            Sia.Add(CreateDeletedOrcurrence(Apt.CreateException(AppointmentType.DeletedOccurrence, foi), Appointment.EntryID, foi, Appointment.LastModificationTime));
                                        else
                                        {
                                            DevExpress.XtraScheduler.Appointment oceu = Apt.CreateException(AppointmentType.ChangedOccurrence, foi);
                                            using (DisposableComObject<AppointmentItem> OutlookAppointmentItem = new DisposableComObject<AppointmentItem>(Ex.Data.AppointmentItem))
                                            {
                                                InitAppointment(oceu, OutlookAppointmentItem.Data, StartTimeZoneInfo, EndTimeZoneInfo);
                                                Sia.Add(CreateAppointment(oceu, OutlookAppointmentItem.Data));
                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    { Log.Error(ex, null); }
                                }
                        else
                        {
                            // For newer versions the original days are gathered first. A deleted
                            // entry on a day that also has a changed exception is skipped, so that
                            // day yields only the changed record.
                            List<DateTime> deletedExceptions = new List<DateTime>(), ChangedExceptions = new List<DateTime>();

                            foreach (var r in exceptions.Data.OfType<Microsoft.Office.Interop.Outlook.Exception>())
                                using (var ra = new DisposableComObject<Microsoft.Office.Interop.Outlook.Exception>(r))
                                    if (ra.Data.Deleted)
                                        deletedExceptions.Add(ra.Data.OriginalDate.Date);
                                    else ChangedExceptions.Add(ra.Data.OriginalDate.Date);

                            foreach (var Ex in exceptions.Data.OfType<Microsoft.Office.Interop.Outlook.Exception>())
                                using (DisposableComObject<Microsoft.Office.Interop.Outlook.Exception> exception = new DisposableComObject<Microsoft.Office.Interop.Outlook.Exception>(Ex))
                                {
                                    DateTime dti = exception.Data.OriginalDate.Date;

                                    if (exception.Data.Deleted && ChangedExceptions.Contains(dti))
                                        continue;

                                    // The index is the first occurrence within the original day,
                                    // and it is used for both deleted and changed records in this
                                    // branch.
                                    int fois = occCalc.FindFirstOccurrenceIndex(new DevExpress.XtraScheduler.TimeInterval(dti,
                                        TimeSpan.FromDays(1)), Apt);

                                    int foi = -1;

                                    bool IsStartChange = !exception.Data.Deleted && exception.Data.OriginalDate.Date != Appointment.Start.Date;

                                    if (IsStartChange)
                                        foi = occCalc.FindFirstOccurrenceIndex(new DevExpress.XtraScheduler.TimeInterval(Appointment.Start.Date, TimeSpan.FromDays(1)), Apt);
                                    try
                                    {
                                        if (exception.Data.Deleted)
                                            Sia.Add(CreateDeletedOrcurrence(Apt.CreateException(AppointmentType.DeletedOccurrence, fois), Appointment.EntryID, fois, Appointment.LastModificationTime));
                                        else
                                        {
                                            DevExpress.XtraScheduler.Appointment oce = Apt.CreateException(AppointmentType.ChangedOccurrence, fois);
                                            using (DisposableComObject<AppointmentItem> OutlookAppointmentItem = new DisposableComObject<AppointmentItem>(exception.Data.AppointmentItem))
                                            {
                                                InitAppointment(oce, OutlookAppointmentItem.Data, StartTimeZoneInfo, EndTimeZoneInfo);
                                                Sia.Add(CreateAppointment(oce, OutlookAppointmentItem.Data));
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    { Log.Error(ex, null); }
                                }
                        }
                    }
                }
            }
            // The main record is inserted last but placed at position 0, so it always comes before
            // its exception records.
            Sia.Insert(0, CreateAppointment(Apt, Appointment));

            Log?.Exit(nameof(CreateAppointments));

            return Sia;
        }

        /// <summary>
        /// Builds a DevExpress appointment from a record. A null Type becomes the enum's zero
        /// value. StartDate, EndDate and AllDay must have values, because .Value is read. AllDay is
        /// cleared before the times are set and applied afterwards. Reminder XML that fails to load
        /// is ignored, leaving the default reminder. A pattern with no recurrence start falls back
        /// to the record's start date.
        /// </summary>
        private DevExpress.XtraScheduler.Appointment CreateUpdateAppointment(SchedulerAppointments Appointment)
        {
            Log?.Enter(nameof(CreateUpdateAppointment));

            DevExpress.XtraScheduler.Appointment res = StaticAppointmentFactory.CreateAppointment((AppointmentType)Appointment.Type.GetValueOrDefault());

            res.AllDay = false;

            res.TimeZoneId = Appointment.TimeZoneId;
            res.Start = Appointment.StartDate.Value;
            res.End = Appointment.EndDate.Value;
            res.AllDay = Appointment.AllDay.Value;
            res.Subject = Appointment.Subject;
            res.Location = Appointment.Location;
            res.Description = Appointment.Description;
            res.LabelKey = Appointment.Label;
            try
            {
                ReminderCollectionXmlPersistenceHelper.ObjectFromXml(res, Appointment.ReminderInfo);
            }
            catch (Exception)
            {
            }

            if (res.Type == AppointmentType.Pattern)
            {
                res.RecurrenceInfo.FromXml(Appointment.RecurrenceInfo);
                if (res.RecurrenceInfo.Start == DateTime.MinValue)
                    res.RecurrenceInfo.Start = Appointment.StartDate.Value;
            }
            res.StatusKey = Appointment.Status.GetValueOrDefault();

            Log?.Exit(nameof(CreateUpdateAppointment));

            return res;

        }

        /// <summary>
        /// Returns the ID of the first Labels entry whose name equals any category, ignoring case.
        /// With "Work; Privat" and an entry ("privat", 7), the result is 7. The order of Labels
        /// decides, not the order of the categories; null or empty input gives null.
        /// </summary>
        public static int? GetQlLabelId(string OutlookCategories)
        {
            if (!string.IsNullOrEmpty(OutlookCategories))
            {
                IEnumerable<string> CategoryList = GetCategoryList(OutlookCategories);
                return Labels.FirstOrDefault(x => CategoryList.Any(c =>
                    string.Compare(x.Bezeichnung, c, true) == 0))?.ID;
            }
            return null;
        }

        /// <summary>
        /// Splits on ';' and trims each part: "A; B;" gives "A", "B" and an empty string. Blank
        /// input gives an empty sequence.
        /// </summary>
        public static IEnumerable<string> GetCategoryList(string OutlookCategories)
        {
            if (!string.IsNullOrWhiteSpace(OutlookCategories))
                return OutlookCategories.Split(';').Select(x => x.Trim());

            return Array.Empty<string>();
        }

        /// <summary>
        /// A null LabelId is compared as 0, and entries with a null ID count as 0 too. Several
        /// entries with the same ID make SingleOrDefault throw.
        /// </summary>
        public static string GetQlBezeichnung(int? LabelId)
        {
            return Labels.SingleOrDefault(x => x.ID.GetValueOrDefault() == LabelId.GetValueOrDefault())?.Bezeichnung;
        }


        /// <summary>
        /// Appends the label's name to the existing categories unless it is already present,
        /// ignoring case. "Work" with label 7 named "Privat" gives "Work; Privat". A null or zero
        /// label returns the input unchanged, and existing categories are never removed.
        /// </summary>
        public static string GetCategoriesForOutlook(string OutlookCategories, int? LabelId)
        {
            if (LabelId.HasValue && LabelId != 0)
            {
                string Bezeichnung = GetQlBezeichnung(LabelId);

                var CategoryList = GetCategoryList(OutlookCategories);
                if (!CategoryList.Any(x => string.Compare(x, Bezeichnung, true) == 0))
                {
                    const string Add = "; ";
                    return string.Join(Add, OutlookCategories, Bezeichnung);
                }
            }
            return OutlookCategories;
        }

        /// <summary>
        /// The record ID is the EntryID, plus the recurrence index for changed occurrences ("ABC"
        /// and index 4 give "ABC4"). The recurrence text is the full XML for a pattern, empty for a
        /// normal item, and otherwise a short tag with the pattern Id and index, which IdReg later
        /// reads. The label comes from the item's categories.
        /// </summary>
        private SchedulerAppointments CreateAppointment(DevExpress.XtraScheduler.Appointment Appointment, AppointmentItem OutlookAppointmentItem)
        {
            Log?.Enter(nameof(CreateAppointment));

            SchedulerAppointments sia = CreateAppointmentBase(Appointment, Appointment.Type,
            OutlookAppointmentItem.EntryID + (Appointment.Type == AppointmentType.ChangedOccurrence ? Appointment.RecurrenceIndex.ToString() : string.Empty),
            Appointment.Type == AppointmentType.Pattern ? Appointment.RecurrenceInfo.ToXml() : (Appointment.Type == AppointmentType.Normal ? string.Empty : $"<RecurrenceInfo Id=\"{Appointment.RecurrenceInfo.Id}\" Index=\"{Appointment.RecurrenceIndex}\" />"),
            GetQlLabelId(OutlookAppointmentItem.Categories),
            OutlookAppointmentItem.CreationTime,
            OutlookAppointmentItem.LastModificationTime);

            Log?.Exit(nameof(CreateAppointment));

            return sia;
        }

        /// <summary>
        /// The ID is built the same way as for changed occurrences, EntryID plus index. The
        /// creation time is the pair's last sync time, and the label comes from the DevExpress
        /// appointment instead of from Outlook categories.
        /// </summary>
        private SchedulerAppointments CreateDeletedOrcurrence(DevExpress.XtraScheduler.Appointment Appointment, string EntryID, int Index, DateTime LastModificationTime)
        {
            Log?.Enter(nameof(CreateDeletedOrcurrence));

            SchedulerAppointments sia = CreateAppointmentBase(Appointment,
                AppointmentType.DeletedOccurrence,
                EntryID + Index.ToString(),
                $"<RecurrenceInfo Id=\"{Appointment.RecurrenceInfo.Id}\" Index=\"{Index}\" />",
                (int?)Appointment.LabelKey,
                sync.LastSyncTime,
                LastModificationTime);

            Log?.Exit(nameof(CreateDeletedOrcurrence));

            return sia;
        }

        /// <summary>
        /// Keeps the original record's recurrence Id. When the original has a UniqueID, the whole
        /// `Id="…"` match in the new XML is replaced by the original's. If either side is blank, or
        /// the original has no UniqueID, the new XML is returned as it is.
        /// </summary>
        internal string ReuseRecurrenceGuid(SchedulerAppointments OriginalApp, SchedulerAppointments NewApp)
        {
            Log?.Enter(nameof(ReuseRecurrenceGuid));

            try
            {
                if (string.IsNullOrWhiteSpace(OriginalApp.RecurrenceInfo) ||
                string.IsNullOrWhiteSpace(NewApp.RecurrenceInfo))
                    return NewApp.RecurrenceInfo;

                string origID = IdReg.Match(OriginalApp.RecurrenceInfo).Value;
                string newID = IdReg.Match(NewApp.RecurrenceInfo).Value;

                if (OriginalApp.UniqueID != 0)
                    return NewApp.RecurrenceInfo.Replace(newID, origID);


                return NewApp.RecurrenceInfo;
            }
            finally
            {
                // The finally block logs the exit on every return path.
                Log?.Exit(nameof(ReuseRecurrenceGuid));
            }
        }

        #region XtraSchedulerNativeCalendarConvert
        /// <summary>
        /// Copies an Outlook item onto a DevExpress appointment, converting its times from the
        /// item's start and end zones to local time and setting the appointment zone to local. The
        /// description is the RTF body converted to HTML with Aspose.Words when RTF bytes exist,
        /// and the plain Body otherwise. Any failure while reading or converting the RTF falls back
        /// to the plain Body.
        /// </summary>
        private void InitAppointment(DevExpress.XtraScheduler.Appointment Apt, AppointmentItem Appointment, TimeZoneInfo StartTimeZoneInfo, TimeZoneInfo EndTimeZoneInfo)
        {
            Log?.Enter(nameof(InitAppointment));

            Apt.AllDay = false;

            Apt.TimeZoneId = TimeZoneInfo.Local.Id;
            Apt.Start = TimeZoneEngine.ConvertTime(Appointment.Start, StartTimeZoneInfo, TimeZoneInfo.Local);
            Apt.End = TimeZoneEngine.ConvertTime(Appointment.End, EndTimeZoneInfo, TimeZoneInfo.Local);

            Apt.AllDay = Appointment.AllDayEvent;
            Apt.Subject = Appointment.Subject;

            Apt.Location = Appointment.Location;

            byte[] RtfBytes = null;
            try
            {
                // RTFBody comes back as an object and is copied into a byte array; if this fails,
                // RtfBytes stays null and the plain Body is used.
                RtfBytes = ((IEnumerable<byte>)Appointment.RTFBody).ToArray();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Fehler beim Auslesen des Rtf-Texts (als Bytearray) des Outlook-Termins");
            }

            try
            {
                if (RtfBytes != null && RtfBytes.Any())
                {
                    // The RTF bytes are decoded as UTF-8 and re-encoded for Aspose, which loads
                    // them explicitly as RTF.
                    string RtfStr = new string(Encoding.UTF8.GetString(RtfBytes).ToArray());
                    if (!string.IsNullOrWhiteSpace(RtfStr))
                    {
                        Aspose.Words.Document doc = new Aspose.Words.Document(new MemoryStream(Encoding.UTF8.GetBytes(RtfStr)),
                            new Aspose.Words.Loading.LoadOptions() { LoadFormat = Aspose.Words.LoadFormat.Rtf });

                        using (MemoryStream HtmlCode = new MemoryStream())
                        {
                            doc.Save(HtmlCode, Aspose.Words.SaveFormat.Html);

                            HtmlCode.Seek(0, SeekOrigin.Begin);

                            Apt.Description = DevExpress.Xpf.Core.Native.StreamExtension.ReadString(HtmlCode);
                        }
                    }
                    else
                        Apt.Description = Appointment.Body;
                }
                else
                    Apt.Description = Appointment.Body;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Fehler beim Umwandeln des Rtf-Texts (aus dem Bytearray) des Outlook-Termins. Fallback zum Klartext.");
                Apt.Description = Appointment.Body;
            }
            // The reminder time is set only when a reminder exists, so the DevExpress default
            // stays otherwise.
            Apt.HasReminder = Appointment.ReminderSet;
            if (Apt.HasReminder)
                Apt.Reminder.TimeBeforeStart = TimeSpan.FromMinutes(Appointment.ReminderMinutesBeforeStart);

            // The busy status is stored as the status key; UpdateAppointmentItem casts it back to
            // Outlook's busy status.
            Apt.StatusKey = Appointment.BusyStatus;

            Log?.Exit(nameof(InitAppointment));
        }

        /// <summary>
        /// Fills DevExpress recurrence info from an Outlook pattern. The start is the pattern date,
        /// plus the start time converted into the appointment zone unless the item is all-day. An
        /// end date is always stored as an occurrence count of at least 1. A weekly pattern with
        /// interval 0 becomes daily on workdays. Yearly rules always get periodicity 1, so the
        /// Interval is not read for them.
        /// </summary>
        private void FillRecurrenceInfo(IRecurrenceInfo rinfo, RecurrencePattern olPattern, bool AllDay, TimeZoneInfo StartTimeZoneInfo, TimeZoneInfo AptTimeZoneInfo)
        {
            Log?.Enter(nameof(FillRecurrenceInfo));

            rinfo.Start = olPattern.PatternStartDate;
            if (!AllDay)
                rinfo.Start += TimeZoneEngine.ConvertTime(olPattern.StartTime, StartTimeZoneInfo, AptTimeZoneInfo).TimeOfDay;
            rinfo.Duration = TimeSpan.FromMinutes(olPattern.Duration);
            if (olPattern.NoEndDate)
            {
                rinfo.Range = RecurrenceRange.NoEndDate;
            }
            else
            {
                // Outlook patterns with an end date still report Occurrences, so both "end by
                // date" and "count" come back as a count.
                rinfo.Range = RecurrenceRange.OccurrenceCount;
                rinfo.OccurrenceCount = Math.Max(1, olPattern.Occurrences);
            }
            switch (olPattern.RecurrenceType)
            {
                case OlRecurrenceType.olRecursDaily:
                    rinfo.Type = RecurrenceType.Daily;
                    rinfo.Periodicity = olPattern.Interval;
                    rinfo.WeekDays = WeekDays.EveryDay;
                    break;
                case OlRecurrenceType.olRecursWeekly:
                    // Interval 0 is the weekly form this code treats as every workday;
                    // UpdateRecurrencePattern writes that case back as weekly with interval 1.
                    int interval = olPattern.Interval;
                    if (interval == 0)
                    {
                        rinfo.Type = RecurrenceType.Daily;
                        rinfo.WeekDays = WeekDays.WorkDays;
                        rinfo.Periodicity = 1;
                    }
                    else
                    {
                        rinfo.Type = RecurrenceType.Weekly;
                        rinfo.Periodicity = olPattern.Interval;
                        // The day mask is cast bit for bit, the reverse of the cast in
                        // UpdateRecurrencePattern.
                        rinfo.WeekDays = (WeekDays)olPattern.DayOfWeekMask;
                    }
                    break;
                case OlRecurrenceType.olRecursMonthly:
                    rinfo.Type = RecurrenceType.Monthly;
                    rinfo.DayNumber = olPattern.DayOfMonth;
                    rinfo.Periodicity = olPattern.Interval;
                    rinfo.WeekOfMonth = WeekOfMonth.None;
                    break;
                case OlRecurrenceType.olRecursMonthNth:
                    rinfo.Type = RecurrenceType.Monthly;
                    rinfo.WeekOfMonth = (WeekOfMonth)olPattern.Instance;
                    rinfo.WeekDays = (WeekDays)olPattern.DayOfWeekMask;
                    rinfo.Periodicity = olPattern.Interval;
                    break;
                case OlRecurrenceType.olRecursYearly:
                    rinfo.Type = RecurrenceType.Yearly;
                    rinfo.Month = olPattern.MonthOfYear;
                    rinfo.DayNumber = olPattern.DayOfMonth;
                    rinfo.Periodicity = 1;
                    rinfo.WeekOfMonth = WeekOfMonth.None;
                    break;
                case OlRecurrenceType.olRecursYearNth:
                    rinfo.Type = RecurrenceType.Yearly;
                    rinfo.Month = olPattern.MonthOfYear;
                    rinfo.WeekOfMonth = (WeekOfMonth)olPattern.Instance;
                    rinfo.WeekDays = (WeekDays)olPattern.DayOfWeekMask;
                    rinfo.Periodicity = 1;
                    break;
            }

            Log?.Exit(nameof(FillRecurrenceInfo));
        }
        #endregion
        #endregion
    }
}
