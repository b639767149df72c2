/*
 * Code-behind for the member roles view that only builds the XAML-defined content.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;

namespace Priletra.life.Content.Club.Views {
  /// <summary>
  /// Interaction logic for MemberRolesView.xaml
  /// </summary>
  public partial class MemberRolesView : UserControl {
    public MemberRolesView() {

      InitializeComponent();
    }
  }
}
