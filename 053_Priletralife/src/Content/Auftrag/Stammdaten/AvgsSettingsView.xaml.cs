/*
 * Creates an AvgsSettingsViewModel in the constructor and sets it as DataContext, so the XAML
 * bindings resolve against it. The navigation callbacks required by INavigationAware are left
 * empty.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    /// <summary>
    /// Interaction logic for AvgsSettingsView.xaml
    /// </summary>
    public partial class AvgsSettingsView : UserControl, INavigationAware
    {
        private AvgsSettingsViewModel ViewModel;
        public AvgsSettingsView()
        {
            InitializeComponent();
            // A new view model per view instance; nothing is injected or shared.
            ViewModel = new AvgsSettingsViewModel();
            DataContext = ViewModel;
        }

        /// <summary>
        /// Empty hooks: navigation does not reload or save data.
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
