/*
 * Declares two empty subclasses of the DevExpress ButtonEdit editor. Neither adds members or
 * changes behaviour, so each works exactly like ButtonEdit while giving a separate type to target.
 */
using System.Windows.Controls.Primitives;

using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors.Native;
using DevExpress.Xpf.Editors.Services;
using DevExpress.Xpf.Editors.Validation;

using Raldero.Components.Miscellaneous;

using System.Windows;

namespace Raldero.Components.Editors
{
    /// <summary>
    /// Text edit with custom button.
    /// </summary>
    public class ButtonEditBase : ButtonEdit
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ButtonEditBase()
        {

        }
    }

    /// <summary>
    /// Same as ButtonEditBase: the constructor is empty, so every setting comes from ButtonEdit's
    /// defaults.
    /// </summary>
    public class SeltaniaButtonEditBase : ButtonEdit
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public SeltaniaButtonEditBase()
        {
            
        }
    }
}
