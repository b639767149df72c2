/*
 * Navigation page code-behind: when the DevExpress navigation frame arrives here, the
 * InvoiceViewModel passed as parameter goes through the As extension to get an OverviewViewModel,
 * which becomes the DataContext. GetPositionsTable lets callers reach the flow-document table
 * named OverviewTable in the XAML.
 */
using System.Windows.Controls;
using System.Windows.Navigation;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for OverviewView.xaml
/// </summary>
public partial class OverviewView : UserControl, DevExpress.Xpf.WindowsUI.Navigation.INavigationAware
{
    public OverviewView()
    {
        InitializeComponent();
    }

    #region INavigationAware Members

    public void NavigatedTo(DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs e)
    {
        // The cast throws InvalidCastException if the parameter is any other non-null type.
        DataContext = ((InvoiceViewModel)e.Parameter).As<OverviewViewModel, InvoiceViewModel>();
    }

    public void NavigatingFrom(DevExpress.Xpf.WindowsUI.Navigation.NavigatingEventArgs e)
    {
    }

    public void NavigatedFrom(DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs e)
    {
    }

    #endregion INavigationAware Members

    public System.Windows.Documents.Table GetPositionsTable()
    {
        // FindName returns null when no element named OverviewTable is in the namescope.
        return (System.Windows.Documents.Table)FindName("OverviewTable");
    }
}
