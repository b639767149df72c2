/*
 * Code-behind for the planned lessons view, which creates its own view model and sets it as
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
  ///   Interaction logic for GeplanteUnterrichteView.xaml
  /// </Summary>
  public partial class GeplanteUnterrichteView : UserControl
  {
    public GeplanteUnterrichteView()
    {
      var vm = new GeplanteUnterrichteViewModel();
      // Assigned before InitializeComponent so bindings in XAML resolve against this view model.
      this.DataContext = vm;

      InitializeComponent();
    }
  }
}
