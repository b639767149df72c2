using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Ressourcen.Views;

/// <summary>
/// Interaction logic for ResourceEditView.xaml
/// </summary>
public partial class ResourceEditView : UserControl{

	/// <summary>
	/// Initialisiert eine neue Instanz der ResourceEditView-Klasse.
	/// </summary>
	public ResourceEditView() => InitializeComponent();


}
