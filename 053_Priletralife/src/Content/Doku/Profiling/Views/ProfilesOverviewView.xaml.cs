/*
 * Loads its XAML layout, then binds it to a new ProfilesOverviewViewModel.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for ProfilesOverviewView.xaml
/// </summary>
public partial class ProfilesOverviewView : UserControl
{
  public ProfilesOverviewView()
  {
    InitializeComponent();
    // Each instance gets its own view model.
    DataContext = new ProfilesOverviewViewModel();
  }
}
