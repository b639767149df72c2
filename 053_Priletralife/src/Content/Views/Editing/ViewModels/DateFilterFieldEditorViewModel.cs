/*
 * Date editor for a filter field that keeps its value untyped in the base editor.
 */
namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class DateFilterFieldEditorViewModel : FilterFieldEditorViewModel
    {
        public DateFilterFieldEditorViewModel(FilterFieldViewModel filterfelder) : base(filterfelder)
        { }

        public new DateTime? Value
        {
            get
            {
                // The stored value is parsed from its string form. A DateTime or date text both
                // yield a DateTime, while null or unparseable text yields null.
                return base.Value is not null && DateTime.TryParse(base.Value.ToString(), out DateTime f) ? f : null;
            }
            set
            { 
                base.Value = value; 
            }
        }
    }
}
