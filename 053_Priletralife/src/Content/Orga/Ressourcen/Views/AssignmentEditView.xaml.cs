using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Ressourcen.Views;

/// <summary>
/// Interaktionslogik für AssignmentEditView.xaml
/// </summary>
public partial class AssignmentEditView : UserControl{

	#region Constructor

	/// <summary>
	/// Initialisiert eine neue Instanz der AssignmentEditView-Klasse.
	/// </summary>
	public AssignmentEditView(){

		// Loads the XAML; any data comes from the inherited DataContext.
		InitializeComponent();

	}
	#endregion


}
