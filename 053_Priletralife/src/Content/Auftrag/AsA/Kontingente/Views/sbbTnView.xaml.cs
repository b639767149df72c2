using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.AsA.Kontingente.Views;

/// <summary>
/// Interaction logic for sbbTnView.xaml
/// </summary>
public partial class SbbTnView : UserControl
{
    public SbbTnView()
    {
        // Binds to the DataContext inherited from its parent.
        InitializeComponent();
    }
}
