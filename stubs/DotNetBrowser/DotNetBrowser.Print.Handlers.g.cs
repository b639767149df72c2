// Stand-in for DotNetBrowser (DotNetBrowser.Print.Handlers), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DotNetBrowser.Print.Handlers
{
    public partial class PrintHtmlContentParameters
    {
        public dynamic Browser { get; set; }
        public global::DotNetBrowser.Print.Printers Printers { get; set; } = new();
    }
    public partial class PrintHtmlContentResponse
    {
        public static global::DotNetBrowser.Print.Handlers.PrintHtmlContentResponse Print(object p0) {  return default; }
    }
}
namespace DotNetBrowser.Handlers
{
    public interface IHandler<in TParameters, out TResponse>
    {
        TResponse Handle(TParameters parameters);
    }
}
namespace DotNetBrowser.Print
{
    public partial class Printers
    {
        public PdfPrinter Pdf { get; set; } = new();
    }
    public partial class PdfPrinter
    {
        public PrinterCapabilities Capabilities { get; set; } = new();
        public PrintJob PrintJob { get; set; } = new();
    }
    public partial class PrinterCapabilities
    {
        public System.Collections.Generic.IEnumerable<PaperSize> PaperSizes { get; set; } = [];
    }
    public partial class PaperSize
    {
        public string Name { get; set; }
    }
    public partial class PrintJob
    {
        public PrintJobSettings Settings { get; set; } = new();
        public event System.EventHandler PrintCompleted;
    }
    public partial class PrintJobSettings
    {
        public PaperSize PaperSize { get; set; }
        public global::DotNetBrowser.Print.Settings.Orientation Orientation { get; set; }
        public bool PrintingBackgroundsEnabled { get; set; }
        public bool PrintingHeaderFooterEnabled { get; set; }
        public global::DotNetBrowser.Print.Settings.PageMargins PageMargins { get; set; }
        public string PdfFilePath { get; set; }
        /// <summary>Hands these settings to the caller's change.</summary>
        public void Apply(System.Action<PrintJobSettings> Change) => Change(this);
    }
}
namespace DotNetBrowser.Print.Settings
{
    public enum Orientation { Portrait, Landscape }
    public partial class PageMargins
    {
        public PageMargins(int Top, int Right, int Bottom, int Left) => (this.Top, this.Right, this.Bottom, this.Left) = (Top, Right, Bottom, Left);
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
        public int Left { get; }
    }
}
