/*
 * A navigation-aware view that creates its own XRechnungViewModel as data context and passes each
 * invoice it is navigated to on to it.
 */
namespace Priletra.life.Content.Faktura;

using DevExpress.Xpf.WindowsUI.Navigation;

public partial class XRechnungView : System.Windows.Controls.UserControl, INavigationAware
{
	private readonly XRechnungViewModel ViewModel;

	public XRechnungView()
	{
		InitializeComponent();
		this.ViewModel = new XRechnungViewModel();
		this.DataContext = this.ViewModel;
	}

	public void NavigatedTo(NavigationEventArgs e)
	{
		// The navigation parameter must be an InvoiceViewModel or null, or the cast throws.
		this.ViewModel.SetInvoice((InvoiceViewModel) e.Parameter);
	}

	public void NavigatingFrom(NavigatingEventArgs e)
	{
	}

	public void NavigatedFrom(NavigationEventArgs e)
	{
	}
}
