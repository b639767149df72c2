using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Interaction logic for GsLeistungenPersonView.xaml
/// </summary>
public partial class GsLeistungenPersonView : LeistungenBaseView
{
	public GsLeistungenPersonView()
	{
		InitializeComponent();
	}
}
