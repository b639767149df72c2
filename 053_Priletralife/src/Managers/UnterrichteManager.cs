/*
 * Keeps a participant's lesson rows (Unterrichtsdurchführung) and their attendance entries in step
 * with class-book data, and loads course categories, course contents and teachers. The
 * participant-wide sync hands the work to TnUnterrichtePage on a fresh data context, then saves
 * and records the synced lesson IDs in ChangedIds. The Anwesenheiten methods decide per lesson
 * whether to set or remove an attendance entry. When an exception or frozen dates block that
 * change, they loop on Msg.Show prompts until no retry is chosen. Helper methods copy class-book
 * fields, attendance status and deletion flags onto lesson rows and their Leistungen. Teachers are
 * cached in a dictionary on the shared instance until ClearCachedLehrkräfte empties it.
 */
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Managers
{
    partial class UnterrichteManager
    {
        /// <summary>
        /// Set by the Instance getter; once it is set, the public constructor throws, so any later
        /// direct construction fails.
        /// </summary>
        private static UnterrichteManager _Instance;
        /// <summary>
        /// IDs of the lessons from the last successful sync. The list is cleared and refilled on
        /// each success and left as it was when a sync returns an error, so callers then see the
        /// previous IDs.
        /// </summary>
        private List<long> ChangedIds = new List<long>();
        /// <summary>
        /// Teacher cache keyed by person ID, filled by LoadLehrkraftAsync and LoadLehrkräfteAsync
        /// and emptied by ClearCachedLehrkräfte.
        /// </summary>
        private readonly Dictionary<int, PersonenBase> Lehrkräfte = new Dictionary<int, PersonenBase>();

        public UnterrichteManager()
        {
            // The guard looks only at _Instance, so a direct new succeeds before Instance is first
            // read, and any new after that throws.
            if (_Instance != null)
            {
                throw new InvalidOperationException("This class is a singleton.");
            }
        }

        public static UnterrichteManager Instance
        {
            get
            {
                // Created lazily on first read, and later reads return the same object, so
                // ChangedIds and the teacher cache are shared by everyone going through Instance.
                return _Instance ?? (_Instance = new UnterrichteManager());
            }
        }

        /// <param name="kursId">KlassenbuchId bzw. KursbuchId für die Synchronisierung</param>
        public async Task SynchronizeUnterrichteAsync(int tnId, string tnName, int maßnahmeId, int? kursId, bool? ignoreAllFrozenDates, Action<UnterrichteSyncResult> executedAction)
        {
            // Delegates to the private overload and hands its result to the callback; a null
            // callback just drops the result.
            var result = await SynchronizeUnterrichteAsync(tnId, tnName, maßnahmeId, kursId, ignoreAllFrozenDates);
            executedAction?.Invoke(result);
        }

        // Runs the page's sync on a data context of its own and saves it; the IDs of the synced
        // lessons go to ChangedIds.
        private async Task<UnterrichteSyncResult> SynchronizeUnterrichteAsync(int tnId, string tnName, int? maßnahmeId, int? kursId, bool? ignoreAllFrozenDates)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(SynchronizeUnterrichteAsync));
            // The page reports through a callback, so a TaskCompletionSource turns that callback
            // into an awaitable task; done.SetResult receives whatever object the page passes.
            var done = new TaskCompletionSource<object>();
            TnUnterrichtePage.SynchronizeUnterrichteAsync(tnId, tnName, maßnahmeId ?? 0, db, null, null, kursId, ignoreAllFrozenDates, done.SetResult);
            var result = await done.Task;
            // Anything but an object array counts as failure. An AnwesenheitenError is passed on
            // via as, so other types give null, and an Exception only sets CommonSyncError.
            // Nothing is saved and ChangedIds stays untouched on this path.
            if (result is not object[] values)
                return new UnterrichteSyncResult(result as AnwesenheitenError, ignoreAllFrozenDates) { CommonSyncError = result is Exception ? new UnterrichtSyncError() : null };
            // The save runs under a lock taken on the context object itself.
            lock (db)
                db.SaveData();
            ChangedIds.Clear();
            // values[0] must be a List<Unterrichtsdurchführung> or the cast throws; values[2]
            // carries the possibly updated frozen-dates choice back as a bool?.
            ChangedIds.AddRange(((List<Unterrichtsdurchführung>)values[0]).Select(x => x.ID));
            return new UnterrichteSyncResult(null, (bool?)values[2]);
        }

        public async Task SynchronizeUnterrichteSilentAsync(int tnId, int? maßnahmeId, Action<List<long>, UnterrichteSyncResult> executedAction)
        {
            // Runs with no participant name and no course, and passes true as the frozen-dates
            // choice (ignoreAllFrozenDates). The callback gets the live ChangedIds list, which the
            // next successful sync clears and refills and which still holds earlier IDs if this
            // sync failed.
            var res= await SynchronizeUnterrichteAsync(tnId, null, maßnahmeId, null, true);
            executedAction?.Invoke(ChangedIds,res);
        }

        private async Task<Unterrichtsdurchführung> GetUnterrichtsdurchführung(QlDataContext db, UnterrichteKlassenbuchAnwesenheiten awItem, int tnId)
        {
            var Klassenbuch = awItem.Klassenbuch;

            // Fetches every row of this participant for the class book, deleted ones included, so
            // the choice below can prefer rows that are not deleted.
            var unterrichtsdurchführungen = await db.Unterrichtsdurchführung
                                                        .Where(x => x.TeilnahmeverlaufID == tnId &&
                                                                    x.KursbuchID != null &&
                                                                    x.KursbuchID.Value == awItem.KlassenbuchID)
                                                        .ToArrayAsync();

            Unterrichtsdurchführung unterrichtDbItem = null;
            // Choice order: a single row is taken even if deleted; otherwise a single non-deleted
            // row; otherwise the first non-deleted row in the order the unsorted query returned.
            // Example: rows [deleted, live, live] give the first live one, while [deleted,
            // deleted] or no rows fall through to a new row.
            if (unterrichtsdurchführungen.Length == 1)
            {
                unterrichtDbItem = unterrichtsdurchführungen.Single();
            }
            else if (unterrichtsdurchführungen.Count(x => !x.TechDaten.Geloescht) == 1)
            {
                unterrichtDbItem = unterrichtsdurchführungen.Single(x => !x.TechDaten.Geloescht);
            }
            else if (unterrichtsdurchführungen.Any(x => !x.TechDaten.Geloescht))
            {
                unterrichtDbItem = unterrichtsdurchführungen.Where(x => !x.TechDaten.Geloescht).First();
            }
            else
            {
                // The new row is only built here, not added to db in this method, and it is linked
                // by Klassenbuch.ID rather than awItem.KlassenbuchID.
                unterrichtDbItem = new Unterrichtsdurchführung
                {
                    TeilnahmeverlaufID = tnId,
                    KursbuchID = Klassenbuch.ID
                };
            }

            return unterrichtDbItem;
        }

        private void WireToUnterrichtsdurchführung(Unterrichtsdurchführung unterrichtDbItem, UnterrichteKlassenbuchAnwesenheiten awItem, int tnId)
        {
            if (unterrichtDbItem == null)
                throw new ArgumentException(nameof(unterrichtDbItem));

            var Klassenbuch = awItem.Klassenbuch;

            // Participant factor used as the minutes-per-UE fallback when the class book lacks
            // times or UE.
            var unterrichtLehrkraft = MerkmaleManager.GetUeFaktorTnv(tnId);

            // Each field below is written only when it differs, so equal values are left
            // untouched.
            if (!Equals(unterrichtDbItem.Thema, Klassenbuch.Thema))
            {
                unterrichtDbItem.Thema = Klassenbuch.Thema;
            }

            if (!Equals(unterrichtDbItem.Lerninhalte, Klassenbuch.Eintrag))
            {
                unterrichtDbItem.Lerninhalte = Klassenbuch.Eintrag;
            }

            // Gives minutes per teaching unit from the time-of-day span, ignoring the dates.
            // Example: 08:00 to 09:30 with UE 2 gives 90 / 2 = 45. A missing Von, Bis or UE, or UE
            // 0, falls back to the participant factor.
            double ueBasis = Klassenbuch.Zeitraum.Von is { } && Klassenbuch.Zeitraum.Bis is { } && Klassenbuch.UE is { } && Klassenbuch.UE != 0
                ? (Klassenbuch.Zeitraum.Bis.Value.TimeOfDay - Klassenbuch.Zeitraum.Von.Value.TimeOfDay).TotalMinutes / Klassenbuch.UE.Value
                : unterrichtLehrkraft;

            // Any mismatch replaces the whole UE object rather than single fields, always with
            // IstBerechnet false.
            if (!(Equals(unterrichtDbItem.UE.Zeitraum.Von, Klassenbuch.Zeitraum.Von) &&
                  Equals(unterrichtDbItem.UE.Zeitraum.Bis, Klassenbuch.Zeitraum.Bis) &&
                  Equals(unterrichtDbItem.UE.UE, Klassenbuch.UE) &&
                  Equals(unterrichtDbItem.UE.UeBasis, ueBasis) &&
                  unterrichtDbItem.UE.IstBerechnet == false))
            {
                unterrichtDbItem.UE = new Priletra.life.data.ValueTypeClasses.UnterrichtszeitType
                {
                    Zeitraum = Klassenbuch.Zeitraum,
                    UE = Klassenbuch.UE,
                    UeBasis = ueBasis,
                    IstBerechnet = false
                };
            }

            // The comparison uses the raw remark, while the stored value goes through
            // TrimString(500).
            if (!Equals(unterrichtDbItem.Bemerkung, awItem.Bemerkungen))
            {
                unterrichtDbItem.Bemerkung = awItem.Bemerkungen.TrimString(500);
            }

            if (Equals(unterrichtDbItem.LehrkraftID, Klassenbuch.LehrkraftID) == false)
            {
                unterrichtDbItem.LehrkraftID = Klassenbuch.LehrkraftID;
            }

            if (!Equals(unterrichtDbItem.UnterrichtID, Klassenbuch.UnterrichtID))
            {
                unterrichtDbItem.UnterrichtID = Klassenbuch.UnterrichtID;
            }

            if (!Equals(unterrichtDbItem.UnterrichteInhaltID, Klassenbuch.InhalteBezugID))
            {
                unterrichtDbItem.UnterrichteInhaltID = Klassenbuch.InhalteBezugID;
            }

            // A lesson counts as deleted when either the attendance entry or the class book is.
            // Date and user are stamped on every change of the flag, in both directions, and the
            // class book's deleting user takes precedence.
            var geloescht = awItem.TechDaten.Geloescht || Klassenbuch.TechDaten.Geloescht;
            if (unterrichtDbItem.TechDaten.Geloescht != geloescht)
            {
                unterrichtDbItem.TechDaten.Geloescht = geloescht;
                unterrichtDbItem.TechDaten.GeloeschtDatum = DateTime.Now;
                unterrichtDbItem.TechDaten.GeloeschtUser = Klassenbuch.TechDaten.GeloeschtUser ?? awItem.TechDaten.GeloeschtUser;
            }

            // Status 1 is treated as absent. Zeroing UE in place makes it differ from
            // Klassenbuch.UE, so the next run rebuilds the UE object above and zeroes it again.
            if (awItem.Status == 1)
            {
                // Lerninhalte already holds Klassenbuch.Eintrag from above, so the note wraps the
                // planned content; with empty content only the first sentence remains.
                var desired = $"War bei diesem Unterricht abwesend.{(string.IsNullOrEmpty(unterrichtDbItem.Lerninhalte) ? "" : $" Vorgesehene Lerninhalte:{Environment.NewLine}{unterrichtDbItem.Lerninhalte}")}";
                if (unterrichtDbItem.Lerninhalte != desired)
                {
                    unterrichtDbItem.Lerninhalte = desired;
                }

                if (unterrichtDbItem.UE.UE != 0)
                {
                    unterrichtDbItem.UE.UE = 0;
                }
            }
            else if (awItem.Status == 2)
            {
                // Status 2 is treated as late. Bemerkung was just reset to the attendance remark
                // above, so the note is built on that remark and is not stacked on repeated runs.
                {
                    // Example: a delay of 10 gives the late sentence with (10 Min.) appended, and
                    // the remark follows on a new line if there is one; with no delay the sentence
                    // ends with a period.
                    var desired = $"Kam verspätet zu diesem Unterricht{(awItem.Verspätungszeit is { } ? $" ({awItem.Verspätungszeit.Value} Min.)" : ".")}{(string.IsNullOrEmpty(unterrichtDbItem.Bemerkung) ? "" : $"{Environment.NewLine}{unterrichtDbItem.Bemerkung}")}";
                    if (unterrichtDbItem.Bemerkung != desired)
                    {
                        unterrichtDbItem.Bemerkung = desired;
                    }
                }
            }
        }

        // Updates leistung property if it's not delivered - refreshing when its required
        private void WriteToUnterrichtLeistung(Leistungen kursbuchLeistung, Leistungen unterrichtLeistung, TechDatenType klassenbuchTechDaten, UnterrichteKlassenbuchAnwesenheiten awItem)
        {
            // Values are synced from the class-book Leistung first; the steps below then set the
            // not-provided flag, its reason and the deletion state.
            LeistungenManager.Instance.SynchronizeValues(unterrichtLeistung, kursbuchLeistung);

            var ue = unterrichtLeistung.EnhancedProps;
            var kle = kursbuchLeistung.EnhancedProps;

            var changed = false;
            // Without a class-book value, the flag follows the attendance: Status 1 means not
            // provided, and the attendance remark becomes the reason. Otherwise both class-book
            // values are copied as they are, null included.
            if (kle.IsNotProvided is null)
            {
                if (ue.IsNotProvided != (awItem.Status == 1))
                {
                    ue.IsNotProvided = awItem.Status == 1;
                    changed = true;
                }
                if (ue.IsNotProvidedReason != awItem.Bemerkungen)
                {
                    ue.IsNotProvidedReason = awItem.Bemerkungen;
                    changed = true;
                }
            }
            else
            {
                if (ue.IsNotProvided != kle.IsNotProvided)
                {
                    ue.IsNotProvided = kle.IsNotProvided;
                    changed = true;
                }
                if (ue.IsNotProvidedReason != kle.IsNotProvidedReason)
                {
                    ue.IsNotProvidedReason = kle.IsNotProvidedReason;
                    changed = true;
                }
            }

            // The property string is rewritten only if the flag or the reason changed.
            if (changed)
            {
                PropertyManager.SetPropertyString(unterrichtLeistung, ue);
            }

            // Every minus sign is removed, so "-3" becomes "3".
            if (!string.IsNullOrEmpty(unterrichtLeistung.LbrAnzahl))
            {
                unterrichtLeistung.LbrAnzahl = unterrichtLeistung.LbrAnzahl.Replace("-", string.Empty);
            }

            // Same deletion rule as for the lesson row, with the class-book TechDaten passed in
            // separately.
            var geloescht = awItem.TechDaten.Geloescht || klassenbuchTechDaten.Geloescht;
            if (unterrichtLeistung.TechDaten.Geloescht != geloescht)
            {
                unterrichtLeistung.TechDaten.Geloescht = geloescht;
                unterrichtLeistung.TechDaten.GeloeschtDatum = DateTime.Now;
                unterrichtLeistung.TechDaten.GeloeschtUser = klassenbuchTechDaten.GeloeschtUser ?? awItem.TechDaten.GeloeschtUser;
            }
        }

        // Eintrag einer Unterrichteleistung nach dem Vorbild einer Kursbuchleistung + EnhancedProps.
        private Leistungen CreateUnterrichtLeistung(QlDataContext db, int tnId, Unterrichtsdurchführung unterricht, Leistungen kursbuchLeistung, List<Leistungen> newLeistungenGroups, UnterrichteKlassenbuchAnwesenheiten awItem)
        {
            // Starts from a copy of the class-book Leistung, then assigns it to the participant
            // with Quelle 8.
            var unterrichtLeistung = LeistungenManager.Instance.Duplicate(kursbuchLeistung);
            unterrichtLeistung.TeilnahmeverlaufID = tnId;
            unterrichtLeistung.Quelle = 8;
            if (kursbuchLeistung.Gruppe is { })
            {
                // With a group set, the object returned by ApplyLeistungsgruppe replaces the copy;
                // the lesson start and the newLeistungenGroups list are passed along.
                unterrichtLeistung = LeistungenManager.Instance.ApplyLeistungsgruppe(db, tnId, kursbuchLeistung.Gruppe, unterrichtLeistung, newLeistungenGroups, unterricht.UE.Zeitraum.Von);
            }

            var ue = unterrichtLeistung.EnhancedProps;
            var kle = kursbuchLeistung.EnhancedProps;

            // ?? binds looser than ==, so this reads kle.IsNotProvided ?? (Status == 1), and the
            // class-book value wins when set. Unlike WriteToUnterrichtLeistung, this method always
            // writes the property string.
            ue.IsNotProvided = kle.IsNotProvided ?? awItem.Status == 1; //nicht wahrgenommen.
            ue.IsNotProvidedReason = kle.IsNotProvidedReason ?? awItem.Bemerkungen;
            PropertyManager.SetPropertyString(unterrichtLeistung, ue);

            if (!string.IsNullOrEmpty(unterrichtLeistung.LbrAnzahl))
            {
                unterrichtLeistung.LbrAnzahl = unterrichtLeistung.LbrAnzahl.Replace("-", string.Empty);
            }
            return unterrichtLeistung;
        }

        private async Task<UnterrichteSyncResult> UpdateAnwesenheitenAsync(Dictionary<UnterrichteKlassenbuchAnwesenheiten, Unterrichtsdurchführung> Tage, int maßnahmeId, int tnId, string tnName, Dictionary<DateTime, int> verspätungen, bool? ignoreAllFrozenDates)
        {
            AnwesenheitenError error = null;
            // No days or a Maßnahme ID of zero or less returns an empty result carrying the
            // caller's choice unchanged.
            if (!Tage.Any() || maßnahmeId <= 0) return new UnterrichteSyncResult(error, ignoreAllFrozenDates);
            await using (var db = ConnectionManager.NewDataContext("UpdateAnwesenheitenAsync"))
            {
                // Takes the first key marked as lesson key for the Maßnahme; without one, nothing
                // is written and the result carries false as the choice.
                var awKey = await db.AnwesenheitsschluesselMassnahmen.Where(x => x.AuftragID == maßnahmeId && x.IstUnterrichtSchlüssel).FirstOrDefaultAsync();

                if (awKey == null)
                    return new UnterrichteSyncResult(error, false);

                bool repeat;
                do
                {
                    repeat = false;
                    // Each pass gets a fresh error object, so a retry does not keep dates from the
                    // previous pass; the same db context is reused across passes.
                    error = new AnwesenheitenError();
                    foreach (var tagEnry in Tage)
                    {
                        var setEntry = await UpdateAnwesenheitAsync(maßnahmeId, tnId, verspätungen, tagEnry, db, awKey);

                        // A null entry means the lesson has no start time, and the day is skipped.
                        if (setEntry == null)
                            continue;

                        error.FrozenSetDates.AddRange(setEntry.FrozenSetDates);
                        error.FrozenRemoveDates.AddRange(setEntry.FrozenRemoveDates);

                        // A day with an exception is not saved, but later days still are, and the
                        // last exception seen is the one reported.
                        if (setEntry.Exception is { })
                        {
                            error.Exception = setEntry.Exception;
                            continue;
                        }

                        // Each day that succeeds is saved at once, and a failed save is recorded
                        // just like an exception from the set or remove call.
                        try { await db.SaveChangesAsync(); }
                        catch (Exception exception)
                        {
                            error.Exception = exception;
                        }
                    }

                    // An exception is prompted before frozen dates. Retry reruns every day, and Cancel
                    // aborts with the choice set to false.
                    if (error.Exception is { })
                    {
                        switch (Msg.Show("Anwesenheiten",
                                            "Fehler beim Abgleich mit den Anwesenheiten.",
                                            AnwesenheitenError.MsgExceptionDetails(tnName),
                                            MsgButtons.RetryCancel, MsgIcons.Exclamation, MsgResult.Retry, error.Exception))
                        {
                            case MsgResult.Retry: repeat = true; continue;
                            case MsgResult.Cancel: return new UnterrichteSyncResult(error, false);
                            default: break;
                        }
                    }

                    // Lifted bool: null and false both yield true here, so the prompts appear
                    // unless the choice is true. With null the dialog shows OK/Cancel; with false
                    // it shows the three custom buttons.
                    if (!ignoreAllFrozenDates ?? true)
                    {
                        if (error.FrozenSetDates.Any())
                        {
                            MsgResult result;
                            if (!ignoreAllFrozenDates.HasValue)
                                result = Msg.Show("Anwesenheiten", "Es konnten nicht alle Anwesenheiten gesetzt werden.", error.MsgFrozenSetDetails(tnName),
                                                                        MsgButtons.OKCancel, MsgIcons.Information, MsgResult.No);
                            else
                                result = Msg.Show("Anwesenheiten", "Es konnten nicht alle Anwesenheiten gesetzt werden.", error.MsgFrozenSetDetails(tnName), new MsgCustomButtons { MsgButtons = MsgButtons.Custom, Button1Content = "Tn ignorieren", Button2Content = "Alle ignorieren", Button3Content = "Abbrechen" }, MsgIcons.Information, MsgResult.No);

                            switch (result)
                            {
                                case MsgResult.Retry: repeat = true; continue;

                                // The second custom button sets the choice to true, so later calls
                                // and participants skip these prompts; the third one aborts.
                                case MsgResult.Button2:
                                    ignoreAllFrozenDates = true;
                                    break;

                                // This empty case label falls into the next one.
                                case MsgResult.Button3:

                                case MsgResult.No: return new UnterrichteSyncResult(error, false);
                                default: break;
                            }
                        }
                        else if (error.FrozenRemoveDates.Any())
                        {
                            // Remove prompts show only when no set dates were frozen. No or
                            // Button3 aborts, Button2 sets the choice to true, and Retry reruns
                            // the days.
                            var result = MsgResult.None;
                            if (!ignoreAllFrozenDates.HasValue)
                                result = Msg.Show("Anwesenheiten",
                                                   "Es konnten nicht alle Anwesenheiten entfernt werden.",
                                                   error.MsgFrozenRemoveDetails(tnName),
                                                   MsgButtons.OKCancel, MsgIcons.Information, MsgResult.No);
                            else
                                result = Msg.Show("Anwesenheiten",
                                                 "Es konnten nicht alle Anwesenheiten entfernt werden.",
                                                 error.MsgFrozenRemoveDetails(tnName), new MsgCustomButtons { MsgButtons = MsgButtons.Custom, Button1Content = "Tn ignorieren", Button2Content = "Alle ignorieren", Button3Content = "Abbrechen" }, MsgIcons.Information, MsgResult.No);

                            if (result == MsgResult.No || result == MsgResult.Button3) return new UnterrichteSyncResult(error, false);
                            else if (result == MsgResult.Button2) ignoreAllFrozenDates = true;
                            else if (result == MsgResult.Retry) repeat = true;
                        }
                    }
                } while (repeat);
            }

            // The error is returned only if it holds an exception or frozen dates, and the
            // returned choice may have been switched to true by a prompt.
            return new UnterrichteSyncResult(error is { } && (error.Exception is { } || error.FrozenSetDates.Any() || error.FrozenRemoveDates.Any()) ? error : null, ignoreAllFrozenDates);
        }

        private Task<AnwesenheitenError> UpdateAnwesenheitAsync(int MaßnahmeID, int TnVID, Dictionary<DateTime, int> Verspätungen, KeyValuePair<UnterrichteKlassenbuchAnwesenheiten, Unterrichtsdurchführung> AwTag, QlDataContext db, AnwesenheitsschluesselMassnahmen AwSchlüssel)
        {
            // Without a start time there is no date to key the entry on, so null is returned and
            // the caller skips the day.
            if (!AwTag.Value.UE.Zeitraum.Von.HasValue) return Task.FromResult<AnwesenheitenError>(null);
            // If the participant was not absent and the lesson is not deleted, an entry is set for
            // the single start date, with delay minutes looked up by that date. Otherwise the
            // entry tied to this lesson ID is removed. Both calls run synchronously and are
            // wrapped in completed tasks.
            if (AwTag.Key.Status != 1 && !AwTag.Value.TechDaten.Geloescht)
            {
                return Task.FromResult(Anwesenheiten.SetAnwesenheit(db, TnVID, AwTag.Value.UE.Zeitraum.Von.Value.Date, AwTag.Value.UE.Zeitraum.Von.Value.Date, AwHerkunft.Unterrichte, AwTag.Value.ID, new AwData { AWKey = AwSchlüssel, FzMinuten = Verspätungen.ContainsKey(AwTag.Value.UE.Zeitraum.Von.Value.Date) ? Verspätungen[AwTag.Value.UE.Zeitraum.Von.Value.Date] : null }, false, false, MaßnahmeID, true, false));
            }
            return Task.FromResult(Anwesenheiten.RemoveAnwesenheit(db, TnVID, MaßnahmeID, 2, AwTag.Value.ID, AwTag.Value.UE.Zeitraum.Von.Value.Date, false));
        }
        /// <summary>
        /// Steuert die Aktualisierung der Tn-Anwesenheitsliste mit den Unterrichten
        /// </summary>
        public async Task<bool> SynchronizeAnwesenheitenAsync(Unterrichtsdurchführung data, UnterrichteKlassenbuchAnwesenheiten awItem)
        {
            // Nothing is saved through this context; the set and remove helpers open their own
            // contexts per attempt.
            using (var db = ConnectionManager.NewDataContext("SynchronizeAnwesenheitenAsync"))
            {
                // Update and remove are mutually exclusive, except that a missing start time
                // forces a remove. An update is also skipped in that case.
                var hasToUpdateAnwesenheiten = awItem.Status != 1 && !data.TechDaten.Geloescht;
                var hasToRemoveAnwesenheiten = awItem.Status == 1 || data.TechDaten.Geloescht;
                if (!data.UE.Zeitraum.Von.HasValue) { hasToRemoveAnwesenheiten = true; hasToUpdateAnwesenheiten = false; }

                // SingleAsync throws if no Teilnahmeverlauf row has this ID, and a null AuftragID
                // ends the method with true and no change.
                var auftragId = await db.Teilnahmeverlauf.AsNoTracking().Where(x => x.ID == data.TeilnahmeverlaufID).Select(x => x.AuftragID).SingleAsync();

                if (auftragId is null)
                    return true;
                else if (hasToUpdateAnwesenheiten)
                {
                    // An overlap with another lesson shows a message inside CanSyncAnwesenheiten,
                    // and the method then ends with true, not false.
                    if (CanSyncAnwesenheiten(db, auftragId, data, true))
                    {
                        // Unlike the list sync, this lookup allows at most one lesson key per
                        // Auftrag, since SingleOrDefaultAsync throws when there are more.
                        var awKey = await db.Anwesenheitsschluessel.OfType<AnwesenheitsschluesselMassnahmen>().AsNoTracking().SingleOrDefaultAsync(x => x.AuftragID == auftragId.Value && x.IstUnterrichtSchlüssel);
                        if (awKey is null)
                        {
                            Msg.Show("Unterrichte", "Vorgang nicht möglich", $"Die Anwesenheitsliste kann nicht synchronisiert werden.<br/><br/>Im Auftrag des Tn wurde kein Anwesenheitsschlüssel für die Verwendung bei den Unterrichten definiert. Dies muss geschehen, bevor die automatische Synchronisierung der Anwesenheitsliste mit den Unterrichten durchgeführt werden kann.<br/><br/>Kontaktieren Sie ggf. Ihren Administrator.");
                            return false;
                        }
                        else
                        {
                            // Passes true for ignoring blocked entries, so SetAnwesenheit receives
                            // false for both block flags.
                            return await UpdateAnwesenheitenAsync(awKey, auftragId, data, true, awItem.Verspätungszeit);
                        }
                    }
                    else
                        return true;
                }
                else if (hasToRemoveAnwesenheiten)
                {
                    // The removal branch ends with true whatever the user chose in its prompts.
                    await RemoveAnwesenheitenAsync(auftragId, data);
                }

                return true;
            }
        }

        // Entfernt die Anwesenheiten aus der Anwesenheitsliste, wenn bisher oder nun nicht mehr vorhanden.
        private async Task RemoveAnwesenheitenAsync(int? auftragId, Unterrichtsdurchführung data)
        {
            bool repeat;
            do
            {
                using (var db = ConnectionManager.NewDataContext("RemoveAnwesenheitenAsync"))
                {
                    // Each attempt gets a new context, so a retry starts without the previous
                    // attempt's tracked changes; the synchronous removal runs via Task.Run.
                    var removeResult = await Task.Run(() => Anwesenheiten.RemoveAnwesenheit(db, data.TeilnahmeverlaufID, auftragId, 2, data.ID, data.UE.Zeitraum.Von, false));
                    repeat = removeResult.Exception is not null || removeResult.FrozenRemoveDates.Any();
                    if (repeat)
                    {
                        var res = Msg.Show("Anwesenheiten", removeResult.Exception is not null ? "Fehler beim Abgleich mit den Anwesenheiten." : "Es konnten nicht alle Anwesenheiten entfernt werden.", removeResult.Exception is not null ? AnwesenheitenError.MsgExceptionDetails() : removeResult.MsgFrozenRemoveDetails(), MsgButtons.RetryCancel, removeResult.Exception is not null ? MsgIcons.Exclamation : MsgIcons.Information, MsgResult.Cancel);
                        // Retry is the only answer that repeats; any other stops the loop, and the
                        // save below then runs even though some entries could not be removed.
                        repeat = res == MsgResult.Retry && res != MsgResult.Cancel;
                    }
                    if (!repeat) await db.SaveChangesAsync();
                }

            } while (repeat);
        }

        /// <summary>
        /// Übernimmt die Anwesenheiten in die Anwesenheitsliste
        /// </summary>
        private async Task<bool> UpdateAnwesenheitenAsync(AnwesenheitsschluesselMassnahmen awKey, int? auftragId, Unterrichtsdurchführung data, bool ignoreBlockedAnwesenheiten, int? FzMinuten = null)
        {
            // False comes back only when there is no start time; every other path ends with true,
            // including when the user cancels a prompt.
            if (!data.UE.Zeitraum.Von.HasValue)
                return false;

            bool repeat;
            do
            {
                using (var db = ConnectionManager.NewDataContext("UpdateAnwesenheitenAsync"))
                {
                    // Start and end are the same date, the lesson's start day, and both block
                    // flags are the negation of ignoreBlockedAnwesenheiten.
                    var setResult = await Task.Run(() => Anwesenheiten.SetAnwesenheit(db, data.TeilnahmeverlaufID, data.UE.Zeitraum.Von.Value.Date, data.UE.Zeitraum.Von.Value.Date, AwHerkunft.Unterrichte, data.ID, new AwData { AWKey = awKey, FzMinuten = FzMinuten }, !ignoreBlockedAnwesenheiten, !ignoreBlockedAnwesenheiten, auftragId, true, false));

                    // An exception is prompted first. If the user cancels, the frozen checks still
                    // run, with set dates checked before remove dates and at most one of those two
                    // prompts shown per attempt.
                    repeat = setResult.Exception is { } && Msg.Show("Anwesenheiten", "Fehler beim Abgleich mit den Anwesenheiten.", AnwesenheitenError.MsgExceptionDetails(), MsgButtons.RetryCancel, MsgIcons.Exclamation, MsgResult.Retry, setResult.Exception) == MsgResult.Retry;
                    if (!repeat)
                    {
                        if (setResult.FrozenSetDates.Any())
                        {
                            if (Msg.Show("Anwesenheiten", "Es konnten nicht alle Anwesenheiten gesetzt werden.", setResult.MsgFrozenSetDetails(),
                                                                        MsgButtons.RetryCancel, MsgIcons.Information, MsgResult.Cancel) == MsgResult.Retry)
                            {
                                repeat = true;
                            }
                        }
                        else if (setResult.FrozenRemoveDates.Any())
                        {
                            if (Msg.Show("Anwesenheiten",
                                                     "Es konnten nicht alle Anwesenheiten entfernt werden.",
                                                     setResult.MsgFrozenRemoveDetails(),
                                                     MsgButtons.RetryCancel, MsgIcons.Information, MsgResult.Cancel) == MsgResult.Retry)
                            {
                                repeat = true;
                            }
                        }
                    }
                    // The save runs whenever no retry is chosen, so a cancelled prompt still saves
                    // what the set call changed.
                    if (!repeat) await db.SaveChangesAsync();

                }
            } while (repeat);

            return true;
        }

        private bool CanSyncAnwesenheiten(QlDataContext db, int? auftragId, Unterrichtsdurchführung data, bool ignoreBlockedAnwesenheiten)
        {
            // No start time means there is nothing to check, and the result is false.
            if (!data.UE.Zeitraum.Von.HasValue) return false;
            // Any other entry on the lesson's start day, other than this lesson's own ID, blocks
            // the sync and shows the overlap message.
            if (Anwesenheiten.HasAnwesenheitExcept(data.TeilnahmeverlaufID, data.UE.Zeitraum.Von.Value.Date, data.UE.Zeitraum.Von.Value.Date, 2, data.ID, !ignoreBlockedAnwesenheiten, !ignoreBlockedAnwesenheiten, auftragId))
            {
                Msg.Show("Unterrichte",
                                "Abgleich mit der Anwesenheitsliste nicht möglich",
                                "Die Anwesenheiten können nicht übernommen werden.<br/><br/>Es existiert eine Überschneidung mit einem anderen Unterricht.<br/><br/>Überprüfen Sie die Zeiträume des anderen Unterrichts.",
                                MsgButtons.OK, MsgIcons.Information);
                return false;
            }
            return true;
        }

        public async Task<UnterrichteKategorien[]> LoadKategorienAsync()
        {
            // Returns only categories for the current client (via WhereOptionalClient) that are
            // not deleted, sorted by name and untracked because the context is disposed on return.
            await using (var db = ConnectionManager.NewDataContext(nameof(LoadKategorienAsync)))
                return await db.UnterrichteKategorien.AsNoTracking().WhereOptionalClient(IdentityManager.ClientId).WhereNotDeleted().OrderBy(x => x.Bezeichnung).ToArrayAsync();
        }

        public async Task<Unterrichte[]> LoadAvailableKurseAsync(int kategorieId)
        {
            // Each course is loaded with its Lehrkraft, and deleted and archived courses are left
            // out.
            await using (var db = ConnectionManager.NewDataContext(nameof(LoadAvailableKurseAsync)))
                return await db.Unterrichte.AsNoTracking().Include(u => u.Lehrkraft).Where(u => u.KategorieID == kategorieId && !u.TechDaten.Geloescht && !u.TechDaten.Archiviert).OrderBy(u => u.Bezeichnung).ToArrayAsync();
        }

        public async Task<UnterrichteInhalteSelectionModel[]> LoadKursInhalteForSelectionAsync(params int[] kursIds)
        {
            await using (var db = ConnectionManager.NewDataContext($"{nameof(UnterrichteManager)}.{nameof(LoadKursInhalteForSelectionAsync)}"))
            {
                // An empty kursIds array matches no rows, and the results come back unsorted,
                // unlike LoadKursInhalteAsync, which orders by Abschnittsname.
                var ret = await (from inhalt in db.UnterrichteInhalte.WhereNotDeleted().Where(x => x.UnterrichtID.HasValue && kursIds.Contains(x.UnterrichtID.Value))
                                 select new UnterrichteInhalteSelectionModel(inhalt.ID, inhalt.Abschnitt, inhalt.Abschnittsname, inhalt.Thema, inhalt.Methode)).ToArrayAsync();

                return ret;
            }
        }

        public async Task<UnterrichteInhalte[]> LoadKursInhalteAsync(params int[] kursIds)
        {
            await using (var db = ConnectionManager.NewDataContext($"{nameof(UnterrichteManager)}.{nameof(LoadKursInhalteAsync)}"))
                return await db.UnterrichteInhalte.AsNoTracking()
                                                                    .WhereNotDeleted().Where(x => x.UnterrichtID.HasValue && kursIds.Contains(x.UnterrichtID.Value)).OrderBy(x => x.Abschnittsname).ToArrayAsync();
        }

        public async Task<PersonenBase> GetLehrkraftAsync(int id)
        {
            // A cache miss loads and caches the teacher. ID 0 returns null without caching, so it
            // goes to LoadLehrkraftAsync on every call.
            if (!Lehrkräfte.ContainsKey(id))
            {
                return await LoadLehrkraftAsync(id);
            }
            return Lehrkräfte[id];
        }

        // Loads a sequence of teaching staff associated with the provided IDs.
        public async IAsyncEnumerable<PersonenBase> GetLehrkräfteAsync(int?[] lehrkraftIds)
        {
            // One query fills the missing IDs first. Then each non-null ID is yielded in input
            // order, duplicates included, and an ID with no database row is not cached and throws
            // KeyNotFoundException when reached.
            await LoadLehrkräfteAsync(lehrkraftIds);

            foreach (var id in lehrkraftIds)
            {
                if (id is { }) yield return Lehrkräfte[id.Value];
            }
        }

        /// <summary>
        /// A null ID counts as cached, so it never triggers a load.
        /// </summary>
        private bool IsNotCached(int? id) => id.HasValue && !Lehrkräfte.ContainsKey(id.Value);

        // Loads a single teaching representative.
        private async Task<PersonenBase?> LoadLehrkraftAsync(int id)
        {
            if (id == 0)
            {
                return null;
            }

            await using var db = ConnectionManager.NewDataContext("LoadLehrkraftAsync");

            // SingleAsync throws when no person has this ID, and nothing is cached then.
            var lehrkraft = await db.PersonenBase
                                    .AsNoTracking()
                                    .SingleAsync(l => l.ID == id);

            Lehrkräfte[id] = lehrkraft;

            return lehrkraft;
        }

        // Loads multiple teaching representatives.
        private async Task LoadLehrkräfteAsync(int?[] lehrkräfteIds)
        {
            // Returns at once when every non-null ID is cached. Otherwise the query asks for all
            // given IDs, cached ones included, and overwrites their entries.
            if (!lehrkräfteIds.Any(IsNotCached))
            {
                return;
            }

            await using var db = ConnectionManager.NewDataContext("LoadLehrkräfteAsync");

            var lehrkräfte = await db.PersonenBase
                                     .AsNoTracking()
                                     .Where(l => lehrkräfteIds.Contains(l.ID))
                                     .ToArrayAsync();

            foreach (var lehrkraft in lehrkräfte)
            {
                Lehrkräfte[lehrkraft.ID] = lehrkraft;
            }
        }

        // Clears the internal cache for cached teaching staff.
        public void ClearCachedLehrkräfte()
        {
            // Later lookups read from the database again.
            Lehrkräfte.Clear();
        }
    }
}
