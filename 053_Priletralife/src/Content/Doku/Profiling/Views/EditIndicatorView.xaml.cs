using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for EditIndicatorView.xaml
/// </summary>
public partial class EditIndicatorView : UserControl
{
    /// <summary>
    /// Binds against the inherited DataContext; this constructor attaches no view model.
    /// </summary>
    public EditIndicatorView()
    {
        InitializeComponent();
    }
}
