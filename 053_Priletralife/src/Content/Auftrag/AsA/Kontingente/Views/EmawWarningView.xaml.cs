using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.AsA.Kontingente.Views;

/// <summary>
/// Interaction logic for EmawWarningView.xaml
/// </summary>
public partial class EmawWarningView : UserControl
{
    public EmawWarningView()
    {
        // Has no view model of its own, so it binds to the DataContext inherited from its parent.
        InitializeComponent();
    }
}
