/*
 * Code-behind for the test result edit view; its constructor only loads the layout defined in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Testergebnisse.Views
{
  /// </Summary>
  ///   Interaction logic for TestergebnisEditView.xaml
  /// </Summary>
  public partial class TestergebnisEditView : UserControl
  {
    public TestergebnisEditView()
    {
      InitializeComponent();
    }
  }
}
