using System.Windows.Controls;

namespace Priletra.life;

/// <summary>
/// Interaction logic for ServicePersmissionShareView.xaml
/// </summary>
public partial class ServicePersmissionShareView : UserControl
{
    public ServicePersmissionShareView() => InitializeComponent();
}
