/*
 * View model for an internship record that maps the shared Berufsdaten fields of a
 * BerufsdatenPraktika entity in both directions. ReadValues copies ID, remarks, participant ID,
 * title and period into the inherited properties, fills a new TechDatenType from the entity and
 * resets the change tracker. WriteValues copies the values that differ back, mirrors TechDaten
 * into the entity and resets the tracker again. Unlike the training record, Bezeichnung is stored
 * on the entity itself.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
    public class BerufsdatenPraktikumViewModel : BerufsdatenViewModelBase<BerufsdatenPraktika>
    {
        #region Ctor

        // ------------------------------------------------------------------
        public BerufsdatenPraktikumViewModel() 
        {
        } // Ctor

        // ------------------------------------------------------------------
        public BerufsdatenPraktikumViewModel(BerufsdatenPraktika DbItem) : base(DbItem)
        {
        } // Ctor
        #endregion // Ctor
        #region Public methods

        // ------------------------------------------------------------------
        public override void ReadValues(BerufsdatenPraktika Item)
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
        public override void WriteValues(BerufsdatenPraktika Item)
        {
            // string.Compare returns 0 for two nulls and nonzero when only one side is null, so a
            // field is assigned only when the texts compare as different.
            if (string.Compare(Item.Bemerkungen, Bemerkungen) != 0)
                Item.Bemerkungen = Bemerkungen;
            
            if (string.Compare(Item.Bezeichnung, Bezeichnung) != 0)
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
    } // BerufsdatenPraktikumViewModel
} // Priletra.life.Content.Personen.SchuleBeruf.ViewModels
