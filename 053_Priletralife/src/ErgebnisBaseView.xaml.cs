using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for ErgebnisBaseView.xaml
    /// </summary>
    public partial class ErgebnisBaseView : UserControl
    {
        /// <summary>
        /// No view model is set here; the DataContext comes from the parent.
        /// </summary>
        public ErgebnisBaseView()
        {
            InitializeComponent();
        }
    }
}
