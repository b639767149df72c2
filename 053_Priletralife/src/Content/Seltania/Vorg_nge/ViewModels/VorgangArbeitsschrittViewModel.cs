/*
 * Wraps one VorgängeArbeitsschritte row, a work step of a Vorgang, as bindable properties and adds
 * display properties derived from them. ReadValues fills the properties from an entity and then
 * resets change tracking. WriteValues copies the edited values back onto an entity. UpdateDbEntry
 * and UpdateItemAsync open a new data context, load the row by Id or add a new one when Id is 0,
 * write and save, then read the saved entity back, and offer a retry if anything fails. The static
 * methods build one view model per step of a Vorgang, either from the database or from an entity
 * that is already loaded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using Raldero.Components.Extensions;
using Priletra.life.data.Extensions;
using Priletra.life.Infrastructure.ViewModels;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Content.Views.Editing.ViewModels;
using System.Security;
using System.Windows;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Seltania.Vorgänge.ViewModels
{
    internal class VorgangArbeitsschrittViewModel : SingleDbDataItemViewModel<VorgängeArbeitsschritte>
    {
        /// <summary>
        /// IsReadOnly treats these status IDs as final, so a step with StatusId 4 or 3 counts as
        /// closed.
        /// </summary>
        public const int StatusErledigt = 4;
        public const int StatusAbgebrochen = 3;

        #region Konstruktoren
        public VorgangArbeitsschrittViewModel() { }
        public VorgangArbeitsschrittViewModel(VorgängeArbeitsschritte item)
            : base(item)
        {
        }
        #endregion

        #region Felder
        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// StatusId
        /// </summary>
        public int StatusId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// VorgangId
        /// </summary>
        public int VorgangId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Zuständigkeit
        /// </summary>
        public Mitarbeiter Zuständigkeit
        {
            // ReadValues never fills this and WriteValues never writes it; only ZuständigkeitId is
            // exchanged with the entity.
            get => GetValue<Mitarbeiter>();
            set => SetValue(value);
        }

        /// <summary>
        /// ZuständigkeitId
        /// </summary>
        public int ZuständigkeitId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// FeedbackAP
        /// </summary>
        public int? FeedbackAP
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        /// <summary>
        /// FeedbackArt
        /// </summary>
        public int? FeedbackArt
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Zeitraums, in der die Arbeit geschehen soll und aus welcher die Dauer berechnet wird.
        /// </summary>
        public ZeitraumType Bearbeitungszeitraum
        {
            get => GetValue<ZeitraumType>();
            set => SetValue(value);
        }

        /// <summary>
        /// Beschreibung
        /// </summary>
        public string? Beschreibung
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Eigenschaften
        /// </summary>
        public string? Eigenschaften
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Rückmeldung
        /// </summary>
        public string? FeedbackBemerkung
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Titel
        /// </summary>
        public string? Titel
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Feedback
        /// </summary>
        public bool Feedback
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// FeedbackAm
        /// </summary>
        public DateTime? FeedbackAm
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        /// <summary>
        /// DauerMinuten
        /// </summary>
        public decimal? DauerMinuten
        {
            // The view model holds this as decimal while the entity stores a double, so ReadValues
            // and WriteValues convert between the two types.
            get => GetValue<decimal?>();
            set => SetValue(value);
        }

        /// <summary>
        /// TechDaten
        /// </summary>
        public TechDatenType TechDaten
        {
            // ReadValues reads TechDaten from the entity, but WriteValues does not write it back.
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }

        /// <summary>
        /// Remote Support Session.
        /// </summary>
        public string? ActualSessionId
        {
            // ReadValues does not load this, so RemotesupportVisibility and
            // NotRemotesupportVisibility depend on a caller setting it. The two are complements:
            // exactly one of them is visible.
            get => GetValue<string?>();
            set => SetValue(value);
        }
        #endregion


        #region Eigenschaften
        /// <summary>
        /// Uses the culture's short time pattern. For example, Von 08:00 and Bis 09:30 give "08:00
        /// - 09:30", Von alone gives "Seit 08:00", Bis alone gives "Bis 09:30", and neither gives
        /// the fixed text.
        /// </summary>
        public string? BearbeitungszeitraumZeit =>
            (Bearbeitungszeitraum.Von, Bearbeitungszeitraum.Bis) switch
            {
                (not null, not null) => $"{Bearbeitungszeitraum.Von:t} - {Bearbeitungszeitraum.Bis:t}",
                (not null, null) => $"Seit {Bearbeitungszeitraum.Von:t}",
                (null, not null) => $"Bis {Bearbeitungszeitraum.Bis:t}",
                (null, null) => "Keine Zeitangabe"
            };

        /// <summary>
        /// Sichtbarkeit für Remote Support Controls.
        /// </summary>
        public Visibility RemotesupportVisibility => (!string.IsNullOrEmpty(this.ActualSessionId)).ToVisibility();

        /// <summary>
        /// Sichtbarkeit für RemoteIcon.
        /// </summary>
        public Visibility NotRemotesupportVisibility => string.IsNullOrEmpty(this.ActualSessionId).ToVisibility();

        /// <summary>
        /// Filterfeld für Auftragsnummer.
        /// </summary>
        public FilterFieldProcessViewModel ServiceOrderIdField => null;

        /// <summary>
        /// Ob bereits ein Auftrag erzeugt wurde.
        /// </summary>
        public bool HasServiceOrder => false;

        /// <summary>
        /// Sichtbarkeit für ServiceOrderId TextBox.
        /// </summary>
        public Visibility HasServiceOrderVisibility => this.HasServiceOrder.ToVisibility();

        /// <summary>
        /// Ob der Schritt erledigt oder abgebrochen ist.
        /// </summary>
        public bool IsReadOnly => StatusId is StatusErledigt or StatusAbgebrochen;
        #endregion


        #region Methoden
        public override void ReadValues(VorgängeArbeitsschritte Item)
        {
            Bearbeitungszeitraum = Item.Bearbeitungszeitraum;
            Beschreibung = Item.Beschreibung;
            // An explicit double-to-decimal conversion throws OverflowException for NaN,
            // infinities or values outside decimal's range. A null stays null.
            DauerMinuten = (decimal?)Item.DauerMinuten;
            Eigenschaften = Item.Eigenschaften;
            Feedback = Item.Feedback;
            FeedbackAm = Item.FeedbackAm;
            FeedbackAP = Item.FeedbackAP;
            FeedbackArt = Item.FeedbackArt;
            FeedbackBemerkung = Item.FeedbackBemerkung;
            Id = Item.ID;
            StatusId = Item.StatusID;
            TechDaten = Item.TechDaten;
            Titel = Item.Titel;
            VorgangId = Item.VorgangID;
            ZuständigkeitId = Item.ZuständigkeitID;
            // This is called last, after every property has been set from the entity, so the reset
            // covers all the values just loaded.
            this.ResetChangeTracker();
        }
        /// <summary>
        /// Überträgt die Feldeigenschaften in das entsprechende Item des Datenbankmodells.
        /// </summary>
        public override void WriteValues(VorgängeArbeitsschritte Item)
        {
            if (!object.Equals(Item.Bearbeitungszeitraum, Bearbeitungszeitraum)) { Item.Bearbeitungszeitraum = Bearbeitungszeitraum; }
            if (!object.Equals(Item.Beschreibung, Beschreibung)) { Item.Beschreibung = Beschreibung; }
            // The comparison happens after converting to double, the entity's type. object.Equals
            // on a boxed decimal and a boxed double is false even for equal numbers, so 1.5m
            // against 1.5 would otherwise always count as changed.
            if (!object.Equals((double?)DauerMinuten, Item.DauerMinuten)) { Item.DauerMinuten = (double?)DauerMinuten; }
            if (!object.Equals(Item.Eigenschaften, Eigenschaften)) { Item.Eigenschaften = Eigenschaften; }
            if (!object.Equals(Item.Feedback, Feedback)) { Item.Feedback = Feedback; }
            if (!object.Equals(Item.FeedbackAm, FeedbackAm)) { Item.FeedbackAm = FeedbackAm; }
            if (!object.Equals(Item.FeedbackAP, FeedbackAP)) { Item.FeedbackAP = FeedbackAP; }
            if (!object.Equals(Item.FeedbackArt, FeedbackArt)) { Item.FeedbackArt = FeedbackArt; }
            if (!object.Equals(Item.FeedbackBemerkung, FeedbackBemerkung)) { Item.FeedbackBemerkung = FeedbackBemerkung; }
            if (!object.Equals(Item.StatusID, StatusId)) { Item.StatusID = StatusId; }
            if (!object.Equals(Item.Titel, Titel)) { Item.Titel = Titel; }
            if (!object.Equals(Item.VorgangID, VorgangId)) { Item.VorgangID = VorgangId; }
            if (!object.Equals(Item.ZuständigkeitID, ZuständigkeitId)) { Item.ZuständigkeitID = ZuständigkeitId; }
        }
        #endregion


        #region Eigenschaften
        public override bool SupportsTechDaten => true;
        #endregion


        #region Datenbankmethoden
        /// <summary>
        /// Speichert die Eigenschaften in der Datenbank.
        /// </summary>
        /// <returns>true, wenn der Eintrag erfolgreich gespeichert wurde - anderenfalls false.</returns>
        public bool UpdateDbEntry()
        {
            bool Retry = false;

            do
            {
                try
                {
                    // Without changes the method returns true before opening a context, so an
                    // unchanged step counts as saved. This check also runs again on every retry.
                    if (!HasChanges) { return true; }

                    using QlDataContext Db = ConnectionManager.NewDataContext(nameof(UpdateDbEntry));

                    // Id 0 marks a step that has never been saved. Otherwise First loads the row
                    // and throws if no row has that Id, which lands in the catch and its retry
                    // prompt.
                    bool NewItem = Id == 0;
                    VorgängeArbeitsschritte DbEntry = NewItem ? new VorgängeArbeitsschritte() : Db.VorgängeArbeitsschritte.First(x => x.ID == Id);

                    if (NewItem)
                    {
                        Db.Add(DbEntry);
                    }

                    // The values are written after Add, onto the entity the context already
                    // tracks, so SaveChanges inserts or updates them.
                    this.WriteValues(DbEntry);

                    Db.SaveChanges();

                    // The saved entity becomes OriginalItem and is read back. An ID set on it by
                    // the save is copied into Id, so the next save finds and updates that row
                    // instead of adding another.
                    OriginalItem = DbEntry;
                    this.ReadValues(DbEntry);
                    this.ResetChangeTracker();

                    return true;
                }
                catch (Exception ex)
                {
                    // Only Retry repeats the loop; Ignore or Cancel ends it and the method returns
                    // false. Each retry uses a fresh context, because the using declaration
                    // disposes the context when the try block is left, including by an exception.
                    Retry = Msg.Show("Vorgang bearbeiten", "Speicherfehler", "Beim speichern des Arbeitsschrittes ist ein Fehler aufgetreten.<br/><br/>Ihre erfassten Daten befinden sich noch im Speicher und der Speichervorgang kann erneut ausgeführt werden.<br/><br/>Möchten Sie den Speichervorgang wiederholen?", MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Yes, ex) == MsgResult.Retry;
                }
            } while (Retry);
            return false;
        }
        /// <summary>
        /// Speichert oder aktualisiert das Item in der Datenbank.
        /// </summary>
        public async void UpdateItemAsync()
        {
            // Because the method is async void, callers cannot await it or learn whether the save
            // succeeded. The outcome shows only in the view model's state and in the error prompt.
            bool Retry = false;

            do
            {
                try
                {
                    if (!HasChanges) { break; }
                    // The context is disposed asynchronously when the try block is left, on
                    // success or failure. The braces below only form a scope.
                    await using QlDataContext Db = ConnectionManager.NewDataContext(nameof(UpdateItemAsync));
                    {
                        bool NewItem = Id == 0;


                        VorgängeArbeitsschritte dbEntry = NewItem ? new VorgängeArbeitsschritte() : Db.VorgängeArbeitsschritte.First(x => x.ID == Id);

                        if (NewItem)
                        {
                            Db.VorgängeArbeitsschritte.Add(dbEntry);
                        }

                        this.WriteValues(dbEntry);
                        await Db.SaveChangesAsync();

                        // As in UpdateDbEntry, reading the saved entity back copies a new row's ID
                        // into Id for later saves.
                        OriginalItem = dbEntry;
                        this.ReadValues(dbEntry);
                        this.ResetChangeTracker();
                    }
                    break;
                }
                catch (Exception ex)
                {
                    // The retry rule is the same as in UpdateDbEntry, but the texts come from the
                    // resources and Cancel is the default. Giving up leaves no trace apart from
                    // the prompt, since there is no return value.
                    Retry = Msg.Show("Vorgang bearbeiten", Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex) == MsgResult.Retry;
                }
            } while (Retry);
        }
        #endregion

        #region Statische Methoden
        /// <summary>
        /// Ermittelt eine Liste der Arbeitsschritte für einen Vorgang.
        /// </summary>
        /// <param name="vorgangId">Id des Vorgangs</param>
        /// <returns>Liste der Arbeitsschritte</returns>
        public static async Task<IEnumerable<VorgangArbeitsschrittViewModel>> GetEnumerableAsync(int vorgangId)
        {
            await using QlDataContext db = ConnectionManager.NewDataContext(nameof(GetEnumerableAsync));
            {
                // FirstOrDefaultAsync runs the query and yields the step collection, or null when
                // no undeleted Vorgang has that ID. Null then becomes an empty sequence.
                var entity = await db.Vorgänge.AsNoTracking().WhereNotDeleted().Where(x => x.ID == vorgangId).Select(x => x.Arbeitsschritte).FirstOrDefaultAsync();
                // Select is lazy: view models are created only when the result is enumerated, and
                // each enumeration creates new instances. The steps themselves were already
                // fetched, so enumerating after the context is disposed needs no database.
                return (entity ?? []).Select(x => new VorgangArbeitsschrittViewModel(x));
            }
        }

        /// <summary>
        /// Ermittelt eine Liste aller <see cref="VorgangArbeitsschrittViewModel"/> Einträge.
        /// </summary>
        /// <remarks>Achtung: Es werden keine Änderungen übernommen, da das Laden im Folgenden synchron vollzogen wird und dadurch der UI Thread blockiert werden würde.</remarks>
        /// <param name="vorgang">Der Vorgang.</param>
        /// <returns>Liste aller <see cref="VorgangArbeitsschrittViewModel"/> Einträge.</returns>
        public static IEnumerable<VorgangArbeitsschrittViewModel> GetEnumerable(Priletra.life.data.EntityClasses.Vorgänge vorgang)
        {
            // This makes no database access and uses whatever steps the given entity has loaded; a
            // null collection yields an empty sequence. As above, the view models are created
            // lazily on each enumeration.
            return (vorgang.Arbeitsschritte ?? []).Select(x => new VorgangArbeitsschrittViewModel(x));
        }
        #endregion
    }
}
