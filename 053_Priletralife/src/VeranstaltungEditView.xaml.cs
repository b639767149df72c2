/*
 * Code-behind for a WPF user control. The constructor only loads the layout that the matching XAML
 * file declares.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für VeranstaltungEditView.xaml
    /// </summary>
    public partial class VeranstaltungEditView : System.Windows.Controls.UserControl
    {
        public VeranstaltungEditView()
        {
            InitializeComponent();
        }
    }
}
