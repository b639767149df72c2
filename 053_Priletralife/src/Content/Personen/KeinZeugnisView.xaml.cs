/*
 * When navigation reaches this view, it shows the passed ZeugnisPageViewModel; the other
 * navigation callbacks are empty.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows.Controls;

namespace Priletra.life.Content.Personen;

/// <summary>
/// Interaktionslogik für KeinZeugnisView.xaml
/// </summary>
public partial class KeinZeugnisView : UserControl, INavigationAware
{
	public KeinZeugnisView()
	{
		InitializeComponent();
	}

	public void NavigatedFrom(NavigationEventArgs e)
	{

	}

	public void NavigatedTo(NavigationEventArgs e)
	{
		// The nullable cast lets a null parameter through and leaves the view unbound; any other
		// type throws.
		this.DataContext = (ZeugnisPageViewModel?)e.Parameter;
	}

	public void NavigatingFrom(NavigatingEventArgs e)
	{

	}
}
