using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Praktika.Views;

/// <summary>
/// Interaction logic for TätigkeitEditView.xaml
/// </summary>
public partial class TätigkeitEditView : UserControl
{
  /// <summary>
  /// The view builds no DataContext of its own.
  /// </summary>
  public TätigkeitEditView()
  {
    InitializeComponent();
  }
}
