/*
 * Hosts the editor view for a TextPairElement and adds one IsReadOnly dependency property that
 * locks or unlocks both sides of the pair held in DataContext.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Raldero.Components.Editors;
using Raldero.Components.Extensions;
using Priletra.life.Enumerations;

namespace Priletra.life
{
    public partial class TextPairElementTemplate : UserControl
    {
        #region constructor

        public TextPairElementTemplate()
        {
            InitializeComponent();
        }

        #endregion        

        #region properties

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        #endregion

        #region dependencyProperties

        /// <summary>
        /// The metadata sets no default, so the value starts as false and the callback runs only on
        /// a change from that value.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TextPairElementTemplate), new PropertyMetadata(new PropertyChangedCallback(IsReadOnlyChanged)));

        private static void IsReadOnlyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The flag is pushed only to a TextPairElement that is already the DataContext when
            // IsReadOnly changes. Any other DataContext is ignored.
            TextPairElement pairElement = ((TextPairElementTemplate)sender).DataContext as TextPairElement;
            if (pairElement != null && e.NewValue is bool)
            {
                bool value = (bool)e.NewValue;
                // Sets only the explicit flags. Static or property-less sides stay read-only even
                // when false is pushed.
                pairElement.IsSecondReadOnly = value;
                pairElement.IsFirstReadOnly = value;
            }
        }

        #endregion
    }
}
