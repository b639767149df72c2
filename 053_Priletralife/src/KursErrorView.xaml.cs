/*
 * Code-behind of a navigation page that only loads its XAML. Its navigation overrides call the
 * base implementations and add nothing to them.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.WindowsUI.Navigation;

using Priletra.life.data.EntityClasses;

using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life {
    /// <summary>
    /// Interaktionslogik für KursErrorView.xaml
    /// </summary>
    public partial class KursErrorView : NavigationPage {
        public KursErrorView() {
            InitializeComponent();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e) {
            base.OnNavigatedFrom(e);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e) {
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatingFrom(NavigatingEventArgs e) {
            base.OnNavigatingFrom(e);
        }
    }
}
