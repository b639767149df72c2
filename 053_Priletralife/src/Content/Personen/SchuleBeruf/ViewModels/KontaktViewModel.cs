/*
 * Wraps a Kontakte entity in bindable properties. ReadValues copies its ID, Anzeigename,
 * Bemerkungen, Eigenschaften, the two nullable enums, MandantenId and TechDaten in. WriteValues
 * copies them back, assigning only fields whose values differ and always writing TechDaten. Both
 * end with ResetChangeTracker, so a fresh load or save leaves no pending changes.
 */
using Raldero.Enums;

using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
    public class KontaktViewModel : SingleDbDataItemViewModel<data.EntityClasses.Kontakte>
    {
        public KontaktViewModel(data.EntityClasses.Kontakte DbItem) : base(DbItem)
        {
        }

        public override bool SupportsTechDaten
        {
            get
            {
                return true;
            }
        }

        public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
        public int ID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public int MandantenId
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string Anzeigename
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Bemerkungen
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Eigenschaften
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public BildungOrganisationsform? BildungOrganisationsform
        {
            get { return GetValue<BildungOrganisationsform?>(); }
            set { SetValue(value); }
        }

        public Gesellschaftsform? Gesellschaftsform
        {
            get { return GetValue<Gesellschaftsform?>(); }
            set { SetValue(value); }
        }

        #region Interface ISupportsDataSources

        public override void ReadValues(data.EntityClasses.Kontakte Item)
        {
            ID = Item.ID;
            Anzeigename = Item.Anzeigename;
            Bemerkungen = Item.Bemerkungen;
            BildungOrganisationsform = Item.BildungOrganisationsform;
            Eigenschaften = Item.Eigenschaften;
            Gesellschaftsform = Item.Gesellschaftsform;
            MandantenId = Item.MandantenId;
            // A new TechDatenType is created on each load as the target of WriteTechDaten, so the
            // wrapper does not hold the entity's TechDaten object.
            TechDaten = new TechDatenType();
            WriteTechDaten(TechDaten, Item.TechDaten);
            ResetChangeTracker();
        }

        public override void WriteValues(data.EntityClasses.Kontakte Item)
        {
            // ID is written back here too. The static Equals compares boxed values, so equal IDs
            // or equal nullable enums, including two nulls, skip the assignment.
            if (!Equals(Item.ID, ID))
            {
                Item.ID = ID;
            }
            if (!Equals(Item.BildungOrganisationsform, BildungOrganisationsform))
            {
                Item.BildungOrganisationsform = BildungOrganisationsform;
            }
            if (!Equals(Item.Gesellschaftsform, Gesellschaftsform))
            {
                Item.Gesellschaftsform = Gesellschaftsform;
            }
            if (!Equals(Item.MandantenId, MandantenId))
            {
                Item.MandantenId = MandantenId;
            }
            // string.Equals is ordinal and treats two nulls as equal, so a null name on both sides
            // is not rewritten.
            if (!string.Equals(Item.Anzeigename, Anzeigename))
            {
                Item.Anzeigename = Anzeigename;
            }
            if (!string.Equals(Item.Bemerkungen, Bemerkungen))
            {
                Item.Bemerkungen = Bemerkungen;
            }
            if (!string.Equals(Item.Eigenschaften, Eigenschaften))
            {
                Item.Eigenschaften = Eigenschaften;
            }
            // TechDaten has no difference check and is written on every save.
            WriteTechDaten(Item.TechDaten, TechDaten);
            ResetChangeTracker();
        }
        #endregion
    }
}
