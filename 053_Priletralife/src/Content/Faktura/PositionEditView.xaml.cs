using System.Windows.Controls;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for PositionEditView.xaml
/// </summary>
public partial class PositionEditView : UserControl
{
    public PositionEditView()
    {
        InitializeComponent();
    }
}
