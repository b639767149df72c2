/*
 * Code-behind for a WPF user control; its constructor only builds the XAML-defined content.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für LeistungEditView.xaml
    /// </summary>
    public partial class LeistungEditView : UserControl
    {
        public LeistungEditView() {
            InitializeComponent();
        }
    }
}
