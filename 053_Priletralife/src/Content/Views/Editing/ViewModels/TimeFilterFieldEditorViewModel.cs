/*
 * Filter editor for a single date/time value, exposing the base Value as DateTime?.
 */
using System;
using Priletra.life.Qualliservices.QLViews;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    /// <summary>
    /// Handles input a date/time expression filter.
    /// </summary>
    public class TimeFilterFieldEditorViewModel : FilterFieldEditorViewModel
    {
        #region Properties

        public DateTime? Value
        {
            get
            {
                // A null base value reads as null and a boxed DateTime unboxes, but any other type
                // throws InvalidCastException.
                return (DateTime?)base.Value;
            }
            set
            {
                base.Value = value;
            }
        }

        #endregion

        #region Constructor

        public TimeFilterFieldEditorViewModel(FilterFieldViewModel filterfelder)
            : base(filterfelder)
        {
        }

        #endregion
    }
}
