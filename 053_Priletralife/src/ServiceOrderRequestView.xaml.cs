/*
 * Code-behind for a user control that only loads its XAML in its constructor.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    public partial class ServiceOrderRequestView : UserControl
    {
        public ServiceOrderRequestView()
        {
            InitializeComponent();
        }
    }
}
