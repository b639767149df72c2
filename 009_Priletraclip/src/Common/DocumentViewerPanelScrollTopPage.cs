/*
 * Scrolls a page rectangle into view only when it is not yet visible, and then always top-left,
 * whatever mode was requested.
 */
using System.Windows;
using DevExpress.Xpf.DocumentViewer;

namespace Priletra.clip.Common;

public class DocumentViewerPanelScrollTopPage : DocumentViewerPanel
{
    public override void ScrollIntoView(int pageNumber, Rect rect, ScrollIntoViewMode mode)
    {
        if (!this.IsRectangleVisible(pageNumber, rect))
        {
            base.ScrollIntoView(pageNumber, rect, ScrollIntoViewMode.TopLeft);
        }
    }
}
