/*
 * Code-behind whose constructor only loads the control's XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Personen;

/// <summary>
/// Interaktionslogik für ZeugnisEintragEditView.xaml
/// </summary>
public partial class ZeugnisEintragEditView : UserControl
{
	public ZeugnisEintragEditView()
	{
		InitializeComponent();
	}
}
