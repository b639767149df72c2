/*
 * Creates a SufLeistungenViewModel with a null argument and makes it the DataContext before the
 * markup is loaded.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Interaktionslogik für SufLeistungenView.xaml
/// </summary>
public partial class SufLeistungenView : UserControl
{
	SufLeistungenViewModel ViewModel;
	public SufLeistungenView()
	{
		ViewModel = new SufLeistungenViewModel(null);
		DataContext = ViewModel;
		InitializeComponent();
	}
}
