/*
 * Code-behind that only loads the control's XAML and adds no logic.
 */
using System.Windows.Controls;

namespace Priletra.life;

/// <summary>
/// Interaktionslogik für ErgebnisZusatzBaseView.xaml
/// </summary>
public partial class ErgebnisZusatzBaseView : UserControl
{
    public ErgebnisZusatzBaseView()
    {
        InitializeComponent();
    }
}
