/*
 * Maps one Steuerarten entity to bindable properties and back. The entity constructor stores the
 * entry as OriginalItem and copies its values through ReadValues. WriteValues copies each property
 * back only where it differs, so matching entity properties are left unassigned. Validity is
 * wrapped in a new ZeitraumType when read, while its Von and Bis are written back separately into
 * the entity's existing Gueltigkeit.
 */
using DevExpress.Mvvm.DataAnnotations;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Ql.Universal.ViewModels;
using System;

namespace Priletra.life.Content.Faktura
{
    public class TaxTypeViewModel : SingleDbDataItemViewModel<Steuerarten>
    {
        public TaxTypeViewModel() : base()
        {
            // Gives TechDaten a target object so ReadValues can fill it through WriteTechDaten.
            TechDaten = new TechDatenType();
        }

        public TaxTypeViewModel(Steuerarten DbEntry) : this()
        {
            OriginalItem = DbEntry;
            ReadValues(OriginalItem);
        }

        public override bool SupportsTechDaten { get => true; }

        public string Bezeichnung { get => GetValue<string>(); set => SetValue(value); }
        public int ID { get => GetValue<int>(); set => SetValue(value); }
        public int Funktion { get => GetValue<int>(); set => SetValue(value); }
        public ZeitraumType Gültigkeit { get => GetValue<ZeitraumType>(); set => SetValue(value); }
        public string Kürzel { get => GetValue<string>(); set => SetValue(value); }
        public int MandantID { get => GetValue<int>(); set => SetValue(value); }
        public double Satz { get => GetValue<double>(); set => SetValue(value); }

        public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

        /// <summary>
        /// A null item returns early and leaves all current values unchanged.
        /// </summary>
        public override void ReadValues(Steuerarten Item)
        {
            if (Item is null)
                return;

            Bezeichnung = Item.Bezeichnung;
            ID = Item.ID;
            Funktion = Item.Funktion;
            // Wraps the entity's value in a new ZeitraumType, so edits change the view model's
            // copy until WriteValues runs.
            Gültigkeit = new ZeitraumType(Item.Gueltigkeit);
            Kürzel = Item.Kuerzel;
            MandantID = Item.MandantID;
            Satz = Item.Satz;
            WriteTechDaten(TechDaten, Item.TechDaten);

        }

        /// <summary>
        /// Item must not be null; unlike ReadValues there is no null check here.
        /// </summary>
        public override void WriteValues(Steuerarten Item)
        {
            if (!Object.Equals(Bezeichnung, Item.Bezeichnung))
                Item.Bezeichnung = Bezeichnung;
            if (!Object.Equals(ID, Item.ID))
                Item.ID = ID;
            if (!Object.Equals(Funktion, Item.Funktion))
                Item.Funktion = Funktion;
            // Von and Bis are compared and set one by one, so the entity keeps its own Gueltigkeit
            // object.
            if (!Object.Equals(Gültigkeit.Von, Item.Gueltigkeit.Von))
                Item.Gueltigkeit.Von = Gültigkeit.Von;
            if (!Object.Equals(Gültigkeit.Bis, Item.Gueltigkeit.Bis))
                Item.Gueltigkeit.Bis = Gültigkeit.Bis;
            if (!Object.Equals(Kürzel, Item.Kuerzel))
                Item.Kuerzel = Kürzel;
            if (!Object.Equals(MandantID, Item.MandantID))
                Item.MandantID = MandantID;
            if (!Object.Equals(Satz, Item.Satz))
                Item.Satz = Satz;
            // TechDaten is copied in the reverse direction to ReadValues, from the view model onto
            // the entity.
            WriteTechDaten(Item.TechDaten, TechDaten);
        }
    }
}
