// Stand-in for DevExpress.Data (DevExpress.XtraRichEdit), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraRichEdit
{
    public enum DocumentCapability { Disabled, Enabled, Hidden }
    public partial class DXRichEditSearchOptions
    {
        public int RegExResultMaxGuaranteedLength { get; set; }
    }
    public partial class DXRichEditBehaviorOptions
    {
        public DocumentCapability Copy { get; set; }
        public DocumentCapability Cut { get; set; }
        public DocumentCapability Paste { get; set; }
    }
    public enum DocumentFormat { Docx, Dot, Dotm, Dotx, FlatOpc, FlatOpcTemplate, Html, PlainText, Rtf, Undefined, WordML, Doc, Docm, Odt, ePub }
    public partial class HyperlinkClickEventArgs : System.EventArgs
    {
        public bool Handled { get; set; }
        public dynamic Hyperlink { get; set; }
    }
    public partial interface IRichEditControl
    {
    }
    public partial interface IRichEditDocumentServer
    {
    }
    public partial class RichEditBaseValueSource
    {
        public static dynamic Document { get; set; }
    }
    public partial class RichEditDocumentServer
    {
        public RichEditDocumentServer() { }
        public global::DevExpress.XtraRichEdit.API.Native.Document Document { get; set; }
        public string HtmlText { get; set; }
        public dynamic Options { get; set; }
        public dynamic RtfText { get; set; }
        public string Text { get; set; }
    }
    public enum RichEditViewType { Simple }
}
