/*
 * Edits one Beendigungsgruende entity through change-tracked properties: ReadValues copies the
 * entity's fields in and resets the tracker, and WriteValues copies the same fields back out.
 * Setters raise notifications for the values computed from them, such as visibilities and flags.
 * MandantID is tied to the current client through IsClientIndependent and through setting
 * AuftragID. Obsolete, note and the display strings such as Mandant or Auftrag live only in the
 * view model and never reach the entity.
 */
using Raldero.Infrastructure.Extensions;
using Raldero.Components.Extensions;
using Priletra.life;
using Priletra.life.Identity;
using Priletra.life.Managers.Auftrag;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Linq;

namespace Priletra.life.Options
{

    public class BeendigungsgrundViewModel : SingleDbDataItemViewModel<Beendigungsgruende>
    {
        #region Ctor
        public override bool SupportsTechDaten { get; } = true;


        public BeendigungsgrundViewModel()
            : base()
        {

        }

        /// <summary>
        /// Keeps the entity as OriginalItem and loads it; since ReadValues ends by resetting the
        /// tracker, a new instance starts with no pending changes.
        /// </summary>
        public BeendigungsgrundViewModel(Beendigungsgruende Item)
        {
            OriginalItem = Item;
            ReadValues(Item);
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            // Null parts concatenate as empty, e.g. Kuerzel "K1" with a null Bezeichnung gives
            // "K1: ".
            return Kuerzel + ": " + Bezeichnung;
        }

        public override void ReadValues(Beendigungsgruende Item)
        {
            // A null entity leaves every property as it was and skips the tracker reset.
            if (Item == null) return;
            Beschreibung = Item.Beschreibung;
            Bezeichnung = Item.Bezeichnung;
            AbschnittID = Item.AbschnittID;
            MandantID = Item.MandantID;
            AuftragID = Item.AuftragID;
            AuftragstypID = Item.AuftragstypID;
            ID = Item.ID;
            Kuerzel = Item.Kuerzel;
            TypEmaw = Item.TypEmaw;
            IstUnbestimmt = Item.IstUnbestimmt;
            Reihenfolge = Item.Reihenfolge;
            TechDaten = Item.TechDaten;
            // Reset after all assignments so that loading counts as the baseline, not as edits.
            ResetChangeTracker();
        }

