/*
 * Payments page that creates its own PaymentsViewModel in the constructor and binds it as
 * DataContext, so the view model exists before any navigation. On NavigatedTo, the
 * InvoiceViewModel passed as the navigation parameter is handed to that same instance through
 * SetInvoice.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.WindowsUI.Navigation;
using Raldero.Components.BaseClasses;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for PaymentsView.xaml
/// </summary>
public partial class PaymentsView : UserControl, INavigationAware
{
    private readonly PaymentsViewModel ViewModel;

    public PaymentsView()
    {
        InitializeComponent();
        ViewModel = new PaymentsViewModel();
        DataContext = ViewModel;
    }

    #region INavigationAware Members

    public void NavigatedTo(NavigationEventArgs e)
    {
        // The parameter must be an InvoiceViewModel or null; any other type throws on the cast.
        ViewModel.SetInvoice((InvoiceViewModel)e.Parameter);
    }

    public void NavigatingFrom(NavigatingEventArgs e)
    {
    }

    public void NavigatedFrom(NavigationEventArgs e)
    {
    }

    #endregion INavigationAware Members
}
