/*
 * Holds one teaching-material record for a checkbox list. ReadValues copies the entity's fields
 * into bindable properties, and WriteValues copies them back, assigning only values that differ.
 * The comma-separated course-type text is split into an array and joined again. The deletion flag
 * in the technical data drives the expired state and its notice.
 */
using System;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Auftrag.Inge
{
    public class LehrmittelEntryViewModel : SingleDbDataItemViewModel<Lehrmittel>
    {
        public LehrmittelEntryViewModel() { }
        public LehrmittelEntryViewModel( Priletra.life.data.EntityClasses.Lehrmittel DbItem ) : base( DbItem ) { }

        /// <summary>
        /// Set by ReadValues from whether the entity has any order links loaded; the list view
        /// model turns it into link records on save.
        /// </summary>
        public bool IsChecked
        {
            get => this.GetValue<bool>();
            set => this.SetValue( value );
        }

        public int Id
        {
            get => this.GetValue<Int32>();
            set => this.SetValue( value );
        }

        public string Category
        {
            get => this.GetValue<String>();
            set => this.SetValue( value );
        }

        public string Title
        {
            get => this.GetValue<String>();
            set => this.SetValue( value );
        }

        public string Manufacturer
        {
            get => this.GetValue<String>();
            set => this.SetValue( value );
        }

        public string Edition
        {
            get => this.GetValue<String>();
            set => this.SetValue( value );
        }

        /// <summary>
        /// Null means no course-type restriction, which the list filter treats as matching every
        /// course type.
        /// </summary>
        public string[] Kursarten
        {
            get => this.GetValue<String[]>();
            set => this.SetValue( value );
        }

        public bool IsExpired => this.TechDaten.Geloescht;
        /// <summary>
        /// Formats the deletion date with the current culture's short date pattern.
        /// </summary>
        public String ExpiredText => $"Dieses Lehrmittel wurde am {this.TechDaten.GeloeschtDatum:d} entfernt und darf bei neuen Kursbeginnmeldungen nicht mehr verwendet werden.";

        public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten
        {
            get => this.GetValue<Priletra.life.data.ValueTypeClasses.TechDatenType>();
            set => this.SetValue( value );
        }
        public override bool SupportsTechDaten => true;

        public override void ReadValues( Lehrmittel Item )
        {
            if (Item == null)
                return;

            this.Id = Item.ID;
            // Counts only links present in the loaded collection; LehrmittelViewModel first loads
            // the current order's active links into the same context.
            this.IsChecked = Item.AuftraegeLehrmittel.Count > 0;
            this.Category = Item.Kategorie;
            this.Title = Item.Bezeichnung;
            this.Manufacturer = Item.Hersteller;
            this.Edition = Item.Ausgabe;

            // Null or empty text leaves Kursarten unset. "1,3" becomes ["1", "3"] with no
            // trimming, so "1, 3" yields " 3".
            if (!String.IsNullOrEmpty( Item.InGeKursarten ))
                this.Kursarten = Item.InGeKursarten.Split( ',' );

            // TechDaten vollständig aus Item.TechDaten übernehmen
            this.TechDaten = new Priletra.life.data.ValueTypeClasses.TechDatenType();
            this.WriteTechDaten( this.TechDaten, Item.TechDaten );
        }

        /// <summary>
        /// Writes the fields ReadValues read; the order link (IsChecked) is kept by the list.
        /// </summary>
        public override void WriteValues( Lehrmittel Item )
        {
            if (!Equals( Item.Kategorie, this.Category )) Item.Kategorie = this.Category;
            if (!Equals( Item.Bezeichnung, this.Title )) Item.Bezeichnung = this.Title;
            if (!Equals( Item.Hersteller, this.Manufacturer )) Item.Hersteller = this.Manufacturer;
            if (!Equals( Item.Ausgabe, this.Edition )) Item.Ausgabe = this.Edition;
            // The join mirrors the split, e.g. ["1","3"] gives "1,3". A null array writes null, so
            // an empty text seen in ReadValues is written back as null.
            var kursarten = this.Kursarten == null ? null : String.Join( ",", this.Kursarten );
            if (!Equals( Item.InGeKursarten, kursarten )) Item.InGeKursarten = kursarten;
            this.WriteTechDaten( Item.TechDaten, this.TechDaten );
        }
    }
}
