/*
 * Filter editor for free text, whose Value hides the base property behind a string-typed wrapper.
 */
using Priletra.life.Qualliservices.QLViews;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    /// <summary>
    /// Handles input a text expression filter.
    /// </summary>
    public class TextFilterFieldEditorViewModel : FilterFieldEditorViewModel
    {
        #region Properties

        public string Value
        {
            get
            {
                // A null base value reads as null, while a non-string value makes this cast throw
                // InvalidCastException.
                return (string)base.Value;
            }
            set
            {
                base.Value = value;
            }
        }

        #endregion

        #region Constructor

        public TextFilterFieldEditorViewModel()
        {
        }

        public TextFilterFieldEditorViewModel(FilterFieldViewModel filterfelder)
            : base(filterfelder)
        {
        }

        #endregion
    }
}
