/*
 * When navigation reaches this view, it takes the passed VerlaufViewModel as its DataContext and
 * starts its data load; the other navigation callbacks are empty.
 */
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows.Controls;

namespace Priletra.life.Content.Personen;

/// <summary>
/// Interaktionslogik für VerlaufView.xaml
/// </summary>
public partial class VerlaufView : UserControl, INavigationAware
{
	public VerlaufView()
	{
		InitializeComponent();
	}

	public void NavigatedTo(NavigationEventArgs e)
	{
		// A parameter of another type makes this cast throw; a null parameter makes LoadData
		// throw.
		VerlaufViewModel VM = (VerlaufViewModel)e.Parameter;
		this.DataContext = VM;
		VM.LoadData();
	}

	public void NavigatingFrom(NavigatingEventArgs e)
	{
	}

	public void NavigatedFrom(NavigationEventArgs e)
	{
	}
}
