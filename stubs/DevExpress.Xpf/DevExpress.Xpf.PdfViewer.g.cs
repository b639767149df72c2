// Stand-in for DevExpress.Xpf (DevExpress.Xpf.PdfViewer), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.PdfViewer
{
    public partial class PdfCommandProvider
    {
        protected virtual global::System.Windows.Input.ICommand CreatePageLayoutCommand(string dllName) { return default; }
    }
    public partial class PdfViewerControl : System.Windows.Controls.Control
    {
        public PdfViewerControl() { }
    }
}

namespace DevExpress.Xpf.PdfViewer
{
    public partial interface IPdfPage
    {
        int PageNumber { get; }
    }
    public partial interface IPdfDocument
    {
        bool IsLoaded { get; }
        global::System.Collections.Generic.IEnumerable<IPdfPage> Pages { get; }
    }
    public partial class PdfViewerControl
    {
        public IPdfDocument Document { get; set; }
        public string DocumentProducer { get; set; }
        public string DocumentCreator { get; set; }
        public global::System.Windows.Input.ICommand CloseDocumentCommand { get; set; }
        public global::DevExpress.Pdf.PdfDocumentFacade GetDocumentFacade() { return default; }
        public void SaveDocument(global::System.IO.Stream stream) { }
        public void SaveDocument(string fileName) { }
        public void ScrollIntoView(global::DevExpress.Pdf.PdfDocumentArea area, global::DevExpress.Xpf.DocumentViewer.ScrollIntoViewMode mode) { }
        public void Select(global::DevExpress.Pdf.PdfDocumentArea area) { }
    }
}
