/*
 * Binds a FilterfelderUnterrichte record to the single-record view model base, with
 * SupportsTechDaten reported as false.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class FilterFieldCourseViewModel : SingleDbDataItemViewModel<FilterfelderUnterrichte>
    {
        public FilterFieldCourseViewModel() { }

        public FilterFieldCourseViewModel(FilterfelderUnterrichte filterfelderUnterrichte) : base(filterfelderUnterrichte) { }

        public override void ReadValues(FilterfelderUnterrichte Item)
        {
            Item.UnterrichtID = Item.UnterrichtID;
            Item.FilterfeldID = Item.FilterfeldID;
            Item.Eintrag = Item.Eintrag;
        }

        public override void WriteValues(FilterfelderUnterrichte Item) { }
        /// <summary>
        /// Answers the base class's SupportsTechDaten query with false.
        /// </summary>
        public override bool SupportsTechDaten => false;
    }
}
