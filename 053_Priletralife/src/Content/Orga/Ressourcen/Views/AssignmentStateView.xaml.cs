using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Ressourcen.Views;

/// <summary>
/// Interaktionslogik für AssignmentStateView.xaml
/// </summary>
public partial class AssignmentStateView : UserControl{

	/// <summary>
	/// Initialisiert eine neue Instanz der AssignmentStateView-Klasse.
	/// </summary>
	public AssignmentStateView() => InitializeComponent();
}
