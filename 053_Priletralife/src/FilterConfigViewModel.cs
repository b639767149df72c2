using Raldero.Components.UI;
using System;
using System.Windows;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;

namespace Priletra.life
{
    /// <summary>
    /// Viewmodel zur Konfiguration von Filtern in Formularen.
    /// </summary>
    public class FilterConfigViewModel : ViewModelBase
    {
        #region Member

        /// <summary>
        /// Der Filter, der konfiguriert wird
        /// </summary>
        internal readonly Type _FilterType;

        /// <summary>
        /// Sollen globale Filter konfiguriert werden?
        /// </summary>
        internal readonly bool _IsGlobalFilter;

        #endregion

        #region Properties

        /// <summary>
        /// Property um zu erkennen, ob der Benutzer globaler Administrator ist.
        /// </summary>
        public bool IsGlobalAdmin => IdentityManager.User.IsGlobalAdmin;

        /// <summary>
        /// Property zur Anzeige des Zugriffshinweises.
        /// </summary>
        public string ZugriffText =>
            !IsGlobalAdmin
                ? "ACHTUNG: Der Mandantenzugriff kann nur vom globalen Administrator geändert werden."
                : "ACHTUNG: Diese Funktion stellt die Kontakte in diesem Adressbuch für alle Mandanten frei zur Verfügung, eine detailliertere Differenzierung ist über die Berechtigungen möglich.";

        /// <summary>
        /// Die Einträge in der ComboBox zur Auswahl eines Kategorie.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<CommonEntityBase> Einträge { get; set; } = new System.Collections.ObjectModel.ObservableCollection<CommonEntityBase>();

        /// <summary>
        /// Erstellt ein neues ViewModel zur Konfiguration von globalen oder benutzerdifinierten Filtern.
        /// </summary>
        /// <param name="FilterType">Der zu konfigurierende Filtertyp z.B. Kontaktefilter.</param>
        /// <param name="GlobalFilter">Globaler Filter/Kategorie ja/nein</param>
        public FilterConfigViewModel(Type FilterType, bool GlobalFilter)
        {
            // The filter type decides which category names, captions and visibility properties
            // apply; any type not listed yields the generic "Kategorie" wording.
            this._FilterType = FilterType;
            this._IsGlobalFilter = GlobalFilter;
        }

        /// <summary>
        /// Ist ein Kontaktefilter?
        /// </summary>
        public bool IsKontakteFilter => this._FilterType == typeof(Kontaktefilter);

        /// <summary>
        /// Soll in jedem Mandanten der Filter sichtbar sein?
        /// </summary>
        public bool EveryMandant
        {
            get
            {
                // With no selection the flag reads false, so the checkbox shows unchecked rather
                // than throwing.
                if (SelectedEntry != null)
                {
                    // Only address book filters carry a tenant scope here; for every other entry
                    // type the flag stays false and the setter changes nothing.
                    if (SelectedEntry is Kontaktefilter)
                        return ((Kontaktefilter)SelectedEntry).MandantID == null;
                }

                return false;
            }
            set
            {
                if (SelectedEntry != null)
                {
                    if (SelectedEntry is Kontaktefilter)
                        ((Kontaktefilter)SelectedEntry).MandantID = (value ? (int?)null : IdentityManager.ClientId); 
                }

                // Raised even when no entry was changed, so the bound control re-reads the actual
                // value.
                Changed("EveryMandant");
            }
        }

        /// <summary>
        /// Gibt die Sichtbarkeit der Kontaktefilter Controls zurück.
        /// </summary>
        public Visibility KontakteFilterVisibility => this.IsKontakteFilter ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Ist ein Vorgangsfilter?
        /// </summary>
        public bool IsVorgängeFilter => this._FilterType == typeof(Vorgangsfilter);

        /// <summary>
        /// Gibt die Sichtbarkeit der Vorgangsfilter Controls zurück.
        /// </summary>
        public Visibility VorgängeFilterVisibility =>
            this.IsVorgängeFilter ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Ist ein Markierung (<see cref="EntryCategories"/>)?
        /// </summary>
        public bool IsMarkierung => this._FilterType == typeof(EntryCategories);

        /// <summary>
        /// Gibt die Sichtbarkeit der Markierung Controls zurück.
        /// </summary>
        public Visibility MarkierungFilterVisibility =>
            this.IsMarkierung ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Gibt die Sichtbarkeit des SharingStackPanels im Markierungs-Tab zurück.
        /// </summary>
        public Visibility NichtMarkierungFilterVisibility =>
            this.IsMarkierung ? Visibility.Collapsed : Visibility.Visible;

        /// <summary>
        /// Der ausgewählte Eintrag.
        /// </summary>
        public CommonEntityBase SelectedEntry
        {
            get
            {
                return this._SelectedEntry;
            }
            set
            {
                // Changing the selection also changes the tenant flag and the tab visibility, so
                // both are re-announced here.
                this._SelectedEntry = value;
                this.Changed("SelectedEntry");
                this.Changed("EveryMandant");
                this.Changed("SelectedEntryVisibility");
            }
        }
        private CommonEntityBase _SelectedEntry;

        /// <summary>
        /// Gibt die Sichtbarkeit des TabControl in Abhängikeit vom <see cref="SelectedEntry"/>-Objekt zurück.
        /// </summary>
        public Visibility SelectedEntryVisibility =>
            this.SelectedEntry != null ? Visibility.Visible : Visibility.Hidden;

        /// <summary>
        /// Der Bezeichner der Kategorie im Singular zurück.
        /// </summary>
        public string CategoryNameSingular
        {
            get
            {
                Type filterType = this._FilterType;
                // Each filter type must be listed in both the singular and the plural property, or
                // the captions will mix specific and generic wording.
                if (filterType == typeof(Kontaktefilter))
                    return "Adressbuch";
                if (filterType == typeof(Teilnehmerfilter))
                    return "Teilnehmergruppe";
                if (filterType == typeof(Vorgangsfilter))
                    return "Vorgangskategorie";
                if (filterType == typeof(Bausteinfilter))
                    return "Berichtsmodulkategorie";
                if (filterType == typeof(EntryCategories))
                    return "Markierung";

                return "Kategorie";
            }
        }

        /// <summary>
        /// Der Bezeichner der Kategorie im Plural zurück.
        /// </summary>
        public string CategoryNamePlural
        {
            get
            {
                Type filterType = this._FilterType;
                if (filterType == typeof(Kontaktefilter))
                    return "Adressbücher";
                if (filterType == typeof(Teilnehmerfilter))
                    return "Teilnehmergruppen";
                if (filterType == typeof(Vorgangsfilter))
                    return "Vorgangskategorien";
                if (filterType == typeof(Bausteinfilter))
                    return "Berichtsmodulkategorien";
                if (filterType == typeof(EntryCategories))
                    return "Markierungen";

                return "Kategorien";
            }
        }

        /// <summary>
        /// Die Caption für den Hinzufügen-Button für neue Kategorien.
        /// </summary>
        public string CategoryAddCaption => CategoryNameSingular + " hinzufügen";

        /// <summary>
        /// Die Caption für den Löschen-Button für neue Kategorien.
        /// </summary>
        public string CategoryDeleteCaption => CategoryNameSingular + " löschen";

        /// <summary>
        /// Das Änderungstracking soll <b>nicht</b> aktiv sein.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
        #endregion
    }
}