        public override void WriteValues(Beendigungsgruende Item)
        {
            // There is no null guard here, so Item must be non-null; WriteValue receives the
            // view-model value, the entity's current value and a setter for the entity field.
            WriteValue(AuftragID, Item.AuftragID, v => Item.AuftragID = v);
            WriteValue(AuftragstypID, Item.AuftragstypID, v => Item.AuftragstypID = v);
            WriteValue(Beschreibung, Item.Beschreibung, v => Item.Beschreibung = v);
            WriteValue(Bezeichnung, Item.Bezeichnung, v => Item.Bezeichnung = v);
            WriteValue(AbschnittID, Item.AbschnittID, v => Item.AbschnittID = v);
            WriteValue(ID, Item.ID, v => Item.ID = v);
            WriteValue(Kuerzel, Item.Kuerzel, v => Item.Kuerzel = v);
            WriteValue(MandantID, Item.MandantID, v => Item.MandantID = v);
            WriteValue(TypEmaw, Item.TypEmaw, v => Item.TypEmaw = v);
            WriteValue(IstUnbestimmt, Item.IstUnbestimmt, v => Item.IstUnbestimmt = v);
            WriteValue(Reihenfolge, Item.Reihenfolge, v => Item.Reihenfolge = v);
            // TechDaten goes through WriteTechDaten instead, with the entity's value first and the
            // view model's second.
            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        public override void RestoreOriginalValues()
        {
            base.RestoreOriginalValues();
            // Mandant text is rebuilt from MainModule.ActMandant whenever MandantID has a value,
            // whichever ID that is, and cleared otherwise.
            Mandant = MandantID.HasValue ? MainModule.ActMandant.Anzeigename : null;
        }
        #endregion


        #region Properties
        public int ID
        {
            get { return GetValue<Int32>("ID"); }
            set { SetValue<Int32>(value, "ID"); }
        }


        public Int32 Reihenfolge
        {
            get { return GetValue<int>("Reihenfolge"); }
            set { SetValue<int>(value, "Reihenfolge"); }
        }


        public bool IsObsolete
        {
            get { return GetValue<bool>("IsObsolete"); }
            // ObsoleteVisibility has no stored value, so it is raised here to refresh bindings.
            set { SetValue<bool>(value, () => { RaisePropertyChanged("ObsoleteVisibility"); }, "IsObsolete"); }
        }

        public Visibility ObsoleteVisibility
        {
            get { return IsObsolete.ToVisibility(); }
        }

        public string ObsoleteNote
        {
            get { return GetValue<string>("ObsoleteNote"); }
            set { SetValue<string>(value, "ObsoleteNote"); }
        }

        public bool HasNote
        {
            get { return GetValue<bool>("HasNote"); }
            // Same pattern as IsObsolete: refreshes the computed NoteVisibility.
            set { SetValue<bool>(value, () => { RaisePropertyChanged("NoteVisibility"); }, "HasNote"); }
        }

        public Visibility NoteVisibility
        {
            get { return HasNote.ToVisibility(); }
        }

        public string Note
        {
            get { return GetValue<string>("Note"); }
            set { SetValue<string>(value, "Note"); }
        }


        public string TypEmaw
        {
            get { return GetValue<string>("TypEmaw"); }
            set { SetValue<string>(value, () => { RaisePropertyChanged("IsEmawRelevant"); }, "TypEmaw"); }
        }

        public bool IstUnbestimmt
        {
            get { return GetValue<bool>("IstUnbestimmt"); }
            set { SetValue<bool>(value, "IstUnbestimmt"); }
        }

        public bool IsEmawRelevant
        {
            // IsNullOrEmpty, so a TypEmaw of " " still counts as relevant, unlike the whitespace
            // check in HasBeschreibung.
            get { return !String.IsNullOrEmpty(TypEmaw); }
        }

        [Required(ErrorMessage = "Eine Bezeichnung muss eingegeben werden.")]
        public string Bezeichnung
        {
            get { return GetValue<string>("Bezeichnung"); }
            set { SetValue<string>(value, "Bezeichnung"); }
        }

        [Required(ErrorMessage = "Das Kürzel muss eingegeben werden.")]
        public string Kuerzel
        {
            get { return GetValue<string>("Kuerzel"); }
            set { SetValue<string>(value, "Kuerzel"); }
        }


        public string Beschreibung
        {
            get { return GetValue<string>("Beschreibung"); }
            set { SetValue<string>(value, () => RaisePropertyChanged("HasBeschreibung"), "Beschreibung"); }
        }
        public bool HasBeschreibung
        {
            // A Beschreibung of only spaces counts as absent.
            get { return !String.IsNullOrWhiteSpace(Beschreibung); }
        }

        public int? MandantID
        {
            get { return GetValue<int?>("MandantID"); }
            // Refreshes IsClientIndependent, which is simply whether MandantID is null.
            set { SetValue<int?>(value, () => RaisePropertyChanged("IsClientIndependent"), "MandantID"); }
        }
        public bool IsClientIndependent
        {
            get { return MandantID.HasValue == false; }
            set
            {
                // True clears both the ID and its display text; the return keeps the false branch
                // from running.
                if (value)
                {
                    MandantID = null;
                    Mandant = null;
                    return;
                }
                // False ties the reason to the current client, overwriting any MandantID already
                // stored.
                MandantID = IdentityManager.ClientId;
                Mandant = MainModule.ActMandant.Anzeigename;
            }
        }


        public int? AuftragstypID
        {
            get { return GetValue <int?>("AuftragstypID"); }
            // Refreshes AuftragstypProxy, which is looked up from this ID.
            set { SetValue<int?>(value, () => RaisePropertyChanged("AuftragstypProxy"), "AuftragstypID"); }
        }

        public int? AuftragID
        {
            get { return GetValue<int?>("AuftragID"); }
            set { SetValue<int?>(value, AuftragIdChanged, "AuftragID"); }
        }

        void AuftragIdChanged()
        {
            // An Auftrag-bound reason is never left client-independent: setting an AuftragID while
            // MandantID is null assigns the current client ID, though the Mandant text is not set.
            // Clearing AuftragID leaves MandantID unchanged.
            if (AuftragID.HasValue)
            {
                if (MandantID.HasValue == false) MandantID = IdentityManager.ClientId;
            }
        }

        public int? AbschnittID
        {
            get { return GetValue<int?>("AbschnittID"); }
            set { SetValue<int?>(value, "AbschnittID"); }
        }


        public string Mandant
        {
            get { return GetValue<string>("Mandant"); }
            set { SetValue<string>(value, "Mandant"); }
        }
        public AuftraegeTypen AuftragstypProxy
        {
            get
            {
                // With no type ID there is no lookup; otherwise Single throws unless exactly one
                // listed Auftragstyp has that ID, e.g. ID 3 with no entry 3 raises an exception.
                if (AuftragstypID.HasValue == false) return null;

                return Enumerations.Listings.Auftragstypen.Single(a => a.ID == AuftragstypID.Value).DBEntry;
            }
        }

        public string Auftragstyp
        {
            // Like Auftrag and Abschnitt, a display string that ReadValues and WriteValues do not
            // touch.
            get { return GetValue<string>("Auftragstyp"); }
            set { SetValue<string>(value, "Auftragstyp"); }
        }


        public string Auftrag
        {
            get { return GetValue<string>("Auftrag"); }
            set { SetValue<string>(value, "Auftrag"); }
        }


        public string Abschnitt
        {
            get { return GetValue<string>("Abschnitt"); }
            set { SetValue<string>(value, "Abschnitt"); }
        }


        public TechDatenType TechDaten
        {
            // Copied by ReadValues and written back via WriteTechDaten.
            get { return GetValue<TechDatenType>("TechDaten"); }
            set { SetValue<TechDatenType>(value, "TechDaten"); }
        }
        #endregion
    }
}
