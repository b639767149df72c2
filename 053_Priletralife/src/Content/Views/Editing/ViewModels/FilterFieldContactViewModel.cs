/*
 * Binds a FilterfelderKontakte record to the single-record view model base, with SupportsTechDaten
 * reported as false.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class FilterFieldContactViewModel : SingleDbDataItemViewModel<FilterfelderKontakte>
    {
        public FilterFieldContactViewModel() { }

        public FilterFieldContactViewModel(FilterfelderKontakte filterfelderKontakte) : base(filterfelderKontakte) { }

        public override void ReadValues(FilterfelderKontakte Item)
        {
            Item.FilterfeldID = Item.FilterfeldID;
            Item.KontaktID = Item.KontaktID;
            Item.Eintrag = Item.Eintrag;
        }

        public override void WriteValues(FilterfelderKontakte Item) { }
        /// <summary>
        /// Answers the base class's SupportsTechDaten query with false.
        /// </summary>
        public override bool SupportsTechDaten => false;
    }
}
