/*
 * Binds a FilterfelderGruppen record to the single-record view model base, with SupportsTechDaten
 * reported as false.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class FilterFieldGroupViewModel : SingleDbDataItemViewModel<FilterfelderGruppen>
    {
        public FilterFieldGroupViewModel() { }

        public FilterFieldGroupViewModel(FilterfelderGruppen item) : base(item) { }

        public override void ReadValues(FilterfelderGruppen Item)
        {
            Item.FilterfeldID = Item.FilterfeldID;
            Item.Eintrag = Item.Eintrag;
            Item.GruppeID = Item.GruppeID;
        }

        public override void WriteValues(FilterfelderGruppen Item) { }
        /// <summary>
        /// Answers the base class's SupportsTechDaten query with false.
        /// </summary>
        public override bool SupportsTechDaten => false;
    }
}
