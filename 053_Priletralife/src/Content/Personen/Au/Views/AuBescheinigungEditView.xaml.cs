/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Personen.Au.Views;

public partial class AuBescheinigungEditView : UserControl
{
	public AuBescheinigungEditView()
	{
		InitializeComponent();
	}
}
