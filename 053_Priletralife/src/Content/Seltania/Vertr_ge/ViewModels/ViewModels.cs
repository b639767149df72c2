/*
 * Provides the view models for contracts: a filter field entry, a list entry whose display number
 * is built from product number, customer number, contract number and version, and a
 * responsibilities list with its entry type. The responsibilities list loads the non-deleted
 * responsibility rows of the contract given by the parent's SourceId and SubSourceId. It then
 * loads the contact persons those rows point to and wraps each row with its matching type. Every
 * add, edit or delete action goes through ProtectAction, which blocks it while the owning edit
 * page is locked and checks permissions before running the callback. Entries copy values to and
 * from the entity, and one WriteValues overload reports each change to a log callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Dialogs;
using Priletra.life.Managers;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Managers.StyleMapper;
using Raldero.Components.ActionMenu;

namespace Priletra.life.Content.Seltania.Verträge.ViewModels
{
    public class VertragFilterFeldViewModel : ViewModelBase
    {
        public string Gruppenname
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Bezeichnung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Nutzungshinweis
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public int DatenTyp
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public object Wert
        {
            get => GetValue<object>();
            set => SetValue(value);
        }

        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        protected override bool ChangeTrackingEnabled => true;
        public int FilterfeldId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }
    }

    /// <summary>
    /// Stellt Daten zu einem Vertrag als Listeneintrag bereit.
    /// </summary>
    public class VertragListEntryViewModel : ViewModelBase
    {
        public VertragListEntryViewModel()
        {
            // Starting at version 1 means a new entry shows no amendment suffix in VertragsNrV.
            this.VertragVersion = 1;
        }
        /// <summary>
        /// Display number with an amendment suffix from version 2 on, e.g. ProduktNr "ab",
        /// Kundennummer "1234", VertragsNr 7, VertragVersion 3 gives "AB-1234-007-Ä2", while
        /// version 1 gives "AB-1234-007". ProduktNr must be set before reading, since ToUpper is
        /// called on it.
        /// </summary>
        public string VertragsNrV => this.ProduktNr.ToUpper() 
            + "-" + this.Kundennummer + "-" + this.VertragsNr.ToString("000")
            + (this.VertragVersion > 1 ? "-Ä" + (this.VertragVersion - 1).ToString() : "");
        /// <summary>
        /// Same as VertragsNrV without the version suffix, so every version of one contract yields
        /// the same reference, e.g. "AB-1234-007".
        /// </summary>
        public string Referenz => this.ProduktNr.ToUpper() + "-" + this.Kundennummer + "-" + this.VertragsNr.ToString("000");

        /// <summary>
        /// Unlike the other properties it bypasses GetValue/SetValue, so assigning it does not go
        /// through the SetValue path.
        /// </summary>
        public Dictionary<int, string> Filterfelder { get; set; }

        public string Kundennummer
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string ProduktNr
        {
            get => GetValue<string>();
            // VertragsNrV and Referenz are computed from this value, so both are announced as
            // changed when it is set.
            set => SetValue(value, () =>
            {
                RaisePropertiesChanged(nameof(VertragsNrV));
                RaisePropertiesChanged(nameof(Referenz));
            });
        }

        public int VertragsNr
        {
            get => GetValue<int>();
            // Raises the computed numbers for the same reason as ProduktNr.
            set => SetValue(value, () =>
            {
                RaisePropertiesChanged(nameof(VertragsNrV));
                RaisePropertiesChanged(nameof(Referenz));
            });
        }

        public int VertragVersion
        {
            get => GetValue<int>();
            set => SetValue(value, () =>
            {
                RaisePropertiesChanged(nameof(VertragsNrV));
                RaisePropertiesChanged(nameof(Referenz));
            });
        }

        public bool IstRahmenvertrag
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int? RahmenvertragsNr
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public string ProduktBezeichnung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string KundeAnzeigename
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Tarifbezeichnung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ZeitraumType Vertragszeitraum
        {
            get => GetValue<ZeitraumType>();
            set => SetValue(value);
        }

        public string Vertragsart
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Kunde
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Zahlungsbedingung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string InfoMail
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public int DbCount
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }

        protected override bool ChangeTrackingEnabled => true;
    }

    public class VertragResponsibilitiesViewModel : ResponsibilitiesDataViewModelBase<VertragResponsibilityViewModel, VerträgeZuständigkeiten>
    {
        /// <summary>
        /// Permission ids used by ProtectAction: the view id is checked for write access on every
        /// action, the edit id guards ADD and EDIT, and the delete id guards DEL.
        /// </summary>
        public const string ViewPermissionId = "E8825048-7420-412B-890A-CFF5CA790FE5";
        public const string EditViewPermissionId = "33B3CA86-11DF-4EA7-BE5E-1B1B88141829";
        public const string DelViewPermissionId = "F860C059-B15C-43A9-AD68-A05C1EF1A94E";

        public VertragResponsibilitiesViewModel(ResponsibilitiesViewModel parent) 
            : base(parent)
        {

        }

        /// <summary>
        /// Casts the grandparent view model, so reading this throws InvalidCastException if the
        /// grandparent is not a VertragBearbeitenPageViewModel.
        /// </summary>
        public VertragBearbeitenPageViewModel ParentVm => (VertragBearbeitenPageViewModel)this.Parent.Parent;
        public override Type SourceEntityType => typeof(data.EntityClasses.Verträge);

        public override ActionItemBase[] ActionMenuItems
        {
            get
            {
                // A new array is built on each read; the command parameters "ADD", "EDIT" and
                // "DEL" are the action names that ProtectAction switches on.
                return new ActionItemBase[]
                {
                    new ActionItem("Zuständigkeit hinzufügen...", "symbol-add-small", ActionCommand, "ADD"),
                    new ActionItem("Gewählten Eintrag bearbeiten...", "pencil-small", ActionCommand, "EDIT"),
                    new ActionSeparatorItem(),
                    new ActionItem("Gewählten Eintrag löschen...", "trash-small", ActionCommand, "DEL")
                };
            }
        }

        /// <summary>
        /// Keeps only responsibility types whose IstVertragZust flag is set.
        /// </summary>
        protected override Expression<Func<Zustaendigkeiten, bool>> AdditionalTypePredicate => x => x.IstVertragZust;

        protected override void StartCopy(VertragResponsibilityViewModel[] Items)
        {

        }
        internal override ResponsibilityEditViewModel<VerträgeZuständigkeiten> CreateNewEditItem(VertragResponsibilityViewModel item)
        {
            // The edit model is pre-set with the KundeId of the parent's contract as its
            // KontaktId.
            return new ResponsibilityEditViewModel<VerträgeZuständigkeiten>(item, this.Types) { KontaktId = this.ParentVm.Vertrag.KundeId };
        }

        internal override VertragResponsibilityViewModel CreateNewItem(VertragResponsibilityViewModel template = null)
        {
            // A new row is bound to the current contract number and version, and its period starts
            // at today's date with the time part stripped, so Von is midnight of the current day.
            var item = new VertragResponsibilityViewModel
                (
                    new VerträgeZuständigkeiten()
                    {
                        VertragVertragsNr = this.ParentVm.VertragsNummer,
                        VertragVersion = this.ParentVm.Version,
                        Zeitraum = new ZeitraumType() { Von = DateTime.Now.Date }
                    });
            if (template != null)
            {
                // ReadValues copies the template's original entity onto the new item, including
                // VertragVersion and VertragVertragsNr, so a copy takes the template's values for
                // those properties.
                item.ReadValues(template.OriginalItem);
            }
            return item;
        }

        /// <summary>
        /// Checks run in a fixed order: a locked contract shows a warning and returns without
        /// running the callback, a missing save permission on VerträgePage throws
        /// PermissionException, then write access to the view is required before the per-action
        /// command check. Any action name other than ADD, EDIT or DEL passes the checks but never
        /// runs the callback.
        /// </summary>
        internal override void ProtectAction(string actionName, Action callback)
        {
            if(ParentVm.IsLocked)
            {
                Msg.Show("Vertrag", "Vorgehensweise nicht möglich", 
                    "Der Vertrag ist aktuell schreibgeschützt, aktivieren Sie den Bearbeitungsmodus über das Aktionsmenü.",
                    MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                return;
            }
            if (!PermissionManager.AllowSavePage<VerträgePage>()) throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung, um diese Aktion auszuführen.");
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId);
            switch(actionName)
            {
                case "ADD":
                case "EDIT":
                    PermissionManager.ProtectCommand(EditViewPermissionId, this.Parent.Parent, callback);
                    break;
                case "DEL":
                    PermissionManager.ProtectCommand(DelViewPermissionId, this.Parent.Parent, callback);
                    break;
            }
        }

        internal override async System.Threading.Tasks.Task LoadDataAsync(data.QlDataContext db)
        {
            // The base load is awaited before the mapping below, which reads this.Types.
            await (base.LoadDataAsync(db));
            // SubSourceId is matched against the version and SourceId against the contract number,
            // and rows flagged as deleted are left out. AsNoTracking means the loaded entities are
            // not tracked by this context.
            var loadedData = await db.VerträgeZuständigkeiten
                .AsNoTracking()
                .Where(x => x.VertragVersion == this.Parent.SubSourceId && x.VertragVertragsNr == this.Parent.SourceId
                && x.TechDaten.Geloescht == false)
                .ToArrayAsync();
            var linkedAps = await this.LoadLinkedAnsprechpartnerAsync(loadedData);

            // Single throws if a row's ZustaendigkeitID matches no type or more than one, while
            // SingleOrDefault passes null when the row has no person or no loaded match.
            this.Items = new ObservableCollection<VertragResponsibilityViewModel>(loadedData.Select(x => new VertragResponsibilityViewModel(x, this.Types.Single(y => y.ID == x.ZustaendigkeitID), linkedAps.SingleOrDefault(y => y.Id == x.PersonID))));
        }

        internal async Task<IAddressableData[]> LoadLinkedAnsprechpartnerAsync(VerträgeZuständigkeiten[] loadedData)
        {
            // Rows without a PersonID are skipped, and the same person id appears once per row
            // that references it.
            var ids = loadedData.Where(x => x.PersonID.HasValue).Select(x => x.PersonID.Value).ToArray();
            return await CaseManager.Instance.LoadCompanyApAsync(ids, true, true);
        }

        internal override bool CanUpdateItem(VertragResponsibilityViewModel item)
        {
            var bezName = "Ansprechpartner";

            // Only institution types need an InstitutionId; the warning still names it
            // "Ansprechpartner". Returning false stops the update, and otherwise the base class
            // decides.
            if (item.Type.IstInstitut && !item.InstitutionId.HasValue)
            {
                Msg.Show("Vertrag", "Unvollständige Angaben", "Es wurde kein " + bezName + " ausgewählt.<br/><br/>Diese Angabe ist für die Zuständigkeit erforderlich.<br/><br/>Vervollständigen Sie diese Angabe oder brechen Sie den Vorgang ab.",
                    MsgButtons.OK, MsgIcons.Warning);
                return false;

            }
            return base.CanUpdateItem(item);

        }
    }


    public class VertragResponsibilityViewModel : ResponsibilityEntryViewModelBase<VerträgeZuständigkeiten>
    {
        public VertragResponsibilityViewModel(VerträgeZuständigkeiten item, ResponsibilityTypeViewModel type, IAddressableData linkedResponsibility)
            : base(item, type, linkedResponsibility)
        {
        }

        /// <summary>
        /// Creates an entry without a type or linked person, as CreateNewItem does for a new row.
        /// </summary>
        public VertragResponsibilityViewModel(VerträgeZuständigkeiten item)
            : base(item, null, null)
        {
        }

        /// <summary>
        /// Plain properties filled from the entity by ReadValues; only PersonId and
        /// IstVertragsbestandteil are written back.
        /// </summary>
        public int VertragVersion { get; set; }
        public int VertragVertragsNr { get; set; }
        public int? PersonId { get; set; }
        public bool IstVertragsbestandteil { get; set; }

        public override void ReadValues(VerträgeZuständigkeiten Item)
        {
            base.ReadValues(Item);
            this.VertragVersion = Item.VertragVersion;
            this.VertragVertragsNr = Item.VertragVertragsNr;
            this.IstVertragsbestandteil = Item.Vertragsbestandteil;
            this.PersonId = Item.PersonID;
        }
        /// <summary>
        /// Each field is assigned only when it differs from the entity's value, and the contract
        /// keys are never written back.
        /// </summary>
        public override void WriteValues(VerträgeZuständigkeiten Item)
        {
            base.WriteValues(Item);
            if (!object.Equals(Item.PersonID, this.PersonId))
            {
                Item.PersonID = this.PersonId;
            }
            if(!object.Equals(Item.Vertragsbestandteil, this.IstVertragsbestandteil))
            {
                Item.Vertragsbestandteil = this.IstVertragsbestandteil;
            }
        }
        /// <summary>
        /// This overload does not call base.WriteValues and handles only Bezeichnung, PersonID and
        /// Vertragsbestandteil. For each difference it logs the old and new value before assigning,
        /// e.g. PersonID 5 changed to 8 logs "(5 - 8)", and a null shows as an empty string.
        /// </summary>
        public void WriteValues(VerträgeZuständigkeiten Item, Action<string> addLogEntry)
        {           
            if (!object.Equals(Item.Bezeichnung, this.Bezeichnung))
            {
                addLogEntry($"Zuständigkeit ID: {this.Id} - Die Bezeichnung wurde geändert ({Item.Bezeichnung} - {this.Bezeichnung})");
                Item.Bezeichnung = this.Bezeichnung;
            }
            if (!object.Equals(Item.PersonID, this.PersonId))
            {
                addLogEntry($"Zuständigkeit ID: {this.Id} - Die zuständige Person wurde geändert ({Item.PersonID} - {this.PersonId})");
                Item.PersonID = this.PersonId;
            }
            if (!object.Equals(Item.Vertragsbestandteil, this.IstVertragsbestandteil))
            {
                // The log text depends on the new value: true reads as added to the contract,
                // false as removed.
                if (this.IstVertragsbestandteil)
                {
                    addLogEntry($"Zuständigkeit ID: {this.Id} - Die Zuständigkeit wurde als Vertragsbestandteil hinzugefügt.");
                }
                else
                {
                    addLogEntry($"Zuständigkeit ID: {this.Id} - Die Zuständigkeit wurde als Vertragsbestandteil entfernt.");
                }
                Item.Vertragsbestandteil = this.IstVertragsbestandteil;
            }            
        }
    }
}
