/*
 * Base for the typed filter field editors. It copies the field's ID, label and grouping from a
 * FilterFieldViewModel and keeps an untyped Value. Each change of Value is mirrored as text into
 * the Eintrag of an attached IFilterFieldViewModel. Subclasses hide Value behind a typed property
 * that casts or parses this shared object.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    /// <summary>
    /// All properties are held in the ViewModelBase value store through GetValue and SetValue, so
    /// property changes go through the base class.
    /// </summary>
    public abstract class FilterFieldEditorViewModel : ViewModelBase
    {
        protected FilterFieldEditorViewModel()
        {
        }

        /// <summary>
        /// FilterFieldVm is not set here, so changes to Value are not mirrored anywhere until a
        /// caller assigns it.
        /// </summary>
        protected FilterFieldEditorViewModel(FilterFieldViewModel filterfelder)
        {
            Id = filterfelder.ID;
            Description = filterfelder.Bezeichnung;
            Category = filterfelder.Gruppierung;
            OriginalItem = filterfelder;
        }

        public FilterFieldViewModel OriginalItem { get; set; }

        public int Id
        {
            get
            {
                return GetValue<int>();
            }
            set
            {
                SetValue(value);
            }
        }

        public string Description
        {
            get 
            { 
                var description = GetValue<string>();
                // Only the getter adds the colon, and the stored text is left as it is. For
                // example, "Name" reads as "Name:", "Name:" stays unchanged, and null stays null.
                return description is null || description.EndsWith(":") ? description : description + ":"; 
            }
            set
            {
                SetValue(value);
            }
        }

        public object Value
        {
            get
            {
                return GetValue<object>();
            }
            set
            {
                // The callback copies the new value into FilterFieldVm.Eintrag, so the attached
                // record view model follows every edit.
                SetValue(value, UpdateFilterFieldVM);
            }
        }

        private void UpdateFilterFieldVM()
        {
            if (FilterFieldVm is not null)
            {
                if (Value is not null)
                {
                    // Values are stored as text. Numbers and dates go through ToString with the
                    // current culture, so a decimal 12.5 becomes "12,5" under a German culture.
                    FilterFieldVm.Eintrag = Value.ToString();
                }
                else
                {
                    // A null value is passed through as null rather than as an empty string.
                    FilterFieldVm.Eintrag = Value;
                }
            }
        }
        /// <summary>
        /// SecondValue has no callback, so it is never mirrored into FilterFieldVm.
        /// </summary>
        public object SecondValue
        {
            get
            {
                return GetValue<object>();
            }
            set
            {
                SetValue(value);
            }
        }

        public string Category
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// This is the target of the Eintrag mirroring, and while it is null, edits to Value stay
        /// local.
        /// </summary>
        public IFilterFieldViewModel FilterFieldVm
        {
            get
            {
                return GetValue<IFilterFieldViewModel>();
            }
            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// Turns on the base class's change tracking for these editor properties.
        /// </summary>
        protected override bool ChangeTrackingEnabled => true;
    }
}
