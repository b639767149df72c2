/*
 * Edits one IBerufsdaten record and lets its kind be switched among four concrete view models. The
 * constructor builds a label-to-instance map. The passed object sits under its own kind, and the
 * other kinds get new instances that carry over its TechDaten and BerufsdatenTeilnehmerID.
 * Assigning another of those instances to Berufsdaten copies Bemerkungen and Zeitraum from the
 * outgoing record. StartDaten keeps the object passed in, so TypeChanged can compare kinds.
 * EditSource opens a selection dialog whose result refreshes the qualification list and, for
 * Ausbildung records only, stores the chosen ID.
 */
using Ql;

using Priletra.life.Content.Personen.SchuleBeruf.Models;
using Priletra.life.Enumerations;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
    /// <summary>
    /// Das AusbildungenEditViewModel ist eine tiefgehende Wrapperklasse für Berufsdaten Datenbankobjekte
    /// Für die Datenbankobjekte werden Verfügbarkeitsregeln, Gültigkeitsregeln implementiert
    /// </summary>
    public class AusbildungenEditViewModel : Raldero.Components.UI.ViewModelBase
    {
        public AusbildungenEditViewModel(IBerufsdaten Berufsdaten, bool isNewItem)
        {
            // Set only here from isNewItem; the private setter is not used anywhere else in this
            // class.
            IsTypeChangeable = isNewItem;
            InitializeBerufsdatenTypes(Berufsdaten);
            StartDaten = Berufsdaten;
            // Single compares by reference, so it returns the entry holding the passed object
            // itself. It throws if the object's exact runtime type is none of the four mapped
            // kinds, because then no entry is that object.
            var schuldaten_new = BerufsdatenTypes.Single(x => x.Value == Berufsdaten).Value;
            Berufsdaten = schuldaten_new;
            // Berufsdaten is still null here, so the setter skips OnBerufsdatenTypeChanged and
            // nothing is copied on this first assignment.
            this.Berufsdaten = Berufsdaten;
            SchulabschlüsseVS = Listings.Schulabschlüsse;
        }

        /// <summary>
        /// Die ursprünglichen Berufsdaten
        /// </summary>
        public IBerufsdaten StartDaten
        {
            get { return GetValue<IBerufsdaten>(); }
            private set { SetValue(value); }
        }

        public Dictionary<string, IBerufsdaten> BerufsdatenTypes { get; set; }

        public bool TypeChanged
        {
            // Compares exact runtime types, so picking a different instance of the same kind does
            // not count as a change.
            get { return StartDaten.GetType() != Berufsdaten.GetType(); }
        }

        public bool IsTypeChangeable { get; private set; }
        /// <summary>
        /// Die geänderten Berufsdaten
        /// </summary>
        public IBerufsdaten Berufsdaten
        {
            get { return GetValue<IBerufsdaten>(); }
            set
            {
                // The copy runs before SetValue, while the getter still returns the old object, so
                // the outgoing record's values reach the incoming one.
                if (Berufsdaten != null)
                {
                    OnBerufsdatenTypeChanged(Berufsdaten, value);
                }
                SetValue(value);
            }
        }

        public IEnumerable<Listings.Schulabschluss> SchulabschlüsseVS
        {
            get { return GetValue<IEnumerable<Listings.Schulabschluss>>(); }
            private set { SetValue(value); }
        }


        protected override bool ChangeTrackingEnabled
        {
            get { return true; }
        }

        #region 

        private void OnBerufsdatenTypeChanged(IBerufsdaten oldValue, IBerufsdaten newValue)
        {
            // Only Bemerkungen and Zeitraum carry across a kind switch; kind-specific fields of
            // the new instance keep whatever they held before.
            newValue.Bemerkungen = oldValue.Bemerkungen;
            newValue.Zeitraum = oldValue.Zeitraum;
        }

        private void InitializeBerufsdatenTypes(IBerufsdaten Berufsdaten)
        {
            var BerufsdatenTypes = new Dictionary<string, IBerufsdaten>()
            {
                {"Berufliches Praktikum", Berufsdaten.GetType() == typeof(BerufsdatenPraktikumViewModel)?Berufsdaten:new BerufsdatenPraktikumViewModel(){ TechDaten=Berufsdaten.TechDaten,BerufsdatenTeilnehmerID=Berufsdaten.BerufsdatenTeilnehmerID}},
                {"Ausbildung", Berufsdaten.GetType() == typeof(BerufsdatenAusbildungViewModel)?Berufsdaten:new BerufsdatenAusbildungViewModel(){ TechDaten=Berufsdaten.TechDaten,BerufsdatenTeilnehmerID=Berufsdaten.BerufsdatenTeilnehmerID}},
                {"Weitere Qualifikation", Berufsdaten.GetType() == typeof(BerufsdatenQualifikationViewModel)?Berufsdaten:new BerufsdatenQualifikationViewModel(){ TechDaten=Berufsdaten.TechDaten,BerufsdatenTeilnehmerID=Berufsdaten.BerufsdatenTeilnehmerID}},
                {"Beruflicher Werdegang", Berufsdaten.GetType() == typeof(BerufsdatenWerdegangViewModel)?Berufsdaten:new BerufsdatenWerdegangViewModel(){ TechDaten=Berufsdaten.TechDaten,BerufsdatenTeilnehmerID=Berufsdaten.BerufsdatenTeilnehmerID}}
            };
            this.BerufsdatenTypes = BerufsdatenTypes;
        }
        #endregion

        #region Edit Source

        internal void EditSource()
        {
            Dialog.ShowSelectDialog<int?>(typeof(SchulabschlüssePage), "Schulabschluss wählen", GetSource);
        }

        /// <summary>
        /// A null result means no selection was made, and nothing changes. Otherwise the cache is
        /// cleared before reading, so SchulabschlüsseVS is rebuilt rather than served from the
        /// cache.
        /// </summary>
        private void GetSource(int? ReturnValue)
        {
            if (ReturnValue == null)
            {
                return;
            }
            Listings.ClearCache(CachedListToClear.Schulabschlüsse);
            SchulabschlüsseVS = Listings.Schulabschlüsse;
            // Only an Ausbildung record takes the chosen ID, as AkademischerAbschlussID. For the
            // other three kinds, the selection only refreshes the list.
            switch (Berufsdaten)
            {
                case BerufsdatenAusbildungViewModel ausbildung:
                    ausbildung.AkademischerAbschlussID = ReturnValue;
                    break;
            }
        }

        #endregion
    }
}
