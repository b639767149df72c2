using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for EditFormView.xaml
/// </summary>
public partial class EditFormView : UserControl
{
    /// <summary>
    /// No view model is attached here; the layout binds to the inherited DataContext.
    /// </summary>
    public EditFormView()
    {
        InitializeComponent();
    }
}
