// Stand-in for DevExpress.Data (DevExpress.XtraPrinting), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraPrinting
{
    public partial class CsvExportOptionsEx
    {
        public CsvExportOptionsEx() { }
        public global::DevExpress.Export.ExportType ExportType { get; set; }
        public bool SuppressEmptyStrings { get; set; }
    }
    public partial class HtmlExportOptions
    {
        public HtmlExportOptions() { }
        public bool EmbedImagesInHTML { get; set; }
        public dynamic ExportMode { get; set; }
    }
    public partial class ImageExportOptions
    {
        public ImageExportOptions() { }
        public dynamic ExportMode { get; set; }
        public object Format { get; set; }
        public int Resolution { get; set; }
    }
    public partial class MhtExportOptions
    {
        public MhtExportOptions() { }
        public bool EmbedImagesInHTML { get; set; }
        public dynamic ExportMode { get; set; }
    }
    public partial class PdfExportOptions
    {
        public PdfExportOptions() { }
        public dynamic ImageQuality { get; set; }
    }
    public partial class RtfExportOptions
    {
        public RtfExportOptions() { }
        public dynamic ExportMode { get; set; }
    }
    public partial class TextExportOptions
    {
        public TextExportOptions() { }
    }
    public partial class XlsxExportOptionsEx
    {
        public XlsxExportOptionsEx() { }
        public dynamic AllowCellImages { get; set; }
        public dynamic AllowCellMerge { get; set; }
        public dynamic AllowConditionalFormatting { get; set; }
        public dynamic AllowConditionalFormattingGlyphs { get; set; }
        public dynamic AllowFixedColumnHeaderPanel { get; set; }
        public dynamic AllowFixedColumns { get; set; }
        public global::DevExpress.Utils.DefaultBoolean AllowGrouping { get; set; }
        public dynamic AllowLookupValues { get; set; }
        public dynamic AllowSortingAndFiltering { get; set; }
        public dynamic ApplyFormattingToEntireColumn { get; set; }
        public event global::DevExpress.Export.CustomizeCellEventHandler CustomizeCell;
        public event global::DevExpress.Export.CustomizeSheetEventHandler CustomizeSheetSettings;
        public global::System.Globalization.CultureInfo DocumentCulture { get; set; }
        public global::DevExpress.Export.ExportType ExportType { get; set; }
        public dynamic GroupState { get; set; }
        public global::DevExpress.Export.LayoutMode LayoutMode { get; set; }
        public bool RawDataMode { get; set; }
        public string SheetName { get; set; }
        public dynamic ShowGroupSummaries { get; set; }
        public dynamic ShowTotalSummaries { get; set; }
        public bool SuppressEmptyStrings { get; set; }
        public dynamic UnboundExpressionExportMode { get; set; }
    }
    public enum HtmlExportMode { SingleFile, SingleFilePageByPage, DifferentFiles }
    public enum ImageExportMode { SingleFile, SingleFilePageByPage, DifferentFiles }
    public enum RtfExportMode { SingleFile, SingleFilePageByPage }
    public enum PdfJpegImageQuality { Lowest, Low, Medium, High, Highest }
    public partial class XpsExportOptions
    {
        public XpsExportOptions() { }
    }
}
