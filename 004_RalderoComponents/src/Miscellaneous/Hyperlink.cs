/*
 * Defines a hyperlink-style control as a standard WPF Button with properties for its text, hover
 * and disabled foregrounds, and underlining. A static constructor points WPF at a default style
 * keyed by this type. The class only stores these values; nothing in it reads them.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Raldero.Components.Miscellaneous
{
    /// <summary>
    /// Simple hyperlink.
    /// </summary>
    public class Hyperlink : System.Windows.Controls.Button
    {
        #region Dependency properties

        /// <summary>
        /// Defaults to an empty string rather than null, so bindings to it see a string before any
        /// value is set.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(Hyperlink), 
                new PropertyMetadata(string.Empty));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Both foreground brushes default to Brushes.White, a shared frozen brush.
        /// </summary>
        public static readonly DependencyProperty HoverForegroundProperty =
            DependencyProperty.Register("HoverForeground", typeof(Brush), typeof(Hyperlink),
                new PropertyMetadata(Brushes.White));

        public Brush HoverForeground
        {
            get { return (Brush)GetValue(HoverForegroundProperty); }
            set { SetValue(HoverForegroundProperty, value); }
        }

        public static readonly DependencyProperty DisabledForegroundProperty =
            DependencyProperty.Register("DisabledForeground", typeof(Brush), typeof(Hyperlink),
                new PropertyMetadata(Brushes.White));

        public Brush DisabledForeground
        {
            get { return (Brush)GetValue(DisabledForegroundProperty); }
            set { SetValue(DisabledForegroundProperty, value); }
        }

        public static readonly DependencyProperty IsUnderlinedProperty =
            DependencyProperty.Register("IsUnderlined", typeof(bool), typeof(Hyperlink),
                new PropertyMetadata(true));

        public bool IsUnderlined
        {
            get { return (bool)GetValue(IsUnderlinedProperty); }
            set { SetValue(IsUnderlinedProperty, value); }
        }


        #endregion Dependency properties

        static Hyperlink()
        {
            // Because the class derives from the WPF Button, this override keeps it from picking
            // up Button's default style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Hyperlink),
                new FrameworkPropertyMetadata(typeof(Hyperlink)));
        }
    }
}
