/*
 * Navigation target that takes the navigation parameter as its DataContext. Leaving the view does
 * nothing.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using Priletra.life.data.EntityClasses;

using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Bausteine
{
    /// <summary>
    /// Interaction logic for BausteinView.xaml
    /// </summary>
    public partial class BausteinView : UserControl, INavigationAware
    {
        public BausteinView()
        {
            InitializeComponent();
        }

        public void NavigatedTo(NavigationEventArgs e)
        {
            // The parameter is bound as is, with no type check. A null parameter clears the
            // bindings.
            DataContext = e.Parameter;
        }

        public void NavigatingFrom(NavigatingEventArgs e)
        {            
        }

        public void NavigatedFrom(NavigationEventArgs e)
        {
        }
    }
}
