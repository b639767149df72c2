/*
 * Code-behind for the hub view; it creates its own HubViewModel and sets it as DataContext before
 * InitializeComponent, so bindings resolve at load.
 */
using System.Windows.Controls;

using Priletra.life.Content.Doku.Overview.ViewModels;

namespace Priletra.life.Content.Doku.Overview.Views {
    /// <summary>
    /// Interaktionslogik für HubView.xaml
    /// </summary>
    public partial class HubView : UserControl {

        private readonly HubViewModel ViewModel;

        public HubView() {
            ViewModel = new HubViewModel();
            DataContext = ViewModel;
            InitializeComponent();
        }
    }
}
