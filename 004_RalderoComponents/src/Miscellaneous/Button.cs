/*
 * Subclasses the DevExpress SimpleButton to add a Caption string, and points WPF at a default
 * style keyed by this type instead of SimpleButton's.
 */
using DevExpress.Xpf.Core;

using System.Windows;

namespace Raldero.Components.Miscellaneous
{
    /// <summary>
    /// Simple button.
    /// </summary>
    public class Button : SimpleButton
    {
        #region Dependency properties

        /// <summary>
        /// Defaults to null and is only stored; nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = 
            DependencyProperty.Register("Caption", typeof(string), typeof(Button), 
                new PropertyMetadata(null));

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        #endregion Dependency properties

        static Button()
        {
            // Without this override the control would keep SimpleButton's default style key.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Button),
                new FrameworkPropertyMetadata(typeof(Button)));
        }
    }
}
