/*
 * Filter editor for a time range, exposing the base Value as ZeitraumType.
 */
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Qualliservices.QLViews;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    /// <summary>
    /// Handles input a date/time range expression filter.
    /// </summary>
    public class TimeRangeFilterFieldEditorViewModel : FilterFieldEditorViewModel
    {
        #region Properties

        public ZeitraumType Value
        {
            get
            {
                // The getter casts whatever the base holds, so a value of another type throws
                // InvalidCastException.
                return (ZeitraumType)base.Value;
            }
            set
            {
                base.Value = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The parameterless constructor passes no field to the base, unlike the constructor below.
        /// </summary>
        public TimeRangeFilterFieldEditorViewModel()
        {
        }

        public TimeRangeFilterFieldEditorViewModel(FilterFieldViewModel feld)
            : base(feld)
        {
        }

        #endregion
    }
}
