/*
 * Two view models for editing contribution entries. BeitragsstrukturViewModel holds the list of
 * BeitragViewModel entries, the selected entry, the available Beitragsmerkmal strings and the
 * available groups. Each BeitragViewModel wraps one Beiträge entity and writes most property
 * changes straight through to it, raising change notifications. Group conditions take a separate
 * path: Initialize snapshots the available groups, and ReadBeiträgeProperties maps the stored
 * group IDs onto them. WriteBeiträgeProperties turns the selection back into IDs, so Initialize
 * must run before it. Both classes override ChangeTrackingEnabled to return false.
 */
#region Using

using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Raldero.Types;
using Raldero.Types.Enums;
using seltania.controlsWPF.ValueConverter;

#endregion Using

namespace Priletra.life {
    #region BeitragsstrukturViewModel
    /// <summary>
    /// Container for the whole contribution list; its setters replace values and raise one change
    /// notification each.
    /// </summary>
    public class BeitragsstrukturViewModel : ViewModelBase {
        private ObservableCollection<BeitragViewModel> _Beitragsstruktur = new ObservableCollection<BeitragViewModel>();
        private BasePage _ParentPage;
        private BeitragViewModel _SelectedEntry;
        private IEnumerable<string> _Beitragsmerkmale;
        private IEnumerable<GruppeViewModel> _AvailableGroups;

        /// <summary>
        /// Keeps a reference to the hosting page; nothing else in this class reads it.
        /// </summary>
        public void SetParentPage(BasePage Page) {
            _ParentPage = Page;
        }

        /// <summary>
        /// Replacing the collection raises a notification, while adding to or removing from the
        /// existing collection is reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<BeitragViewModel> Beitragsstruktur { get { return _Beitragsstruktur; } set { _Beitragsstruktur = value; Changed(nameof(Beitragsstruktur)); } }
        public BeitragViewModel SelectedEntry { get { return _SelectedEntry; } set { _SelectedEntry = value; Changed(nameof(SelectedEntry)); } }
        public IEnumerable<string> Beitragsmerkmale { get { return _Beitragsmerkmale; } set { _Beitragsmerkmale = value; Changed(nameof(Beitragsmerkmale)); } }
        public IEnumerable<GruppeViewModel> AvailableGroups { get { return _AvailableGroups; } set { _AvailableGroups = value; Changed(nameof(AvailableGroups)); } }

        protected override bool ChangeTrackingEnabled { get { return false; } }
    }
    #endregion BeitragsstrukturViewModel

    #region BeitragViewModel
    /// <summary>
    /// Editable wrapper around one Beiträge entity; most setters write to the entity immediately
    /// rather than buffering.
    /// </summary>
    public class BeitragViewModel : ViewModelBase {
        private Beiträge _DbEntryBeitrag;
        private List<GruppeViewModel> _AvailableGroups;
        /// <summary>
        /// Starts empty, so SelectedGroups is non-null even when no group IDs are stored.
        /// </summary>
        private List<object> _SelectedGroups = new List<object>();
        /// <summary>
        /// Assigned only in ReadBeiträgeProperties; WriteBeiträgeProperties dereferences it, so it
        /// throws until a read has happened.
        /// </summary>
        private BeiträgeEnhancedProperties Properties;

        public BeitragViewModel(Beiträge DbEntry) {
            DbEntryBeitrag = DbEntry;
        }

        #region Methods
        /// <summary>
        /// ToList takes a fixed snapshot, and it must be set before ReadBeiträgeProperties, which
        /// filters this list.
        /// </summary>
        internal void Initialize(IEnumerable<GruppeViewModel> AvailableGroups) {
            this.AvailableGroups = AvailableGroups.ToList();
            ReadBeiträgeProperties();
        }
        #endregion Methods

        #region Properties
        /// <summary>
        /// Example: stored IDs [3, 7] and available groups with IDs 1, 3, 5 select only group 3. ID
        /// 7 is dropped because no available group has it. When no IDs are stored, SelectedGroups
        /// keeps its current value.
        /// </summary>
        internal void ReadBeiträgeProperties() {
            Properties = DbEntryBeitrag.EnhancedProps;

            if ( Properties.ConditionGroupIds != null ) { 
                SelectedGroups = AvailableGroups
                    .Where(x => Properties.ConditionGroupIds.Contains(x.ID))
                    .OfType<object>()
                    .ToList();
            }
        }

