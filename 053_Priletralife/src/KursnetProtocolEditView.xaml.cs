/*
 * Code-behind for a WPF user control. The constructor only loads the layout declared in the
 * matching XAML file.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für KursnetProtocolEditView.xaml
    /// </summary>
    public partial class KursnetProtocolEditView : UserControl
    {
        public KursnetProtocolEditView()
        {
            InitializeComponent();
        }
    }
}
