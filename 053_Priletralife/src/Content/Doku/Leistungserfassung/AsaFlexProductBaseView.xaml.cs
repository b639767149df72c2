using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Interaction logic for AsaFlexProductBaseView.xaml
/// </summary>
public partial class AsaFlexProductBaseView : UserControl
{
	/// <summary>
	/// Builds the visual tree declared in the XAML; any data context comes from the hosting view.
	/// </summary>
	public AsaFlexProductBaseView()
	{
		InitializeComponent();
	}
}
