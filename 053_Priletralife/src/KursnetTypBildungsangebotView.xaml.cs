/*
 * Code-behind for a WPF user control. The constructor only loads the layout that the matching XAML
 * file declares.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für KursnetTypBildungsangebotView.xaml
    /// </summary>
    public partial class KursnetTypBildungsangebotView : System.Windows.Controls.UserControl
    {
        public KursnetTypBildungsangebotView()
        {
            InitializeComponent();
        }
    }
}
