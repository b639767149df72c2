/*
 * Shows EveView with a new EveViewModel as its data context, set before the markup loads.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Bewerberprofil
{
    public partial class EveView : UserControl
    {
        public EveView()
        {
            this.DataContext = new EveViewModel();
            InitializeComponent();
        }
    }
}
