/*
 * Code-behind of a navigation page whose constructor only loads its XAML.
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
    /// Interaktionslogik für KursmeldenView.xaml
    /// </summary>
    public partial class KursmeldenView : NavigationPage {
        public KursmeldenView() {
            InitializeComponent();
        }
    }
}
