/*
 * Holds one version of a Produkte record as change-notifying properties stored through the base
 * class's GetValue/SetValue. ReadValues fills the properties from an entity. WriteValues copies
 * them back, assigning only fields whose values differ, and then writes the SBB/SUF flags, the
 * PropertyManager property string and TechDaten. IsNewVersion and VersionHeader are display state
 * that neither method reads or writes. ProduktEditViewModel keeps several of these as tabs and
 * creates new change versions with the parameterless constructor.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public class ProductVersion : SingleDbDataItemViewModel<Produkte>
    {
        /// <summary>
        /// Handed to PropertyManager.SetPropertyString on every write. One instance is created for
        /// each ProductVersion.
        /// </summary>
        private ProduktEnhancedProperties Properties = new ProduktEnhancedProperties();

        /// <summary>
        /// Used for versions built in memory through an object initializer. No entity is passed to
        /// the base class.
        /// </summary>
        public ProductVersion()
        {
            
        }

        public ProductVersion(Produkte Produkt) : base(Produkt)
        {
        }

        /// <summary>
        /// Tells the base class that this item carries a TechDaten block, which ReadValues and
        /// WriteValues both handle.
        /// </summary>
        public override bool SupportsTechDaten => true;

        /// <summary>
        /// A null entity leaves every property unchanged. Bezeichnung is set before
        /// Kurzbezeichnung. Its setter may copy the name into a blank Kurzbezeichnung, but the
        /// assignment a few lines later replaces that copy with the stored short name.
        /// </summary>
        public override void ReadValues(Produkte Item)
        {
            if (Item is null) return;

            this.Bezeichnung = Item.Bezeichnung;
            this.IstÄnderung = Item.IstÄnderung;
            this.SteuerartID = Item.SteuerartID;
            this.Gültigkeit = Item.Gültigkeit;
            this.Beschreibung = Item.Beschreibung;
            this.Buchungsschlüssel = Item.Buchungsschlüssel;
            this.Einheit = Item.Einheit;
            this.MengeProEinheit = Item.MengeProEinheit;
            this.Erlöskonto = Item.Erlöskonto;
            this.Kostenstelle = Item.Kostenstelle;
            this.Kostenkonto = Item.Kostenkonto;
            this.KostenträgerAlt = Item.KostenträgerAlt;
            this.Kostentraeger = Item.Kostentraeger;
            this.Kurzbezeichnung = Item.Kurzbezeichnung;
            this.OriginalProduktID = Item.OriginalProduktID;
            this.Eigenschaften = Item.Eigenschaften;
            this.Preis = Item.Preis;
            this.ProduktNr = Item.ProduktNr;
            this.ProduktgruppenID = Item.ProduktgruppenID;

            // Requires Item.EnhancedProps to be non-null.
            this.ReadAdditionalProperties(Item);
            this.TechDaten = Item.TechDaten;
        }

        /// <summary>
        /// Item must not be null. Each field uses the static object.Equals, so null on either side
        /// compares without throwing and boxed numbers compare by value. For ZeitraumType, the
        /// comparison depends on that type's Equals. Unchanged fields are never assigned.
        /// </summary>
        public override void WriteValues(Produkte Item)
        {
            if (!Equals(this.Bezeichnung, Item.Bezeichnung))
                Item.Bezeichnung = this.Bezeichnung;
            if (!Equals(this.IstÄnderung, Item.IstÄnderung))
                Item.IstÄnderung = this.IstÄnderung;
            if (!Equals(this.SteuerartID, Item.SteuerartID))
                Item.SteuerartID = this.SteuerartID;
            if (!Equals(this.Gültigkeit, Item.Gültigkeit))
                Item.Gültigkeit = this.Gültigkeit;
            if (!Equals(this.Beschreibung, Item.Beschreibung))
                Item.Beschreibung = this.Beschreibung;
            if (!Equals(this.Buchungsschlüssel, Item.Buchungsschlüssel))
                Item.Buchungsschlüssel = this.Buchungsschlüssel;
            if (!Equals(this.Einheit, Item.Einheit))
                Item.Einheit = this.Einheit;
            if (!Equals(this.MengeProEinheit, Item.MengeProEinheit))
                Item.MengeProEinheit = this.MengeProEinheit;
            if (!Equals(this.Erlöskonto, Item.Erlöskonto))
                Item.Erlöskonto = this.Erlöskonto;
            if (!Equals(this.Kostenstelle, Item.Kostenstelle))
                Item.Kostenstelle = this.Kostenstelle;
            if (!Equals(this.Kostenkonto, Item.Kostenkonto))
                Item.Kostenkonto = this.Kostenkonto;
            if (!Equals(this.KostenträgerAlt, Item.KostenträgerAlt))
                Item.KostenträgerAlt = this.KostenträgerAlt;
            if (!Equals(this.Kostentraeger, Item.Kostentraeger))
                Item.Kostentraeger = this.Kostentraeger;
            if (!Equals(this.Kurzbezeichnung, Item.Kurzbezeichnung))
                Item.Kurzbezeichnung = this.Kurzbezeichnung;
            if (!Equals(this.OriginalProduktID, Item.OriginalProduktID))
                Item.OriginalProduktID = this.OriginalProduktID;
            if (!Equals(this.Preis, Item.Preis))
                Item.Preis = this.Preis;
            if (!Equals(this.ProduktNr, Item.ProduktNr))
                Item.ProduktNr = this.ProduktNr;
            if (!Equals(this.ProduktgruppenID, Item.ProduktgruppenID))
                Item.ProduktgruppenID = this.ProduktgruppenID;
            if (!Equals(this.Eigenschaften, Item.Eigenschaften))
                Item.Eigenschaften = this.Eigenschaften;

            // Runs after the field copies, so whatever PropertyManager writes into the entity
            // comes after the plain Eigenschaften copy.
            this.WriteAdditionalProperties(Item);
            this.WriteTechDaten(Item.TechDaten, this.TechDaten);
        }

        #region Database Properties

        /// <summary>
        /// A new change version gets a fresh TechDatenType. Deleting a version sets the Geloescht
        /// fields on this object.
        /// </summary>
        public TechDatenType TechDaten
        {
            get { return GetValue<TechDatenType>(); }
            set { SetValue(value); }
        }

        public int? Kostenkonto
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public string Kostenstelle
        {
            get { return GetValue<string?>(); }
            set { SetValue(value); }
        }

        public int? Erlöskonto
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public string Einheit
        {
            get { return GetValue<string?>(); }
            set { SetValue(value); }
        }

        public decimal? MengeProEinheit
        {
            get { return GetValue<decimal?>(); }
            set { SetValue(value); }
        }

        public int? Buchungsschlüssel
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public string Beschreibung
        {
            get { return GetValue<string?>(); }
            set { SetValue(value); }
        }

        public ZeitraumType Gültigkeit
        {
            get { return GetValue<ZeitraumType>(); }
            set { SetValue(value); }
        }

        public int? SteuerartID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public bool IstÄnderung
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// After the value is stored, a null, empty or whitespace Kurzbezeichnung receives the same
        /// text. Example: setting "Excel Grundkurs" while Kurzbezeichnung is "" also sets
        /// Kurzbezeichnung to "Excel Grundkurs". If Kurzbezeichnung is "EXG", it stays "EXG".
        /// </summary>
        public string Bezeichnung
        {
            get { return GetValue<string>(); }
            set
            {
                SetValue(value, () =>
                {
                    if (string.IsNullOrWhiteSpace(this.Kurzbezeichnung))
                        this.Kurzbezeichnung = value;
                });
            }
        }

        public int ProduktgruppenID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string ProduktNr
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public decimal? Preis
        {
            get { return GetValue<decimal?>(); }
            set { SetValue(value); }
        }

        public int? OriginalProduktID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public string Kurzbezeichnung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Eigenschaften
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Kostentraeger
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public int? KostenträgerAlt
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        #endregion

        #region Additional Properties

        /// <summary>
        /// Lesen der zusätzlichen Eigenschaften aus dem Produkt
        /// </summary>
        /// <param name="OriginalItem"></param>
        internal void ReadAdditionalProperties(Produkte OriginalItem)
        {
            // Copies the two flags from the entity's EnhancedProps, which must not be null.
            IsSbbEnabled = OriginalItem.EnhancedProps.IsSbbEnabled;
            IsSufEnabled = OriginalItem.EnhancedProps.IsSufEnabled;
        }

        /// <summary>
        ///  Schreiben der zusätzlichen Eigenschaften
        /// </summary>
        /// <param name="OriginalItem"></param>
        internal void WriteAdditionalProperties(Produkte OriginalItem)
        {

            // Writes the flags unconditionally, unlike the compared field copies in WriteValues.
            OriginalItem.EnhancedProps.IsSbbEnabled = IsSbbEnabled;
            OriginalItem.EnhancedProps.IsSufEnabled = IsSufEnabled;

            // Erweiterten Eigenschaften im Produkttabelle die Eigenschaften rausschreiben
            PropertyManager.SetPropertyString(OriginalItem, this.Properties);
        }

        /// <summary>
        /// Ist es eine SBB-Veranstaltung?
        /// </summary>
        public bool IsSbbEnabled
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public bool IsSufEnabled
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Set to true only by ProduktEditViewModel for versions it creates. This value is never
        /// persisted.
        /// </summary>
        public bool IsNewVersion
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Tab caption text. New change versions get "ÄNDERUNG", and the value is not stored in the
        /// entity.
        /// </summary>
        public string VersionHeader
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion
    }
}
