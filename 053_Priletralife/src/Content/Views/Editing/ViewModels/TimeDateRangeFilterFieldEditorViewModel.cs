/*
 * Filter editor for a date/time range. It keeps Value untyped and exposes SecondValue as
 * ZeitraumType, and both are stored in the base class.
 */
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Qualliservices.QLViews;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    /// <summary>
    /// Handles input a date/tiem range expression filter.
    /// </summary>
    public class TimeDateRangeFilterFieldEditorViewModel : FilterFieldEditorViewModel
    {
        #region Properties

        public object Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
            }
        }

        public ZeitraumType SecondValue
        {
            get
            {
                // The getter casts the base value, so it throws InvalidCastException when the base
                // holds an object of another type.
                return (ZeitraumType)base.SecondValue;
            }
            set
            {
                base.SecondValue = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// This is the only constructor, so the editor cannot be created without a
        /// FilterFieldViewModel.
        /// </summary>
        public TimeDateRangeFilterFieldEditorViewModel(FilterFieldViewModel filterfelder)
            : base(filterfelder)
        {
        }

        #endregion
    }
}
