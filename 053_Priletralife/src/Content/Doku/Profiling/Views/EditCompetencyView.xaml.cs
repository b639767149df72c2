using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for EditCompetencyView.xaml
/// </summary>
public partial class EditCompetencyView : UserControl
{
    /// <summary>
    /// Relies on the inherited DataContext, since none is assigned in this constructor.
    /// </summary>
    public EditCompetencyView()
    {
        InitializeComponent();
    }
}
