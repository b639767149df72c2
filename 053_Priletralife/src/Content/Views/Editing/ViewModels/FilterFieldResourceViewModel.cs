/*
 * Binds a FilterfelderRessourcenarten record to the single-record view model base.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class FilterFieldResourceViewModel : SingleDbDataItemViewModel<FilterfelderRessourcenarten>
    {
        public FilterFieldResourceViewModel() { }

        public FilterFieldResourceViewModel(FilterfelderRessourcenarten item) : base(item) { }

        public override void ReadValues(FilterfelderRessourcenarten Item)
        {
            Item.RessourcenartID = Item.RessourcenartID;
            Item.FilterfeldID = Item.FilterfeldID;
            Item.Ressourcenart = Item.Ressourcenart;
        }

        public override void WriteValues(FilterfelderRessourcenarten Item) { }
        /// <summary>
        /// This getter-only auto-property has no initializer and no setter, so it always returns
        /// false.
        /// </summary>
        public override bool SupportsTechDaten { get; }
    }
}
