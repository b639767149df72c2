/*
 * Binds a FilterfelderEintraege record, which carries a Reihenfolge order value, to the
 * single-record view model base.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class FilterFieldEntryViewModel : SingleDbDataItemViewModel<FilterfelderEintraege>
    {
        public FilterFieldEntryViewModel() { }

        public FilterFieldEntryViewModel(FilterfelderEintraege item) : base(item) { }

        public override void ReadValues(FilterfelderEintraege Item)
        {
            Item.FilterfeldID = Item.FilterfeldID;
            Item.Reihenfolge = Item.Reihenfolge;
            Item.Eintrag = Item.Eintrag;
            Item.ID = Item.ID;
        }

        public override void WriteValues(FilterfelderEintraege Item) { }
        
        /// <summary>
        /// Answers the base class's SupportsTechDaten query with false.
        /// </summary>
        public override bool SupportsTechDaten => false;
    }
}
