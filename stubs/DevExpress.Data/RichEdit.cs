// Stand-in for DevExpress.XtraRichEdit (RichEditDocumentServer), not served here: the non-visual
// document server is disposable, as its callers' using statements expect.
namespace DevExpress.XtraRichEdit
{
    public partial class RichEditDocumentServer : IDisposable
    {
        public void Dispose() { }
    }
}

namespace DevExpress.Drawing
{
    /// <summary>An image format, kept by name; converts from the System.Drawing format of the same name.</summary>
    public sealed partial class DXImageFormat
    {
        DXImageFormat(string name) { Name = name; }
        public string Name { get; }
        public static DXImageFormat Png { get; } = new DXImageFormat("Png");
        public static DXImageFormat Jpeg { get; } = new DXImageFormat("Jpeg");
        public static DXImageFormat Bmp { get; } = new DXImageFormat("Bmp");
        public static DXImageFormat Gif { get; } = new DXImageFormat("Gif");
        public static DXImageFormat Tiff { get; } = new DXImageFormat("Tiff");
        public static DXImageFormat Emf { get; } = new DXImageFormat("Emf");
        public static explicit operator DXImageFormat(System.Drawing.Imaging.ImageFormat format) => new DXImageFormat(format.ToString());
        public override string ToString() => Name;
    }
}
