using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.PdfViewer;
using DevExpress.Pdf;

namespace Priletra.clip.Common;


/// <summary>
/// Lets view models drive the PDF viewer, with its pages, navigation, zoom and layout, without
/// referencing the control.
/// </summary>
public interface IPdfViewerService
{
    /// <summary>
    /// Returns a list of all pages in the PDF Viewer.
    /// </summary>
    IEnumerable<IPdfPage> Pages { get; }

    /// <summary>
    /// Gets or sets the active page index.
    /// </summary>
    int CurrentPageNumber { get; set; }

    /// <summary>
    /// Gets or sets an action that is called when the active page index has changed.
    /// </summary>
    Action<int, object> CurrentPageChanged { set; }

    /// <summary>
    /// Gets/Returns a value that determines, whether the pdf document is visible.
    /// </summary>
    bool? IsViewerVisible { get; }

    /// <summary>
    /// Gets or sets an action that is called when the pdf document visibility has changed.
    /// </summary>
    Action<bool, object> IsViewerVisibleChanged { set; }

    /// <summary>
    /// Returns the document attachment collection.
    /// </summary>
    Dictionary<int, PdfFileSpecification> GetAttachments();

    /// <summary>
    /// Gets a command that activates the search panel.
    /// </summary>
    ICommand SearchCommand { get; }

    /// <summary>
    /// Gets a command that navigates to the next page.
    /// </summary>
    ICommand NextPageCommand { get; }

    /// <summary>
    /// Gets a command that navigates to the previous page.
    /// </summary>
    ICommand PreviousPageCommand { get; }

    /// <summary>
    /// Gets a command that zooms into the document.
    /// </summary>
    ICommand ZoomInCommand { get; }

    /// <summary>
    /// Gets a command that zooms out the document.
    /// </summary>
    ICommand ZoomOutCommand { get; }

    /// <summary>
    /// Gets a command that sets the document zoom mode.
    /// </summary>
    ICommand SetZoomModeCommand { get; }

    /// <summary>
    /// Gets the document zoom mode.
    /// </summary>
    ZoomMode? ZoomMode { get; }

    /// <summary>
    /// Gets a command that sets a custom zoom percent.
    /// </summary>
    ICommand SetZoomFactorCommand { get; }

    /// <summary>
    /// Gets a command that changes pages' alignment and number of columns.
    /// </summary>
    ICommand SetPageLayoutCommand { get; }

    /// <summary>
    /// Gets a command that shows the first page of the document as a cover.
    /// </summary>
    ICommand ShowCoverPageCommand { get; }

    /// <summary>
    /// Gets a command that shows the Print tab of the Backstage View.
    /// </summary>
    ICommand ShowPrintCommand { get; }

    PdfCommandProvider PdfCommandProvider { get; }

    void SetActive(AutoHideExpandState state = AutoHideExpandState.Visible);

    /// <summary>
    /// The defaults give a single column with no cover page.
    /// </summary>
    void SetPageDisplay(PageDisplayMode displayMode, int columns = 1, bool showCover = false, bool showSingleItem = false);

    void SetViewerToPdfCommandProvider();
}
