/*
 * Keeps a list of page tabs docked in the main window and routes navigation requests into them.
 * NavigateTo picks a target from an explicit NavigationKind or from the held Shift/Ctrl keys: it
 * may create a tab, let the active tab take the request, try the other tabs, or open the page in
 * the active tab. CreateNewTab and OpenPage raise cancellable events and record the outcome in a
 * NavigationResult supplied by the caller. The Tabs list and ActiveTab are the shared state; tab
 * panels are added and removed on the dispatcher thread. Closing goes through CloseTab, whose
 * events can keep a tab or reopen a page; reload and bulk close aggregate over every tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BelveNor.Mvvm;
using BelveNor.Services.MsgService;
using BelveNor.Services.PageNavigatorModule.EventArgs;
using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Results;
using BelveNor.Services.PageNavigatorModule.Tab;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Docking;
using BelveNor.Services.PageNavigatorModule.Enumerations;
using System.ComponentModel;

namespace BelveNor.Services.PageNavigatorModule.Service
{
    public class NavigatorService : ViewModelBase, IPageNavigationService
    {
        /// <summary>
        /// Assigned once in the constructor; supplies logging tracers, the docking targets for tab
        /// panels and the PageClosing event.
        /// </summary>
        internal IMainWindowManager Manager;

        public DataTemplate ControlBoxTemplate
        {
            get { return GetValue<DataTemplate>(nameof(ControlBoxTemplate)); }
            internal set { SetValue(value, nameof(ControlBoxTemplate)); }
        }

        public DataTemplate NoSharedTabContentIcon
        {
            get { return GetValue<DataTemplate>(nameof(NoSharedTabContentIcon)); }
            set { SetValue(value, nameof(NoSharedTabContentIcon)); }
        }

        public string SharedTabContentToggleDescription
        {
            get { return GetValue<string>(nameof(SharedTabContentToggleDescription)); }
            set { SetValue(value, nameof(SharedTabContentToggleDescription)); }
        }
        

        public DataTemplate SharedTabContentIcon
        {
            get { return GetValue<DataTemplate>(nameof(SharedTabContentIcon)); }
            set { SetValue(value, nameof(SharedTabContentIcon)); }
        }

        public bool SharedTabContentAvailable
        {
            get { return GetValue<bool>(nameof(SharedTabContentAvailable)); }
            set { SetValue(value, nameof(SharedTabContentAvailable)); }
        }

        /// <summary>
        /// Parameter that NewTab opens in each tab created through NewTabCommand; when null,
        /// CreateNewTab skips its open loop and the new tab stays empty.
        /// </summary>
        public IPageParameter TabStartPage { get; set; }
        /// <summary>
        /// List order matters: when a tab is removed, the first remaining tab becomes active. Loops
        /// that can close tabs iterate a ToArray snapshot.
        /// </summary>
        internal List<PageTab> Tabs = new List<PageTab>();

        
        /// <summary>
        /// The setter clears IsActiveTab on the previous tab, sets it on the new one, then reports
        /// the change of active page.
        /// </summary>
        public IPageTab ActiveTab
        {
            get { return GetValue<IPageTab>(nameof(ActiveTab)); }
            set
            {
                if (ActiveTab != value)
                {
                    // Read before SetValue, because afterwards ActiveTab already returns the new
                    // tab.
                    var oldpage = ActiveTab?.ActivePage;
                    if (ActiveTab is not null)
                        (ActiveTab as PageTab).IsActiveTab = false;
                    SetValue(value, nameof(ActiveTab));
                    if (ActiveTab is not null)
                        (ActiveTab as PageTab).IsActiveTab = true;
                    RaisePropertyChanged(nameof(ActiveTab));
                    // No event is raised when both active pages are equal, for example when
                    // switching between two empty tabs (null to null).
                    RaiseActivePageChanged(oldpage, ActiveTab?.ActivePage);
                    
                }
                
            }
        }



        /// <summary>
        /// Built in the constructor around NewTab, which opens TabStartPage in a new tab.
        /// </summary>
        public ICommand NewTabCommand { get; }

        public event ActivePageChangedEventHandler ActivePageChanged;
        public event AllPagesClosedEventHandler AllPagesClosed;
        public event NewPageOpeningEventHandler NewPageOpening;
        public event NewPageOpenedEventHandler NewPageOpened;
        public event AllTabsClosedEventHandler AllTabsClosed;
        public event NewTabOpeningEventHandler NewTabOpening;
        public event NewTabOpenedEventHandler NewTabOpened;

        public NavigatorService(IMainWindowManager Manager)
        {
            using (Manager.Log.Tracer(Manager))
            {
                this.Manager = Manager;
                // Forwards closing requests raised by the window manager to the matching PageTab.
                this.Manager.PageClosing += PageClosing;
                NewTabCommand = new SimpleCommand(NewTab);
            }
        }

        public PageViewModelBase GetActivePage()
        {
            using (var Tracer = Manager.Log.Tracer())
            {
                // Null when no tab is active.
                return Tracer.SetResult(ActiveTab?.ActivePage);
            }
        }

        /// <summary>
        /// Creates and docks a tab, then tries up to three times to open a page in it, consulting
        /// AllPagesClosed after each cancelled attempt.
        /// </summary>
        public async Task CreateNewTab(IPageParameter PageParameter, NavigationResult result)
        {
            using (var Tracer = Manager.Log.Tracer(PageParameter, result))
            {
                NewTabOpeningEventArgs e;
                PageTab Tab;

                e = new NewTabOpeningEventArgs()
                {
                    PageInTab = PageParameter
                };
                NewTabOpening?.Invoke(this, e);
                // A cancelled opening leaves the tab uncreated and puts Cancelled plus the
                // handler's reason, or a default text, into result.
                if (e.Cancel)
                {
                    result.Result =
                        NavigationResult.NavResult.Cancelled;
                    result.Reason =
                        e.CancelReason ??
                        "Navigation ohne Grund abgebrochen!";
                    return;
                }
                Tab = new PageTab(this);
                // The tab is listed before docking, so it already counts in Tabs while the panel
                // is added.
                Tabs.Add(Tab);
                // Invoke is synchronous: the panel must be created on the UI thread and must exist
                // before any page is opened into the tab.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if(Manager.ActiveDocumentGroup != null)
                    {
                        // The DocumentPanel is stored in Tab.Parent so that CloseTab can later
                        // remove the same panel from the group.
                        Tab.Parent = new DocumentPanel { Content = Tab };
                        Manager.ActiveDocumentGroup.Add(Tab.Parent);
                    }
                    else
                    {
                        Manager.AttachPanel(Tab);
                    }
                    Tab.IsActive = true;
                });

                var e2 = new NewTabOpenedEventArgs(Tab) { PageInTab = e.PageInTab };
                NewTabOpened?.Invoke(this, e2);

                // NewTabOpened handlers may replace or clear the page; a null parameter leaves the
                // tab empty and result unchanged.
                PageParameter = e2.PageInTab;
                
                int Tries = 3;

                // Each pass opens a page in the tab; three cancelled passes, each with a different
                // replacement page, end the loop with result Cancelled and the tab still open.
                while (PageParameter is not null && Tries > 0)
                {
                    // Preset to Success, so an OpenPage call that is not cancelled reports
                    // Success.
                    result.Result =
                        NavigationResult.NavResult.Success;
                    // OpenPage is generic, but the view model type is known only at runtime from
                    // ViewModelType, so a helper closed over that type is built by reflection to
                    // call it.
                    await ((OpenPageHelper)Activator.CreateInstance(
                        typeof(GenericOpenPageHelper<>).MakeGenericType(
                            PageParameter.ViewModelType))).Call(
                                this,
                                Tab,
                                PageParameter,
                                result);

                    // Any outcome other than Cancelled ends the loop.
                    if (result.Result
                        is not NavigationResult.NavResult.Cancelled)
                        break;
                    Tries--;
                    // After a cancel, handlers decide whether to close the tab or to offer another
                    // page, and they receive the cancel reason.
                    var e3 = new AllPagesClosedEventArgs(Tab, CloseReason.UserClosedTab, result.Reason);
                    AllPagesClosed?.Invoke(this, e3);
                    if (e3.CloseTab)
                    {
                        await CloseTab(Tab,
                            CloseReason.UserClosedTab,
                            result);
                        return;
                    }

                    // Stops when no alternative is offered or the same parameter would be retried;
                    // result then stays Cancelled.
                    if(e3.OpenPageInTab is null || e3.OpenPageInTab.Equals(PageParameter))
                        break;
                    result.Reason = null;
                    PageParameter = e3.OpenPageInTab;
                }
            }
        }

        /// <summary>
        /// Non-generic base that lets CreateNewTab and CloseTab call OpenPage&lt;T&gt; through a
        /// type built at runtime.
        /// </summary>
        private abstract class OpenPageHelper
        {
            public abstract Task Call(NavigatorService service, PageTab Tab, IPageParameter PageParameter, NavigationResult result);
        }
        private class GenericOpenPageHelper<T>
            : OpenPageHelper
            where T : PageViewModelBase
        { 
            public override async Task Call(NavigatorService service, PageTab Tab, IPageParameter PageParameter, NavigationResult result)
            {
                // The cast throws InvalidCastException if the parameter does not implement
                // IPageParameter<T> for the type given by its own ViewModelType.
                await service.OpenPage(Tab, (IPageParameter<T>)PageParameter, result);
            }
        }

        /// <summary>
        /// Raises NewPageOpening, opens the page in the tab unless a handler cancels or clears it,
        /// stores the created view model in result and raises NewPageOpened.
        /// </summary>
        public async Task OpenPage<T>(
            PageTab Tab,
            IPageParameter<T> PageParameter,
            NavigationResult result)
            where T : PageViewModelBase
        {
            using (var Tracer = Manager.Log.Tracer(Tab, PageParameter, result))
            {
                NewPageOpeningEventArgs<T> e;
                e = new(Tab);
                // Handlers may replace this value or set it to null; null is treated as a
                // cancellation.
                e.Page = PageParameter;
                NewPageOpening?.Invoke(this, e);
                if (e.Cancel)
                {
                    result.Result =
                           NavigationResult.NavResult.Cancelled;
                    result.Reason =
                        e.CancelReason ??
                        "Navigation ohne Grund abgebrochen!";
                    return;
                }
                if (e.Page is null)
                {
                    result.Result =
                           NavigationResult.NavResult.Cancelled;
                    result.Reason =
                        "Page wurde während der Navigation entfernt!";
                    return;
                }
                result.PageViewModel =
                    await Tab.Open(PageParameter);
                NewPageOpened?.Invoke(this,
                    new(Tab, result.PageViewModel));
            }
        }



        /// <summary>
        /// Never throws: any exception is turned into an Error result that carries the exception.
        /// </summary>
        public async Task<NavigationResult> NavigateTo<T>(
            IPageParameter<T> PageParameter,
            NavigationKind? OpenSettings = null)
            where T : PageViewModelBase
        {
            using var Tracer2 = Manager.Log.Tracer(PageParameter, OpenSettings);
            {
                // Gives the enum's default value when no setting was passed; the next step
                // replaces it in that case.
                var RealOpenSettings = OpenSettings.GetValueOrDefault();
                // WPF keyboard state is queried on the dispatcher. Holding either Shift or either
                // Ctrl key forces a new tab; otherwise DepentOnTabPreference is used.
                if (!OpenSettings.HasValue)
                    await Application.Current.Dispatcher.BeginInvoke(() =>
                        RealOpenSettings =
                        (Keyboard.IsKeyDown(Key.LeftShift) ||
                         Keyboard.IsKeyDown(Key.RightShift) ||
                         Keyboard.IsKeyDown(Key.LeftCtrl) ||
                         Keyboard.IsKeyDown(Key.RightCtrl))
                        ? NavigationKind.NewTab
                        : NavigationKind.DepentOnTabPreference);
                
                NavigationResult result = new();
                try
                {
                    // A new tab is created when one is requested, or when no tab is active and the
                    // caller did not restrict the request to the current tab.
                    if (RealOpenSettings is NavigationKind.NewTab ||
                        (ActiveTab is null &&
                        RealOpenSettings is not NavigationKind.OnlyThisTab))
                    {
                        await CreateNewTab(PageParameter, result);
                    }
                    else if (RealOpenSettings is not NavigationKind.NewPage)
                    {

                        if (ActiveTab is PageTab Tab)
                            await Tab.TryNavigateTo(PageParameter, result);
                    }

                    // The fallback runs only when nothing was opened and the request was neither
                    // cancelled nor failed.
                    if ((result.PageViewModel is null &&
                            result.Result is not NavigationResult.NavResult.Error &&
                        result.Result is not NavigationResult.NavResult.Cancelled))
                    {
                        if (RealOpenSettings is NavigationKind.OnlyThisTab)
                        {
                            result.Result =
                                NavigationResult.NavResult.Cancelled;
                            result.Reason =
                                "Kein geöffneter Programmbereich ist "
                                + "kompatibel zu den NavigationParametern oder bereit diese anzunehmen.";
                        }
                        else if (RealOpenSettings is NavigationKind.OnlyNewOrEmptyTab)
                        {
                            // Other tabs are tried in list order; the first one that opens the
                            // page, fails or cancels is activated and its result returned.
                            foreach (var t in
                                Tabs.Where(t => t != ActiveTab))
                            {
                                await t.TryNavigateTo(PageParameter, result);
                                if ((result.PageViewModel is not null ||
                                        result.Result is NavigationResult.NavResult.Error ||
                                    result.Result is NavigationResult.NavResult.Cancelled))
                                {
                                    t.IsActive = true;
                                    return result;
                                }
                            }
                            // No existing tab took the request, so a new tab is created for it.
                            await CreateNewTab(PageParameter, result);
                        }
                        else
                        {
                            // Marked Opened before OpenPage; OpenPage replaces this with Cancelled
                            // if a handler cancels, otherwise Opened is returned.
                            result.Result =
                                NavigationResult.NavResult.Opened;
                            await OpenPage(
                                (PageTab)ActiveTab,
                                PageParameter,
                                result);
                        }
                    }
                }
                catch (Exception ex)
                {
                    result.Result = NavigationResult.NavResult.Error;
                    result.Error = ex;
                }
                return Tracer2.SetResult(result);
            }
        }

        /// <summary>
        /// Asks each tab whether its pages can be reloaded, merges the answers and then applies
        /// them according to the combined result.
        /// </summary>
        public async Task<ReloadResult> ReloadAllPages(
            Func<IPageParameter, bool>? Predicate = null)
        {
            using (var Tracer = Manager.Log.Tracer(Predicate))
            {
                var result = new ReloadResult();
                ReloadResult r;
                // Snapshot, because the Render branch later closes pages and may change the list.
                foreach (PageTab tab in Tabs.ToArray())
                {
                    r = await tab.CanReloadPages(Predicate);
                    // Keeps the numerically highest enum value seen so far; if one tab returns 1
                    // and another returns 2, the combined result is 2.
                    result.Result = (ReloadResult.ResultValue)Math.Max((int)result.Result, (int)r.Result);

                    // Concat builds lazy sequences; a null from earlier tabs is replaced by the
                    // current tab's collection.
                    result.ReloadedPages = result.ReloadedPages?.Concat(r.ReloadedPages)??r.ReloadedPages;
                    result.BlockingPages = result.BlockingPages?.Concat(r.BlockingPages)??r.BlockingPages;
                    result.ClosedPages = result.ClosedPages?.Concat(r.ClosedPages)??r.ClosedPages; ;
                }

                // Empty arrays replace null so that the switch below and callers can enumerate
                // without null checks.
                result.ReloadedPages = result.ReloadedPages ?? new Tuple<PageViewModelBase, IPageParameter>[] { };
                result.BlockingPages = result.BlockingPages ?? new Tuple<PageViewModelBase, IPageParameter>[] { };
                result.ClosedPages = result.ClosedPages ?? new Tuple<PageViewModelBase, IPageParameter>[] { };

                // InfoMessage reloads the pages; Render also closes the pages listed in
                // ClosedPages. Other values change nothing.
                switch (result.Result)
                {
                    case ReloadResult.ResultValue.InfoMessage:
                        {
                            // ToArray materialises the chained sequences once before each page is
                            // told its parameter.
                            foreach (var item in result.ReloadedPages.ToArray())
                                item.Item1.OpenedWith(item.Item2);
                        }
                        break;
                    case ReloadResult.ResultValue.Render:
                        {
                            foreach (var item in result.ReloadedPages.ToArray())
                                item.Item1.OpenedWith(item.Item2);
                            await CloseAllPages(
                                page => result.ClosedPages.Any(p => p.Item1 == page),
                                CloseReason.UserClosedPageOnReload);
                        }
                        break;
                }
                return Tracer.SetResult(result);
            }
        }
        /// <summary>
        /// Returns true only when the tab is no longer in Tabs after the call.
        /// </summary>
        public async Task<bool> CloseTab(
            PageTab Tab,
            CloseReason Reason,
            NavigationResult result)
        {
            using (var Tracer = Manager.Log.Tracer(Tab, Reason, result))
            {
                // For an empty tab, AllPagesClosed handlers may keep the tab; if one also supplies
                // a page, that page is opened in the tab and false is returned.
                if (!Tab.HasPages)
                {
                    var e = new AllPagesClosedEventArgs(Tab, Reason);
                    AllPagesClosed?.Invoke(this, e);
                    if (!e.CloseTab)
                    {
                        if (e.OpenPageInTab is not null)
                        {
                            await ((OpenPageHelper)Activator.CreateInstance(
                                        typeof(GenericOpenPageHelper<>).MakeGenericType(
                                        e.OpenPageInTab.ViewModelType))).Call(
                                        this,
                                        Tab,
                                        e.OpenPageInTab,
                                        result);
                        }
                        return Tracer.SetResult(false);
                    }
                }
                else
                {
                    // Pages are closed when the tab allows it or on shutdown/logout; otherwise,
                    // when no page is active, the tab switches to its next page and stays open.
                    if (Tab.CanClose || Reason == CloseReason.ShutdownOrLogOut)
                    {
                        await Tab.CloseAllPages(Reason);
                    }
                    else if (Tab.ActivePage is null)
                    {
                        Tab.NextPageCommand.Execute(null);
                    }
                }

                // Removal needs an empty tab that is still listed, so a second close of the same
                // tab does not detach its panel again.
                if (!Tab.HasPages && Tabs.Remove(Tab))
                {
                    // Undocking uses the same group-or-panel choice that CreateNewTab made when
                    // docking.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (Manager.ActiveDocumentGroup != null)
                        {
                            Manager.ActiveDocumentGroup.Remove(Tab.Parent);
                        }
                        else
                        {
                            Manager.DetachPanel(Tab);
                        }
                    });
                    // The first remaining tab becomes active, or null when none is left, which
                    // also raises ActivePageChanged.
                    ActiveTab = Tabs.FirstOrDefault();
                    if (!Tabs.Any())
                    {
                        // When the last tab closes, handlers may name a page to open in a fresh
                        // tab.
                        var e = new AllTabsClosedEventArgs(Reason);
                        AllTabsClosed?.Invoke(this, e);
                        if (e.OpenPageInNewTab is not null)
                        {
                            await CreateNewTab(e.OpenPageInNewTab, result);
                        }
                    }
                }
                else
                {
                    // Repairs ActiveTab when it is missing or no longer listed while the tab
                    // itself stays open.
                    if (ActiveTab == null
                        || !Tabs.Contains(ActiveTab))
                    {
                        ActiveTab = Tabs.FirstOrDefault();
                    }
                }
                return Tracer.SetResult(!Tabs.Contains(Tab));
            }
        }

        /// <summary>
        /// Collects each tab's close check for the matching pages without closing anything.
        /// </summary>
        public async Task<IEnumerable<ClosePageResult>> CanCloseAllPages(
            Func<PageViewModelBase, bool>? predicate, CloseReason Reason)
        {
            using (var Tracer = Manager.Log.Tracer(predicate, Reason))
            {
                var liste = new List<ClosePageResult>();
                foreach (PageTab t in Tabs)
                {
                    liste.AddRange(await t.CanCloseAllPages(Reason, predicate));
                }
                return Tracer.SetResult(liste);
            }
        }
        /// <summary>
        /// Sums the counts returned by each tab; a snapshot is iterated because tabs may change
        /// during the awaits.
        /// </summary>
        public async Task<int> CloseAllPages(
            Func<PageViewModelBase, bool>? Predicate = null,
            CloseReason Reason = CloseReason.UserClosedPage,
            bool IgnoreWarnings = false)
        {
            using (var Tracer = Manager.Log.Tracer(Predicate, Reason, IgnoreWarnings))
            {
                var result = 0;
                foreach (PageTab t in Tabs.ToArray())
                {
                    result += await t.CloseAllPages(Reason, Predicate, IgnoreWarnings);
                }
                return Tracer.SetResult(result);
            }
        }

        /// <summary>
        /// Stops at the first tab that remains after closing; later tabs are not touched and false
        /// is returned.
        /// </summary>
        public async Task<bool> CloseAllPagesOnShutDown()
        {
            using (var Tracer = Manager.Log.Tracer())
            {
                foreach (var tab in Tabs.ToArray())
                    if (!await CloseTab(tab, CloseReason.ShutdownOrLogOut, new()))
                        return Tracer.SetResult(false);
                return Tracer.SetResult(true);
            }
        }

        internal void RaiseActivePageChanged(
            PageViewModelBase OldPage,
            PageViewModelBase NewPage)
        {
            using (Manager.Log.Tracer(OldPage, NewPage))
            {
                // Equal old and new pages raise no event.
                if (OldPage != NewPage)
                    ActivePageChanged?.Invoke(this,
                        new(OldPage, NewPage));
            }
        }

        internal void OpenStartTab()
        {
            using (Manager.Log.Tracer())
            {
                // Only opens a start tab when none exists, going through the command so failures
                // are reported the same way.
                if (!Tabs.Any())
                {
                    NewTabCommand.Execute(null);
                }
            }
        }


        private async Task NewTab(object parameter)
        {
            using var Tracer = Manager.Log.Tracer(parameter);
            {
                var result = new NavigationResult();
                try
                {
                    await CreateNewTab(TabStartPage, result);
                }
                catch (Exception ex)
                {
                    result.Result = NavigationResult.NavResult.Error;
                    result.Error = ex;
                }
                // Any outcome other than Success or None, such as a cancel or an exception, is
                // shown as an error message with the reason and the exception.
                if (result.Result is not NavigationResult.NavResult.Success
                    and not NavigationResult.NavResult.None)
                    PageNavigatorModule.GetMsg()
                        .Show("Navigation", "Konnte keinen neuen Tab öffnen", result.Reason, MsgButtons.Ok, MsgIcon.ErrorMsg, MsgResult.Ok, result.Error);
            }
        }

        private void PageClosing(object? sender, CancelEventArgs e)
        {
            using (Manager.Log.Tracer(sender, e))
            {
                // Only PageTab senders are handled; the async handler runs synchronously so any
                // cancel it sets on e is in place before the event returns to its raiser.
                if (sender is PageTab p)
                    HelperFunctions.RunAsyncAsSync(async () => await p.PageClosing(e));
            }
        }
    }
}
