/*
 * Code-behind that gives the Emaw info view its own new EmawInfoViewModel as data context.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Allgemein
{
    public partial class EmawInfoView : UserControl
    {
        public EmawInfoView()
        {
            DataContext = new EmawInfoViewModel();

            InitializeComponent();
        }
    }
}
