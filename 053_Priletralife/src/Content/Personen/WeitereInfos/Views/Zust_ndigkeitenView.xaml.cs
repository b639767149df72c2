/*
 * User control that binds to whatever object is passed as the navigation parameter; leaving or
 * navigating away triggers nothing.
 */
using System.Windows.Controls;
using DevExpress.Xpf.WindowsUI.Navigation;

namespace Priletra.life.Content.Personen.WeitereInfos.Views
{
	public partial class ZuständigkeitenView : UserControl, INavigationAware
	{
		public ZuständigkeitenView()
		{
			InitializeComponent();
		}

		public void NavigatedFrom(NavigationEventArgs e)
		{
		}

		public void NavigatedTo(NavigationEventArgs e)
		{
			DataContext = e.Parameter;
		}

		public void NavigatingFrom(NavigatingEventArgs e)
		{
		}
	}
}
