/*
 * Edits one course register entry and manages the Leistung record that may be linked to it. The
 * constructor opens its own context, which is used to read registered participants, find the
 * linked record and save it. LoadLinkedLeistung resolves the participants' billing mode and loads
 * an existing linked record. LinkLeistungCommand opens a dialog to create or edit that record, and
 * EnsureAutoCreateLeistungAsync creates one without a dialog when auto-create is on. SaveLeistung
 * copies the entry's values into the record and writes it, adding it first when its Id is still
 * zero.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Pages.Daten_und_Listen.KurseUnterrichte.ViewModels;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Types;
using Raldero.Types.Enums;
using Leistungsart = Priletra.life.Pages.Daten_und_Listen.KurseUnterrichte.ViewModels.Leistungsart;

namespace Priletra.life
{
    public partial class KursbucheintragEditViewModel
    {
        public KursbucheintragEditViewModel(KurseKursbuchEntryViewModel Item, ObservableCollection<KurseInhalteViewModel> AblaufplanInhalte, bool? IsLbrActiveOverride = default)
        {
            LinkLeistungCommand = new RelayCommand(LinkLeistungCommandExecuted, LinkLeistungCommandCanExecute);
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            Entry = Item;
            this.AblaufplanInhalte = AblaufplanInhalte;
            db = ConnectionManager.NewDataContext();
            this.IsLbrActiveOverride = IsLbrActiveOverride;
        }

        public KurseKursbuchEntryViewModel Entry
        {
            get { return GetValue<KurseKursbuchEntryViewModel>("Entry"); }
            set { SetValue(value, "Entry"); }
        }

        public bool AllowNullLehrkraft => !KursViewModel.NotAllowNullableLehrkraft;

        public RelayCommand<string> ActionCommand { get;private set; }

        /// <summary>
        /// CALCUE needs an unlocked entry, and CONFIGURETN needs an entry still in planned status.
        /// Any other parameter disables the command.
        /// </summary>
        bool ActionCommandCanExecute(string Parameter)
        {
            switch (Parameter)
            {
                case "CALCUE":
                    return !Entry.IsLocked;
                case "CONFIGURETN":
                    return Entry.Status == (int)KlassenbucheintragStatus.geplant;
                default:
                    return false;
            }
        }
        void ActionCommandExecuted(string Parameter)
        {
            switch (Parameter)
            {
                case "CALCUE":
                    Entry.BerechneUE();
                    break;
                case "CONFIGURETN":
                    Entry.CompleteKursbucheintragProcess();
                    break;
                default:
                    throw new NotSupportedException($"{nameof(KursbucheintragEditViewModel)}::{nameof(ActionCommandExecuted)} - Parameter: {Parameter} is not supported!");
            }
        }

        public ObservableCollection<KurseInhalteViewModel> AblaufplanInhalte { get; private set; }

        internal void EnsureSameDate()
        {
            Entry.EnsureSameDate();
        }

        public RelayCommand LinkLeistungCommand { get; private set; }

        bool LinkLeistungCommandCanExecute(object Parameter)
        {
            return !Entry.IsLocked;
        }

        void LinkLeistungCommandExecuted(object Parameter)
        {
            // Both branches open the same dialog; EditLeistung itself checks HasLinkedLeistung to
            // decide whether a new record is built.
            if (HasLinkedLeistung)
                StartEditLeistung();
            else
                StartAddLeistung();
        }

        void StartAddLeistung()
        {
            EditLeistung();
        }

        void StartEditLeistung()
        {
            EditLeistung();
        }

        internal async Task LoadLinkedLeistung()
        {
            // Collects the participation histories of everyone registered for the course, so the
            // billing mode is resolved for exactly these participants.
            var TeilnahmeverlaufIDs = db.UnterrichteTnReg.Where(x => x.UnterrichtID == Entry.DbEntry.UnterrichtID).Select(x => x.TeilnahmeverlaufID).ToArray();
            await LeistungenVm.ResolveTnAbrechnungModus(Tn: null, TnIds: TeilnahmeverlaufIDs);
            
            // Any mode other than Kein counts as fixed. Without a mode, no Leistung is linked even
            // if a matching record exists.
            bool IsFixedMode = LeistungenVm.CurrentTnAbrechnungModus != TnAbrechnungModus.Kein;

            // A new entry (ID zero) has no linked record yet. Otherwise the non-deleted Leistung
            // whose source is this entry is looked up, and SingleOrDefault throws if more than one
            // matches.
            var LinkedLeistungEntry =
                this.Entry.DbEntry.ID != 0
                    ? db.Leistungen.SingleOrDefault(x => x.Quelle == (int)LeistungserfassungQuellen.KursbuchEintragMitLeistung && x.QuelleID == this.Entry.DbEntry.ID && x.TechDaten.Geloescht == false) 
                : null;

            if (IsFixedMode && LinkedLeistungEntry != null)
            {
                // The record counts as frozen when LeistungenManager returns any frozen
                // participant entry for it.
                var IsFrozen = LeistungenManager.Instance.GetFrozenTnEntries(new[] { LinkedLeistungEntry }).Any();
                LinkedLeistung = LeistungenVm.CurrentViewModel.GetLeistungViewModel(LinkedLeistungEntry, LeistungenVm.CurrentViewModel.DefaultVmParameters);
                LinkedLeistung.IsFrozen = IsFrozen;
            }
            else
                LinkedLeistung = null;
        }

        async Task<LeistungBaseViewModel> CreateLeistungAsync()
        {
            // Without a billing mode the record cannot be built, so an exception with a
            // user-facing message stops the process.
            if (LeistungenVm.CurrentTnAbrechnungModus == TnAbrechnungModus.Kein)
                throw new Exception($"In diesem Kontext konnte kein Abrechnungsmodus bestimmt werden. Daher ist die Leistungserfassung nicht möglich.");

            // The product comes from the course and, when that is missing, from the enhanced
            // properties of the course's order.
            int? ProduktId = KursViewModel.ProduktId;
            if (ProduktId == null && KursViewModel.AuftragID != null)
                ProduktId = (await AufträgeManager.GetEnhancedPropertiesAsync(KursViewModel.AuftragID.Value)).AsaProductSuf;

            // The person is the entry's teacher, falling back to the logged-in user when the entry
            // has none.
            var NewEntry = new Leistungen()
            {
                Zeitraum = new ZeitraumType(Entry.DbEntry.Zeitraum),
                Bezeichnung = GenerateLeistungsbezeichnung(),
                PersonID = Entry.DbEntry.LehrkraftID ?? MainModule.ActUser.UserId,
                ProduktId = ProduktId,
                Art = (int)KursViewModel.Leistungsart,
            };

            // The course's Leistungsart is mapped to the enum the Leistung views use; any other
            // value throws NotSupportedException.
            var NewEntryVm = LeistungenVm.CurrentViewModel.CreateNewLeistungViewModel(
                null,
                (Leistungsart)KursViewModel.Leistungsart switch
                {
                    Leistungsart.Leistung => Raldero.Types.Enums.Leistungsart.Leistung,
                    Leistungsart.RehaLeistung => Raldero.Types.Enums.Leistungsart.Reha,
                    _ => throw new NotSupportedException(),
                },
                LeistungenVm.CurrentViewModel.DefaultVmParameters, NewEntry);
            
            NewEntryVm.Quelle = LeistungserfassungQuellen.KursbuchEintragMitLeistung;
            NewEntryVm.DauerEinheit = AufwandEinheiten.Keine;
            // The duration carries the entry's UE with no duration unit.
            NewEntryVm.DauerWert = this.Entry.DbEntry.UE;
            NewEntryVm.LbrAnzahlAbs = 1;
            NewEntryVm.UnterrichtId = this.Entry.Parent.DbEntry.ID;

            NewEntryVm.IsNotProvided = null;
            NewEntryVm.IsSoll = false;

            // Awaited so the group derived from the product is set before the view model is
            // returned.
            await NewEntryVm.CreateGroupFromProduktAsync();

            return NewEntryVm;

        }
        
        /// <summary>
        /// Runs as async void from the command handler, so the command does not wait for the dialog
        /// to close.
        /// </summary>
        async void EditLeistung()
        {
            ArgumentNullException.ThrowIfNull(LeistungenVm, nameof(LeistungenVm));
            // The Leistungen page must be loaded before its CurrentViewModel is used below.
            await EnsureLeistungenAsync();

            var KursViewModel = this.Entry.Parent;
            var IsEditMode = HasLinkedLeistung;

            // The course's minutes per UE feed the parameters of the edit dialog.
            var UeMin = await KurseKursbuchEntryViewModel.GetUEMinByUnterrichtId(this.Entry.Parent.DbEntry.ID);

            LeistungParameters LeistungParameters = new(UeMin);

            // Edit mode passes the linked record; otherwise a new record is built from the entry.
            var EditedEntryVm = LeistungenVm.CurrentViewModel.CreateNewEditViewModel(
                IsEditMode
                    ? LinkedLeistung
                    : await CreateLeistungAsync(),
                LeistungParameters
            );
            
            // Avoid unnecessary validation prompts.
            EditedEntryVm.ShowLeistungsempfänger = false;
            
            // Date, group size, duration and teacher are overwritten from the entry before the
            // dialog opens, in edit mode as well.
            EnsureLeistungValues(EditedEntryVm.Leistung);

            EditedEntryVm.Leistung.ApplyGroupFromProdukt = true;
            EditedEntryVm.Leistung.UnterrichtId = this.Entry.Parent.DbEntry.ID;
            
            var DlgService = GetDialogService("LeistungEditDialog");
            // The dialog reopens after each failed check until the input passes or the user
            // cancels. Cancelling leaves LinkedLeistung as it was.
            while ((MessageResult)DlgService.ShowDialog(new[] { KursViewModel.OkDialogCommand, KursViewModel.CancelDialogCommand }, LinkLeistungDisplayText, EditedEntryVm).Id == MessageResult.OK)
            {
                // Post-dialog validating
                if (EditedEntryVm.Leistung.Art == Raldero.Types.Enums.Leistungsart.Leistung && string.IsNullOrEmpty(EditedEntryVm.Leistung.Bezeichnung))
                {
                    // A record of type Leistung needs a Bezeichnung, while a Reha record may leave
                    // it empty.
                    Msg.Show(LinkLeistungDisplayText, "Fehlende Angaben", $"Bei der Leistung wurde keine Bezeichnung angegeben. Diese Angabe ist eine Pflichtangabe.<br/><br/>Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.");
                    continue;
                }

                EditedEntryVm.Leistung.TechDaten.GeaendertDatum = DateTime.Now;
                EditedEntryVm.Leistung.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;


                // A new record becomes the linked one only after OK; SaveLeistung writes it to the
                // database later.
                if (!IsEditMode)
                    LinkedLeistung = EditedEntryVm.Leistung;
                LinkedLeistung.WriteAdditionalProperties(EditedEntryVm.Leistung.OriginalItem);
                LinkedLeistung.CheckAutomaticGroupSelection(db);

                break;
            }


        }

        async Task EnsureLeistungenAsync()
        {
            // The flag makes the page load only once per edit view model.
            if (!IsLeistungenVmLoaded)
            {
                await LeistungenVm.LoadDataAsync();
                IsLeistungenVmLoaded = true;
            }
        }

        internal void EnsureLeistungValues(LeistungBaseViewModel? LeistungEntry)
        {
            if (LeistungEntry != null)
            {
                LeistungEntry.Zeitraum = new ZeitraumType(Entry.DbEntry.Zeitraum);
                // Group size is the number of attendance rows, with at least 1: three rows give 3,
                // and no rows give 1.
                var GOeß = Entry.Anwesenheiten.Count;
                LeistungEntry.Gruppengröße = GOeß == 0 ? 1 : GOeß;
                LeistungEntry.DauerEinheit = AufwandEinheiten.Keine;
                LeistungEntry.DauerWert = Entry.DbEntry.UE;
                LeistungEntry.PersonId = Entry.DbEntry.LehrkraftID;

                // Writes the new values into the underlying entity right away.
                LeistungEntry.WriteAdditionalProperties(LeistungEntry.OriginalItem);
                
            }
        }

        internal void SaveLeistung()
        {
            if (HasLinkedLeistung)
            {
                // With auto-create on, the entry's current values are copied again, so changes
                // made to the entry after the dialog reach the record.
                if (AutoCreateLeistung)
                    EnsureLeistungValues(LinkedLeistung);

                LinkedLeistung.WriteValues(LinkedLeistung.OriginalItem);

                // A record with Id zero is new and gets this entry's ID as its source.
                // LoadLinkedLeistung finds it again by that ID, so the entry's ID must already be
                // assigned here.
                if (LinkedLeistung.Id == 0)
                {
                    LinkedLeistung.OriginalItem.QuelleID = this.Entry.DbEntry.ID;
                    db.Leistungen.Add(LinkedLeistung.OriginalItem);
                }

                db.SaveChanges();
            }
        }
        string GenerateLeistungsbezeichnung()
        {
            // For a course named Deutsch A1 this gives Unterricht "Deutsch A1".
            return "Unterricht \"" + this.Entry.Parent.DbEntry.Bezeichnung + "\"";
        }
        
        internal async Task EnsureAutoCreateLeistungAsync()
        {
            // Does nothing when a record is already linked or auto-create is off; otherwise it
            // builds and fills a record without a dialog.
            if (!HasLinkedLeistung && AutoCreateLeistung)
            {
                await EnsureLeistungenAsync();
                LinkedLeistung = await CreateLeistungAsync();
                
                EnsureLeistungValues(LinkedLeistung);
            }
        }
        protected override bool ChangeTrackingEnabled => false;
    }
}
