/*
 * Creates its own AghSettingsViewModel once in the constructor and binds it as DataContext. The
 * three navigation callbacks satisfy INavigationAware and do nothing.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    /// <summary>
    /// Interaction logic for AghSettingsView.xaml
    /// </summary>
    public partial class AghSettingsView : UserControl, INavigationAware
    {
        private AghSettingsViewModel ViewModel;
        public AghSettingsView()
        {
            InitializeComponent();
            // Each view instance gets a fresh view model that is not shared with any other view.
            ViewModel = new AghSettingsViewModel();
            DataContext = ViewModel;
        }

        /// <summary>
        /// Empty, so navigating to or from this view triggers no loading or saving here.
        /// </summary>
        public void NavigatedTo(NavigationEventArgs e)
        {

        }

        public void NavigatingFrom(NavigatingEventArgs e)
        {

        }

        public void NavigatedFrom(NavigationEventArgs e)
        {

        }
    }
}
