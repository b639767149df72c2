using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für BerufsfeldEditView.xaml
/// </summary>
public partial class BerufsfeldEditView : UserControl
{
    /// <summary>
    /// No DataContext is set here, so bindings use the inherited context from the host.
    /// </summary>
    public BerufsfeldEditView()
    {
        InitializeComponent();
    }
}
