using System.Windows.Controls;

namespace Priletra.clip.Views;

/// <summary>
///     Interaction logic for BackStageStartPageView.xaml
/// </summary>
public partial class BackStageStartPageView : UserControl
{
    /// <summary>
    /// View for the backstage start page.
    /// </summary>
    public BackStageStartPageView()
    {
        InitializeComponent();
    }
}
