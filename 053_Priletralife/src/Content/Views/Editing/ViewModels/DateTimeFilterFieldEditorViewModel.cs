/*
 * Editor for a filter field holding a nullable DateTime.
 */
namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class DateTimeFilterFieldEditorViewModel : FilterFieldEditorViewModel
    {
        public DateTimeFilterFieldEditorViewModel(FilterFieldViewModel filterfelder) : base(filterfelder)
        {
        }

        public new DateTime? Value
        {
            get
            {
                // This unboxes a stored DateTime or null. It does not parse, so a date kept as
                // text throws here.
                return (DateTime?)base.Value;
            }
            set
            {
                base.Value = value;
            }
        }
    }
}
