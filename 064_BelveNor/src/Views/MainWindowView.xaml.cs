/*
 * Hosts the main window's ribbon, status bar and dock layout, and registers each of them with the
 * MainWindowManager on construction so the manager can drive them. An overlay presenter follows
 * the manager's CurrentOverlay and is redrawn whenever that property changes. Dock layout events
 * become manager or view model calls: page closes can be vetoed, the active document group is
 * tracked, floating the last docked document is refused, and auto-hide, hide and restore events
 * tell panel view models whether they are visible.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using BelveNor.Enumerations;
using BelveNor.Mvvm;
using BelveNor.Services;

namespace BelveNor.Views;

public partial class MainWindowView : ContentControl
{
    private readonly MainWindowManager MainWindowManager;

    public MainWindowView(MainWindowManager Manager)
    {
        MainWindowManager = Manager;

        InitializeComponent();
        MainWindowManager.StatusBar = StatusBar;
        MainWindowManager.RibbonControl = Ribbon;
        MainWindowManager.DockManager = DockLayout;
        MainWindowManager.ActiveDocumentGroup = PageTabGroup;
        DockLayout.DisposeOnWindowClosing = true;
        DockLayout.DockItemClosing += DockItemClosing;
        DockLayout.DockItemActivated += DockItemActivated;
        DockLayout.DockOperationStarting += DockOperationStarting;
        DockLayout.DockOperationCompleted += DockOperationCompleted;
        // The overlay refresh is queued on the dispatcher, so it runs on the UI thread after the
        // change notification has finished.
        MainWindowManager.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(MainWindowManager.CurrentOverlay))
                Dispatcher.BeginInvoke(ShowOverlay);
        };
        // Shows whatever overlay is current at construction, since no change event has fired yet.
        ShowOverlay();
    }

    /// <summary>
    /// Shows the manager's current overlay through its template; KeepRibbon leaves the ribbon free.
    /// </summary>
    private void ShowOverlay()
    {
        var overlay = MainWindowManager.CurrentOverlay();
        var keepRibbon = overlay?.Style == OverlayViewModelBase.OverlayStyle.KeepRibbon;
        OverlayPresenter.Content = overlay;
        OverlayPresenter.ContentTemplate = overlay?.OverlayTemplate;
        // With KeepRibbon the overlay starts at row 1 and spans two rows, leaving row 0 uncovered;
        // otherwise it spans all three rows from row 0.
        Grid.SetRow(OverlayPresenter, keepRibbon ? 1 : 0);
        Grid.SetRowSpan(OverlayPresenter, keepRibbon ? 2 : 3);
        OverlayPresenter.Visibility = overlay == null ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
    }

    #region Dock Event Handlers

    // Dock Events
    private void DockItemClosing(object sender, ItemCancelEventArgs e)
    {
        using ITracer Tracer = MainWindowManager.Log?.Tracer(sender, e, null, "DockItemClosing");

        if (e.Item is DocumentPanel pnl)
        {
            // ClosingPage returning false vetoes the close.
            e.Cancel = !MainWindowManager.ClosingPage(pnl.DataContext);
        }
        else
        if (e.Item is FloatGroup group && group.Items.FirstOrDefault() is LayoutGroup layoutGroup && layoutGroup.Items.FirstOrDefault() is DocumentGroup dg && dg.SelectedItem is DocumentPanel dp)
        {
            if (MainWindowManager.ClosingPage(dp.DataContext))
                dg.Items.Remove(dg.SelectedItem);
            e.Cancel = dg.Items.Any();
        }
        else
        if (e.Item.DataContext is IDockViewModel vm)
            e.Cancel = !vm.Closing();
    }

    private void DockItemActivated(object sender, DockItemActivatedEventArgs e)
    {
        using ITracer Tracer = MainWindowManager.Log?.Tracer(sender, e, null, "DockItemActivated");

        if (e.Item is DocumentPanel && e.Item.Parent is DocumentGroup dg)
            MainWindowManager.ActiveDocumentGroup = dg;
    }

    private void DockOperationStarting(object sender, DockOperationStartingEventArgs e)
    {
        using ITracer Tracer = MainWindowManager.Log?.Tracer(sender, e, null, "DockOperationStarting");

        // Prevent Floating the last Document
        if (e.DockOperation == DockOperation.Float && e.Item.Parent is DocumentGroup dg)
        {
            MainWindowManager.ActiveDocumentGroup = dg;
            // Cancels only when all three conditions hold: this is the one document group not
            // inside a float, it holds a single document, and it is not floating itself; for
            // example, one docked group with one page cannot float, but the same group with two
            // pages can.
            e.Cancel = LayoutItemsHelper.GetDockLayoutManager(dg).GetItems().OfType<DocumentGroup>().Where(g => g.Parent?.Parent is not FloatGroup).Count() == 1 && dg.Items.Count == 1 && dg.Parent?.Parent is not FloatGroup;
        }
    }
    private void DockOperationCompleted(object sender, DockOperationCompletedEventArgs e)
    {
        using ITracer Tracer = MainWindowManager.Log?.Tracer(sender, e, null, "DockOperationCompleted");

        if (e.DockOperation == DockOperation.Float && e.Item.Parent is DocumentGroup dg)
            MainWindowManager.ActiveDocumentGroup = dg;
    }

    private void DockLayout_DockItemExpanded(object sender, DockItemExpandedEventArgs e)
    {
        if (e.Item is AutoHideGroup grp)
        {
            // Each auto-hide panel backed by an IPanelViewModel is reported to the manager as
            // visible, together with its group.
            foreach (var item in grp.Items)
                if (item is LayoutPanel p && p.Content is IPanelViewModel vm)
                    MainWindowManager.DockItemVisible(grp, vm);
        }
    }
    private void DockLayout_DockItemCollapsed(object sender, DockItemCollapsedEventArgs e)
    {
        if (e.Item is AutoHideGroup grp)
        {
            foreach (var item in grp.Items)
                if (item is LayoutPanel p && p.Content is IPanelViewModel vm)
                    MainWindowManager.DockItemHidden(grp, vm);
        }
    }

    private void DockLayout_DockItemHidden(object sender, ItemEventArgs e)
    {
        // Hiding a tabbed group tells each of its panel view models that it is hidden; a single
        // hidden panel is told directly.
        if (e.Item is TabbedGroup grp)
        {
            foreach (var item in grp.Items)
                if (item is LayoutPanel p && p.Content is IPanelViewModel vm)
                    vm.BecomeHiddenPanel();
        }
        else if(e.Item is LayoutPanel p && p.Content is IPanelViewModel vm)
            vm.BecomeHiddenPanel();

    }

    private void DockLayout_DockItemRestored(object sender, ItemEventArgs e)
    {
        // Restoring an auto-hide group or a single panel tells the panel view models that they are
        // visible again.
        if (e.Item is AutoHideGroup grp)
        {
            foreach (var item in grp.Items)
                if (item is LayoutPanel p && p.Content is IPanelViewModel vm)
                    vm.BecomeVisiblePanel();
        }
        else if (e.Item is LayoutPanel p && p.Content is IPanelViewModel vm) 
            vm.BecomeVisiblePanel();
    }

    private void DockLayout_DockItemEndDocking(object sender, DockItemDockingEventArgs e)
    {
        // Groups named after a DockGroupNames member are not docked as a whole: the group move is
        // cancelled and its items are docked one by one at the same target.
        if (e.Item is TabbedGroup grp && typeof(DockGroupNames).GetEnumNames().Contains(grp.Name))
        {
            e.Cancel = true;

            foreach (var item in grp.Items.ToArray())
                MainWindowManager.DockManager.DockController.Dock(item, e.DockTarget, e.DockType);
        }
    }

    #endregion

}
