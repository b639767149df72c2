/*
 * Wraps a PdfViewerControl for view models. It exposes the viewer's commands, current page, pages,
 * attachments and visibility, and reports page and visibility changes to callbacks the view model
 * sets, passing the viewer's DataContext along. On Loaded it finds the inner layout panel and
 * presenter and hooks their events; Unloaded and detaching unhook them again. Most getters marshal
 * synchronously to the UI thread at DataBind priority. Reflection reaches non-public viewer
 * members to rebind the command provider and to pass a shared page width to the page wrappers.
 */
namespace Priletra.clip.Common;

using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.DocumentViewer.Native;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.PdfViewer;
using DevExpress.Xpf.PdfViewer.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

public class PdfViewerService : ServiceBaseGeneric<PdfViewerControl>, IPdfViewerService
{
    /// <summary>
    /// Handle to the command provider's non-public documentViewer field, which
    /// SetViewerToPdfCommandProvider writes. GetField returns null if the field is absent, and the
    /// write is then skipped.
    /// </summary>
    private readonly FieldInfo documentViewerInfo = typeof(CommandProvider)
        .GetField("documentViewer", BindingFlags.NonPublic | BindingFlags.Instance);

    #region PDF WrapperInfo

    /// <summary>
    /// Setter of a non-public PdfPageWrapper property. CalcMaxPageWrapperParams uses it to hand
    /// each wrapper the widest page width. The null-conditional leaves this null when the property
    /// is missing, and each invoke is then skipped.
    /// </summary>
    private static readonly MethodInfo PageWrapperTwoPageCenterInfo = typeof(PdfPageWrapper)
        .GetProperty("PageWrapperTwoPageCenter",
            BindingFlags.Instance | BindingFlags.NonPublic)
        ?.GetSetMethod(true);

    #endregion

    #region PDF WrapperInfo

    /// <summary>
    /// Getter of the viewer's non-public DocumentPresenter property, which SetPageDisplay uses to
    /// reach the PdfPresenterControl.
    /// </summary>
    private static readonly MethodInfo DocumentPresenterInfo = typeof(DocumentViewerControl)
        .GetProperty("DocumentPresenter",
            BindingFlags.Instance | BindingFlags.NonPublic)
        ?.GetGetMethod(true);

    #endregion

    /// <summary>
    /// Both are set on Loaded and cleared on Unloaded, so every reader must allow null.
    /// </summary>
    private LayoutPanel viewer;
    private PdfPresenterControl _presenter;


    protected override void OnAttached()
    {
        base.OnAttached();
        // Page changes stay hooked for the whole attachment. The inner-element hooks follow Loaded
        // and Unloaded, so a viewer that is unloaded and loaded again gets fresh lookups.
        this.AssociatedObject.CurrentPageNumberChanged += this.AssociatedObject_CurrentPageNumberChanged;
        this.AssociatedObject.Loaded += this.AssociatedObject_Loaded;
        this.AssociatedObject.Unloaded += this.AssociatedObject_Unloaded;
    }

    private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
    {
        // Each load replaces both references. A child that is not found simply gets no handler,
        // and IsViewerVisible falls back accordingly.
        viewer = DevExpress.Xpf.Bars.Native.TreeHelper.GetChild<LayoutPanel>(this.AssociatedObject, null);
        _presenter = DevExpress.Xpf.Bars.Native.TreeHelper.GetChild<PdfPresenterControl>(this.AssociatedObject, null);
        if (viewer != null)
        {
            viewer.SizeChanged += this.Viewer_SizeChanged;
        }
        if (_presenter != null)
        {
            _presenter.IsVisibleChanged += this.Viewer_IsVisibleChanged;
        }
    }

    private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
    {
        if (viewer != null)
        {
            viewer.SizeChanged -= this.Viewer_SizeChanged;
        }
        if (_presenter != null)
        {
            _presenter.IsVisibleChanged -= this.Viewer_IsVisibleChanged;
        }
        // With both references cleared, IsViewerVisible reports false until the next Loaded.
        viewer = null;
        _presenter = null;
    }


