/*
 * Binds the activities view to its own new view model, which is set as the data context before the
 * XAML loads.
 */
using System.Windows.Controls;

using Priletra.life.Content.Doku.Praktika.ViewModels;

namespace Priletra.life.Content.Doku.Praktika.Views;

/// <summary>
/// Interaction logic for TätigkeitenView.xaml
/// </summary>
public partial class TätigkeitenView : UserControl
{
  public TätigkeitenView()
  {
    TätigkeitenViewModel ViewModel = new TätigkeitenViewModel();
    this.DataContext = ViewModel;
    InitializeComponent();
  }
}
