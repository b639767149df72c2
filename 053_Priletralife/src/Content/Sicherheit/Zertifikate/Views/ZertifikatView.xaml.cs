using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows.Controls;

namespace Priletra.life.Content.Sicherheit.Zertifikate.Views;

/// <summary>
/// One certificate of the certificates page's menu (written from its caller, ZertifikatePageViewModel's
/// navigation items): shows the ZertifikatViewModel passed as navigation parameter.
/// </summary>
public partial class ZertifikatView : UserControl, INavigationAware
{
	public ZertifikatView()
	{
		InitializeComponent();
	}

	public void NavigatedFrom(NavigationEventArgs e)
	{
	}

	public void NavigatedTo(NavigationEventArgs e)
	{
		this.DataContext = e.Parameter;
	}

	public void NavigatingFrom(NavigatingEventArgs e)
	{
	}
}
