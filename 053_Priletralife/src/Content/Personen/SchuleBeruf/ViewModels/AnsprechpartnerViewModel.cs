/*
 * Wraps a KontakteAnsprechpartner entity as a view model whose values are only loaded, never
 * saved. Every property is a GetValue/SetValue pair with no change callback. ReadValues is the
 * only code here that fills them from the entity.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
    /// <summary>
    /// Read-only wrapper for a contact person. Its WriteValues does nothing, so edits made here are
    /// not written back to the entity.
    /// </summary>
    public class AnsprechpartnerViewModel : SingleDbDataItemViewModel<data.EntityClasses.KontakteAnsprechpartner>
    {
        public AnsprechpartnerViewModel(data.EntityClasses.KontakteAnsprechpartner DbItem) : base(DbItem)
        {
        }

        // Read-only: nothing is written back.
        public override void WriteValues(data.EntityClasses.KontakteAnsprechpartner Item) { }

        /// <summary>
        /// Returns true unconditionally; ReadValues always fills TechDaten from the entity to
        /// match.
        /// </summary>
        public override bool SupportsTechDaten
        {
            get
            {
                return true;
            }
        }

        public int ID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string Bemerkungen
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Ausweisnummer
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Geburtsort
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetValue(value);
            }
        }

        public string Geburtsname
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetValue(value);
            }
        }

        public string Abteilung
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetValue(value);
            }
        }

        public string Eigenschaften
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetValue(value);
            }
        }

        public NameType Name
        {
            get
            {
                return GetValue<NameType>();
            }
            set
            {
                SetValue(value);
            }
        }

        public bool IstStaatenlos
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue(value);
            }
        }

        public int? Geschlecht
        {
            get
            {
                return GetValue<int?>();
            }
            set
            {
                SetValue(value);
            }
        }

        public DateTime? Geburtsdatum
        {
            get
            {
                return GetValue<DateTime?>();
            }
            set
            {
                SetValue(value);
            }
        }

        public TechDatenType TechDaten
        {
            get
            {
                return GetValue<TechDatenType>();
            }
            set
            {
                SetValue(value);
            }
        }

        #region Interface ISupportsDataSources

        /// <summary>
        /// Copies each mapped column of the entity into the properties. No setter here has a change
        /// callback, so the order of these assignments does not matter.
        /// </summary>
        public override void ReadValues(data.EntityClasses.KontakteAnsprechpartner Item)
        {
            ID = Item.ID;
            Abteilung = Item.Abteilung;
            Ausweisnummer = Item.Ausweisnummer;
            Bemerkungen = Item.Bemerkungen;
            Eigenschaften = Item.Eigenschaften;
            Geburtsdatum = Item.Geburtsdatum;
            Geburtsname = Item.Geburtsname;
            Geburtsort = Item.Geburtsort;
            Geschlecht = Item.Geschlecht;
            IstStaatenlos = Item.IstStaatenlos;
            Name = Item.Name;
            // A new TechDatenType is created on every load as the first argument of
            // WriteTechDaten, so the view model never holds the entity's own TechDaten object,
            // whatever its previous value was.
            TechDaten = new TechDatenType();
            WriteTechDaten(TechDaten, Item.TechDaten);
            // Resetting change tracking last means the values just loaded are not counted as
            // edits, even though each one went through a SetValue call.
            ResetChangeTracker();
        }

        #endregion
    }
}
