/*
 * Generic base for editing one filter-category entity. ReadValues copies the entity's fields into
 * properties with different names: Bezeichnung to Name, Schriftfarbe to Foreground, Farbe to
 * Background. WriteValues copies changed values back onto the entity. Extended properties are read
 * through PropertyManager as a VorgangsFilterEnhancedProperties object and written back through it
 * as a property string.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.Options
{
    public class FilterCategoriesViewModelBase<T> : SingleDbDataItemViewModel<T> where T : FilterCategoriesBase
    {
        public FilterCategoriesViewModelBase(T dbItem) : base(dbItem)
        {
        }

        public int Id
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string Name
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Foreground
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Background
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public int? MandantId
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public int? Reihenfolge
        {
            get { return GetValue<int?>(); }
            // Besides storing the value, the setter passes OnReihenfolgeChanged to SetValue. That
            // callback writes the order straight onto OriginalItem, without waiting for
            // WriteValues.
            set { SetValue(value, OnReihenfolgeChanged); }
        }

        public VorgangsFilterEnhancedProperties Eigenschaften
        {
            get { return GetValue<VorgangsFilterEnhancedProperties>(); }
            set { SetValue(value); }
        }

        public bool ShowAllProcesses
        {
            get
            {
                // Reads and writes go through Eigenschaften, so ReadValues must run first. Setting
                // the value changes Eigenschaften in place, and the change reaches the entity only
                // when WriteValues stores the property string.
                return Eigenschaften.ShowAllProcesses;
            }
            set
            {
                Eigenschaften.ShowAllProcesses = value;
            }
        }

        private void OnReihenfolgeChanged()
        {
            OriginalItem.Reihenfolge = Reihenfolge;
        }

        public Priletra.life.data.ValueTypeClasses.TechDatenType Techdaten
        {
            get { return GetValue<Priletra.life.data.ValueTypeClasses.TechDatenType>(); }
            set { SetValue(value); }
        }

        public override void ReadValues(T Item)
        {
            Id = Item.ID;
            Name = Item.Bezeichnung;
            Foreground = Item.Schriftfarbe;
            Background = Item.Farbe;
            MandantId = Item.MandantID;
            Reihenfolge = Item.Reihenfolge;
            Eigenschaften = PropertyManager.GetEnhancedProperties<VorgangsFilterEnhancedProperties>(Item);
            // The view model gets its own TechDatenType, filled from the entity's by
            // WriteTechDaten, whose first argument is the target. WriteValues copies it back in
            // the opposite direction.
            Techdaten = new Priletra.life.data.ValueTypeClasses.TechDatenType();
            WriteTechDaten(Techdaten, Item.TechDaten);
        }

        /// <summary>
        /// Id is only read from the entity and is never written back here.
        /// </summary>
        public override void WriteValues(T Item)
        {
            if (!object.Equals(Item.Bezeichnung, Name))
            {
                Item.Bezeichnung = Name;
            }

            if (!object.Equals(Item.Schriftfarbe, Foreground))
            {
                Item.Schriftfarbe = Foreground;
            }

            if (!object.Equals(Item.Farbe, Background))
            {
                Item.Farbe = Background;
            }

            if (!object.Equals(Item.MandantID, MandantId))
            {
                Item.MandantID = MandantId;
            }

            if (!object.Equals(Item.Reihenfolge, Reihenfolge))
            {
                Item.Reihenfolge = Reihenfolge;
            }

            // The whole Eigenschaften object is written every time, without the change check used
            // for the plain fields.
            PropertyManager.SetPropertyString<FilterCategoriesBase, VorgangsFilterEnhancedProperties>(Item, Eigenschaften);

            WriteTechDaten(Item.TechDaten, Techdaten);
        }

        public override bool SupportsTechDaten => true;

        public override string ToString()
        {
            // Name is used as the display text.
            return Name;
        }
    }
}
