/*
 * Code-behind of a WPF user control; InitializeComponent builds its elements from the paired XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Agh.Views;

/// <summary>
/// NeueAbrechnungDialogView.xaml
/// </summary>
public partial class NeueAbrechnungDialogView : UserControl
{
    public NeueAbrechnungDialogView()
    {
        InitializeComponent();
    }
}
