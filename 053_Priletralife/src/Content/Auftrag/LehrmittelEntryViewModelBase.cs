/*
 * View model for one teaching-material row of an order, backed by an AuftraegeLehrmittel entity.
 * ReadValues copies the entity's fields into observable properties, and WriteValues copies them
 * back. Setting Quantity or Price recomputes TotalPrice. Changing Type clears Manufacturer,
 * Quantity and Price, which in turn sets TotalPrice back to null.
 */
using System; 

using Raldero.Components.UI;
using Raldero.Types.Enums;

using Priletra.life.data.EntityClasses; 
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Auftrag
{
    public class LehrmittelEntryViewModelBase
        : SingleDbDataItemViewModel<AuftraegeLehrmittel> 
    {
        public LehrmittelEntryViewModelBase()
        {
            // TechDaten must exist before ReadValues runs, because the entity constructor chains
            // to this one and ReadValues fills this existing instance through WriteTechDaten.
            TechDaten = new TechDatenType();
        }

        public LehrmittelEntryViewModelBase(AuftraegeLehrmittel DbItem) : this()
        {
            OriginalItem = DbItem;
            ReadValues(DbItem);
        }

        public override bool SupportsTechDaten => true; 

        public int ID
        {
            get => GetValue<int>(nameof(ID));
            set => SetValue<int>(value, nameof(ID));
        }

        public Lehrmittelarten Type
        {
            get => GetValue<Lehrmittelarten>(nameof(Type));
            set => SetValue(value, OnTypeChanged, nameof(Type));
        }

        private void OnTypeChanged()
        {
            // Clearing Quantity and Price runs their change callbacks, so CalculateTotalPrice also
            // sets TotalPrice to null.
            Manufacturer = null;
            Quantity = null;
            Price = null;
        }

        public string Title
        {
            get => GetValue<string>(nameof(Title));
            set => SetValue(value, nameof(Title));
        }

        public string Manufacturer
        {
            get => GetValue<string>(nameof(Manufacturer));
            set => SetValue(value, nameof(Manufacturer));
        }

        public decimal? Quantity
        {
            get => GetValue<decimal?>(nameof(Quantity));
            set => SetValue(value, OnQuantityChanged, nameof(Quantity));
        }
         
        private void OnQuantityChanged()
        {
            CalculateTotalPrice();
        }

        public decimal? Price
        {
            get => GetValue<decimal?>(nameof(Price));
            set => SetValue(value, OnPriceChanged, nameof(Price));
        }

        private void OnPriceChanged()
        {
            CalculateTotalPrice();
        }

        public decimal? TotalPrice
        {
            get => GetValue<decimal?>(nameof(TotalPrice));
            set => SetValue(value, nameof(TotalPrice));
        }

        public string Note
        {
            get => GetValue<string>(nameof(Note));
            set => SetValue(value, nameof(Note));
        }

        public string Comments
        {
            get => GetValue<string>(nameof(Comments));
            set => SetValue(value, nameof(Comments)); 
        }

        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>(nameof(TechDaten));
            set => SetValue(value, nameof(TechDaten));
        }

        private void CalculateTotalPrice()
        {
            // Each property is read once into a local, which avoids calling GetValue twice per
            // value.
            var Quantity = this.Quantity;
            var Price = this.Price;
            // The total is null if either input is null. For example, Quantity 3 with Price 2.50
            // gives 7.50. TotalPrice is derived only, and WriteValues does not store it.
            TotalPrice = ((Quantity == null) || (Price == null)) ? null : Quantity.Value * Price.Value;
        }

        public override void ReadValues(AuftraegeLehrmittel Item)
        {
            // A null entity leaves every property unchanged.
            if (Item == null) return;

            ID = Item.ID;
            // Type is set before Manufacturer, Quantity and Price. If the order were reversed,
            // OnTypeChanged would wipe values that had just been read. The stored integer is cast
            // to the enum with no range check.
            Type = (Lehrmittelarten)Item.Art;
            Title = Item.Bezeichnung;
            Manufacturer = Item.Hersteller;
            Quantity = Item.Anzahl;
            Price = Item.Einzelpreis;
            Note = Item.Notiz;
            Comments = Item.Bemerkungen;

            WriteTechDaten(TechDaten, Item.TechDaten);
        }

        public override void WriteValues(AuftraegeLehrmittel Item)
        {
            if (!object.Equals(Item.Art, Type)) Item.Art = (int)Type;
            // This field and those below it are assigned only when object.Equals reports a
            // difference, so fields whose values are equal are left unassigned.
            if (!object.Equals(Item.Bezeichnung, Title)) Item.Bezeichnung = Title;
            if (!object.Equals(Item.Hersteller, Manufacturer)) Item.Hersteller = Manufacturer;
            if (!object.Equals(Item.Anzahl, Quantity)) Item.Anzahl = Quantity;
            if (!object.Equals(Item.Einzelpreis, Price)) Item.Einzelpreis = Price;
            if (!object.Equals(Item.Notiz, Note)) Item.Notiz = Note;
            if (!object.Equals(Item.Bemerkungen, Comments)) Item.Bemerkungen = Comments;

            // The arguments are in the reverse order from ReadValues, which matches the direction
            // of the copy: from the view model into the entity.
            WriteTechDaten(Item.TechDaten, TechDaten);
        }
    }
}
