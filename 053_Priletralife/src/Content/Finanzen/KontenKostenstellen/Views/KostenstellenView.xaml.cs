/*
 * Takes its KostenstellenViewModel from the navigation parameter in NavigatedTo and makes it the
 * DataContext; the other callbacks are empty. The alias binds NavigationEventArgs to the
 * DevExpress type, because System.Windows.Navigation, which is also imported, has a type of that
 * name.
 */
using NavigationEventArgs = DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs;
using DevExpress.Utils.Helpers;
using DevExpress.Xpf.Bars.Themes.TouchSupport;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Layout.Core;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.WindowsUI.Navigation;
using Priletra.bamf.inge.Finanzen.ViewModels;
using Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.Views
{
    /// <summary>
    /// Interaction logic for KostenstellenView.xaml
    /// </summary>
    public partial class KostenstellenView : UserControl, INavigationAware
    {
        /// <summary>
        /// This is a public field, not a property, so nothing is notified when it changes; bindings
        /// can see the view model only through DataContext.
        /// </summary>
        public KostenstellenViewModel ViewModel;

        public KostenstellenView()
        {
            InitializeComponent();
        }

        public void NavigatedFrom(NavigationEventArgs e)
        {
        }

        public void NavigatedTo(NavigationEventArgs e)
        {
            ViewModel = (KostenstellenViewModel)e.Parameter;
            DataContext = ViewModel;
        }

        public void NavigatingFrom(NavigatingEventArgs e)
        {
        }

    }
}
