/*
 * Code-behind that constructs an UbLeistungenViewModel with null and sets it as DataContext ahead
 * of loading the XAML markup.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Interaktionslogik für UbLeistungenView.xaml
/// </summary>
public partial class UbLeistungenView : UserControl
{
	UbLeistungenViewModel ViewModel;
	public UbLeistungenView()
	{
		ViewModel = new UbLeistungenViewModel(null);
		DataContext = ViewModel;
		InitializeComponent();
	}
}
