using System.Windows.Controls;

namespace Priletra.clip.Views
{
    /// <summary>
    /// Interaction logic for StartPageView.xaml
    /// </summary>
    public partial class StartPageView : UserControl
    {
        /// <summary>
        /// Only initialises the XAML; the page content comes from its data context.
        /// </summary>
        public StartPageView()
        {
            InitializeComponent();
        }

    }
}
