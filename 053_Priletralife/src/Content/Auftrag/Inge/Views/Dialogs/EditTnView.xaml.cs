/*
 * Code-behind for a dialog user control that only loads its markup and sets no DataContext itself.
 */
using System.Windows;
using System.Windows.Controls;
namespace Priletra.life.Content.Auftrag.InGe.Views.Dialogs;

/// <summary>
/// Interaktionslogik für EditTnView.xaml
/// </summary>
public partial class EditTnView : System.Windows.Controls.UserControl {
	public EditTnView() {
		this.InitializeComponent();
	}
}
