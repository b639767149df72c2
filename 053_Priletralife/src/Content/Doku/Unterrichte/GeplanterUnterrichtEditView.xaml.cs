/*
 * Code-behind for the planned lesson edit view; it loads the XAML layout and takes its DataContext
 * from its host.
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
  ///   Interaction logic for GeplanterUnterrichtEditView.xaml
  /// </Summary>
  public partial class GeplanterUnterrichtEditView : UserControl
  {
    public GeplanterUnterrichtEditView()
    {
      InitializeComponent();
    }
  }
}
