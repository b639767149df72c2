/*
 * Code-behind for a WPF user control. The constructor only loads the layout that the matching XAML
 * file declares.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für KursnetTypWeiterbildungsangebotView.xaml
    /// </summary>
    public partial class KursnetTypWeiterbildungsangebotView : System.Windows.Controls.UserControl
    {
        public KursnetTypWeiterbildungsangebotView()
        {
            InitializeComponent();
        }
    }
}
