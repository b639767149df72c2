/*
 * When navigation reaches this view, it takes the passed FächervergleichViewModel as its
 * DataContext and has it load data; leaving the view does nothing.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows.Controls;

namespace Priletra.life.Content.Personen;

/// <summary>
/// Interaktionslogik für FächervergleichView.xaml
/// </summary>
public partial class FächervergleichView : UserControl, INavigationAware
{
	public FächervergleichView()
	{
		InitializeComponent();
	}

	public void NavigatedTo(NavigationEventArgs e)
	{
		// The cast throws for any other parameter type; a null parameter passes the cast, and the
		// LoadData call then throws.
		FächervergleichViewModel VM = (FächervergleichViewModel)e.Parameter;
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
