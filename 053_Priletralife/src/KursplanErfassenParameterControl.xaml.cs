/*
 * Code-behind of a user control whose constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life {
    /// <summary>
    /// Interaction logic for KursplanErfassenParameterControl.xaml
    /// </summary>
    public partial class KursplanErfassenParameterControl : UserControl {
        public KursplanErfassenParameterControl() {
            InitializeComponent();
        }
    }
}
