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
