/*
 * Binds a FilterfelderMitgliedschaften record to the single-record view model base, with
 * SupportsTechDaten reported as false.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class FilterFieldMemberViewModel : SingleDbDataItemViewModel<FilterfelderMitgliedschaften>
    {
        public FilterFieldMemberViewModel() { }

        public FilterFieldMemberViewModel(FilterfelderMitgliedschaften filterfelderMitgliedschaften) : base(filterfelderMitgliedschaften) { }

        public override void ReadValues(FilterfelderMitgliedschaften Item)
        {
            Item.MitgliedschaftID = Item.MitgliedschaftID;
            Item.FilterfeldID = Item.FilterfeldID;
            Item.Eintrag = Item.Eintrag;
        }

        public override void WriteValues(FilterfelderMitgliedschaften Item) { }
        /// <summary>
        /// Answers the base class's SupportsTechDaten query with false.
        /// </summary>
        public override bool SupportsTechDaten => false;
    }
}
