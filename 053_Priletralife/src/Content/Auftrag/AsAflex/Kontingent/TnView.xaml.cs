/*
 * Code-behind that takes its DataContext from navigation: on NavigatedTo, the navigation parameter
 * becomes the DataContext. The leaving hooks do nothing, so the last context stays set.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

/// <summary>
/// Interaction logic for TnView.xaml
/// </summary>
public partial class TnView : UserControl, INavigationAware
{
    public TnView()
    {
        InitializeComponent();
    }

    public void NavigatedTo(NavigationEventArgs e)
    {
        DataContext = e.Parameter;
    }

    public void NavigatingFrom(NavigatingEventArgs e)
    {
    }

    public void NavigatedFrom(NavigationEventArgs e)
    {
    }
}
