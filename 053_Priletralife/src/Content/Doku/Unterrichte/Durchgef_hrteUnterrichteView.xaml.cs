/*
 * Code-behind for the performed lessons view, which creates its own view model and sets it as
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Helpers;
using DevExpress.Xpo.Metadata.Helpers;

namespace Priletra.life.Content.Doku.Unterrichte
{
  /// </Summary>
  ///   Interaction logic for DurchgeführteUnterrichteView.xaml
  /// </Summary>
  public partial class DurchgeführteUnterrichteView : UserControl
  {
    public DurchgeführteUnterrichteView()
    {
      var vm = new DurchgeführteUnterrichteViewModel();
      // Set before InitializeComponent so bindings declared in XAML see the view model at once.
      this.DataContext = vm;

      InitializeComponent();
    }
  }
}
