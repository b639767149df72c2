/*
 * Edits one ISchuldaten record and lets its kind be switched among three concrete view models. The
 * constructor builds a label-to-instance map. The passed object sits under its own kind, and the
 * others get new instances that carry over TechDaten and SchuldatenTeilnehmerID. StartDaten keeps
 * the original object, so its type can be compared with the current one. Setting Schuldaten fires
 * OnSchuldatenTypeChanged, which fills the new record from the previous one. EditSource opens a
 * dialog whose result refreshes the qualification list and sets SchulabschlussID.
 */
using Priletra.life.Content.Personen.SchuleBeruf.Models;
using Priletra.life.Enumerations;


namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
    /// <summary>
    /// Das SchulbesucheEditViewModel ist eine tiefgehende Wrapperklasse für Schuldaten Datenbankobjekte
    /// Für die Datenbankobjekte werden Verfügbarkeitsregeln, Gültigkeitsregeln implementiert
    /// </summary>
    public class SchulbesucheEditViewModel : Raldero.Components.UI.ViewModelBase
    {
        public SchulbesucheEditViewModel(ISchuldaten Schuldaten, bool isNewItem)
        {
            IsTypeChangeable = isNewItem;
            InitializeSchuldatenTypes(Schuldaten);
            StartDaten = Schuldaten;
            // Single compares by reference, so it returns the passed object itself. It throws if
            // its exact type matches none of the three mapped kinds.
            var schuldaten_new = SchuldatenTypes.Single(x => x.Value == Schuldaten).Value;
            Schuldaten = schuldaten_new;
            // On this first assignment, the callback gets a null oldValue and returns early, so
            // nothing is copied.
            this.Schuldaten = Schuldaten;
            SchulabschlüsseVS = Listings.Schulabschlüsse;
        }

        /// <summary>
        /// Die ursprünglichen Stammdaten der Schulzeit
        /// </summary>
        public ISchuldaten StartDaten
        {
            get { return GetValue<ISchuldaten>(); }
            private set { SetValue(value); }
        }

        public Dictionary<string, ISchuldaten> SchuldatenTypes { get; set; }

        public bool TypeChanged
        {
            // TypeChanged and SchuldatenTypeChanged make the same exact-runtime-type comparison.
            get { return StartDaten.GetType() != Schuldaten.GetType(); }
        }

        public bool IsTypeChangeable { get; private set; }

        public IEnumerable<Listings.Schulabschluss> SchulabschlüsseVS
        {
            get { return GetValue<IEnumerable<Listings.Schulabschluss>>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Die geänderten Stammdaten der Schulzeit
        /// </summary>
        public ISchuldaten Schuldaten
        {
            get { return GetValue<ISchuldaten>(); }
            // The callback receives the previous object and writes into Schuldaten, so it relies
            // on the getter already returning the new one.
            set { SetValue(value, OnSchuldatenTypeChanged); }
        }

        public bool SchuldatenTypeChanged
        {
            get { return Schuldaten.GetType() != StartDaten.GetType(); }
        }

        protected override bool ChangeTrackingEnabled
        {
            get { return true; }
        }

        #region Regeln

        #region On_xxx_XXX_Changed

        private void OnSchuldatenTypeChanged(ISchuldaten oldValue)
        {
            if (oldValue == null)
            {
                return;
            }
            // Nine shared fields are carried over, including display values such as
            // SchulabschlussBezeichnung and Institut alongside their IDs, so switching kind keeps
            // what was entered.
            Schuldaten.SchulabschlussBezeichnung = oldValue.SchulabschlussBezeichnung;
            Schuldaten.SchulabschlussID = oldValue.SchulabschlussID;
            Schuldaten.Abschlussdatum = oldValue.Abschlussdatum;
            Schuldaten.Bezeichnung = oldValue.Bezeichnung;
            Schuldaten.Institut = oldValue.Institut;
            Schuldaten.InstitutID = oldValue.InstitutID;
            Schuldaten.Status = oldValue.Status;
            Schuldaten.Bemerkungen = oldValue.Bemerkungen;
            Schuldaten.Zeitraum = oldValue.Zeitraum;
        }

        #endregion

        private void InitializeSchuldatenTypes(ISchuldaten Schuldaten)
        {
            // Exact GetType equality decides reuse, so a subclass of one of these view models
            // would get a new instance rather than being reused.
            var SchuldatenTypes = new Dictionary<string, ISchuldaten>()
            {
                {"Allgemeinbildende Schule", Schuldaten.GetType() == typeof(SchuldatenAllgemeinViewModel)?Schuldaten:new SchuldatenAllgemeinViewModel(){ TechDaten=Schuldaten.TechDaten,SchuldatenTeilnehmerID=Schuldaten.SchuldatenTeilnehmerID}},
                {"(Fach-) Hochschule", Schuldaten.GetType() == typeof(SchuldatenAkademischViewModel)?Schuldaten:new SchuldatenAkademischViewModel(){ TechDaten=Schuldaten.TechDaten,SchuldatenTeilnehmerID=Schuldaten.SchuldatenTeilnehmerID}},
                {"Berufsschule", Schuldaten.GetType() == typeof(SchuldatenBeruflichViewModel)?Schuldaten:new SchuldatenBeruflichViewModel(){ TechDaten=Schuldaten.TechDaten,SchuldatenTeilnehmerID=Schuldaten.SchuldatenTeilnehmerID}}
            };
            this.SchuldatenTypes = SchuldatenTypes;
        }

        #endregion

        #region Edit Source

        internal void EditSource()
        {
            Dialog.ShowSelectDialog<int?>(typeof(SchulabschlüssePage), "Schulabschluss wählen", o => GetSource(o));
        }

        /// <summary>
        /// A null result means no selection, and nothing changes. Otherwise the cache is cleared so
        /// the list is rebuilt, and the chosen ID is set on whatever kind Schuldaten currently is.
        /// </summary>
        private void GetSource(int? ReturnValue)
        {
            if (ReturnValue == null)
            {
                return;
            }
            Listings.ClearCache(CachedListToClear.Schulabschlüsse);
            SchulabschlüsseVS = Listings.Schulabschlüsse;
            Schuldaten.SchulabschlussID = ReturnValue;
        }

        #endregion
    }
}
