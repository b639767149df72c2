/*
 * Follows the same pattern as the BGS settings page: the view creates a standard settings view
 * model, binds it, and implements INavigationAware with empty callbacks.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public partial class StandardSettingsView: INavigationAware
    {
        #region Membervariables
        private StandardSettingsViewModel _viewModel;
        #endregion

        #region Konstruktor und Initialisierung
        public StandardSettingsView()
        {
            InitializeComponent();

            // The view model is created in the constructor rather than on navigation, so it lives
            // as long as this view instance and navigation events leave it untouched.
            _viewModel = new();
            this.DataContext = _viewModel;
        }
        #endregion

        #region Interface-Implementierung INavigationAware
        public void NavigatedTo(NavigationEventArgs e)
        {
        }

        public void NavigatingFrom(NavigatingEventArgs e)
        {
        }

        public void NavigatedFrom(NavigationEventArgs e)
        {
        }
        #endregion
    }
}
