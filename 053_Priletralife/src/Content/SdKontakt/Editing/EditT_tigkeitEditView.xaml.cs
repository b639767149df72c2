namespace Priletra.life.Content.SdKontakt.Editing {
    /// <summary>
    /// Interaction logic for EditTätigkeitEditView.xaml
    /// </summary>
    public partial class EditTätigkeitEditView {
        /// <summary>
        /// All markup is in the XAML; the constructor only loads it.
        /// </summary>
        public EditTätigkeitEditView() {
            InitializeComponent();
        }
    }
}
