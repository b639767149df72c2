/*
 * Code-behind for a WPF user control that creates its own KursnetProtocolViewModel as data context
 * before it loads the XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für KursnetProtocolView.xaml
    /// </summary>
    public partial class KursnetProtocolView : System.Windows.Controls.UserControl
    {
        public KursnetProtocolView()
        {
            // The data context is set before InitializeComponent, so elements created from the
            // XAML inherit this view model as soon as they exist.
            DataContext = new KursnetProtocolViewModel();
            InitializeComponent();
        }
    }
}
