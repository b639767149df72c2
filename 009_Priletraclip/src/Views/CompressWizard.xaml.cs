using DevExpress.Xpf.Core;

namespace Priletra.clip.Views
{
    /// <summary>
    /// Interaction logic for CompressWizard.xaml
    /// </summary>
    public partial class CompressWizard : ThemedWindow
    {
        /// <summary>
        /// The options come from the data context; the window ends with true (apply) or false (cancel).
        /// </summary>
        public CompressWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Applying closes the dialog with true, so CompressCommandExecute compresses.
        /// </summary>
        private void Apply_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
