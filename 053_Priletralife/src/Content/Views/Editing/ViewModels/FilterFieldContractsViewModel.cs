/*
 * Binds a FilterfelderAufträge record to the single-record view model base, with SupportsTechDaten
 * reported as false.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class FilterFieldContractsViewModel : SingleDbDataItemViewModel<FilterfelderAufträge>
    {
        public FilterFieldContractsViewModel() { }

        public FilterFieldContractsViewModel(FilterfelderAufträge item) : base(item) { }

        public override void ReadValues(FilterfelderAufträge Item)
        {
            Item.FilterfeldID = Item.FilterfeldID;
            Item.AuftragID = Item.AuftragID;
            Item.Eintrag = Item.Eintrag;
        }

        public override void WriteValues(FilterfelderAufträge Item) { }
        /// <summary>
        /// Answers the base class's SupportsTechDaten query with false.
        /// </summary>
        public override bool SupportsTechDaten => false;
    }
}
