/*
 * Code-behind for a user control whose only logic is loading its XAML.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    public partial class ServiceOrderEditReasonView : UserControl
    {
        public ServiceOrderEditReasonView()
        {
            InitializeComponent();
        }
    }
}
