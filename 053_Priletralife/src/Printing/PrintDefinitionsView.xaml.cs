/*
 * Code-behind for a user control that only loads its XAML content.
 */
using System.Windows.Controls;

namespace Priletra.life.Printing
{
    public partial class PrintDefinitionsView : UserControl
    {
        public PrintDefinitionsView()
        {
            InitializeComponent();
        }
    }
}
