/*
 * Filter editor for a list of tokens, exposing the base Value as List<string>.
 */
using System.Collections.Generic;

using Priletra.life.Qualliservices.QLViews;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    /// <summary>
    /// Handle the input an token epxression filter.
    /// </summary>
    public class TokenFilterFieldEditorViewModel : FilterFieldEditorViewModel
    {
        #region Properties

        public List<string> Value
        {
            get
            {
                return (List<string>)base.Value;
            }
            set
            {
                base.Value = value;
            }
        }

        #endregion


        #region Constructor

        /// <summary>
        /// Unlike the field constructor, this one does not assign an empty list to Value.
        /// </summary>
        public TokenFilterFieldEditorViewModel()
        {
        }

        public TokenFilterFieldEditorViewModel(FilterFieldViewModel filterfelder)
            : base(filterfelder)
        {
            // Starting from an empty list lets callers add tokens to Value without a null check,
            // and it replaces whatever the base constructor stored in Value.
            Value = new List<string>();
        }

        #endregion
    }
}
