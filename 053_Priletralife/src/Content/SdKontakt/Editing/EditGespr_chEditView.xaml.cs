namespace Priletra.life.Content.SdKontakt.Editing {
    /// <summary>
    /// Interaction logic for EditGesprächEditView.xaml
    /// </summary>
    public partial class EditGesprächEditView {
        /// <summary>
        /// All markup is in the XAML; the constructor only loads it.
        /// </summary>
        public EditGesprächEditView() {
            InitializeComponent();
        }
    }
}
