/*
 * Navigation target whose DataContext is whatever object the navigation passes as parameter; the
 * other two navigation callbacks deliberately do nothing.
 */
using DevExpress.Xpf.WindowsUI.Navigation;

using System.Windows.Controls;

namespace Priletra.life.Content.Seltania.Verträge.Views;

public partial class VertragsBedingungenView : UserControl, INavigationAware
{
    public VertragsBedingungenView()
    {
        InitializeComponent();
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

    public void NavigatedFrom(NavigationEventArgs e)
    {

    }
}
