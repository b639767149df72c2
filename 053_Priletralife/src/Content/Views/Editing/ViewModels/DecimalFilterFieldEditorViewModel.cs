/*
 * Editor for a filter field holding a nullable decimal.
 */
namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class DecimalFilterFieldEditorViewModel : FilterFieldEditorViewModel
    {
        public DecimalFilterFieldEditorViewModel(FilterFieldViewModel filterfelder) : base(filterfelder)
        {
        }

        public new decimal? Value
        {
            get
            {
                // Unboxing needs the exact type, so a null or a boxed decimal works, but a stored
                // int or double throws.
                return (decimal?)base.Value;
            }
            set
            {
                base.Value = value;
            }
        }
    }
}
