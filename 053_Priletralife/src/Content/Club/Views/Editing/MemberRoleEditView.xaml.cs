using System.Windows.Controls;

namespace Priletra.life.Content.Club.Views.Editing {
  /// <summary>
  /// Interaction logic for MemberRoleEditView.xaml
  /// </summary>
  public partial class MemberRoleEditView : UserControl {
    /// <summary>
    /// Only the generated component setup runs here.
    /// </summary>
    public MemberRoleEditView() {
      InitializeComponent();
    }
  }
}
