/*
 * Shows its XAML layout bound to its own AverageViewModel.
 */
using System.Windows.Controls;

using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for AverageView.xaml
/// </summary>
public partial class AverageView : UserControl
{
  public AverageView()
  {
    InitializeComponent();
    // Each control instance creates a separate view model object.
    DataContext = new AverageViewModel();
  }
}
