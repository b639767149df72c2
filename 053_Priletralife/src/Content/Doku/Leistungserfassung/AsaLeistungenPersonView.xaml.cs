/*
 * Code-behind for a XAML view derived from LeistungenBaseView; the constructor only loads the
 * markup.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Interaction logic for AsaLeistungenPersonView.xaml
/// </summary>
public partial class AsaLeistungenPersonView : LeistungenBaseView
{
	public AsaLeistungenPersonView()
	{
		InitializeComponent();
	}
}
