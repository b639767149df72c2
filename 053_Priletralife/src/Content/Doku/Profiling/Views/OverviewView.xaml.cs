using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for OverviewView.xaml
/// </summary>
public partial class OverviewView : UserControl
{
  public OverviewView()
  {
    InitializeComponent();
    // A new OverviewViewModel per instance overrides any inherited DataContext.
    DataContext = new OverviewViewModel();
  }
}
