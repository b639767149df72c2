/*
 * Code-behind for a WPF user control. The constructor only loads the layout that the matching XAML
 * file declares.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für KursnetTypAktiverungsangebotView.xaml
    /// </summary>
    public partial class KursnetTypAktiverungsangebotView : System.Windows.Controls.UserControl
    {
        public KursnetTypAktiverungsangebotView()
        {
            InitializeComponent();
        }
    }
}
