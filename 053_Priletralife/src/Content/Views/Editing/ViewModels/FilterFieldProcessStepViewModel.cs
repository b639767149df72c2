using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    /// <summary>
    /// Wraps a characteristic value attached to a process work step. WriteValues leaves the entity
    /// untouched, so this view model never changes its record.
    /// </summary>
    public class FilterFieldProcessStepViewModel : SingleDbDataItemViewModel<FilterfelderVorgängeArbeitsschritte>
    {
        public FilterFieldProcessStepViewModel() { }

        public FilterFieldProcessStepViewModel(FilterfelderVorgängeArbeitsschritte item) : base(item) { }

        public override void ReadValues(FilterfelderVorgängeArbeitsschritte Item)
        {
            Item.ArbeitsschrittID = Item.ArbeitsschrittID;
            Item.FilterfeldID = Item.FilterfeldID;
            Item.Eintrag = Item.Eintrag;
        }

        public override void WriteValues(FilterfelderVorgängeArbeitsschritte Item) { }

        public override bool SupportsTechDaten => false;
    }
}
