using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Ressourcen.Views
{
    /// <summary>
    /// Interaction logic for ServerStateView.xaml
    /// </summary>
    public partial class ServerStateView : UserControl
    {
        /// <summary>
        /// Builds the status view from its XAML markup; nothing else happens here.
        /// </summary>
        public ServerStateView()
        {
            InitializeComponent();
        }
    }
}
