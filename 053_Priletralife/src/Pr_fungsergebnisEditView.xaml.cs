/*
 * Code-behind that only loads the control's XAML and adds no logic.
 */
using System.Windows.Controls;

namespace Priletra.life;

/// <summary>
/// Interaktionslogik für PrüfungsergebnisEditView.xaml
/// </summary>
public partial class PrüfungsergebnisEditView : UserControl
{
    public PrüfungsergebnisEditView()
    {
        InitializeComponent();
    }
}
