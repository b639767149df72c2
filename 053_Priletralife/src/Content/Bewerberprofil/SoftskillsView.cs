/*
 * Shows SoftskillsView with its own SoftskillsViewModel, set as the data context before
 * InitializeComponent runs.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Bewerberprofil
{
    public partial class SoftskillsView : UserControl
    {
        public SoftskillsView()
        {            
            this.DataContext = new SoftskillsViewModel();
            InitializeComponent();
        }
    }
}
