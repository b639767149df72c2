using System.Windows.Controls;

namespace Priletra.life.Content.Personen;

/// <summary>
/// Interaktionslogik für BamfTransactionView.xaml
/// </summary>
public partial class BamfTransactionView : UserControl
{
	/// <summary>
	/// No logic of its own; the content is defined in XAML and bindings.
	/// </summary>
	public BamfTransactionView()
	{
		InitializeComponent();
	}
}