    protected override void OnDetaching()
    {
        this.AssociatedObject.Loaded -= this.AssociatedObject_Loaded;
        this.AssociatedObject.Unloaded -= this.AssociatedObject_Unloaded;
        this.AssociatedObject.CurrentPageNumberChanged -= this.AssociatedObject_CurrentPageNumberChanged;
        if (viewer != null)
        {
            viewer.SizeChanged -= this.Viewer_SizeChanged;
        }
        if (_presenter != null)
        {
            _presenter.IsVisibleChanged -= this.Viewer_IsVisibleChanged;
        }
        this._presenter = null;
        this.viewer = null;
        // Clearing the callback also silences visibility work items still queued, because each one
        // reads IsViewerVisibleChanged only when it runs.
        this.IsViewerVisibleChanged = null;
        this.CurrentPageChanged = null;
        base.OnDetaching();
    }

    private LayoutPanel _DockLayoutPanel;

    public LayoutPanel DockLayoutPanel
    {
        get
        {
            // Resolved from the presenter's attached LayoutItem value and cached once non-null.
            // While no presenter has been found it returns null and tries again on the next read.
            return this._DockLayoutPanel ??
                   (this._DockLayoutPanel = this._presenter?.GetValue(DevExpress.Xpf.Docking.DockLayoutManager.LayoutItemProperty) as LayoutPanel);
        }
    }

    public IEnumerable<IPdfPage> Pages
    {
        get
        {
            // Null when detached or when no document is loaded.
            return this.AssociatedObject?.Document?.Pages;
        }
    }

    /// <summary>
    /// The attachments of the shown document by their object number (the ids the attachment list shows).
    /// </summary>
    public Dictionary<int, DevExpress.Pdf.PdfFileSpecification> GetAttachments() =>
        (this.AssociatedObject?.Attachments ?? [])
            .Select(x => x.GetFileSpecification())
            .Where(x => x != null)
            .GroupBy(x => x.GetObjectID())
            .ToDictionary(x => x.Key, x => x.First());

    /// <summary>
    /// Unlike the command properties, this one does not marshal to the UI thread.
    /// </summary>
    public int CurrentPageNumber 
    {
        get
        {
            return this.AssociatedObject.CurrentPageNumber;
        }
        set
        {
            this.AssociatedObject.CurrentPageNumber = value;
        }
    }
        
        /// <summary>
        /// Write-only for consumers: the view model sets it and receives the new page number
        /// together with the viewer's DataContext.
        /// </summary>
        public Action<int, object> CurrentPageChanged
        {
            private get;
            set;
        }

        private void AssociatedObject_CurrentPageNumberChanged(object sender, RoutedEventArgs e)
        {
            CurrentPageChanged?.Invoke(CurrentPageNumber,this.AssociatedObject.DataContext);
        }

        public bool? IsViewerVisible
        {
            get
            {
                // Prefers the presenter's IsVisible. Without a presenter, the result is true only
                // when the inner panel has a positive width, and false when neither element was
                // found, so the value is never null.
                return _presenter?.IsVisible ?? viewer?.ActualWidth > 0;
            }
        }

        public Action<bool, object> IsViewerVisibleChanged
        {
            private get;
            set;
        }

