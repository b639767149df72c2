namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Interaction logic for AsaFlexLeistungenPersonView.xaml
/// </summary>
public partial class AsaFlexLeistungenPersonView : LeistungenBaseView
{
	/// <summary>
	/// Derives from LeistungenBaseView so the page can host it as one of its list views.
	/// </summary>
	public AsaFlexLeistungenPersonView()
	{
		InitializeComponent();
	}
}
