/*
 * Code-behind for a DevExpress navigation page that creates its own settings view model and binds
 * it as the DataContext, while the navigation callbacks do nothing.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public partial class BgsSettingsView: INavigationAware
    {
        #region Membervariables
        private BgsSettingsViewModel _viewModel;
        #endregion

        #region Konstruktor und Initialisierung
        public BgsSettingsView()
        {
            InitializeComponent();

            // Each view instance gets a fresh view model, set after InitializeComponent so the
            // bindings declared in XAML resolve against it.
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
