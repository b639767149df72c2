/*
 * Code-behind for a WPF user control. The constructor only loads the layout declared in the
 * matching XAML.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für ZertifiziererEditView.xaml
    /// </summary>
    public partial class ZertifiziererEditView : UserControl
    {
        public ZertifiziererEditView()
        {
            InitializeComponent();
        }
    }
}
