/*
 * Code-behind for the test results list view, which creates its own view model and uses it as
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.UI.Xaml.Export.IRM;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Docking;
using Priletra.life.Content.Doku.Testergebnisse.ViewModels;
using Priletra.life.Content.Doku.Testergebnisse.Views;

namespace Priletra.life.Content.Doku.Testergebnisse.Views
{
  /// </Summary>
  ///   Interaction logic for TestergebnisseView.xaml
  /// </Summary>
  public partial class TestergebnisseView : UserControl
  {
    public TestergebnisseView()
    {
      var viewModel = new TestergebnisseViewModel();
      // DataContext is set before InitializeComponent, so XAML bindings resolve against this view
      // model from the start.
      this.DataContext = viewModel;

      InitializeComponent();
    }
  }
}
