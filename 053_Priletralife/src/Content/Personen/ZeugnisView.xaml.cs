/*
 * When navigation reaches this view, it keeps the passed ZeugnisViewModel in a field and as
 * DataContext. It also shows "n/a" in the grid for empty Wertung values.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI.Navigation;
using Priletra.life.Enumerations;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Personen;

/// <summary>
/// Interaktionslogik für ZeugnisView.xaml
/// </summary>
public partial class ZeugnisView : UserControl, INavigationAware
{
	private ZeugnisViewModel Vm;

	public ZeugnisView()
	{
		InitializeComponent();
	}

	public void NavigatedFrom(NavigationEventArgs e)
	{
	}


	public void NavigatedTo(DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs e)
	{
		// A parameter of another type makes this cast throw; null passes and leaves Vm null.
		Vm = (ZeugnisViewModel)e.Parameter;
		this.DataContext = Vm;
	}

	public void NavigatingFrom(DevExpress.Xpf.WindowsUI.Navigation.NavigatingEventArgs e)
	{
	}

	private void OnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
	{
		if (e.Column.FieldName == "Wertung")
		{
			// Only null is replaced; other Wertung values and all other columns keep the grid's
			// default text.
			if (e.Value == null)
			{
				e.DisplayText = "n/a";
			}
		}
	}

}
