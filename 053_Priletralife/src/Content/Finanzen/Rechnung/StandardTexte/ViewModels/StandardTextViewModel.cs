/*
 * Wraps one Rechnungskonfig row for editing. ReadValues copies its columns into properties,
 * casting the int columns to enums, and WriteValues copies them back. UpdateItemAsync saves
 * through a fresh data context, inserting a row when Id is 0 and otherwise updating the existing
 * one. It then makes the saved entity the new OriginalItem.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Finanzen.Rechnung.StandardTexte.ViewModels
{
    internal class StandardTextViewModel : SingleDbDataItemViewModel<data.EntityClasses.Rechnungskonfig>
    {
        public StandardTextViewModel(data.EntityClasses.Rechnungskonfig dbItem) : base(dbItem) { }

        public int Id
        {
            get { return GetValue<int>(); }
            set { this.SetValue(value); }
        }

        public int MandantId
        {
            get { return GetValue<int>(); }
            set { this.SetValue(value); }
        }

        public Raldero.Types.Enums.RechnungKonfigArten KonfigArt
        {
            get { return GetValue<Raldero.Types.Enums.RechnungKonfigArten>(); }
            set { this.SetValue(value); }
        }

        public Raldero.Types.Enums.RechnungArten Rechnungsart
        {
            get { return GetValue<Raldero.Types.Enums.RechnungArten>(); }
            set { this.SetValue(value); }
        }

        public string Wert
        {
            get { return GetValue<string>(); }
            set { this.SetValue(value); }
        }

        public data.ValueTypeClasses.TechDatenType Techdaten
        {
            get { return GetValue<data.ValueTypeClasses.TechDatenType>(); }
            set { this.SetValue(value); }
        }

        public override void ReadValues(data.EntityClasses.Rechnungskonfig Item)
        {
            Id = Item.ID;
            MandantId = Item.MandantID;
            KonfigArt = (Raldero.Types.Enums.RechnungKonfigArten)Item.KonfigArt;
            Rechnungsart = (Raldero.Types.Enums.RechnungArten)Item.Rechnungsart;
            Wert = Item.Wert;

            // A new TechDatenType is passed as the first argument; WriteValues calls the same
            // helper with the entity's TechDaten first.
            Techdaten = new data.ValueTypeClasses.TechDatenType();
            WriteTechDaten(Techdaten, Item.TechDaten);
        }

        public override void WriteValues(data.EntityClasses.Rechnungskonfig Item) 
        {
            // Each column is assigned only when it differs from the property, and ID is never
            // written here.
            if (!Object.Equals(Item.MandantID, MandantId))
                Item.MandantID = MandantId;

            if (!Object.Equals(Item.KonfigArt, (int)KonfigArt))
                Item.KonfigArt = (int)KonfigArt;

            if (!Object.Equals(Item.Rechnungsart, (int)Rechnungsart))
                Item.Rechnungsart = (int)Rechnungsart;

            if (!Object.Equals(Item.Wert, Wert))
                Item.Wert = Wert;

            WriteTechDaten(Item.TechDaten, Techdaten);
        }

        public override bool SupportsTechDaten => true;

        public async Task UpdateItemAsync()
        {
            using (QlDataContext db = ConnectionManager.NewDataContext())
            {
                data.EntityClasses.Rechnungskonfig dbItem;

                // Id 0 marks an item that has no row yet, so a new entity is added to the context.
                if (Id == 0)
                {
                    dbItem = new data.EntityClasses.Rechnungskonfig();
                    db.Rechnungskonfig.Add(dbItem);
                }
                else
                {
                    // SingleAsync throws InvalidOperationException when no row, or more than one
                    // row, has this ID.
                    dbItem = await db.Rechnungskonfig.SingleAsync(r => r.ID == Id);
                }    

                WriteValues(dbItem);

                await db.SaveChangesAsync();

                // OriginalItem is replaced before RestoreOriginalValues runs, so that call works
                // on the entity just saved.
                OriginalItem = dbItem;
                RestoreOriginalValues();
            }
        }
    }
}
