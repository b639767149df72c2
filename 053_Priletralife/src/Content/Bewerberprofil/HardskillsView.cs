/*
 * Shows HardskillsView bound to its own new HardskillsViewModel, assigned before
 * InitializeComponent runs.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Bewerberprofil
{
    public partial class HardskillsView : UserControl
    {
        public HardskillsView()
        {
            this.DataContext = new HardskillsViewModel();
            InitializeComponent();
        }
    }
}
