/*
 * Shows a back and a forward button whose enabled state follows the CanGoBack and CanGoForward
 * dependency properties, which static change callbacks copy onto the buttons. A click or a touch
 * on either button calls NavigateBack or NavigateForward on the PageHistory that must be the
 * control's DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.Navigator
{
    /// <summary>
    /// Interaction logic for NavigationButtons.xaml
    /// </summary>
    public partial class NavigationButtons : UserControl
    {
        #region Dependency Property Definitions

        /// <summary>
        /// Registered with a change callback but no explicit default, so the value starts as false
        /// and the callback runs only once a different value is set.
        /// </summary>
        public static readonly DependencyProperty CanGoForwardProperty = DependencyProperty.Register(nameof(CanGoForward), typeof(bool), typeof(NavigationButtons), new PropertyMetadata(CanGoForwardChanged));

        public bool CanGoForward
        {
            get
            {
                return (bool)GetValue(CanGoForwardProperty);
            }
            set
            {
                SetValue(CanGoForwardProperty, value);
            }
        }

        public static readonly DependencyProperty CanGoBackProperty = DependencyProperty.Register(nameof(CanGoBack), typeof(bool), typeof(NavigationButtons), new PropertyMetadata(CanGoBackChanged));

        public bool CanGoBack
        {
            get
            {
                return (bool)GetValue(CanGoBackProperty);
            }
            set
            {
                SetValue(CanGoBackProperty, value);
            }
        }

        #endregion
        #region Change Functions

        /// <summary>
        /// Runs for each change of CanGoForward on any instance; d is the control whose property
        /// changed, so the cast holds.
        /// </summary>
        public static void CanGoForwardChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NavigationButtons)d).ForwardButton.IsEnabled = (bool)e.NewValue;
        }

        public static void CanGoBackChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NavigationButtons)d).BackButton.IsEnabled = (bool)e.NewValue;
        }

        #endregion

        public NavigationButtons()
        {
            InitializeComponent();

            BackButton.Click += BackButton_Click;

            BackButton.TouchDown += BackButton_TouchDown;

            ForwardButton.Click += ForwardButton_Click;

            ForwardButton.TouchDown += ForwardButton_TouchDown;

            // Both buttons start disabled to match the false defaults, because the change
            // callbacks never fire for a default value.
            ForwardButton.IsEnabled = false;
            BackButton.IsEnabled = false;
        }
        /// <summary>
        /// DataContext must be a PageHistory: another type makes the cast throw, and a null
        /// DataContext leaves nothing to call the method on.
        /// </summary>
        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            ((PageHistory)DataContext).NavigateBack();
        }
        private void ForwardButton_Click(object sender, RoutedEventArgs e)
        {
            ((PageHistory)DataContext).NavigateForward();
        }
        private void BackButton_TouchDown(object sender, TouchEventArgs e)
        {
            // Marking the touch handled keeps WPF from promoting it to mouse input, so the
            // button's Click does not fire as well and navigate a second time.
            e.Handled = true;
            ((PageHistory)DataContext).NavigateBack();
        }
        private void ForwardButton_TouchDown(object sender, TouchEventArgs e)
        {
            e.Handled = true;
            ((PageHistory)DataContext).NavigateForward();
        }
    }
}
