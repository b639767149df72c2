/*
 * When navigation reaches this view, it uses the navigation parameter as its DataContext as is,
 * without a cast, so an object of any type, or null, is accepted; leaving the view does nothing.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI.Navigation;
using Priletra.life.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Priletra.life.Content.Personen.WeitereInfos.Views;

/// <summary>
/// Interaktionslogik für InformationView.xaml
/// </summary>
public partial class InformationView : UserControl, INavigationAware
{
	public InformationView()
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
