/*
 * Code-behind for a WPF user control. The constructor only loads the layout that the matching XAML
 * file declares.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für KursnetTypSprachförderangebotView.xaml
    /// </summary>
    public partial class KursnetTypSprachförderangebotView : System.Windows.Controls.UserControl
    {
        public KursnetTypSprachförderangebotView()
        {
            InitializeComponent();
        }
    }
}