        /// <summary>
        /// Reverse of ReadBeiträgeProperties. Items that are not GruppeViewModel are skipped by
        /// OfType, an empty selection stores an empty array, and a null selection stores null.
        /// </summary>
        internal void WriteBeiträgeProperties() 
        {
            if (SelectedGroups == null)
            {
                Properties.ConditionGroupIds = null;
            }
            else
            {
                Properties.ConditionGroupIds = SelectedGroups
                    .OfType<GruppeViewModel>()
                    .Select(x=>x.ID).ToArray();
            }
            // Writes the updated enhanced properties back onto the entity; changing
            // ConditionGroupIds alone does not reach the entity.
            PropertyManager.SetPropertyString(this.DbEntryBeitrag, Properties);
        }
        #endregion Properties

        #region Database Relevant Properties

        public Beiträge DbEntryBeitrag { get { return _DbEntryBeitrag; } set { _DbEntryBeitrag = value; Changed(nameof(DbEntryBeitrag)); } }

        public String Bezeichnung { get { return DbEntryBeitrag.Bezeichnung; } set { DbEntryBeitrag.Bezeichnung = value; Changed(nameof(Bezeichnung)); } }
        public String Zweck { get { return DbEntryBeitrag.Zweck; } set { DbEntryBeitrag.Zweck = value; Changed(nameof(Zweck)); } }

        public ZeitraumType Gültigkeitszeitraum { get { return DbEntryBeitrag.Gültigkeitszeitraum; } set { DbEntryBeitrag.Gültigkeitszeitraum = value; Changed(nameof(Gültigkeitszeitraum)); } }

        /// <summary>
        /// The age, membership-type and Merkmal setters also notify Bedingungen, because that
        /// summary text is derived from them.
        /// </summary>
        public Int32? AlterVon { get { return DbEntryBeitrag.BedingungAlterVon; } set { DbEntryBeitrag.BedingungAlterVon = value; Changed(nameof(AlterVon)); Changed(nameof(Bedingungen)); } }
        public Int32? AlterBis { get { return DbEntryBeitrag.BedingungAlterBis; } set { DbEntryBeitrag.BedingungAlterBis = value; Changed(nameof(AlterBis)); Changed(nameof(Bedingungen)); } }

        public Mitgliedschaftsarten? Mitgliedschaftsart { 
            get { return (Mitgliedschaftsarten?)DbEntryBeitrag.BedingungMitgliedschaftsart; } 
            set { DbEntryBeitrag.BedingungMitgliedschaftsart = (Int32?)value; Changed(nameof(Mitgliedschaftsart)); Changed(nameof(Bedingungen)); } }

        public String Merkmal { get { return DbEntryBeitrag.BedingungMerkmal; } set { DbEntryBeitrag.BedingungMerkmal = value; Changed(nameof(Merkmal)); Changed(nameof(Bedingungen)); } }
        /// <summary>
        /// This setter raises a change only for Bedingungen.
        /// </summary>
        public Int32? GruppeID { get { return DbEntryBeitrag.BedingungGruppeID; } set { DbEntryBeitrag.BedingungGruppeID = value; Changed(nameof(Bedingungen)); } }

        public List<object> SelectedGroups { get { return _SelectedGroups; } set { _SelectedGroups = value; Changed(nameof(SelectedGroups)); } }
        public List<GruppeViewModel> AvailableGroups { get { return _AvailableGroups; } set { _AvailableGroups = value; Changed(nameof(AvailableGroups)); } }

        /// <summary>
        /// A null amount on the entity reads as 0, while the setter always stores a non-null value.
        /// </summary>
        public Decimal Betrag { get { return DbEntryBeitrag.Betrag ?? 0; } set { DbEntryBeitrag.Betrag = value; Changed(nameof(Betrag)); } }
        public ZeitraumEinheiten Intervall { get { return (ZeitraumEinheiten)DbEntryBeitrag.Intervall; } set { DbEntryBeitrag.Intervall = (Int32)value; Changed(nameof(Intervall)); } }
        /// <summary>
        /// Maps the interval unit to a German per-unit label, and any unit not listed yields "???".
        /// The property raises no notification of its own when Intervall changes.
        /// </summary>
        public String IntervallText {
            get {
                switch(Intervall) {
                    case ZeitraumEinheiten.Halbjahr:
                        return "pro Halbjahr";
                    case ZeitraumEinheiten.Jahr:
                        return "pro Jahr";
                    case ZeitraumEinheiten.Quartal:
                        return "pro Quartal";
                    case ZeitraumEinheiten.Monate:
                        return "pro Monat";
                    case ZeitraumEinheiten.Woche:
                        return "pro Woche";
                    case ZeitraumEinheiten.Tage:
                        return "pro Tag";
                    case ZeitraumEinheiten.Stunden:
                        return "pro Stunde";
                    case ZeitraumEinheiten.Minuten:
                        return "pro Minute";
                default:
                        return "???";
                }
            }
        }
        public ZeitraumEinheiten AnteilIntervall { get { return (ZeitraumEinheiten)DbEntryBeitrag.AnteilIntervall; } set { DbEntryBeitrag.AnteilIntervall = (Int32)value; Changed(nameof(AnteilIntervall)); } }

