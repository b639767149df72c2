using DevExpress.Xpf.Core;

namespace Priletra.clip.Views
{
    /// <summary>
    /// Interaction logic for CompressWizard.xaml
    /// </summary>
    public partial class CompressWizard : ThemedWindow
    {
        /// <summary>
        /// The wizard window has no code-behind logic; its behaviour comes from the XAML and its
        /// data context.
        /// </summary>
        public CompressWizard()
        {
            InitializeComponent();
        }
    }
}
