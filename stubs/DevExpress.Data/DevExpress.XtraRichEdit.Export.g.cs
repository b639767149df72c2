// Stand-in for DevExpress.Data (DevExpress.XtraRichEdit.Export), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraRichEdit.Export
{
    public partial class HtmlDocumentExporterOptions
    {
        public HtmlDocumentExporterOptions() { }
        public global::DevExpress.XtraRichEdit.Export.Html.CssPropertiesExportType CssPropertiesExportType { get; set; }
        public bool EmbedImages { get; set; }
    }
}
