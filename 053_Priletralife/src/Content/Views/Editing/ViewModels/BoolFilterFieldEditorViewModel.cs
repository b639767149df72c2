/*
 * Boolean editor for a filter field. It starts at false, keeps the value in the base editor, and
 * also stores the raw bool in the linked filter field view model's Eintrag.
 */
namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class BoolFilterFieldEditorViewModel : FilterFieldEditorViewModel
    {
        public BoolFilterFieldEditorViewModel(FilterFieldViewModel filterfelder) : base(filterfelder)
        {
            Value = false;
        }

        public new bool Value
        {
            // This unboxes directly, so the base value must hold a bool. The constructor sets
            // false, so a freshly built editor never reaches this cast with null.
            get { return (bool)base.Value; }
            set
            {
                // The base setter routes through its own Eintrag callback, which stores a string.
                // The assignment below then leaves the bool itself in Eintrag.
                base.Value = value;
                if (FilterFieldVm is not null)
                    FilterFieldVm.Eintrag = value;
            }
        }
    }
}
