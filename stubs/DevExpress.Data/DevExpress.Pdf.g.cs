// Stand-in for DevExpress.Data (DevExpress.Pdf), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Pdf
{
    public partial class PdfDocumentProcessor
    {
        public PdfDocumentProcessor() { }
        public void CloseDocument() { }
        public dynamic Document { get; set; }
        public dynamic DocumentFacade { get; set; }
        public void LoadDocument(object p0) { }
        public void RemoveFormField(object p0) { }
        public void SaveDocument(object p0) { }
        public void SaveDocument(string p0) { }
    }
}
