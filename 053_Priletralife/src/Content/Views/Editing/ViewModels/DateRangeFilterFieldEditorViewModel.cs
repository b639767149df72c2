/*
 * Editor for a filter field whose value is a ZeitraumType range. The range is kept untyped in the
 * base editor and cast back when read.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class DateRangeFilterFieldEditorViewModel : FilterFieldEditorViewModel
    {
        /// <summary>
        /// This constructor leaves Id, Description, Category and OriginalItem unset.
        /// </summary>
        public DateRangeFilterFieldEditorViewModel()
        {
        }

        public DateRangeFilterFieldEditorViewModel(FilterFieldViewModel feld) : base(feld)
        {
        }

        public new ZeitraumType Value
        {
            get
            {
                // This is a direct cast, so it throws InvalidCastException if the base holds any
                // other type.
                return (ZeitraumType)base.Value;
            }
            set
            {
                base.Value = value;
            }
        }
    }
}
