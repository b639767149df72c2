/*
 * Code-behind for the performed lesson edit view; it only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Helpers;
using DevExpress.Xpo.Metadata.Helpers;
using DevExpress.Xpf.Core;
using DevExpress.UI.Xaml.Export.IRM;
using Raldero.Infrastructure.Extensions;
using Raldero.Components.UI;

namespace Priletra.life.Content.Doku.Unterrichte
{
  /// </Summary>
  ///   Interaction logic for DurchgeführterUnterrichtEditView.xaml
  /// </Summary>
  public partial class DurchgeführterUnterrichtEditView : UserControl
  {
    public DurchgeführterUnterrichtEditView()
    {
      // No DataContext is set here, so under WPF inheritance the view uses the DataContext of the
      // element that hosts it.
      InitializeComponent();
    }
  }
}
