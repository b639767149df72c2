using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for FormBaseDataView.xaml
/// </summary>
public partial class FormBaseDataView : UserControl
{
    /// <summary>
    /// Uses the parent's DataContext, as no view model is created here.
    /// </summary>
    public FormBaseDataView()
    {
        InitializeComponent();
    }
}
