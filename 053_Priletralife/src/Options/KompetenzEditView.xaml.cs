using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für KompetenzEditView.xaml
/// </summary>
public partial class KompetenzEditView : UserControl
{
    /// <summary>
    /// No DataContext is set, so the edit form uses the one its host supplies.
    /// </summary>
    public KompetenzEditView()
    {
        InitializeComponent();
    }
}
