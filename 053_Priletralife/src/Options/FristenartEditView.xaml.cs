using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für FristenartEditView.xaml
/// </summary>
public partial class FristenartEditView : UserControl
{
    /// <summary>
    /// The edit form relies on the DataContext supplied by its host.
    /// </summary>
    public FristenartEditView()
    {
        InitializeComponent();
    }
}
