/*
 * Keeps an entry's attendance records (Anwesenheiten) in step with its date range, as a base for
 * edit view models whose data items support attendance sync. When data changes,
 * DetermineAnwesenheitenStateAsync loads the order id of the entry's participation history, shows
 * the sync option only if an attendance key exists, and stores what the database already holds in
 * a tuple. SynchronizeAnwesenheitenAsync then compares that stored state with the current
 * SyncAnwesenheiten choice to add, rebuild or remove records. Removing and setting run in retry
 * loops that open a fresh data context for each attempt. Subclasses supply the attendance key and
 * the remembered default.
 */
using Ql.CI.Core.Abstraction;

using Priletra.life.data.EntityClasses;
using Ql.DevEx.Mvvm.Base;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Aw;
using Raldero.Components.Dialogs;
using Microsoft.EntityFrameworkCore;

using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using static DevExpress.Data.Linq.Helpers.ExpressionHelper;

namespace Priletra.life.Content.Doku
{
    public abstract class EntryBaseAwSyncEditViewModel<TDataItemType, TEntity> : EntryBaseEditViewModel<TDataItemType, TEntity>, ISupportsEditAwSync
        where TDataItemType : EntryBaseDataItemViewModel<TEntity>, ISupportsAwSync
        where TEntity : EntryBase
    {
        /// <summary>
        /// Snapshot of the database state: SyncState means records for this entry already exist,
        /// and BlockedState seeds IgnoreBlockedAnwesenheiten. SynchronizeAnwesenheitenAsync diffs
        /// against it, so DetermineAnwesenheitenStateAsync must run first. An entry with Id 0 or an
        /// open-ended range gets (false, false).
        /// </summary>
        private (bool SyncState, bool BlockedState) AnwesenheitSyncState;

        /// <summary>
        /// Used as SyncAnwesenheiten when there is nothing to look up, and overwritten each time
        /// the user changes that flag.
        /// </summary>
        public abstract bool DefaultAwSyncValue { get; set; }

        /// <summary>
        /// A null key hides the sync option and stops SynchronizeAnwesenheitenAsync from adding
        /// records.
        /// </summary>
        protected abstract Task<Anwesenheitsschluessel> GetAnwesenheitsschlüsselAsync(int? auftragId);


        /// <summary>
        /// The caller does not wait for this; base.OnDataChanged runs only after the sync state has
        /// been loaded.
        /// </summary>
        internal override async void OnDataChanged()
        {
            await DetermineAnwesenheitenStateAsync();
            base.OnDataChanged();
        }

        public bool ShowAwSync { get => GetValue<bool>(); set => SetValue(value); }

        public bool SyncAnwesenheiten 
        { 
            get => GetValue<bool>(); 
            set
            {
                // A rejected value leaves the property unchanged and skips
                // OnSyncAnwesenheitenChanged, so the default is not overwritten either.
                if (OnSyncAnwesenheitenChanging(value))
                {
                    SetValue(value, OnSyncAnwesenheitenChanged);
                }
            }
        }

        protected virtual void OnSyncAnwesenheitenChanged()
        {
            DefaultAwSyncValue = SyncAnwesenheiten;
        }

        internal async Task DetermineAnwesenheitenStateAsync()
        {
            // This context is also used inside the Task.Run lookup below, which is awaited before
            // the context is disposed.
            await using var db = ConnectionManager.NewDataContext();

            // SingleOrDefaultAsync yields null when no history row matches.
            // SynchronizeAnwesenheitenAsync uses SingleAsync for the same query, which throws in
            // that case.
            int? auftragId = await db.Teilnahmeverlauf.AsNoTracking()
                .Where(x => x.ID == Data.TeilnahmeverlaufId)
                .Select(x => x.AuftragID)
                .SingleOrDefaultAsync();

            var awKey = await GetAnwesenheitsschlüsselAsync(auftragId);

            this.ShowAwSync = awKey != null;
            // An Id of 0 or an open-ended range skips the database lookup, because the lookup
            // needs both Von and Bis.
            if (this.Data.Id == 0 || this.Data.Zeitraum.IsInfinityTimespan)
            {
                this.AnwesenheitSyncState = (false, false);
                // Writing by property name instead of through the setter bypasses
                // OnSyncAnwesenheitenChanging and OnSyncAnwesenheitenChanged, so no dialog appears
                // and DefaultAwSyncValue is not touched.
                this.SetValue(this.DefaultAwSyncValue, nameof(this.SyncAnwesenheiten));
            }
            else
            {
                // Runs on a thread-pool thread and passes only the dates of Von and Bis, so the
                // time of day is dropped.
                this.AnwesenheitSyncState = await Task.Run(() =>
                {
                    return Anwesenheiten.HasAnwesenheitAndWeekEnd(db,
                        Data.TeilnahmeverlaufId, this.Data.Zeitraum.Von.Value.Date, this.Data.Zeitraum.Bis.Value.Date,
                        Data.AwHerkunft, Data.Id, auftragId);
                });
                this.SetValue(this.AnwesenheitSyncState.SyncState, nameof(SyncAnwesenheiten));
            }
            // Runs on both branches, so the default branch resets IgnoreBlockedAnwesenheiten to
            // false.
            this.SetValue(this.AnwesenheitSyncState.BlockedState, nameof(this.IgnoreBlockedAnwesenheiten));
        }

        protected bool OnSyncAnwesenheitenChanging(bool newValue)
        {
            if (newValue && this.Data.Zeitraum.IsInfinityTimespan)
            {
                Raldero.Components.Dialogs.Msg.Show(
                    "Anwesenheiten",
                    "Vorgang nicht möglich",
                    "Der Eintrag kann nicht mit den Anwesenheiten synchronisiert.<br/><br/>Es muss ein Anfangs- und ein Enddatum eingegeben werden.<br/><br/>Geben Sie die erforderlichen Daten ein und wiederholen Sie den Vorgang.");
                return false;
            }
            return true;
        }

        public bool IgnoreBlockedAnwesenheiten
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public async Task<bool> SynchronizeAnwesenheitenAsync()
        {
            await using var db = ConnectionManager.NewDataContext();

            // If records exist but the range has since become open-ended, the choice is forced
            // off, which makes bRemoveEntries true below.
            if (this.AnwesenheitSyncState.SyncState && this.Data.Zeitraum.IsInfinityTimespan)
            {
                this.SetValue(false, nameof(SyncAnwesenheiten));
            }

            // Wanted and none exist means add. Not wanted and some exist means remove. Wanted and
            // some exist may still mean a rebuild below. Neither case does anything.
            bool bAddEntries = this.SyncAnwesenheiten && !this.AnwesenheitSyncState.SyncState;
            bool bRemoveEntries = !this.SyncAnwesenheiten && this.AnwesenheitSyncState.SyncState;

            int? auftragId = await db.Teilnahmeverlauf.AsNoTracking()
                .Where(x => x.ID == Data.TeilnahmeverlaufId)
                .Select(x => x.AuftragID)
                .SingleAsync();

            this.SetBusy("Anwesenheiten werden synchronisiert...");

            // Existing records are kept only if their first and last dates match the range. For
            // example, records from 1 to 10 March against a range of 1 to 15 March are removed and
            // then re-added in full.
            if (!bRemoveEntries && this.AnwesenheitSyncState.SyncState)
            {
                var awTNListe = db.AnwesenheitTn.AsNoTracking()
                    .Where(a => a.TeilnahmeverlaufID == this.Data.TeilnahmeverlaufId
                             && a.Herkunft == (int)this.Data.AwHerkunft
                             && a.HerkunftID == (long)this.Data.Id);

                // Relies on SyncState meaning at least one matching record exists, because Min
                // over an empty set of non-nullable dates throws.
                DateTime MinDatum = await awTNListe.MinAsync(a => a.Datum);
                DateTime MaxDatum = await awTNListe.MaxAsync(a => a.Datum);

                if (MinDatum.Date != this.Data.Zeitraum.Von.Value.Date || MaxDatum.Date != this.Data.Zeitraum.Bis.Value.Date)
                {
                    bAddEntries = true;
                    await RemoveAnwesenheitenAsync(auftragId);
                }
            }

            bool result = true;
            if (bAddEntries)
            {
                // If CanSyncAnwesenheiten declines, nothing is added and the method still returns
                // true.
                if (this.CanSyncAnwesenheiten(auftragId))
                {
                    Anwesenheitsschluessel awKey = await GetAnwesenheitsschlüsselAsync(auftragId);
                    if (awKey == null)
                    {
                        Raldero.Components.Dialogs.Msg.Show(
                            "Anwesenheiten",
                            "Vorgang nicht möglich",
                            "Die Anwesenheiten können nicht synchronisiert werden.<br/><br/>Es wurde kein Anwesenheitsschlüssel für diese Verwendung definiert. Dies muss geschehen, bevor die automatische Synchronisierung der Anwesenheiten werden kann.<br/><br/>Kontaktieren Sie ggf. Ihren Administrator.");
                        // Clears the busy indicator before the early return, since the shared
                        // ClearBusy calls below are skipped.
                        this.ClearBusy();
                        return false;
                    }
                    result = await UpdateAnwesenheitenAsync(awKey, auftragId);
                }
                else
                {
                    result = true;
                }
                this.ClearBusy();
            }
            else
            {
                if (bRemoveEntries)
                {
                    await RemoveAnwesenheitenAsync(auftragId);
                }

                this.ClearBusy();
            }

            return result; 
        }

        /// <summary>
        /// Each pass removes this entry's records with a new context. On an exception or frozen
        /// dates the user may retry. Any other answer falls through to SaveChangesAsync, so
        /// whatever removal staged is saved.
        /// </summary>
        private async Task RemoveAnwesenheitenAsync(int? auftragId)
        {
            while (true)
            {
                // A fresh context per attempt means a retry does not inherit changes staged by the
                // previous attempt. The finally block disposes it on continue and on return alike.
                var db = ConnectionManager.NewDataContext();
                try
                {
                    var result = await Task.Run(() =>
                    {
                        return Anwesenheiten.RemoveAnwesenheit(db, this.Data.TeilnahmeverlaufId, auftragId,
                            (int)this.Data.AwHerkunft, this.Data.Id);
                    });
                    if (result.Exception != null || result.FrozenRemoveDates.Any())
                    {
                        MsgResult msgResult = Raldero.Components.Dialogs.Msg.Show(
                            "Anwesenheiten",
                            result.Exception != null
                                ? "Fehler beim Abgleich mit den Anwesenheiten."
                                : "Es konnten nicht alle Anwesenheiten entfernt werden.",
                            result.Exception != null
                                ? AnwesenheitenError.MsgExceptionDetails()
                                : result.MsgFrozenRemoveDetails(),
                            MsgButtons.RetryCancel, result.Exception != null ? MsgIcons.Stop : MsgIcons.Information, MsgResult.Cancel);
                        if (msgResult == MsgResult.Retry)
                        {
                            continue;
                        }
                    }
                    await db.SaveChangesAsync();
                    return;
                }
                finally
                {
                    if (db != null)
                        await db.DisposeAsync();
                }
            }
        }

        /// <summary>
        /// Follows the same retry pattern as RemoveAnwesenheitenAsync. The exception dialog
        /// defaults to Retry and the frozen-date dialogs default to Cancel. When both set and
        /// remove dates are frozen, only the set dates are reported. Every exit returns true.
        /// </summary>
        private async Task<bool> UpdateAnwesenheitenAsync(Anwesenheitsschluessel awKey, int? auftragId)
        {
            while (true)
            {
                var db = ConnectionManager.NewDataContext();
                try
                {
                    var result = await Task.Run(() =>
                    {
                        return Anwesenheiten.SetAnwesenheit(db,
                            this.Data.TeilnahmeverlaufId, this.Data.Zeitraum.Von.Value, this.Data.Zeitraum.Bis.Value,
                            Data.AwHerkunft, Data.Id, new AwData() { AWKey = awKey },
                            AuftragId: auftragId, ignoreFreeze: this.IgnoreBlockedAnwesenheiten);
                    });
                    if (result.Exception != null)
                    {
                        MsgResult msgResult = Raldero.Components.Dialogs.Msg.Show(
                            "Anwesenheiten",
                            "Fehler beim Abgleich mit den Anwesenheiten.",
                            AnwesenheitenError.MsgExceptionDetails(),
                            MsgButtons.RetryCancel, MsgIcons.Stop, MsgResult.Retry, result.Exception);
                        if (msgResult == MsgResult.Retry)
                        {
                            continue;
                        }
                    }

                    if (result.FrozenSetDates.Any())
                    {
                        MsgResult msgResult = Raldero.Components.Dialogs.Msg.Show(
                            "Anwesenheiten",
                            "Es konnten nicht alle Anwesenheiten gesetzt werden.",
                            result.MsgFrozenSetDetails(),
                            MsgButtons.RetryCancel, MsgIcons.Information, MsgResult.Cancel);
                        if (msgResult == MsgResult.Retry)
                        {
                            continue;
                        }
                    }
                    else if (result.FrozenRemoveDates.Any())
                    {
                        MsgResult msgResult = Raldero.Components.Dialogs.Msg.Show(
                            "Anwesenheiten",
                            "Es konnten nicht alle Anwesenheiten entfernt werden.",
                            result.MsgFrozenRemoveDetails(),
                            MsgButtons.RetryCancel, MsgIcons.Information, MsgResult.Cancel);
                        if (msgResult == MsgResult.Retry)
                        {
                            continue;
                        }
                    }
                    await db.SaveChangesAsync();
                    return true;
                }
                finally
                {
                    if (db != null)
                        await db.DisposeAsync();
                }
            }
        }

        private bool CanSyncAnwesenheiten(int? auftragId)
        {
            if (this.Data.Zeitraum.IsInfinityTimespan)
            {
                return false;
            }

            // Looks for attendance in the range that belongs to other entries. Both flag arguments
            // are the negation of IgnoreBlockedAnwesenheiten. A hit blocks the sync.
            if (Anwesenheiten.HasAnwesenheitExcept(Data.TeilnahmeverlaufId, this.Data.Zeitraum.Von.Value.Date, this.Data.Zeitraum.Bis.Value.Date,
                (int)Data.AwHerkunft, Data.Id, !IgnoreBlockedAnwesenheiten, !IgnoreBlockedAnwesenheiten, auftragId))
            {
                Raldero.Components.Dialogs.Msg.Show(
                    "Anwesenheiten",
                    "Abgleich mit der Anwesenheitsliste nicht möglich",
                    "Die Anwesenheiten können nicht übernommen werden.<br/><br/>Es existiert eine Überschneidung mit einem anderen Eintrag.<br/><br/>Überprüfen Sie die Zeiträume der anderen Einträge.",
                    MsgButtons.OK, MsgIcons.Information);
                return false;
            }

            // TimeSpan.Days counts whole days. 1 January to 1 April in a non-leap year is 90 days
            // and asks for confirmation. 1 January 00:00 to 31 March 23:00 is 89 days and does
            // not.
            if ((this.Data.Zeitraum.Bis.Value - this.Data.Zeitraum.Von.Value).Days >= 90)
            {
                MsgResult msgResult = Raldero.Components.Dialogs.Msg.Show(
                    "Anwesenheiten",
                    "Vorgehensweise bestätigen",
                    "Der Zeitraum umfasst mehr als 3 Monate. Der Abgleich mit der Anwesenheitsliste kann sehr lange dauern.<br/><br/>Wollen Sie den Vorgang fortsetzen?",
                    MsgButtons.YesNoCancel, MsgIcons.Question, MsgResult.No);
                // Only Yes continues the sync.
                if (msgResult != MsgResult.Yes)
                {
                    return false;
                }
            }
            return true;
        }
    }
    // END OF CLASS
}
