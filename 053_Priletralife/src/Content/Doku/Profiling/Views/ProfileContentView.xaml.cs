/*
 * Loads its XAML layout, then makes a new ProfileContentViewModel the binding source.
 */
using System.Windows.Controls;

using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for ProfileContentView.xaml
/// </summary>
public partial class ProfileContentView : UserControl
{
  public ProfileContentView()
  {
    InitializeComponent();
    // Each control instance gets its own view model.
    DataContext = new ProfileContentViewModel();
  }
}
