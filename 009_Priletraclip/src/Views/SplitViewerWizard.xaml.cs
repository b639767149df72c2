using DevExpress.Xpf.Core;

namespace Priletra.clip.Views
{
    /// <summary>
    /// Interaction logic for SplitWizard.xaml
    /// </summary>
    public partial class SplitWizard : ThemedWindow
    {
        /// <summary>
        /// The wizard window has no code-behind logic; its behaviour comes from the XAML.
        /// </summary>
        public SplitWizard()
        {
            InitializeComponent();
        }

    }
}
