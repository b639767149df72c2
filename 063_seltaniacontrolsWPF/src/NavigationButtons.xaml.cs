/*
 * Shows a back button and a forward button and turns their clicks and touches into NavigateBack
 * and NavigateForward events. A bool dependency property enables each button. CanGoBack and
 * CanGoForward start false, so both buttons stay disabled until the host sets them. The host can
 * set them through the CLR setters, or through binding, where the change callbacks update the
 * buttons.
 */
using System.Windows;
using System.Windows.Controls;

namespace seltania.controlsWPF
{
    public partial class NavigationButtons : UserControl
    {
        /// <summary>
        /// Handlers get the pressed button as sender. For touch input the args are the
        /// TouchEventArgs, which derive from RoutedEventArgs.
        /// </summary>
        public delegate void NavigateBackEventHandler(object sender, RoutedEventArgs e);

        public delegate void NavigateForwardEventHandler(object sender, RoutedEventArgs e);

        public event NavigateBackEventHandler NavigateBack;

        public event NavigateForwardEventHandler NavigateForward;

        /// <summary>
        /// Defaults to false. The change callback copies each new value onto
        /// ForwardButton.IsEnabled, including values that come from bindings, styles or SetValue.
        /// </summary>
        public static readonly DependencyProperty CanGoForwardProperty = DependencyProperty.Register(nameof(CanGoForward), typeof(bool), typeof(NavigationButtons), new PropertyMetadata(false, CanGoForwardChanged));

        public static readonly DependencyProperty CanGoBackProperty = DependencyProperty.Register(nameof(CanGoBack), typeof(bool), typeof(NavigationButtons), new PropertyMetadata(false, CanGoBackChanged));

        /// <summary>
        /// WPF calls this only when the value really changes, so setting the same value twice does
        /// not call it again. The casts assume d is this control and the new value is a bool.
        /// </summary>
        private static void CanGoForwardChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((NavigationButtons)d).ForwardButton.IsEnabled = (bool)e.NewValue;

        private static void CanGoBackChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((NavigationButtons)d).BackButton.IsEnabled = (bool)e.NewValue;

        #region public props

        public bool CanGoForward
        {
            get => (bool)GetValue(CanGoForwardProperty);
            // The setter enables the button directly; a value set through binding or SetValue
            // bypasses this wrapper and reaches the button through the change callback.
            set
            {
                ForwardButton.IsEnabled = value;
                SetValue(CanGoForwardProperty, value);
            }
        }

        public bool CanGoBack
        {
            get => (bool)GetValue(CanGoBackProperty);
            set
            {
                BackButton.IsEnabled = value;
                SetValue(CanGoBackProperty, value);
            }
        }

        #endregion public props

        #region ctor

        public NavigationButtons()
        {
            InitializeComponent();
            // Click and TouchDown are both forwarded; TouchDown marks the touch handled, so it
            // is not promoted to a mouse click that would navigate a second time.
            BackButton.Click += BackButton_Click;
            BackButton.TouchDown += BackButton_TouchDown;
            ForwardButton.Click += ForwardButton_Click;
            ForwardButton.TouchDown += ForwardButton_TouchDown;
            // Both properties already default to false, so the change callbacks do not fire here.
            // The setters still disable both buttons directly.
            CanGoBack = false;
            CanGoForward = false;
        }

        #endregion ctor

        #region button handler

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            NavigateBack?.Invoke(sender, e);
        }

        private void ForwardButton_Click(object sender, RoutedEventArgs e)
        {
            NavigateForward?.Invoke(sender, e);
        }

        /// <summary>
        /// Marks the touch handled before raising NavigateBack, the same way the forward handler
        /// does.
        /// </summary>
        private void BackButton_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            e.Handled = true;
            NavigateBack?.Invoke(sender, e);
        }

        private void ForwardButton_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            e.Handled = true;
            NavigateForward?.Invoke(sender, e);
        }

        #endregion button handler
    }
}
