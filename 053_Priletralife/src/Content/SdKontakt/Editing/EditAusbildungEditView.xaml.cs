namespace Priletra.life.Content.SdKontakt.Editing {
    /// <summary>
    /// Interaction logic for EditAusbildungEditView.xaml
    /// </summary>
    public partial class EditAusbildungEditView {
        /// <summary>
        /// All markup is in the XAML; the constructor only loads it.
        /// </summary>
        public EditAusbildungEditView() {
            InitializeComponent();
        }
    }
}
