using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.AsA.Kontingente.Views;

/// <summary>
/// Interaction logic for SbbTnEditView.xaml
/// </summary>
public partial class SbbTnEditView : UserControl
{
    public SbbTnEditView()
    {
        // Binds to the DataContext inherited from its parent.
        InitializeComponent();
    }
}
