/*
 * Code-behind for the log view; it creates its own LogViewModel and sets it as DataContext before
 * InitializeComponent, so bindings resolve at load.
 */
using System.Windows.Controls;

using Priletra.life.Content.Doku.Overview.ViewModels;

namespace Priletra.life.Content.Doku.Overview.Views {
    /// <summary>
    /// Interaktionslogik für LogView.xaml
    /// </summary>
    public partial class LogView : UserControl {

        private readonly LogViewModel ViewModel;

        public LogView() {
            ViewModel = new LogViewModel();
            DataContext = ViewModel;
            InitializeComponent();
        }
    }
}
