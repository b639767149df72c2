/*
 * Subclasses the DevExpress PDF viewer control under the same name, adding no behaviour.
 */
using DevExpress.Xpf.PdfViewer;

namespace Raldero.Components.PdfViewer;

public class PdfViewerControl : DevExpress.Xpf.PdfViewer.PdfViewerControl
{
    public PdfViewerControl() : base()
    {
    }
}
