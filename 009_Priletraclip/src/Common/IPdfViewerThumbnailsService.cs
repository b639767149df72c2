/*
 * Contract for a thumbnail pane beside a DevExpress PDF viewer: it exposes the dock panel and
 * thumbnail control, one selected page number and a live collection of highlighted page numbers.
 */
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.PdfViewer;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.clip.Common;

public interface IPdfViewerThumbnailsService
{
    void DragOverHelper(DragEventArgs e, out PdfThumbnailPageControlItem hoveredElement, out Dock presenterDock);
    int? SelectedPageNumber { get; set; }
    ObservableCollection<int> HighlightedPageNumbers { get; }
    /// <summary>
    /// Setter only, so callers can assign the change callback but never read it back.
    /// </summary>
    Action<int[], object> HighlightedPageNumbersChanged { set; }
    LayoutPanel DockLayoutPanel { get; }
    PdfThumbnailsViewerControl PdfThumbnailsViewerControl { get; }
}
