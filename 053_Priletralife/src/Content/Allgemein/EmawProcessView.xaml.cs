/*
 * Code-behind for the Emaw process view; it only loads its XAML and sets no data context.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Allgemein
{
    public partial class EmawProcessView : UserControl
    {
        public EmawProcessView()
        {
            InitializeComponent();
        }
    }
}
