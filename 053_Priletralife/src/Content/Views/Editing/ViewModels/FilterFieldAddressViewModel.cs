/*
 * Binds a FilterfelderAdressen record to the single-record view model base, with SupportsTechDaten
 * reported as false.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class FilterFieldAddressViewModel : SingleDbDataItemViewModel<FilterfelderAdressen>
    {
        public FilterFieldAddressViewModel() { }

        public FilterFieldAddressViewModel(FilterfelderAdressen item) : base(item) { }

        public override void ReadValues(FilterfelderAdressen Item)
        {
            Item.FilterfeldID = Item.FilterfeldID;
            Item.AdresseID = Item.AdresseID;
            Item.Eintrag = Item.Eintrag;
            Item.ID = Item.ID;
        }

        public override void WriteValues(FilterfelderAdressen Item) { }

        /// <summary>
        /// Answers the base class's SupportsTechDaten query with false.
        /// </summary>
        public override bool SupportsTechDaten => false;
    }
}
