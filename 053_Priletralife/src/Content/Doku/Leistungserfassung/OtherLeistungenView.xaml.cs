/*
 * Code-behind that builds an OtherLeistungenViewModel with a null argument and sets it as
 * DataContext before the markup loads.
 */
using DevExpress.Xpf.Grid;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Interaktionslogik für OtherLeistungenView.xaml
/// </summary>
public partial class OtherLeistungenView : UserControl
{
	OtherLeistungenViewModel ViewModel;
	public OtherLeistungenView()
	{
		ViewModel = new OtherLeistungenViewModel(null);
		DataContext = ViewModel;
		InitializeComponent();
	}
}
