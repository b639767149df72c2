// Stand-in for DevExpress's rich edit dialogs (DevExpress.XtraRichEdit.Forms), not served here. Plain
// and compile-only: the hyperlink dialog's data that Priletra.life's link form fills; properties keep
// the value set.
namespace DevExpress.XtraRichEdit.Forms
{
    /// <summary>Writes the dialog's values into the document's hyperlink.</summary>
    public partial class HyperlinkFormController
    {
        public void ApplyChanges() { }
    }

    /// <summary>The hyperlink dialog's values.</summary>
    public partial class HyperlinkFormControl
    {
        public HyperlinkFormController Controller { get; set; } = new HyperlinkFormController();
        public string Address { get; set; }
        public string TextToDisplay { get; set; }
        public string ScreenTip { get; set; }
    }
}
