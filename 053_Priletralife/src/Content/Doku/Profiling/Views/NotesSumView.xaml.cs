/*
 * Loads its XAML layout and binds it to a new NotesSumViewModel.
 */
using System.Windows.Controls;

using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Views;

/// <summary>
/// Interaction logic for NotesSumView.xaml
/// </summary>
public partial class NotesSumView : UserControl
{
  /// <summary>
  /// The same object as DataContext, kept with its concrete type.
  /// </summary>
  private readonly NotesSumViewModel ViewModel;

  public NotesSumView()
  {
    InitializeComponent();
    DataContext = ViewModel = new NotesSumViewModel();
  }
}
