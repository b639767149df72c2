/*
 * Binds a newly created AsaSettingsViewModel as DataContext at construction. The INavigationAware
 * callbacks are empty.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public partial class AsaSettingsView : UserControl, INavigationAware
    {
        private AsaSettingsViewModel ViewModel;
        public AsaSettingsView()
        {
            InitializeComponent();
            // The view creates and owns this instance, so every view gets its own.
            ViewModel = new AsaSettingsViewModel();
            DataContext = ViewModel;
        }

        /// <summary>
        /// No work happens on navigation events.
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
