/*
 * Hosts the participant schedule view with its own view model and, on navigation, hands that view
 * model the page view model passed as the navigation parameter.
 */
using System.Windows.Controls;

using DevExpress.Xpf.WindowsUI.Navigation;

using Priletra.life.Content.Doku;

namespace Priletra.life.Content.Ziele;

public partial class TnAblaufplanungView : UserControl, INavigationAware
{
    private TnAblaufplanungViewModel ViewModel;

    public TnAblaufplanungView()
    {
        ViewModel = new();

        DataContext = ViewModel;

        InitializeComponent();
    }

    #region INavigationAware

    public void NavigatedTo(NavigationEventArgs e)
    {
        // The parameter must be an EntryBasePageViewModelBase; ZielePageViewModel passes itself,
        // and a parameter of any other type makes this cast throw.
        ViewModel.Parent = (EntryBasePageViewModelBase)e.Parameter;
    }

    public void NavigatingFrom(NavigatingEventArgs e)
    {
    }

    public void NavigatedFrom(NavigationEventArgs e)
    {
        // Nichts tun
    }

    #endregion

}
