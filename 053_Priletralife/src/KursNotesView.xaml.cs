using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for KursNotesView.xaml
    /// </summary>
    public partial class KursNotesView : UserControl
    {
        public KursNotesView()
        {
            // Loads the XAML-defined layout; required for the control to show anything.
            InitializeComponent();
        }
    }
}
