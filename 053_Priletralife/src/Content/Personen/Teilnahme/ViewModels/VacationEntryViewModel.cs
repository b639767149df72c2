/*
 * Edits one Urlaub record for a participation course and keeps the related attendance entries in
 * step with it. A new entry starts with a course ID and default values, while an existing one
 * wraps the stored entity; ReadValues and WriteValues copy values between the view-model
 * properties and the entity. UpdateItem saves the entity first, so a new record gets its ID, reads
 * the values back, and then either removes the linked attendance entries or updates them, saving a
 * second time. ValidateAnwesenheiten separately checks half-day steps and, for the Vergangen
 * direction, the attendance key, the dates and any overlaps.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.Aw;
using Priletra.life.Content.Personen.Teilnahme.Models;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Personen.Teilnahme.ViewModels
{
    /// <summary>
    /// The Soll, Ist and ZeitraumGroupText members are the same as those in
    /// VacationVirtualEntryViewModel, which also implements IVacationEntry.
    /// </summary>
    public class VacationEntryViewModel : SingleDbDataItemViewModel<Urlaub>, IVacationEntry
    {
        /// <summary>
        /// Id stays 0 here, which UpdateItem treats as an insert.
        /// </summary>
        public VacationEntryViewModel(int tnId, int? auftragId, bool emawAktiv)
        {
            TnId = tnId;
            AuftragId = auftragId;
            EmawAktiv = emawAktiv;

            InitializeDefaultValues();

        }

        /// <summary>
        /// Only the new-entry constructor calls this, so that Zeitraum, TechDaten and Eigenschaften
        /// are not null before any edit or write.
        /// </summary>
        private void InitializeDefaultValues()
        {
            TechDaten = new TechDatenType();
            Zeitraum = new ZeitraumType();
            Eigenschaften = new UrlaubEnhancedProperties(); // DefaultValues with PropertyInfoAttribute
        }

        /// <summary>
        /// Only the order ID and the flag are set directly here; the record's own values are not
        /// read in this constructor.
        /// </summary>
        public VacationEntryViewModel(Urlaub DbEntry, int? auftragId, bool emawAktiv)
            : base(DbEntry)
        {
            AuftragId = auftragId;
            EmawAktiv = emawAktiv;
        }

        /// <summary>
        /// Richtung is cast from the stored int; Zeitraum and TechDaten are wrapped in new
        /// value-type instances built from the entity's values.
        /// </summary>
        public override void ReadValues(Urlaub Item)
        {
            Id = Item.ID;
            TnId = Item.TeilnahmeverlaufID;
            Eigenschaften = Item.EnhancedProps;
            Grund = Item.Grund;
            Richtung = (Urlaubsanspruch)Item.Richtung;
            Tage = Item.Tage;
            Tage2 = Item.Tage2;
            TnId = Item.TeilnahmeverlaufID;
            Zeitraum = new ZeitraumType(Item.Zeitraum);
            TechDaten = new TechDatenType(Item.TechDaten);
        }
        /// <summary>
        /// Richtung is written back as an int, mirroring ReadValues. The extended properties are
        /// then stored on the item through PropertyManager, and the technical data last of all.
        /// </summary>
        public override void WriteValues(Urlaub Item)
        {
            WriteValue(TnId, Item.TeilnahmeverlaufID, v => Item.TeilnahmeverlaufID = v);
            WriteValue(Grund, Item.Grund, v => Item.Grund = v);
            WriteValue((int)Richtung, Item.Richtung, v => Item.Richtung = v);
            WriteValue(Tage, Item.Tage, v => Item.Tage = v);
            WriteValue(Tage2, Item.Tage2, v => Item.Tage2 = v);
            WriteValue(TechDaten, Item.TechDaten, v => Item.TechDaten = v);
            WriteValue(TnId, Item.TeilnahmeverlaufID, v => Item.TeilnahmeverlaufID = v);
            WriteValue(Zeitraum, Item.Zeitraum, v => Item.Zeitraum = v);

            PropertyManager.SetPropertyString(Item, Eigenschaften);

            WriteTechDaten(Item.TechDaten, TechDaten);
        }
        public override bool SupportsTechDaten { get => true; }
        public int Id { get => GetValue<int>(); set => SetValue(value); }
        public int? AuftragId { get => GetValue<int?>(); private set => SetValue(value); }
        public bool EmawAktiv { get => GetValue<bool>(); private set => SetValue(value); }
        public UrlaubEnhancedProperties Eigenschaften { get => GetValue<UrlaubEnhancedProperties>(); set => SetValue(value); }
        public string Grund { get => GetValue<string>(); set => SetValue(value); }
        public Urlaubsanspruch Richtung { get => GetValue<Urlaubsanspruch>(); set => SetValue(value); }
        public int Tage { get => GetValue<int>(); set => SetValue(value); }
        public double? Tage2 { get => GetValue<double?>(); set => SetValue(value); }
        public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
        public int TnId { get => GetValue<int>(); set => SetValue(value); }
        public ZeitraumType Zeitraum { get => GetValue<ZeitraumType>(); set => SetValue(value); }

        /// <summary>
        /// Tage2 is split by direction: Erhalten counts toward Soll and every other direction
        /// toward Ist. For example, Tage2 = 2.5 with Vergangen gives a null Soll and an Ist of 2.5.
        /// </summary>
        public double? Soll => Richtung == Urlaubsanspruch.Erhalten ? Tage2 : null;
        public double? Ist => Richtung != Urlaubsanspruch.Erhalten ? Tage2 : null;
        /// <summary>
        /// Entries are grouped by the year of their start date, and those without a start date go
        /// under "Fehlerhafte Buchungen".
        /// </summary>
        public string ZeitraumGroupText => Zeitraum.Von is null ? "Fehlerhafte Buchungen" : $"Jahr {Zeitraum.Von:yyyy}";

        /// <inheritdoc/>
        public async Task UpdateItem(Anwesenheitsschluessel CurrentAwVacationKey)
        {
            await using var db = ConnectionManager.NewDataContext("UpdateItem");
            // An Id of 0 means the record is not stored yet, so a fresh Urlaub is created.
            // Otherwise the row is loaded, and SingleAsync throws if no row, or more than one,
            // matches.
            var isAdd = Id == 0;
            var dbItem = isAdd ? new Urlaub() : await db.Urlaub.SingleAsync(x => x.ID == Id);
            // A null Grund is replaced by an empty string before it is written to the entity.
            Grund ??= string.Empty;
            WriteValues(dbItem);
            if (isAdd)
                db.Urlaub.Add(dbItem);
            // The attendance calls below pass Entry.ID, so this save has to run before them, or a
            // new entry would still have ID 0.
            await db.SaveChangesAsync(); // Flush Urlaub.ID
            // Localen Refresh
            OriginalItem = dbItem;
            // Reading back gives the view model the stored ID, so the next UpdateItem call takes
            // the update path instead of adding the record again.
            ReadValues(dbItem);
            // Anwesenheiten handling
            if (TechDaten.Geloescht)
                DeleteAnwesenheiten(db, dbItem);
            else if (!UpdateAnwesenheiten(db, dbItem, isAdd, CurrentAwVacationKey))
            {// Error handled
                // Returning here skips the second save, so attendance changes already tracked in
                // db are not persisted, while the Urlaub saved above remains stored.
                return;
            }
            // This second save persists the attendance changes made through the same context.
            await db.SaveChangesAsync();
        }
        /// <summary>
        /// Shows a message and returns false at the first check that fails. Tage2 is read from
        /// Entry, while the overlap search uses this instance's TnId and AuftragId.
        /// </summary>
        internal bool ValidateAnwesenheiten(VacationEntryViewModel Entry, bool isAdd, Anwesenheitsschluessel AwVacationKey)
        {
            // Hilfsroutine prüft nicht erlaubte Werte (e.g. 3.2; 5,8)
            static bool IsValidHalfStep(double value) // IsValidIncrement
            {
                // A value of 2.5 leaves a fraction of 0.5 and passes, while 1.2 leaves about 0.2
                // and fails; a null Tage2 is checked as 0 and passes.
                var fraction = value - Math.Truncate(value);
                return fraction == 0.0 || Math.Abs(fraction - 0.5) <= 0.0001;
            }
            // Check Urlaub - Stunden (Tage=1 / 0.5)
            if (!IsValidHalfStep(Entry.Tage2 ?? 0))
            {
                Msg.Show("Tn-Manager", "Fehlerhafte Anzahl der Tage", "Die Anzahl der Urlaubstage muss ein Vielfaches von ½ sein.<br/>" +
                    "Beispiele für erlaubte Werte: 0,5; 1; 2,5; 5<br/>" +
                    "nicht erlaubt sind z.B.: 1,2; 2,8<br/><br/>" +
                    "Korrigieren Sie ihre Eingabe.<br/><br/>" +
                    "Der Vorgang wird abgebrochen.",
                    default(MsgButtons), MsgIcons.Question, MsgResult.OK);
                return false;
            }
            // Check erlaubte Richtung (Untergang)
            using (var db = ConnectionManager.NewDataContext("ValidateAnwesenheiten"))
                if (Entry.Richtung == Urlaubsanspruch.Vergangen)
                {
                    // Check ob Anwesenheiten in DIESEM Mandanten gepflegt werden dürfen (AwSchluessel vorhanden)
                    if (AwVacationKey is null)
                    {
                        Msg.Show("Anwesenheiten", "Abgleich mit Anwesenheitsliste nicht möglich",
                            "Der Urlaub kann nicht übernommen werden. Für den Auftrag und den Mandanten wurde kein Anwesenheitsschlüssel als Ausprägung für Urlaub-Funktionen markiert." +
                            "<br/><br/>Der Vorgang wird abgebrochen.",
                             icon: MsgIcons.Warning);
                        return false;
                    }
                    // Check Zeitraum gefüllt
                    if (Entry.Zeitraum.Von is null || Entry.Zeitraum.Bis is null)
                    {
                        Msg.Show("Anwesenheiten", "Abgleich mit Anwesenheitsliste nicht möglich",
                           "Der Urlaub kann nicht übernommen werden. Es muss ein Anfangs- und ein Enddatum eingegeben werden.<br/><br/>Der Vorgang wird abgebrochen.",
                            icon: MsgIcons.Warning);
                        return false;
                    }
                    // Check Anfangsdatum < Enddatum
                    if (Entry.Zeitraum.Von.Value > Entry.Zeitraum.Bis.Value)
                    {
                        // Only a start after the end is rejected, so equal dates, that is a
                        // single-day entry, pass.
                        Msg.Show("Anwesenheiten", "Abgleich mit Anwesenheitsliste nicht möglich",
                            "Der Urlaub kann nicht übernommen werden. Das Anfangsdatum muss vor dem Enddatum liegen." +
                            "<br/><br/>Der Vorgang wird abgebrochen.",
                             icon: MsgIcons.Warning);
                        return false;
                    }
                    // Überschneidungen durch Urlaubseinträge suchen (idTn, Datum, vonZeit, bisZeit)
                    if (Anwesenheiten.HasAnwesenheitExcept(
                                    TnId,
                                    Entry.Zeitraum.Von.Value,
                                    Entry.Zeitraum.Bis.Value,
                                    (int)AwHerkunft.Urlaubsplanung,
                                    Entry.Id,
                                    true,
                                    true,
                                    AuftragId))
                    {
                        // The overlap search is limited to attendance entries of origin
                        // Urlaubsplanung and is given this entry's ID.
                        Msg.Show("Anwesenheiten", "Abgleich mit Anwesenheitsliste nicht möglich",
                            "Der Urlaub kann nicht übernommen werden. Es existiert eine Überschneidung mit einem anderen Urlaub. Überprüfen sie die Zeiträume der einzelnen Urlaub-Einträge." +
                            "<br/><br/>Der Vorgang wird abgebrochen.");
                        return false;
                    }
                }
            // Directions other than Vergangen are checked only for the half-day step.
            return true;
        }

        /// <summary>
        /// For Vergangen, the attendance entries are synced through
        /// TeilnahmeManager.UpdateUrlaubAW; for any other direction, every attendance entry of
        /// origin Urlaubsplanung for this record is removed, with no date range. Returns false only
        /// when the user cancels.
        /// </summary>
        private bool UpdateAnwesenheiten(QlDataContext db, Urlaub Entry, bool isAdd, Anwesenheitsschluessel AwVacationKey)
        {
            if (Entry.Richtung == (int)Urlaubsanspruch.Vergangen)
            {
                AnwesenheitenError result;
            // Retry jumps back to this label and runs the whole sync again on the same context.
            retry:
                result = TeilnahmeManager.UpdateUrlaubAW(db, TnId, AuftragId, EmawAktiv, Entry, AwVacationKey);
                // The exception dialog defaults to Retry. Cancel returns false, and any other
                // answer goes on to the frozen-date checks.
                if (result.Exception != null)
                {
                    var res = Msg.Show("Anwesenheiten", "Fehler beim Abgleich mit den Anwesenheiten.",
                                            AnwesenheitenError.MsgExceptionDetails(),
                                            MsgButtons.Cancel | MsgButtons.Retry,
                                            MsgIcons.Warning, MsgResult.Retry,
                                            result.Exception);
                    if (res == MsgResult.Cancel)
                        return false;
                    if (res == MsgResult.Retry)
                        goto retry;
                }
                // Frozen dates are days that could not be set or removed, and the user picks OK to
                // continue or Cancel to abort. Because of short-circuiting, the removal dialog
                // appears only when the set dialog was not shown or was answered with OK.
                if (result.FrozenSetDates.Any() && Msg.Show("Anwesenheiten", "Es konnten nicht alle Anwesenheiten gesetzt werden.",
                            result.MsgFrozenSetDetails(),
                            MsgButtons.OK | MsgButtons.Cancel,
                            MsgIcons.Question, MsgResult.Cancel) == MsgResult.Cancel
                    || result.FrozenRemoveDates.Any() && Msg.Show("Anwesenheiten", "Es konnten nicht alle Anwesenheiten entfernt werden.",
                            result.MsgFrozenRemoveDetails(),
                            MsgButtons.OK | MsgButtons.Cancel,
                            MsgIcons.Question, MsgResult.Cancel) == MsgResult.Cancel)
                    return false;
            }
            else
            {
                AnwesenheitenError result;
            retry:
                // Löschen ohne Datumsbereich
                result = Anwesenheiten.RemoveAnwesenheit(db, TnId, AuftragId, (int)AwHerkunft.Urlaubsplanung, Entry.ID, null, false);
                // An exception and frozen removal dates lead to the same Cancel/Retry prompt, but
                // here it defaults to Cancel, unlike the exception prompt in the Vergangen branch.
                if (result.Exception != null || result.FrozenRemoveDates.Any())
                {
                    var res = Msg.Show("Anwesenheiten", result.Exception != null ? "Fehler beim Abgleich mit den Anwesenheiten." : "Es konnten nicht alle Anwesenheiten entfernt werden.",
                                            result.Exception != null ? AnwesenheitenError.MsgExceptionDetails() : result.MsgFrozenRemoveDetails(),
                                            MsgButtons.Cancel | MsgButtons.Retry,
                                            result.Exception != null ? MsgIcons.Warning : MsgIcons.Question, MsgResult.Cancel);
                    if (res == MsgResult.Cancel)
                        return false;
                    if (res == MsgResult.Retry)
                        goto retry;
                }
            }
            // True is also returned after the user accepts the frozen dates with OK in the
            // Vergangen branch.
            return true;
        }

        /// <summary>
        /// Removes the record's attendance entries using the entity's own course ID. Cancel throws
        /// OperationCanceledException instead of returning false, so UpdateItem ends with the
        /// exception and skips its second save, while the already saved Urlaub remains.
        /// </summary>
        private void DeleteAnwesenheiten(QlDataContext db, Urlaub Entry)
        {
            AnwesenheitenError result;
        retry:
            // Löschen ohne Datumsbereich
            result = Anwesenheiten.RemoveAnwesenheit(db, Entry.TeilnahmeverlaufID, AuftragId, (int)AwHerkunft.Urlaubsplanung, Entry.ID);
            if (result.Exception != null || result.FrozenRemoveDates.Any())
            {
                var res = Msg.Show("Anwesenheiten", result.Exception != null ? "Fehler beim Abgleich mit den Anwesenheiten." : "Es konnten nicht alle Anwesenheiten entfernt werden.",
                                        result.Exception != null ? AnwesenheitenError.MsgExceptionDetails() : result.MsgFrozenRemoveDetails(),
                                        MsgButtons.Cancel | MsgButtons.Retry,
                                        result.Exception != null ? MsgIcons.Warning : MsgIcons.Question, MsgResult.Cancel);
                if (res == MsgResult.Cancel)
                    throw new OperationCanceledException();
                if (res == MsgResult.Retry)
                    goto retry;
            }
        }
    }
}
