using System.Windows.Controls;

namespace Priletra.life;

/// <summary>
///     Interaction logic for MessageDataControl.xaml
/// </summary>
public partial class MessageDataControl : UserControl {
    /// <summary>
    /// Builds the view; the toolbar container is named MessageToolBar.
    /// </summary>
    public MessageDataControl() {
        InitializeComponent();
    }
}
