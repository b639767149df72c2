/*
 * Code-behind that gives the help view a new HelpViewModel as data context.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Allgemein
{
    public partial class HelpView : UserControl
    {
        public HelpView()
        {
            DataContext = new HelpViewModel();

            InitializeComponent();
        }
    }
}
