/*
 * Binds a FilterfelderVerträge record, keyed by contract number and version, to the single-record
 * view model base.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class FilterFieldContractEntryViewModel : SingleDbDataItemViewModel<FilterfelderVerträge>
    {
        public FilterFieldContractEntryViewModel() { }

        public FilterFieldContractEntryViewModel(FilterfelderVerträge item) : base(item) { }

        public override void ReadValues(FilterfelderVerträge Item)
        {
            Item.FilterfeldID = Item.FilterfeldID;
            Item.VertragVersion = Item.VertragVersion;
            Item.VertragVertragsNr = Item.VertragVertragsNr;
            Item.ID = Item.ID;
        }

        public override void WriteValues(FilterfelderVerträge Item) { }
        /// <summary>
        /// This getter-only auto-property has no initializer and no setter, so it always returns
        /// false.
        /// </summary>
        public override bool SupportsTechDaten { get; }
    }
}
