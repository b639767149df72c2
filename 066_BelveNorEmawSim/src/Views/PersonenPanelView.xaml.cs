/*
 * Code-behind for a user control whose constructor only builds its XAML-defined layout.
 */
using System.Windows.Controls;

namespace BelveNor.EmawSim.Views;

/// <summary>
///     PersonenPanelView.xaml 的交互逻辑
/// </summary>
public partial class PersonenPanelView : UserControl
{
    public PersonenPanelView()
    {
        InitializeComponent();
    }
}
