/*
 * Loads its XAML layout and binds it to a new FormsViewModel.
 */
using System.Windows.Controls;

using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for FormsView.xaml
/// </summary>
public partial class FormsView : UserControl
{
  public FormsView()
  {
    InitializeComponent();
    // XAML bindings read their values from this view model.
    DataContext = new FormsViewModel();
  }
}
