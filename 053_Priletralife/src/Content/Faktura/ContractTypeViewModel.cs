/*
 * Holds one contract type row as bindable properties. The entity constructor keeps the row as
 * OriginalItem and copies its fields in through ReadValues. WriteValues copies them back to an
 * entity.
 */
using Raldero.Components.BaseClasses;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Faktura
{
    public class ContractTypeViewModel : SingleDbDataItemViewModel<Vertragsarten>
    {
        public ContractTypeViewModel()
        {
            // Gives WriteTechDaten in ReadValues an existing target object to fill.
            this.TechDaten = new TechDatenType();
        }
        public ContractTypeViewModel(Vertragsarten DbItem) : this()
        {
            OriginalItem = DbItem;
            ReadValues(DbItem);
        }
        
        #region data model

        public int Id {
            get => GetValue<int>();
            set => SetValue(value);
        }
        
        public int MandantId {
            get => GetValue<int>();
            set => SetValue(value);
        }
        
        public string Bezeichnung {
            get => GetValue<string>();
            set => SetValue(value);
        }
        
        public string Eigenschaften {
            get => GetValue<string>();
            set => SetValue(value);
        }
        
        public TechDatenType TechDaten {
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }
        public override bool SupportsTechDaten => true;

        #endregion data model

        #region implemented methods

        public override void ReadValues(Vertragsarten Item)
        {
            // A null item leaves the defaults in place, including the empty TechDaten.
            if(Item == null)
                return;
            
            Id = Item.ID;
            MandantId = Item.MandantID;
            Bezeichnung = Item.Bezeichnung;
            Eigenschaften = Item.Eigenschaften;

            WriteTechDaten(TechDaten, Item.TechDaten);
        }
        public override void WriteValues(Vertragsarten Item)
        {
            // Each field is assigned only when it differs, so the entity's unchanged properties
            // are never written.
            if (!Equals(Id, Item.ID))
            {
                Item.ID = Id;
            }

            if (!Equals(MandantId, Item.MandantID))
            {
                Item.MandantID = MandantId;
            }

            if (!Equals(Bezeichnung, Item.Bezeichnung))
            {
                Item.Bezeichnung = Bezeichnung;
            }

            if (!Equals(Eigenschaften, Item.Eigenschaften))
            {
                Item.Eigenschaften = Eigenschaften;
            }

            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        #endregion implemented methods
    }
}
