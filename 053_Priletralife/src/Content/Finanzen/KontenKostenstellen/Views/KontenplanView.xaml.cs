/*
 * Shows a KontenplanViewModel that it does not create itself. The view model arrives as the
 * navigation parameter and becomes the DataContext in NavigatedTo, while the other navigation
 * callbacks do nothing.
 */
using DevExpress.Utils.Helpers;
using DevExpress.Xpf.Bars.Themes.TouchSupport;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Layout.Core;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.WindowsUI.Navigation;
using Priletra.bamf.inge.Finanzen.ViewModels;
using Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;
using System.Windows.Controls;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.Views
{
    /// <summary>
    /// Interaction logic for KontenplanView.xaml
    /// </summary>
    public partial class KontenplanView : UserControl, INavigationAware
    {
        public KontenplanViewModel ViewModel { get; set; }

        public KontenplanView()
        {
            InitializeComponent();
        }


        public void NavigatedTo(NavigationEventArgs e)
        {
            // The direct cast throws InvalidCastException for a parameter of another type, and a
            // null parameter leaves ViewModel and DataContext null.
            ViewModel = (KontenplanViewModel)e.Parameter;
            DataContext = ViewModel;
        }

        public void NavigatingFrom(NavigatingEventArgs e)
        {
        }

        public void NavigatedFrom(NavigationEventArgs e)
        {
        }
    }
}
