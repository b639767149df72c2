/*
 * Code-behind for a WPF user control that adds two bindable dependency properties: ItemsSource,
 * which accepts any object, and GridSettings, a string. Code outside the control can bind into
 * them, and the control's markup can bind to them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Ressourcen.Views.AssignmentOverview
{
    /// <summary>
    /// Interaction logic for BookingControlView.xaml
    /// </summary>
    public partial class BookingControlView : UserControl
    {
        /// <summary>
        /// Registered without metadata, so the value starts as null and no change callback runs;
        /// this code-behind stores the value but never reads it.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(BookingControlView));

        public BookingControlView()
        {
            InitializeComponent();
        }

        public object ItemsSource
        {
            get { return (object)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Same pattern as ItemsSource: null until set, and WPF rejects non-string values when they
        /// are set.
        /// </summary>
        public static readonly DependencyProperty GridSettingsProperty = DependencyProperty.Register(nameof(GridSettings), typeof(string), typeof(BookingControlView));

        public string GridSettings
        {
            get { return (string)GetValue(GridSettingsProperty); }
            set { SetValue(GridSettingsProperty, value); }
        }
    }
}
