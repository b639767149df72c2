/*
 * Loads its XAML layout and binds it to a new NotesViewModel.
 */
using System.Windows.Controls;

using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for NotesView.xaml
/// </summary>
public partial class NotesView : UserControl
{
  /// <summary>
  /// The DataContext object, kept with its concrete type and assigned only in the constructor.
  /// </summary>
  private readonly NotesViewModel ViewModel;

  public NotesView()
  {
    InitializeComponent();
    DataContext = ViewModel = new NotesViewModel();
  }
}
