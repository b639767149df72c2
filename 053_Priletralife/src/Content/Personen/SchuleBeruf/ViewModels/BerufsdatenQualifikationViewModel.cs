/*
 * View model for a qualification record that maps the shared Berufsdaten fields of a
 * BerufsdatenQualifikationen entity in both directions. ReadValues copies ID, remarks, participant
 * ID, title and period into the inherited properties, fills a new TechDatenType from the entity
 * and resets the change tracker. WriteValues assigns back only the values that differ, copies
 * TechDaten into the entity and resets the tracker. Bezeichnung is stored directly on the entity.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
    public class BerufsdatenQualifikationViewModel : BerufsdatenViewModelBase<BerufsdatenQualifikationen>
    {
        #region Ctor

        // ------------------------------------------------------------------
        public BerufsdatenQualifikationViewModel() 
        {
        } // Ctor

        // ------------------------------------------------------------------
        public BerufsdatenQualifikationViewModel(BerufsdatenQualifikationen DbItem) : base(DbItem)
        {
        } // Ctor
        #endregion // Ctor
        #region Public methods

        // ------------------------------------------------------------------
        public override void ReadValues(BerufsdatenQualifikationen Item)
        {
            ID = Item.ID;
            Bemerkungen = Item.Bemerkungen;
            BerufsdatenTeilnehmerID = Item.BerufsdatenTeilnehmerID;
            Bezeichnung = Item.Bezeichnung;
            Zeitraum = new ZeitraumType(Item.Zeitraum);
            TechDaten = new TechDatenType();
            WriteTechDaten(TechDaten, Item.TechDaten);
            ResetChangeTracker();
        } // ReadValues

        // ------------------------------------------------------------------
        public override void WriteValues(BerufsdatenQualifikationen Item)
        {
            // string.Equals compares ordinally, treats two nulls as equal and null versus empty as
            // different, so only differing text is assigned.
            if (!string.Equals(Item.Bemerkungen, Bemerkungen))
                Item.Bemerkungen = Bemerkungen;
            
            if (!string.Equals(Item.Bezeichnung, Bezeichnung))
                Item.Bezeichnung = Bezeichnung;

            if (!Item.BerufsdatenTeilnehmerID.Equals(BerufsdatenTeilnehmerID))
                Item.BerufsdatenTeilnehmerID = BerufsdatenTeilnehmerID;

            // The static Equals tolerates null on either side, and the entity receives a new
            // ZeitraumType instance.
            if (!Equals(Item.Zeitraum, Zeitraum))
                Item.Zeitraum = new ZeitraumType(Zeitraum);

            WriteTechDaten(Item.TechDaten, TechDaten);
            ResetChangeTracker();
        } // WriteValues
        #endregion // Public methods
    } // BerufsdatenQualifikationViewModel
} // Priletra.life.Content.Personen.SchuleBeruf.ViewModels
