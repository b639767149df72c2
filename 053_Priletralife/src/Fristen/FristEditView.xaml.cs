using System.Windows.Controls;

namespace Priletra.life.Fristen {

    /// <summary>
    /// Interaction logic for FristEditView.xaml
    /// </summary>
    public partial class FristEditView : UserControl
    {
        /// <summary>
        /// This only loads the markup; the view has no code-behind logic.
        /// </summary>
        public FristEditView()
        {
            InitializeComponent();
        }
    }
}
