/*
 * Loads its XAML layout and binds it to a newly created ProfileSettingsViewModel.
 */
using System.Windows.Controls;

using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for ProfileSettingsView.xaml
/// </summary>
public partial class ProfileSettingsView : UserControl
{
  public ProfileSettingsView()
  {
    InitializeComponent();
    // Bindings declared in this control's XAML read from it.
    DataContext = new ProfileSettingsViewModel();
  }
}