        public Int32? Konto { get { return DbEntryBeitrag.Konto; } set { DbEntryBeitrag.Konto = value; Changed(nameof(Konto)); } }
        public Int32? Buchungsschlüssel { get { return DbEntryBeitrag.Buchungsschlüssel; } set { DbEntryBeitrag.Buchungsschlüssel = value; Changed(nameof(Buchungsschlüssel)); } }

        public Boolean Zusatzbeitrag { get { return DbEntryBeitrag.BedingungZusatzbeitrag ?? false; } set { DbEntryBeitrag.BedingungZusatzbeitrag = value; Changed(nameof(Zusatzbeitrag)); } }

        /// <summary>
        /// Writes only when the value actually changes. Archiving stamps the current time and the
        /// acronym of MainModule.ActUser, while unarchiving leaves the earlier date and user in
        /// place. The notification is raised even when nothing changed.
        /// </summary>
        public Boolean IstArchiviert { get { return DbEntryBeitrag.TechDaten.Archiviert; } set {
                if (DbEntryBeitrag.TechDaten.Archiviert != value) {
                    DbEntryBeitrag.TechDaten.Archiviert = value;
                    if (DbEntryBeitrag.TechDaten.Archiviert) {
                        DbEntryBeitrag.TechDaten.ArchiviertDatum = DateTime.Now;
                        DbEntryBeitrag.TechDaten.ArchiviertUser = MainModule.ActUser.Acronym;
                    }
                }
                Changed(nameof(IstArchiviert)); } }
        #endregion Database Relevant Properties

        #region Readonly Properties
        /// <summary>
        /// Human-readable summary of the conditions. Example: no membership type, AlterVon 18, no
        /// AlterBis, empty Merkmal and no Zusatzbeitrag give "Mitglieder im Alter ab 18, ohne
        /// Beitragsmerkmal". With neither a type nor an age limit, the text starts with a space: "
        /// ohne Altersbeschränkung".
        /// </summary>
        public String Bedingungen {
            get { 
                String Result = "";
                // Uses the description attribute text of the enum value as the leading noun
                // instead of "Mitglieder".
                if (Mitgliedschaftsart != null) { Result += EnumToDiscriptionAttributeConverter.Instance.Convert(Mitgliedschaftsart, null, typeof(Mitgliedschaftsarten), null).ToString(); }
                else if (AlterVon != null || AlterBis != null) { Result += "Mitglieder"; }

                if (AlterVon != null && AlterBis != null) {
                    Result += $" im Alter zwischen {AlterVon.Value} und {AlterBis.Value}";
                }
                else if (AlterVon != null) {
                    Result += $" im Alter ab {AlterVon.Value}";
                }
                else if (AlterBis != null) {
                    Result += $" im Alter bis {AlterBis.Value}";
                }
                else {
                    Result += $" ohne Altersbeschränkung";
                }

                if (!String.IsNullOrEmpty(Merkmal)) {
                    Result += $", mit dem Beitragsmerkmal \"{Merkmal}\"";
                } else {
                    Result += ", ohne Beitragsmerkmal";
                }
                if (Zusatzbeitrag) {
                    Result += ", hat Zusatzbeitrag aktiviert";
                }
                // The group name is appended only when both the ID and the loaded Gruppe entity
                // are present.
                if (DbEntryBeitrag.BedingungGruppeID != null && DbEntryBeitrag.Gruppe != null) {
                    Result += ", aus der Gruppe \"" + DbEntryBeitrag.Gruppe.Bezeichnung + "\"";
                }
                // Strips any trailing semicolons and spaces from the assembled text.
                return Result.TrimEnd("; ".ToCharArray());
            }
        }

        protected override bool ChangeTrackingEnabled {
            get { return false; }
        }
        #endregion Readonly Properties
    }
    #endregion BeitragViewModel
}
