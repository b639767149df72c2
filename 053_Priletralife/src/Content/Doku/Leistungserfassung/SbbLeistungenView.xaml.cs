/*
 * Creates its own SbbLeistungenViewModel, passing null, and assigns it as DataContext before
 * InitializeComponent loads the markup.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Interaktionslogik für SbbLeistungenView.xaml
/// </summary>
public partial class SbbLeistungenView : UserControl
{
	SbbLeistungenViewModel ViewModel;
	public SbbLeistungenView()
	{
		ViewModel = new SbbLeistungenViewModel(null);
		DataContext = ViewModel;
		InitializeComponent();
	}
}
