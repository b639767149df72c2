/*
 * Code-behind for a WPF user control; its constructor only loads the paired XAML markup.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Agh;

/// <summary>
/// OverviewDialogView.xaml
/// </summary>
public partial class OverviewDialogView : UserControl
{
    public OverviewDialogView()
    {
        InitializeComponent();
    }
}
