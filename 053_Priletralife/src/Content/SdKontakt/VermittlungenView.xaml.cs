/*
 * Code-behind that gives the control a new VermittlungenViewModel as DataContext before
 * InitializeComponent, so XAML bindings find it at load.
 */
using Priletra.life.Content.SdKontakt;
using System.Windows.Controls;

namespace Priletra.life.Content.SdKontakt
{
    /// <summary>
    /// Interaction logic for VermittlungenView.xaml
    /// </summary>
    public partial class VermittlungenView : UserControl
    {
        public VermittlungenView()
        {
            DataContext = new VermittlungenViewModel();

            InitializeComponent();
        }
    }
}
