using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for AnalysisView.xaml
/// </summary>
public partial class AnalysisView : UserControl
{
    /// <summary>
    /// Sets no DataContext of its own; bindings use the one inherited from the hosting element.
    /// </summary>
    public AnalysisView()
    {
        InitializeComponent();
    }
}
