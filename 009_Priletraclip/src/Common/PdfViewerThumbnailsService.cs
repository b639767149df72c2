namespace Priletra.clip.Common;

using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.PdfViewer;
using DevExpress.Xpf.PdfViewer.Native;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>
/// Service to provide thumbnails functionality for pdf viewer. See https://docs.devexpress.com/WPF/DevExpress.Xpf.PdfViewer.ThumbnailsViewerPresenterControl
/// </summary>
public class PdfViewerThumbnailsService : ServiceBaseGeneric<ThumbnailsViewerPresenterControl>
  , IPdfViewerThumbnailsService
{
    /// <summary>
    /// The parent thumbnails control is found once by walking up from the attached presenter, then
    /// cached until detach.
    /// </summary>
    private PdfThumbnailsViewerControl _PdfThumbnailsViewerControl;

    public PdfThumbnailsViewerControl PdfThumbnailsViewerControl
    {
        get
        {
            return this._PdfThumbnailsViewerControl ??
                   (this._PdfThumbnailsViewerControl = LayoutHelper.FindAmongParents<PdfThumbnailsViewerControl>(this.AssociatedObject));
        }
    }

    private LayoutPanel _DockLayoutPanel;

    public LayoutPanel DockLayoutPanel
    {
        get
        {
            // This throws if no PdfThumbnailsViewerControl ancestor exists.
            return this._DockLayoutPanel
                ??= this.PdfThumbnailsViewerControl.GetValue(DevExpress.Xpf.Docking.DockLayoutManager.LayoutItemProperty) as LayoutPanel;
        }
    }
    
    

    public static bool IsThumbnailsviewer(LayoutPanel e)
    {
        // Panels are matched by the exact name "thumbnailsViewerPanel"; a null panel or name
        // yields false.
        return e?.Name?.Equals("thumbnailsViewerPanel") == true;
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        // HighlightedPageNumbers must be non-null at attach time, or this subscription throws.
        this.HighlightedPageNumbers.CollectionChanged += this.HighlightedPageNumbers_CollectionChanged;
    }

    protected override void OnDetaching()
    {
        this.HighlightedPageNumbers.CollectionChanged -= this.HighlightedPageNumbers_CollectionChanged;
        this._DockLayoutPanel = null;
        this._PdfThumbnailsViewerControl = null;
        base.OnDetaching();
    }

    public Action<int[], object> HighlightedPageNumbersChanged
    {
        private get;
        set;
    }

    private void HighlightedPageNumbers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // A snapshot array is passed, so the receiver cannot change the live collection.
        HighlightedPageNumbersChanged?.Invoke(HighlightedPageNumbers.ToArray(), this.AssociatedObject.DataContext);
    }

    private IEnumerable<PdfThumbnailPageControlItem> DisplayedPages
    {
        get
        {
            return LayoutTreeHelper.GetVisualChildren(this.AssociatedObject).OfType<PdfThumbnailPageControlItem>();
        }
    }

    public System.Collections.ObjectModel.ObservableCollection<int> HighlightedPageNumbers
    {
        get
        {
            return this.PdfThumbnailsViewerControl?.HighlightedPageNumbers;
        }
    }

    public int? SelectedPageNumber 
    { 
        get
        {
            return this.PdfThumbnailsViewerControl?.SelectedPageNumber;
        }
        set
        {
            // A null value is ignored, so the selection cannot be cleared through this setter.
            if (PdfThumbnailsViewerControl != null && value != null)
                PdfThumbnailsViewerControl.SelectedPageNumber = value.Value;
        }
    }


    /// <summary>
    /// The code only works if the current scroll is not scrolled to the end, but that’s a separate part of the puzzle.
    /// <see href="https://supportcenter.devexpress.com/ticket/details/k1149899"/>
    /// </summary>
    public void DragOverHelper(DragEventArgs e, out PdfThumbnailPageControlItem hoveredElement, out Dock presenterDock)
    {
        // This is the item we are effectively dragging "over", from the perspective of the
        // viewer implementation.  However, we each each item actually occupies a width 
        // equal to the container/viewer width, so at best this is a only pseudo-accurate 
        // report of what mouse move we're processing
        var point = e.GetPosition(this.PdfThumbnailsViewerControl);
        // The hit can miss and return null. The later item lookup then starts from null.
        var test = VisualTreeHelper.HitTest(this.PdfThumbnailsViewerControl, point);
        var item = test?.VisualHit as FrameworkElement;

        hoveredElement = LayoutHelper.FindAmongParents<PdfThumbnailPageControlItem>(item, this.PdfThumbnailsViewerControl);
        if (hoveredElement != null && hoveredElement != null)
        {
            // move the indicator to the left or the right, depending on where we are in the 
            // element.  The idea is to allow pseudo-item-insert-level granularity
            if (e.GetPosition(hoveredElement).X < hoveredElement.ActualWidth / 2)
            {
                // The left half of the hovered item places the indicator before it, and the right
                // half after it.
                presenterDock = Dock.Left;
            }
            else
            {
                presenterDock = Dock.Right;
            }
        }
        else
        {
            // Top means no thumbnail is under the pointer.
            presenterDock = Dock.Top;
        }
    }
}
