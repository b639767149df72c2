/*
 * Navigation target whose DataContext is whatever object the navigation passes as parameter; the
 * other two navigation callbacks deliberately do nothing.
 */
using System.Windows.Controls;

using DevExpress.Xpf.WindowsUI.Navigation;

namespace Priletra.life.Content.Seltania.Verträge.Views;

public partial class VertragsDatenbankenView : UserControl, INavigationAware
{    
    public VertragsDatenbankenView()
    {
        InitializeComponent();
    }

    public void NavigatedFrom(NavigationEventArgs e)
    {
    }

    public void NavigatedTo(NavigationEventArgs e)
    {
        // Each arrival replaces the previous context, and a null parameter leaves the view without
        // data.
        DataContext = e.Parameter;
    }

    public void NavigatingFrom(NavigatingEventArgs e)
    {
    }
}
