using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for AnalysisBaseDataView.xaml
/// </summary>
public partial class AnalysisBaseDataView : UserControl
{
    /// <summary>
    /// Sets no DataContext here, so bindings in the layout resolve against whatever DataContext
    /// this control inherits from its parent.
    /// </summary>
    public AnalysisBaseDataView()
    {
        InitializeComponent();
    }
}
