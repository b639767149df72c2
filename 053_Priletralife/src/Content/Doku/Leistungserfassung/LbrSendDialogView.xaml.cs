/*
 * Code-behind for a XAML dialog user control; its constructor only loads the markup.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Interaktionslogik für LbrSendDialogView.xaml
/// </summary>
public partial class LbrSendDialogView : UserControl
{
	public LbrSendDialogView()
	{
		InitializeComponent();
	}
}
