/*
 * WPF user control code-behind; construction just loads the paired XAML and adds no logic.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Agh;

/// <summary>
/// PositionEditDialogView.xaml
/// </summary>
public partial class PositionEditDialogView : UserControl
{
    public PositionEditDialogView()
    {
        InitializeComponent();
    }
}
