/*
 * Edits how an EintraegeBase entity is reflected in the AnwesenheitTn rows of its
 * Teilnahmeverlauf. It loads the row linked to the entity, lets the user pick a key from a popup
 * menu or remove it, and writes the result through the Anwesenheiten helper. A caller first hands
 * over the entity with ApplyAssociatedObject and then calls DetermineCurrentState. That call
 * derives the origin, ids, date and AuftragId, opens CurrentDb and loads the existing row; the
 * commands only mark the pending action on CurrentAnwesenheit. ApplyValues later writes that
 * action through CurrentDb, while SaveDateChange handles an entity whose date moved, using the row
 * kept in DateChangeAnwesenheit.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;


namespace Priletra.life.Content.Aw
{
    public class AnwesenheitAbgleichEditViewModel : ViewModelBase
    {
        /// <summary>
        /// The entity whose rows are edited; DetermineAssociatedProperties accepts only
        /// EintraegeBase here and throws NotImplementedException for any other type.
        /// </summary>
        private CommonEntityBase AssociatedObject;
        private AwHerkunft Origin;
        private Int32 TeilnahmeverlaufId;
        private Int64 AssociatedObjectId;
        /// <summary>
        /// HerkunftID used by the set and remove paths of ApplyValues. It starts as
        /// AssociatedObjectId and, in single-date mode, is replaced by the HerkunftID of a row that
        /// already exists on that date for the same Teilnahmeverlauf and Herkunft.
        /// </summary>
        private Int64 OriginId
        {
            get;
            set;
        }
        /// <summary>
        /// Days to write; DetermineAssociatedProperties sets Von to the entity's date. Between
        /// calls Von still holds the previous date, which DetermineCurrentState compares against to
        /// detect a date change.
        /// </summary>
        private ZeitraumType Period = new ZeitraumType();
        /// <summary>
        /// When false, only Period.Von is handled; when true, both ends are required and
        /// CanSetAnwesenheiten validates them.
        /// </summary>
        private Boolean UsePeriod;
        /// <summary>
        /// AuftragID of the Teilnahmeverlauf, refreshed by each DetermineAssociatedProperties call;
        /// it decides which keys are loaded and whether a popup menu is built at all.
        /// </summary>
        private Int32? AuftragId;
        private IEnumerable<AnwesenheitTnLetzteÄnderung> DbEntries;
        /// <summary>
        /// Keys for the popup menu, assigned by LoadKeysAsync after its query finishes; null until
        /// the first load completes.
        /// </summary>
        private IEnumerable<Anwesenheitsschluessel> InternalKeys;
        /// <summary>
        /// Untracked copy of the keyed row linked to the entity on its earlier date; while it is
        /// non-null a date change is pending and SaveDateChange is the path that writes it.
        /// </summary>
        private AnwesenheitTn DateChangeAnwesenheit;
        /// <summary>
        /// Context used by ApplyValues; DetermineCurrentState opens a new one on each full refresh,
        /// so ApplyValues needs DetermineCurrentState to have run first.
        /// </summary>
        private QlDataContext CurrentDb;
        protected override Boolean ChangeTrackingEnabled
        {
            get { return false; }
        }
        /// <summary>
        /// True when a row already exists for the current date (in period mode: when
        /// HasAnwesenheitAndWeekEnd reports keys); ApplyValues removes rows only when this is true.
        /// </summary>
        public Boolean HasInitialValue
        {
            get { return GetValue<Boolean>();}
            set { SetValue<Boolean>(value); }
        }
        /// <summary>
        /// Keys being edited; Clear sets it to null, and DetermineCurrentState only assigns a new
        /// instance in single-date mode with a date, so the commands require that case.
        /// </summary>
        public AnwesenheitViewModel CurrentAnwesenheit
        {
            get { return GetValue<AnwesenheitViewModel>();}
            set { SetValue<AnwesenheitViewModel>(value); }
        }
        public AnwesenheitAbgleichEditViewModel()
        {
            ClosePopupCommand = new RelayCommand<Object>(ClosePopupCommandExecuted);
            SetAnwesenheitCommand = new RelayCommand<AwMenuItemViewModel>(nameof(SetAnwesenheitCommand), SetAnwesenheitCommandExecuted);
            RemoveAnwesenheitCommand = new RelayCommand(nameof(RemoveAnwesenheitCommand), RemoveAnwesenheitCommandExecuted);
            // The primary category is preselected, so a chosen key goes to PrimaryKey unless the
            // user switches category.
            IsPrimaryCategoryChecked = true;
        }
        public RelayCommand<Object> ClosePopupCommand
        {
            get;
            private set;
        }
        private void ClosePopupCommandExecuted(Object Parameter)
        {
        }
        public Boolean IsPrimaryCategoryChecked
        {
            get { return GetValue<Boolean>();}
            set { SetValue<Boolean>(value, OnCategoryChanged); }
        }
        public Boolean IsSecondaryCategoryChecked
        {
            get { return GetValue<Boolean>();}
            set { SetValue<Boolean>(value, OnCategoryChanged); }
        }
        public Boolean IsAdditionalCategoryChecked
        {
            get { return GetValue<Boolean>();}
            set { SetValue<Boolean>(value, OnCategoryChanged); }
        }
        private void OnCategoryChanged()
        {
        }
        public List<MenuItemViewModelBase> PopupMenuItems
        {
            get { return GetValue<List<MenuItemViewModelBase>>();}
            set { SetValue<List<MenuItemViewModelBase>>(value); }
        }
        /// <summary>
        /// Pending actions set by the two commands; each command clears the other flag, so at most
        /// one of them is true after a command.
        /// </summary>
        public Boolean IsSetAnwesenheitenChecked
        {
            get { return GetValue<Boolean>();}
            set { SetValue<Boolean>(value); }
        }
        /// <summary>
        /// Passed negated as the two work-time flags to SetAnwesenheit and as checkArbeitszeiten
        /// and checkFeiertage to HasAnwesenheitExcept, so checking it turns both checks off.
        /// </summary>
        public Boolean IsIgnoreWorkTimeChecked
        {
            get { return GetValue<Boolean>();}
            set { SetValue<Boolean>(value); }
        }
        public Boolean IsRemoveAnwesenheitenChecked
        {
            get { return GetValue<Boolean>();}
            set { SetValue<Boolean>(value); }
        }
        /// <summary>
        /// Writes the pending action through CurrentDb. It returns false only when validation or
        /// SetAnwesenheiten refused; with nothing pending, or with remove checked but no initial
        /// value, it returns true without writing.
        /// </summary>
        public Boolean ApplyValues()
        {
            DetermineAssociatedProperties();
            OriginId = AssociatedObjectId;
            // The existing row's origin id is looked up only when something will actually be
            // written.
            if (IsSetAnwesenheitenChecked
                || HasInitialValue && IsRemoveAnwesenheitenChecked)
            {
                if (!UsePeriod)
                {
                    if (Period.Von != null)
                    {
                        DateTime Datum = Period.Von.Value.Date;
                        Int32 Herkunft = (Int32)Origin;
                        // Example: the entity has ID 7, but the row on that day for this
                        // Teilnahmeverlauf and Herkunft carries HerkunftID 5, so OriginId becomes
                        // 5 and the set or remove call addresses that row. With no row the query
                        // yields null and 7 is kept.
                        OriginId = CurrentDb.AnwesenheitTn
                            .Where(a => a.TeilnahmeverlaufID == TeilnahmeverlaufId
                            && a.Datum == Datum
                            && a.Herkunft == Herkunft)
                            .Select(a => a.HerkunftID)
                            .FirstOrDefault()
                            ?? AssociatedObjectId;
                    }
                }
                
            }
            if (IsSetAnwesenheitenChecked)
            {
                // Validation and its prompts run before any write; returning false here leaves
                // CurrentDb unsaved.
                if (!CanSetAnwesenheiten(CurrentDb))
                    return false;
                // SaveChanges runs only when SetAnwesenheiten returns true, which is every case
                // except a reported exception answered with something other than Retry.
                Boolean Saved = SetAnwesenheiten(CurrentDb);
                if (Saved)
                {
                    CurrentDb.SaveChanges();
                    return true;
                }
                return false;
            } else if (HasInitialValue && IsRemoveAnwesenheitenChecked)
            {
                // Removal always ends in SaveChanges, even when the user ignored frozen days or an
                // error in RemoveAnwesenheiten.
                RemoveAnwesenheiten(CurrentDb);
                CurrentDb.SaveChanges();
                return true;
            }
            return true;
        }
        /// <summary>
        /// True only while the kept row belongs to the associated entity (its HerkunftID equals the
        /// entity's ID) and the entity's date no longer matches the row's Datum.
        /// </summary>
        internal Boolean HasDateChange
        {
            get { return DateChangeAnwesenheit != null && AssociatedObject is EintraegeBase e && e.ID == DateChangeAnwesenheit.HerkunftID && e.Datum.Date != DateChangeAnwesenheit.Datum; }
        }
        /// <summary>
        /// Moves the keys linked to the entity from the old date (DateChangeAnwesenheit.Datum) to
        /// the new date, or only removes the old row. It expects HasDateChange to be true and, on
        /// the set path, a non-null CurrentAnwesenheit. Every message path returns false; success
        /// saves db and clears the pending state.
        /// </summary>
        internal Boolean SaveDateChange(QlDataContext db)
        {
            DetermineAssociatedProperties();
            DateTime Datum = Period.Von!.Value.Date;
            Int32 Herkunft = (Int32)Origin;
            DateTime BisherigesDatum = DateChangeAnwesenheit.Datum;
            // Concurrency check: the kept row must still exist on the old date with this Herkunft
            // and entity id; otherwise it was changed after DetermineCurrentState loaded it.
            if (!db.AnwesenheitTn.Any(a => a.TeilnahmeverlaufID == TeilnahmeverlaufId
                && a.Datum == BisherigesDatum
                && a.Herkunft == Herkunft
                && a.HerkunftID == AssociatedObjectId))
            {
                Msg.Show(
                    "Dokumentation",
                    "Datumsänderung nicht möglich",
                    "Die zugehörige Anwesenheit wurde zwischenzeitlich geändert. Öffnen Sie den Doku-Eintrag erneut.");
                return false;
            }
            // Since && binds before ||, a row on the new date counts when it has either key, or
            // when it has the same Herkunft but belongs to another object.
            Boolean HasAttendances = db.AnwesenheitTn.Any(a => a.TeilnahmeverlaufID == TeilnahmeverlaufId
                && a.Datum == Datum
                && (a.AnwesenheitsschluesselID != null
                || a.AnwesenheitsschluesselSekundärID != null
                || a.Herkunft == Herkunft && a.HerkunftID != AssociatedObjectId)); //Do not count the current entry
            // Remove clears only the old row and leaves the new date as it is; otherwise the keys
            // are written on the new date.
            Boolean Remove = this
                .IsRemoveAnwesenheitenChecked
                || HasAttendances;
            // Spans both dates in either order, e.g. old day 10 and new day 4 give 4..10, so one
            // GetFreezedDays call covers both days.
            ZeitraumType ExtendedPeriod = new ZeitraumType(BisherigesDatum < Datum ? BisherigesDatum : Datum, BisherigesDatum > Datum ? BisherigesDatum : Datum);
            // The old date blocks whenever it is frozen, because it is changed in both branches;
            // the new date blocks only when keys will be set there.
            if (Anwesenheiten.GetFreezedDays(db, TeilnahmeverlaufId, AuftragId, ExtendedPeriod)
                .Any(z => ((z.Von <= BisherigesDatum && z.Bis >= BisherigesDatum) //Remove days
                || (!Remove && (z.Von <= Datum && z.Bis >= Datum)))))  //Set days
            {
                Msg.Show(
                    "Dokumentation",
                    "Datumsänderung nicht möglich",
                    "Die zu ändernde Anwesenheitsliste ist gesperrt. Das Datum und die Anwesenheit können deshalb nicht gemeinsam geändert werden.");
                return false;
            }
            // When removal is forced by a row on the new date rather than chosen by the user, it
            // needs explicit consent; Cancel is the default answer.
            if (HasAttendances && !IsRemoveAnwesenheitenChecked)
            {
                if (Msg.Show(
                    "Dokumentation",
                    "Bisherige Anwesenheit entfernen?",
                    $"Am {Datum:d} ist bereits eine Anwesenheit erfasst. Wenn Sie fortfahren, wird die mit diesem Doku-Eintrag verknüpfte Anwesenheit vom {BisherigesDatum:d} entfernt. Die Anwesenheit am {Datum:d} bleibt erhalten. Möchten Sie fortfahren?",
                    MsgButtons.OkCancel,
                    MsgIcons.Warning,
                    MsgResult.Cancel) != MsgResult.Ok)
                    return false;
            }
            bool Saved = false;
            try
            {
                // In the set branch the range is the single new day, and the two flags that
                // SetAnwesenheiten fills from IsIgnoreWorkTimeChecked are passed as false here.
                AnwesenheitenError AwError = Remove
                    ? Anwesenheiten.RemoveAnwesenheit(
                        db,
                        TeilnahmeverlaufId,
                        AuftragId,
                        Herkunft,
                        AssociatedObjectId,
                        BisherigesDatum)
                    : Anwesenheiten.SetAnwesenheit(
                        db,
                        TeilnahmeverlaufId,
                        Datum,
                        Datum,
                        Origin,
                        AssociatedObjectId,
                        new AwData()
                        {
                            AWKey = CurrentAnwesenheit.PrimaryKey,
                            AWKey2 = CurrentAnwesenheit.SecondaryKey
                        },
                        false,
                        false,
                        AuftragId,
                        false,
                        false);
                // Any exception or frozen day is treated as failure, with no retry; the finally
                // block then discards what the helper changed.
                if (AwError.Exception != null || AwError.FrozenSetDates.Any() || AwError.FrozenRemoveDates.Any())
                {
                    Msg.Show(
                        "Anwesenheiten",
                        "Datumsänderung nicht möglich",
                        AwError.Exception != null
                            ? AnwesenheitenError.MsgExceptionDetails(null)
                            : AwError.FrozenSetDates.Any()
                                ? AwError.MsgFrozenSetDetails(null)
                                : AwError.MsgFrozenRemoveDetails(null),
                        MsgButtons.OK,
                        MsgIcons.Warning,
                        MsgResult.OK,
                        AwError.Exception);
                    return false;
                }
                // Saved becomes true only after SaveChanges succeeds, so an exception from
                // SaveChanges also leads to the rollback below.
                db.SaveChanges();
                Saved = true;
                // Clearing the pending state leaves nothing for a following ApplyValues, which
                // then returns true without writing.
                DateChangeAnwesenheit = null;
                IsSetAnwesenheitenChecked = false;
                IsRemoveAnwesenheitenChecked = false;
                return true;
            }
            finally
            {
                // Runs on every early return and on exceptions, and undoes the tracked changes for
                // this Teilnahmeverlauf so a later SaveChanges on db does not write them.
                if (!Saved)
                {
                    //Didn't save: Rollback changes
                    foreach (EntityEntry Entry in db.ChangeTracker.Entries()
                        .Where(e => e.Entity is AnwesenheitTn a
                        && a.TeilnahmeverlaufID == TeilnahmeverlaufId
                        || e.Entity is AnwesenheitTnTexte t
                        && t.TagTeilnahmeverlaufID == TeilnahmeverlaufId)
                        .OrderBy(e => e.Entity is AnwesenheitTn ? 1 : 0)
                        .ToArray())
                    {
                        // Added entries have no stored values to restore, so they are detached;
                        // all other entries are reset with RejectChanges.
                        if (Entry.State == EntityState.Added) //Discard added entries
                            Entry.State = EntityState.Detached;
                        else
                            db.RejectChanges((CommonEntityBase)Entry.Entity);
                    }
                }
            }
        }
        /// <summary>
        /// Writes the keys for Period.Von through Bis (a null Bis means the single day Von) under
        /// Origin and OriginId, and repeats while the user answers Retry. It returns false only for
        /// a reported exception answered without Retry. After frozen set or remove dates any other
        /// answer, including Abort, leaves the loop with true, so the caller saves.
        /// </summary>
        private Boolean SetAnwesenheiten(QlDataContext db)
        {
            while (true)
            {
                AnwesenheitenError AwError = Anwesenheiten.SetAnwesenheit(
                    db,
                    TeilnahmeverlaufId,
                    Period.Von!.Value,
                    Period.Bis == null ? Period.Von!.Value : Period.Bis!.Value,
                    Origin,
                    OriginId,
                    new AwData()
                    {
                        AWKey = CurrentAnwesenheit.PrimaryKey,
                        AWKey2 = CurrentAnwesenheit.SecondaryKey
                    },
                    !IsIgnoreWorkTimeChecked,
                    !IsIgnoreWorkTimeChecked,
                    AuftragId);
                if (AwError.Exception != null)
                {
                    MsgResult Result = Msg.Show(
                        "Anwesenheiten",
                        "Fehler beim Abgleich mit den Anwesenheiten.",
                        AnwesenheitenError.MsgExceptionDetails(null),
                        MsgButtons.AbortRetryIgnore,
                        MsgIcons.Error,
                        MsgResult.Retry,
                        AwError.Exception);
                    if (Result == MsgResult.Retry)
                        continue;
                    return false;
                }
                // Frozen set dates take precedence; frozen remove dates are asked about only when
                // no set date was frozen.
                if (AwError.FrozenSetDates.Any())
                {
                    if (Msg.Show(
                        "Anwesenheiten",
                        "Es konnten nicht alle Anwesenheiten gesetzt werden.",
                        AwError.MsgFrozenSetDetails(null),
                        MsgButtons.AbortRetryIgnore,
                        MsgIcons.Warning,
                        MsgResult.Ignore) != MsgResult.Retry)
                        break;
                }
                else if (!AwError.FrozenRemoveDates.Any() || Msg.Show(
                    "Anwesenheiten",
                    "Es konnten nicht alle Anwesenheiten entfernt werden.",
                    AwError.MsgFrozenRemoveDetails(null),
                    MsgButtons.AbortRetryIgnore,
                    MsgIcons.Warning,
                    MsgResult.Ignore) != MsgResult.Retry)
                {
                    break;
                }
            }
            return true;
        }
        /// <summary>
        /// Removes the rows with this Origin and OriginId, using the same retry pattern: the dialog
        /// defaults to Ignore, and any answer other than Retry ends the loop.
        /// </summary>
        private void RemoveAnwesenheiten(QlDataContext db)
        {
            while (true)
            {
                AnwesenheitenError AwError = Anwesenheiten.RemoveAnwesenheit(
                    db,
                    TeilnahmeverlaufId,
                    AuftragId,
                    (Int32)Origin,
                    OriginId);
                if (AwError.Exception == null && !AwError.FrozenRemoveDates.Any())
                    break;
                MsgResult Result = Msg.Show(
                    "Anwesenheiten",
                    AwError.Exception != null
                        ? "Fehler beim Abgleich mit den Anwesenheiten."
                        : "Es konnten nicht alle Anwesenheiten entfernt werden.",
                    AwError.Exception != null
                        ? AnwesenheitenError.MsgExceptionDetails(null)
                        : AwError.MsgFrozenRemoveDetails(null),
                    MsgButtons.AbortRetryIgnore,
                    AwError.Exception != null
                        ? MsgIcons.Error
                        : MsgIcons.Warning,
                    MsgResult.Ignore);
                if (Result == MsgResult.Ignore || Result != MsgResult.Retry)
                    break;
            }
        }
        /// <summary>
        /// Every check depends on UsePeriod, so in single-date mode it returns true at once. In
        /// period mode it checks, in order, that both ends exist, that Von is not after Bis, that
        /// there is no overlap with other entries and, for long ranges, that the user confirms.
        /// </summary>
        private Boolean CanSetAnwesenheiten(QlDataContext db)
        {
            if (UsePeriod)
            {
                if (Period.Von == null || Period.Bis == null)
                {
                    Msg.Show(
                        "Übernahme in Anwesenheiten",
                        "Abgleich mit Anwesenheitsliste nicht möglich",
                        "Die Anwesenheiten können nicht übernommen werden. Es muss ein Anfangs- und ein Enddatum eingegeben werden.");
                    return false;
                }
            }
            if (UsePeriod)
            {
                if (Period.Von!.Value > Period.Bis!.Value)
                {
                    Msg.Show(
                        "Übernahme in Anwesenheiten",
                        "Abgleich mit Anwesenheitsliste nicht möglich",
                        "Die Anwesenheiten können nicht übernommen werden. Das Anfangsdatum muss vor dem Enddatum liegen.");
                    return false;
                }
            }
            if (UsePeriod)
            {
                // Passes the same Origin, OriginId and work-time flags that SetAnwesenheiten later
                // passes to SetAnwesenheit.
                if (Anwesenheiten.HasAnwesenheitExcept(
                    TeilnahmeverlaufId,
                    Period.Von!.Value.Date,
                    Period.Bis!.Value.Date,
                    (Int32)Origin,
                    OriginId,
                    checkArbeitszeiten: !IsIgnoreWorkTimeChecked,
                    checkFeiertage: !IsIgnoreWorkTimeChecked,
                    AuftragId))
                {
                    Msg.Show(
                        "Übernahme in Anwesenheiten",
                        "Abgleich mit Anwesenheitsliste nicht möglich",
                        "Die Anwesenheiten können nicht übernommen werden. Es existiert eine Überschneidung mit einem anderen Eintrag. Überprüfen sie die Zeiträume der anderen Einträge.");
                    return false;
                }
            }
            if (UsePeriod)
            {
                // TimeSpan.Days counts whole days: Bis 89 days after Von passes silently, 90 days
                // after triggers the prompt, and Cancel aborts.
                if ((Period.Bis!.Value - Period.Von!.Value).Days >= 90)
                {
                    if (Msg.Show(
                        "Übernahme in Anwesenheiten",
                        "Abgleich mit Anwesenheitsliste?",
                        "Der Zeitraum umfasst mehr als 3 Monate. Der Abgleich mit der Anwesenheitsliste kann sehr lange dauern.<br/><br/>Wollen Sie den Vorgang fortsetzen?",
                        MsgButtons.OkCancel,
                        MsgIcons.Information,
                        MsgResult.Cancel) == MsgResult.Cancel)
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// With dateChanged and an entity whose date moved away from the last known Period.Von, it
        /// keeps the old date's row in DateChangeAnwesenheit and leaves the user's selections
        /// untouched. In every other case it resets the pending state, opens a fresh CurrentDb and
        /// loads the row for the entity's date.
        /// </summary>
        public void DetermineCurrentState(bool dateChanged = false)
        {
            if (dateChanged
                && AssociatedObject is EintraegeBase Entry
                && Period.Von != null
                && CurrentDb != null)
            {
                DateTime Datum = Period.Von.Value.Date;
                // Period.Von still holds the date from the previous DetermineAssociatedProperties
                // call, so equality means the date did not move.
                if (Entry.Datum.Date == Datum) //Default setup! Not date change!
                    return; //Do nothing
                // Only stored entities (ID > 0) are looked up, and an already kept row is not
                // replaced, so after several date changes it still refers to the first old date.
                if (Entry.ID > 0 && DateChangeAnwesenheit == null)
                {
                    // AsNoTracking keeps this copy out of CurrentDb's tracker. Only a row with at
                    // least one key matches, and SingleOrDefault throws if more than one does.
                    DateChangeAnwesenheit = CurrentDb
                        .AnwesenheitTn
                        .AsNoTracking()
                        .Include(a => a.Anwesenheitsschluessel)
                        .Include(a => a.AnwesenheitsschluesselSekundär)
                        .SingleOrDefault(a => a.TeilnahmeverlaufID == Entry.TeilnahmeverlaufID
                        && a.Datum == Datum
                        && a.Herkunft == (Int32)AwHerkunft.EinträgeBase
                        && a.HerkunftID == Entry.ID
                        && (a.AnwesenheitsschluesselID != null
                        || a.AnwesenheitsschluesselSekundärID != null));
                }

                if (DateChangeAnwesenheit != null)
                {
                    // A set or remove choice the user already made is preserved; otherwise the
                    // keys of the moved row are shown.
                    if (!IsSetAnwesenheitenChecked
                        && !IsRemoveAnwesenheitenChecked)
                        CurrentAnwesenheit = new AnwesenheitViewModel(DateChangeAnwesenheit);

                    // Moves Period.Von to the new date, so the next call compares against it.
                    DetermineAssociatedProperties();

                    return;
                }
            }
            DateChangeAnwesenheit = null;
            DetermineAssociatedProperties();
            Clear();
            CurrentDb = ConnectionManager.NewDataContext(
                $"{nameof(AnwesenheitAbgleichEditViewModel)}::{nameof(DetermineCurrentState)}");
            // Single-date mode needs Von and period mode needs both ends; otherwise
            // HasInitialValue keeps its previous value and CurrentAnwesenheit stays null after
            // Clear.
            if (UsePeriod == false && Period.Von != null
                || UsePeriod && Period.Von != null && Period.Bis != null)
            {
                if (UsePeriod)
                {
                    (bool otherHasAwKeys, _) = Anwesenheiten
                        .HasAnwesenheitAndWeekEnd(CurrentDb,
                        TeilnahmeverlaufId,
                        Period.Von.Value.Date,
                        Period.Bis!.Value.Date,
                        Origin,
                        AssociatedObjectId,
                        AuftragId);
                    HasInitialValue = otherHasAwKeys;
                }
                else
                {
                    DbEntries = [Anwesenheiten.GetOriginAnwesenheit(
                        CurrentDb,
                        TeilnahmeverlaufId,
                        Origin,
                        Period.Von.Value)];
                    // SingleOrDefault on the one-element array yields that element, so a null from
                    // GetOriginAnwesenheit means no initial value and an empty
                    // AnwesenheitViewModel.
                    HasInitialValue = DbEntries.SingleOrDefault() != null;
                    CurrentAnwesenheit = HasInitialValue
                        ? new AnwesenheitViewModel(DbEntries.SingleOrDefault()!)
                        : new AnwesenheitViewModel();
                }
            }
        }
        /// <summary>
        /// Resets the pending actions and the edited keys; HasInitialValue is left unchanged.
        /// </summary>
        private void Clear()
        {
            IsSetAnwesenheitenChecked = false;
            IsIgnoreWorkTimeChecked = false;
            IsRemoveAnwesenheitenChecked = false;
            CurrentAnwesenheit = null;
        }
        /// <summary>
        /// Clearing DateChangeAnwesenheit keeps a row kept for the previous entity from being
        /// reused; DetermineCurrentState must follow to load the new state.
        /// </summary>
        internal void ApplyAssociatedObject(CommonEntityBase AssociatedObject)
        {
            this.AssociatedObject = AssociatedObject;
            DateChangeAnwesenheit = null;
        }
        /// <summary>
        /// Derives origin, ids, date and mode from AssociatedObject and refreshes AuftragId; when
        /// AssociatedObject is null all of these fields keep their values.
        /// </summary>
        private void DetermineAssociatedProperties()
        {
            if (AssociatedObject != null)
            {
                Type Type = AssociatedObject.GetType();
                if (AssociatedObject is EintraegeBase ContentEntry)
                {
                    Origin = AwHerkunft.EinträgeBase;
                    AssociatedObjectId = ContentEntry.ID;
                    TeilnahmeverlaufId = ContentEntry.TeilnahmeverlaufID;
                    // Stores the full DateTime; the callers take .Date wherever they compare days.
                    Period.Von = ContentEntry.Datum;
                    UsePeriod = false;
                }
                else
                {
                    throw new NotImplementedException(
                        $"{nameof(AnwesenheitAbgleichEditViewModel)}::" +
                        $"{nameof(DetermineAssociatedProperties)} " +
                        $"type '{Type}'" +
                        " is not implemented.");
                }
                using QlDataContext Db = ConnectionManager.NewDataContext(
                        $"{nameof(AnwesenheitAbgleichEditViewModel)}::" +
                        $"{nameof(DetermineAssociatedProperties)}");
                // Keeps the previous AuftragId to decide whether the keys need reloading.
                Int32? CurrentAuftragId = this.AuftragId;
                Int32? AuftragId = Db.Teilnahmeverlauf!
                    .Where(x => x.ID == TeilnahmeverlaufId)
                    .Select(x => x.AuftragID)
                    .SingleOrDefault();
                this.AuftragId = AuftragId;
                // Keys are reloaded when the Auftrag changed or was never loaded; with a null
                // AuftragId nothing is loaded and PopupMenuItems stays as it was.
                if (AuftragId != null && (CurrentAuftragId != AuftragId
                    || this.InternalKeys == null))
                {
                    // Not awaited: this method returns before the keys arrive, and InternalKeys
                    // and PopupMenuItems are updated later.
                    LoadKeysAsync(AuftragId);
                }
            }
        }
        /// <summary>
        /// As async void it cannot be awaited, and its exceptions do not reach
        /// DetermineAssociatedProperties. It loads the keys of the given Auftrag, or of the client
        /// IdentityManager.ClientId when no AuftragId is given, sorted by Reihenfolge.
        /// </summary>
        private async void LoadKeysAsync(Int32? AuftragId)
        {
            await using (QlDataContext Db = ConnectionManager.NewDataContext(
                $"{nameof(AnwesenheitAbgleichEditViewModel)}::" +
                $"{nameof(LoadKeysAsync)}"))
            {
                if (AuftragId.HasValue)
                {
                    InternalKeys = await Db.AnwesenheitsschluesselMassnahmen
                        .Where(x => x.AuftragID == AuftragId.Value)
                        .OrderBy(x => x.Reihenfolge)
                        .ToArrayAsync();
                }
                else
                {
                    InternalKeys = await Db.AnwesenheitsschluesselMandanten
                        .Where(x => x.MandantID.HasValue && x.MandantID.Value == IdentityManager.ClientId)
                        .OrderBy(x => x.Reihenfolge)
                        .ToArrayAsync();
                }
            }
            // Runs after the context is disposed; this is safe because ToArrayAsync already
            // materialized InternalKeys.
            BuildMenuItems();
        }
        public RelayCommand<AwMenuItemViewModel> SetAnwesenheitCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Writes the chosen key into the slot of the checked category and marks a set as pending.
        /// With the additional category checked, no key changes but the set flag is still raised.
        /// </summary>
        private void SetAnwesenheitCommandExecuted(AwMenuItemViewModel Key)
        {
            if (IsPrimaryCategoryChecked)
                CurrentAnwesenheit.PrimaryKey = Key.OriginalItem;
            else if (IsSecondaryCategoryChecked)
                CurrentAnwesenheit.SecondaryKey = Key.OriginalItem;
            IsSetAnwesenheitenChecked = true;
            IsRemoveAnwesenheitenChecked = false;
        }
        public RelayCommand RemoveAnwesenheitCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Clears the key slot of the checked category and marks a removal as pending, replacing
        /// any pending set.
        /// </summary>
        private void RemoveAnwesenheitCommandExecuted()
        {
            if (IsPrimaryCategoryChecked)
                CurrentAnwesenheit.PrimaryKey = null;
            else if (IsSecondaryCategoryChecked)
                CurrentAnwesenheit.SecondaryKey = null;
            IsSetAnwesenheitenChecked = false;
            IsRemoveAnwesenheitenChecked = true;
        }
        /// <summary>
        /// Builds the menu only when an AuftragId exists, in this order: a header, the keys with
        /// Untermenue false, a submenu holding the keys with Untermenue true, and a remove entry.
        /// OfType keeps only AnwesenheitsschluesselMassnahmen, so keys loaded for a client never
        /// appear.
        /// </summary>
        private void BuildMenuItems()
        {
            if (AuftragId != null)
            {
                List<MenuItemViewModelBase> MenuItemViewModels = [new HeaderMenuItemViewModel(this) ];
                MenuItemViewModels.AddRange(InternalKeys
                    .OfType<AnwesenheitsschluesselMassnahmen>()
                    .Where(x => !x.Untermenue)
                    .Select(x => new AwMenuItemViewModel(x, SetAnwesenheitCommand))
                    .ToArray());
                MenuItemViewModels.Add(new AwSubMenuItemViewModel(InternalKeys
                    .OfType<AnwesenheitsschluesselMassnahmen>()
                    .Where(x => x.Untermenue)
                    .Select(x => new AwMenuItemViewModel(x, SetAnwesenheitCommand))
                    .ToArray()));
                MenuItemViewModels.Add(new StaticMenuItemViewModel(
                    "trash-small",
                    "Anwesenheitsschlüssel entfernen",
                    RemoveAnwesenheitCommand));
                PopupMenuItems = MenuItemViewModels;
            }
        }
    }
}
