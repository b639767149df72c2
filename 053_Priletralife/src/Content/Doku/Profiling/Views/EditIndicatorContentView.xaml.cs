using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for EditIndicatorContentView.xaml
/// </summary>
public partial class EditIndicatorContentView : UserControl
{
    /// <summary>
    /// Leaves DataContext untouched, so bindings follow whatever the parent supplies.
    /// </summary>
    public EditIndicatorContentView()
    {
        InitializeComponent();
    }
}