        /// <summary>
        /// Only width changes are reported, and zero width counts as hidden; for example, shrinking
        /// the panel from 300 to 0 reports false.
        /// </summary>
        private void Viewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                // DataContext is read here on the UI thread and captured, because the callback
                // runs on a thread-pool thread where a dependency property cannot be read. Nothing
                // is reported while the viewer has no DataContext.
                var context = this.AssociatedObject?.DataContext;
                if (context != null)
                {
                    // The handler runs on the thread pool, so it has to marshal any UI work
                    // itself, and the pool gives no ordering between successive changes.
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        IsViewerVisibleChanged?.Invoke(e.NewSize.Width > 0, context);
                    });
                }
                
            }
        }

        private void Viewer_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        var context = this.AssociatedObject?.DataContext;
            // Same thread-pool reporting as for size changes, using the new IsVisible value.
            if (context != null && e.NewValue is bool value)
            {
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    IsViewerVisibleChanged?.Invoke(value, context);
                });
            }
        }

        /// <summary>
        /// Activates the dock panel that hosts the presenter. Off the UI thread the call is queued
        /// asynchronously. It does nothing while that panel or its layout manager is unknown.
        /// </summary>
        public void SetActive(DevExpress.Xpf.Docking.Base.AutoHideExpandState state = DevExpress.Xpf.Docking.Base.AutoHideExpandState.Visible)
        {
            if (!App.Current.Dispatcher.Thread.Equals(System.Threading.Thread.CurrentThread))
            {
                App.Current.Dispatcher.BeginInvoke(new Action<DevExpress.Xpf.Docking.Base.AutoHideExpandState>(SetActive), state);
                return;
            }
            var panel = DockLayoutPanel;
            if (panel?.GetDockLayoutManager() is not { } lm) return;
            panel.AutoHideExpandState = state;
            lm.Activate(panel);
        }

        private ICommand GetSearchCommand()
        {
            return SearchCommand;
        }
        public ICommand SearchCommand 
        { 
            get
            { 
                // Off the UI thread, the getter blocks until the UI thread, at DataBind priority,
                // has re-read the property through the private helper, which then takes the direct
                // branch. The properties below and PdfCommandProvider follow the same pattern.
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetSearchCommand, DispatcherPriority.DataBind);
                return this.AssociatedObject?.ShowFindTextCommand;
            }
        }

        private ICommand GetNextPageCommand()
        {
            return NextPageCommand;
        }
        public ICommand NextPageCommand 
        { 
            get
            {
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetNextPageCommand, DispatcherPriority.DataBind);
                return this.AssociatedObject?.NextPageCommand;
            }
        }

        private ICommand GetPreviousPageCommand()
        {
            return PreviousPageCommand;
        }
        public ICommand PreviousPageCommand 
        { 
            get
            { 
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetPreviousPageCommand, DispatcherPriority.DataBind);
                return this.AssociatedObject?.PreviousPageCommand;
            }
        }

        private ICommand GetZoomInCommand()
        {
            return ZoomInCommand;
        }
        public ICommand ZoomInCommand 
        { 
            get
            { 
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetZoomInCommand, DispatcherPriority.DataBind);
                return this.AssociatedObject?.ZoomInCommand;
            }
        }

        private ICommand GetZoomOutCommand()
        {
            return ZoomOutCommand;
        }
        public ICommand ZoomOutCommand 
        { 
            get
            { 
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetZoomOutCommand, DispatcherPriority.DataBind);
                return this.AssociatedObject?.ZoomOutCommand;
            }
        }

        private ICommand GetSetZoomModeCommand()
        {
            return SetZoomModeCommand;
        }
        public ICommand SetZoomModeCommand 
        { 
            get
            { 
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetSetZoomModeCommand, DispatcherPriority.DataBind);
                return this.AssociatedObject?.SetZoomModeCommand;
            }
        }

        private ZoomMode? GetZoomMode()
        {
            return ZoomMode;
        }
        public ZoomMode? ZoomMode 
        { 
            get
            { 
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetZoomMode, DispatcherPriority.DataBind);
                // Null when detached; otherwise the viewer's current zoom mode.
                return this.AssociatedObject?.ZoomMode;
            }
        }

        private ICommand GetSetZoomFactorCommand()
        {
            return SetZoomFactorCommand;
        }
        public ICommand SetZoomFactorCommand 
        { 
            get
            { 
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetSetZoomFactorCommand, DispatcherPriority.DataBind);
                return this.AssociatedObject?.SetZoomFactorCommand;
            }
        }

        private ICommand GetSetPageLayoutCommand()
        {
            return SetPageLayoutCommand;
        }
        public ICommand SetPageLayoutCommand 
        { 
            get
            { 
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetSetPageLayoutCommand, DispatcherPriority.DataBind);
                return this.AssociatedObject?.SetPageLayoutCommand;
            }
        }

        private ICommand GetShowCoverPageCommand()
        {
            return ShowCoverPageCommand;
        }
        public ICommand ShowCoverPageCommand 
        { 
            get
            { 
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetShowCoverPageCommand, DispatcherPriority.DataBind);
                return this.AssociatedObject?.ShowCoverPageCommand;
            }
        }

        private ICommand GetShowPrintCommand()
        {
            return ShowPrintCommand;
        }
        public ICommand ShowPrintCommand 
        { 
            get
            { 
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetShowPrintCommand, DispatcherPriority.DataBind);
                // Exposes the viewer's print-document command under the name ShowPrintCommand.
                return this.AssociatedObject?.PrintDocumentCommand;
            }
        }
        
        public void SetViewerToPdfCommandProvider()
        {
            // Runs synchronously on the UI thread and returns early when detached.
            if (!App.Current.Dispatcher.CheckAccess())
            {
                App.Current.Dispatcher.Invoke(this.SetViewerToPdfCommandProvider, DispatcherPriority.DataBind);
                return;
            }
            if (this.AssociatedObject == null)
                return;
            var provider = this.AssociatedObject.CommandProvider as PdfCommandProvider;
            documentViewerInfo?.SetValue(provider, this.AssociatedObject);
        }

        private PdfCommandProvider _PdfCommandProvider;

        private PdfCommandProvider GetCommandProvider()
        {
            return PdfCommandProvider;
        }
        public PdfCommandProvider PdfCommandProvider
        {
            get
            {
                if (!App.Current.Dispatcher.CheckAccess())
                    return App.Current.Dispatcher.Invoke(GetCommandProvider, DispatcherPriority.DataBind);
                // Refreshes the cached provider on every read while attached. After detaching it
                // returns the last provider seen, or null if none was ever read.
                if (this.AssociatedObject != null)
                {
                    _PdfCommandProvider = this.AssociatedObject?.CommandProvider as PdfCommandProvider;
                }
                return _PdfCommandProvider;
            }
        }

        #region PdfDesignerPreviewModel

        /// <summary>
        /// Finds the widest last page across all page wrappers, measuring height instead of width
        /// when the rotation is not a multiple of 180 degrees. It then hands that width to every
        /// wrapper through the reflected setter. For example, last pages of 600x800 and 500x900
        /// give 600 at rotation 0 and 900 at rotation 90.
        /// </summary>
        private void CalcMaxPageWrapperParams(PdfPresenterControl DocumentPresenter)
        {
            var maxPageWidth = 0.0;
            // True for 0 or 180 degrees (180 / 90 % 2 == 0) and false for 90 or 270; a missing
            // behavior provider counts as 0.
            var isOddRotateAngle = DocumentPresenter.BehaviorProvider.Return(x => x.RotateAngle, () => 0d) / 90 % 2 == 0;
            foreach (var pdfPageWrapper in DocumentPresenter.Pages.OfType<PdfPageWrapper>())
            {
                var pageWidth = isOddRotateAngle
                    ? pdfPageWrapper.Pages.Last().PageSize.Width
                    : pdfPageWrapper.Pages.Last().PageSize.Height;
                if (pageWidth.GreaterThan(maxPageWidth))
                    maxPageWidth = pageWidth;
            }
            // A second pass is needed because the maximum is known only after every wrapper has
            // been measured.
            foreach (var pdfPageWrapper in DocumentPresenter.Pages.OfType<PdfPageWrapper>())
            {
                PageWrapperTwoPageCenterInfo?.Invoke(pdfPageWrapper, new object[] {maxPageWidth});
            }
        }

        /// <summary>
        /// Applies the display mode, column count, cover-page flag and single-item flag to the
        /// inner presenter, then recalculates the shared page width. Callers off the UI thread
        /// block until this finishes.
        /// </summary>
        public void SetPageDisplay(PageDisplayMode displayMode, int columns = 1, bool showCover = false, bool showSingleItem = false) {
            if (!App.Current.Dispatcher.CheckAccess())
            {
                App.Current.Dispatcher.Invoke(new Action<PageDisplayMode, int, bool, bool>(this.SetPageDisplay), DispatcherPriority.DataBind, displayMode, columns, showCover, showSingleItem);
                return;
            }
            
            // Nothing changes unless the reflected DocumentPresenter getter returns a
            // PdfPresenterControl.
            if (DocumentPresenterInfo.Invoke(this.AssociatedObject, null) is PdfPresenterControl d)
            {
                d.Do(x =>
                {
                    x.PageDisplayMode = displayMode;
                    x.ColumnsCount = columns;
                    x.ShowCoverPage = showCover;
                    x.ShowSingleItem = showSingleItem;
                    // Runs after the property changes, so it measures the presenter's pages under
                    // the new settings.
                    CalcMaxPageWrapperParams(x);
                });
            }
        }
        #endregion
    }
