/*
 * Keeps one docked document tab's page history the way a browser does. Pages behind the active one
 * sit in BackwardHistory and pages ahead in ForwardHistory, and in both lists the last entry is
 * the next page to step to. Opening or reusing a page goes through ChangeActivePage, which pushes
 * the previous page back and closes the forward pages that can no longer be reached. Back and
 * forward moves pop one list and push onto the other in NavigateStack. Closing asks each page
 * PrepareCloseAsync, may offer a force-close dialog, repairs both histories and lets
 * NavigatorService close the tab once no active page is left.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Docking;
using BelveNor.Enumerations;
using BelveNor.Mvvm;
using BelveNor.Services;
using BelveNor.Services.MsgService;
using BelveNor.Services.PageNavigatorModule;
using BelveNor.Services.PageNavigatorModule.Enumerations;
using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Results;
using BelveNor.Services.PageNavigatorModule.Service;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BelveNor.Services.PageNavigatorModule.Tab
{
    /// <summary>
    /// Acts both as the docking view model and as the tab object NavigatorService manages. Page
    /// activation callbacks are queued on the WPF dispatcher at Loaded priority.
    /// </summary>
    public class PageTab : Mvvm.ViewModelBase, IPageTab, IDockViewModel, IMVVMDockingProperties
    {
        /// <summary>
        /// Docking panel that shows this tab; it is assigned through DockElement and read only by
        /// CanClose.
        /// </summary>
        public DocumentPanel Parent;

        /// <summary>
        /// Resolves either to a per-tab value or to the static _SharedTabContent, depending on
        /// DontUseSharedTabContent, so a write in shared mode changes the content of every tab in
        /// shared mode.
        /// </summary>
        public ITabContent TabContent
        {
            get
            {
                return DontUseSharedTabContent ? GetValue<ITabContent>() : _SharedTabContent;
            }
            set
            {
                // Captured before the write so HasTabContentChanged can compare old and new and
                // stay silent when the same object is set again.
                ITabContent OldContent = TabContent;
                if (DontUseSharedTabContent)
                {
                    SetValue(value);
                }
                else
                {
                    _SharedTabContent = value;
                }

                HasTabContentChanged(OldContent, TabContent);
            }
        }

        /// <summary>
        /// Dock group name used by the DevExpress MVVM docking layer to place the panel; it
        /// defaults to the document group.
        /// </summary>
        public string TargetName { get; set; } = DockGroupNames.DocumentGroup.ToString();

        public bool CanClose
        {
            get
            {
                // The tab may close when its panel sits inside a FloatGroup four levels up, or
                // when its DocumentGroup holds more than one item. With a missing parent, the
                // nullable count comparison yields false, so a group with a single item gives
                // false.
                return ((Parent?.Parent?.Parent?.Parent as FloatGroup) is not null) || ((Parent?.Parent as DocumentGroup)?.Items.Count > 1);
            }
        }

        public bool HasPages => ActivePage is not null || ForwardHistory.Any() || BackwardHistory.Any();

        public bool DontUseSharedTabContent
        {
            get
            {
                // Per-tab content is forced whenever the navigator offers no shared content,
                // whatever the stored flag says.
                return !Navigation.SharedTabContentAvailable || GetValue<bool>();
            }
            set
            {
                // Read before the flag changes because the switch can move the tab between its own
                // content and the shared one.
                ITabContent OldContent = TabContent;
                SetValue(value);

                HasTabContentChanged(OldContent, TabContent);
            }
        }
        public bool MenuOpen
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// Write-only hook for the docking layer; the cast throws InvalidCastException for anything
        /// that is not a DocumentPanel.
        /// </summary>
        public BaseLayoutItem DockElement { set => Parent = (DocumentPanel)value; }

        public DataTemplate ContentTemplate
        {
            get
            {
                return ActivePage?.PageTemplate;
            }
        }

        public DataTemplate PanelHeaderTemplate
        {
            get
            {
                // Hands out a new, empty template on every read.
                return new();
            }
        }

        /// <summary>
        /// Static, so a single value is shared by every PageTab in the process.
        /// </summary>
        private static ITabContent _SharedTabContent;
        public PageViewModelBase ActivePage { get; private set; }

        /// <summary>
        /// Pages before the active one; the last entry is the one NavigateBack returns to.
        /// </summary>
        private readonly List<PageViewModelBase> BackwardHistory = new();
        /// <summary>
        /// Pages after the active one; the last entry is the one NavigateForward opens next, and
        /// ChangeActivePage empties the list when a new page is opened.
        /// </summary>
        private readonly List<PageViewModelBase> ForwardHistory = new();
        public bool HasForwardHistory => ForwardHistory.Any();
        public bool HasBackHistory => BackwardHistory.Any();

        public PageViewModelBase Content => ActivePage;
        public string Caption => ActivePage?.Title;

        public NavigatorService Navigation { get; }

        public bool IsActive
        {
            get
            {
                return _IsActive;
            }

            set
            {
                _IsActive = value;
                // Setting true makes this tab the navigator's active tab; setting false leaves
                // Navigation.ActiveTab untouched, so IsActiveTab can stay true.
                if (value)
                {
                    Navigation.ActiveTab = this;
                }
                RaisePropertyChanged();
            }
        }
        bool _IsActive;

        public bool IsActiveTab
        {
            get
            {
                return Navigation.ActiveTab == this;
            }
            // The assigned value is not stored, because the getter always reads
            // Navigation.ActiveTab; the setter only forwards the flag to the active page and
            // raises the change.
            internal set
            {
                // Held in a local so the queued callback addresses the page that is active now,
                // even if ActivePage changes before the callback runs.
                PageViewModelBase page = ActivePage;
                if (page is not null)
                {
                    Application.Current.Dispatcher.BeginInvoke(
                       async () =>
                       {
                           await page.ActivePageChanged(value);
                       },
                       DispatcherPriority.Loaded);
                }
                RaisePropertyChanged();
            }
        }

        public SimpleCommand OpenActionMenuCommand { get; }
        public SimpleCommand RefreshPageCommand { get; }
        public SimpleCommand ClosePageCommand { get; }

        public SimpleCommand PrevPageCommand { get; }
        public SimpleCommand NextPageCommand { get; }

        /// <summary>
        /// Each tab takes the next number from the static counter atomically, so the first tab
        /// created is #1 and the second #2, as shown by ToString.
        /// </summary>
        public readonly int Index = Interlocked.Increment(ref _NextIndex);
        private static int _NextIndex = 0;

        public PageTab(NavigatorService Navigation)
        {
            using (Log.Tracer(Navigation))
            {
                this.Navigation = Navigation;
                // The CanExecute checks of the history commands read the list states, so every
                // history change below is followed by Update() calls to requery them.
                PrevPageCommand = new(GotoPrevPage, CanGotoPrevPage);
                NextPageCommand = new(GotoNextPage, CanGotoNextPage);
                RefreshPageCommand = new(RefreshPage);
                OpenActionMenuCommand = new((_) => MenuOpen = !MenuOpen);
                ClosePageCommand = new(CloseCurrentPage);
            }
        }

        /// <summary>
        /// Creates a page of PageParameter.ViewModelType on the UI thread, lets it load the
        /// parameter, then makes it active.
        /// </summary>
        public async Task<PageViewModelBase> Open(IPageParameter PageParameter)
        {
            using ITracer Tracer = Log.Tracer(PageParameter);
            // Dispatcher.Invoke runs the async lambda on the UI thread and returns its task, which
            // is awaited so the caller receives the page only after it has become active.
            return Tracer.SetResult(await Application.Current.Dispatcher.Invoke(async () =>
            {
                // This tab is passed as the single constructor argument, so the view model type
                // needs a matching constructor; the cast throws if the type does not derive from
                // PageViewModelBase.
                var NewPage = (PageViewModelBase)Activator.CreateInstance(PageParameter.ViewModelType, this);
                if (NewPage is not null)
                {
                    await NewPage.OpenedWith(PageParameter);
                }

                await ChangeActivePage(NewPage);

                return NewPage;
            }));
        }

        /// <summary>
        /// Reuses an existing page of type T instead of creating one, checking in this order: the
        /// active page, the next forward page, any forward page, then any back page. It takes the
        /// first page that CanNavigateTo accepts. When nothing qualifies, result is left untouched.
        /// </summary>
        public async Task TryNavigateTo<T>(IPageParameter<T> pageParameter, NavigationResult result) where T : PageViewModelBase
        {
            using ITracer Tracer = Log.Tracer(pageParameter, result);
            {
                PageViewModelBase Page = null;

                if (ActivePage is T && await CanNavigateTo(ActivePage, pageParameter))
                {
                    Page = ActivePage;
                }
                else if ((ForwardHistory.Any() && ForwardHistory.Last() is T) && await CanNavigateTo(ForwardHistory.Last(), pageParameter))
                {
                    // The next forward page is taken off the stack because it becomes the active
                    // page; pages found by the later loops stay in their list.
                    Page = ForwardHistory.Last();
                    ForwardHistory.RemoveAt(ForwardHistory.Count - 1);
                }
                else
                {
                    foreach (PageViewModelBase Page2 in ForwardHistory)
                        if (Page2 is T && await CanNavigateTo(Page2, pageParameter))
                        {
                            Page = Page2;
                            break;
                        }

                    if (Page is null)
                    {
                        foreach (PageViewModelBase Page3 in BackwardHistory)
                            if (Page3 is T && await CanNavigateTo(Page3, pageParameter))
                            {
                                Page = Page3;
                                break;
                            }
                    }
                }

                if (Page is not null)
                {
                    result.Result = NavigationResult.NavResult.ClientNavigated;
                    result.PageViewModel = Page;

                    // Even a reused active page receives the new parameter; ChangeActivePage then
                    // does nothing because the page did not change.
                    await Page.OpenedWith(pageParameter);
                    await ChangeActivePage(Page);
                }
            }
        }

        /// <summary>
        /// Closes every distinct page of the tab that matches Predicate, repairs the histories and
        /// returns how many pages were closed.
        /// </summary>
        public async Task<int> CloseAllPages(CloseReason Reason, Func<PageViewModelBase, bool> Predicate = null, bool IgnoreWarnings = false)
        {
            using ITracer Tracer = Log.Tracer(Reason, Predicate, IgnoreWarnings);
            {
                // Distinct because a page may appear several times across both histories; nulls
                // are dropped because ActivePage can be null.
                var Pages = BackwardHistory.Concat(new[] { ActivePage }).Concat(ForwardHistory).Distinct().Where(f => f is not null && (Predicate is null || Predicate(f))).ToArray();
                List<PageViewModelBase> PagesClosed = new();

                foreach (var Page in Pages)
                {
                    Result<object, string> Result = await Page.PrepareCloseAsync(Reason);

                    // A page is closed when warnings are ignored, when it agrees, or when it
                    // refuses with a message and the user picks the force-close button in the
                    // warning dialog.
                    if (IgnoreWarnings || Result || (Result.IsFalse(out string Message) && PageNavigatorModule.GetMsg().Show("Navigation", $"\"{Page.Title}\" kann nicht geschlossen werden", Message, new MsgButtons("Schließen erzwingen", MsgResult.OK, "Abbrechen", MsgResult.Cancel), MsgIcon.Warning) == MsgResult.OK))
                    {
                        PagesClosed.Add(Page);
                    }
                    else if (Reason != CloseReason.UserClosedPage)
                    {
                        // Only reached for a reason other than UserClosedPage: the first refusal
                        // stops the loop and later pages stay open, whereas for UserClosedPage a
                        // refused page is skipped and the rest are still tried.
                        break;
                    }
                }

                // 
                //  Korrektur der Vor und Rück - Historie.
                // 

                PageViewModelBase BackPage = BackwardHistory.Except(PagesClosed).FirstOrDefault();

                // BackPage starts as the first back entry that survives.
                if (BackPage is not null)
                {
                    // Starting at the second entry, drops closed entries and entries equal to
                    // BackPage, otherwise advancing BackPage. Example: back [A, B, B, C] with C
                    // closed. BackPage=A, then i=1 keeps B (BackPage=B). At i=2 the repeated B is
                    // dropped, then C at i=2 is dropped as closed, leaving [A, B] with BackPage B.
                    for (int i = 1; i < BackwardHistory.Count;)
                    {
                        if (BackwardHistory[i] == BackPage || PagesClosed.Contains(BackwardHistory[i]))
                        {
                            BackwardHistory.RemoveAt(i);
                        }
                        else
                        {
                            BackPage = BackwardHistory[i];
                            i++;
                        }
                    }
                }
                else
                {
                    BackwardHistory.Clear();
                }

                var oldActivePage = ActivePage;
                PageViewModelBase newActivePage = PagesClosed.Contains(ActivePage) ? null : ActivePage;

                // If the active page equals the last back entry, that entry is a duplicate and is
                // dropped. If the active page was closed, the last back entry is popped and
                // becomes the new active page.
                if (BackPage is not null)
                {
                    if (ActivePage == BackPage)
                    {
                        BackwardHistory.RemoveAt(BackwardHistory.Count - 1);
                    }
                    else if (PagesClosed.Contains(ActivePage))
                    {
                        BackwardHistory.RemoveAt(BackwardHistory.Count - 1);
                        newActivePage = BackPage;
                    }
                }
                else if (PagesClosed.Contains(ActivePage))
                {
                    // Without a surviving back page, a closed active page is replaced by the first
                    // forward entry that was not closed. If there is none, newActivePage stays
                    // null and the forward history is cleared below.
                    newActivePage = ForwardHistory.Except(PagesClosed).FirstOrDefault();
                    BackPage = newActivePage;
                }
                else
                {
                    BackPage = ActivePage;
                }


                if (BackPage is not null)
                {
                    // Walks from the top of the forward stack (its end) down, dropping closed
                    // entries and entries equal to BackPage, which then tracks the last kept
                    // entry, so runs of one page collapse to a single entry.
                    for (int i = ForwardHistory.Count; i > 0; i--)
                    {
                        if (ForwardHistory[i - 1] == BackPage || PagesClosed.Contains(ForwardHistory[i - 1]))
                        {
                            ForwardHistory.RemoveAt(i - 1);
                        }
                        else
                        {
                            BackPage = ForwardHistory[i - 1];
                        }
                    }
                }
                else
                {
                    ForwardHistory.Clear();
                }

                if (oldActivePage != newActivePage)
                {
                    // The lambda reads the ActivePage property, not a local, so awaiting the
                    // dispatcher operation lets it start and grab the outgoing page before the
                    // assignment below.
                    if (ActivePage is not null)
                    {
                        await Application.Current.Dispatcher.BeginInvoke(
                           async () =>
                           {
                               await ActivePage.ActivePageChanged(false);
                           },
                           DispatcherPriority.Loaded);
                    }

                    ActivePage = newActivePage;

                    if (ActivePage is not null)
                    {
                        await Application.Current.Dispatcher.BeginInvoke(
                           async () =>
                           {
                               await ActivePage.ActivePageChanged(true);
                           },
                           DispatcherPriority.Loaded);
                    }

                    // Raised before the closed pages are notified and disposed further down.
                    RaisePropertiesChanged(nameof(ActivePage), nameof(HasPages), nameof(HasBackHistory), nameof(HasForwardHistory));

                    if (IsActiveTab)
                    {
                        Navigation.RaiseActivePageChanged(oldActivePage, newActivePage);
                    }
                }
                else
                {
                    RaisePropertiesChanged(nameof(HasBackHistory), nameof(HasForwardHistory));
                }

                // Each closed page gets its async and sync close callbacks and is then disposed,
                // after the active page and histories have been updated.
                foreach (var Page in PagesClosed)
                {
                    await Page.PageClosedAsync();
                    Page.PageClosed();
                    ((IDisposable)Page).Dispose();
                }

                PrevPageCommand.Update();
                NextPageCommand.Update();

                // An empty tab asks the navigator to close it; if that succeeds and this was the
                // active tab, the last remaining tab becomes active.
                if (ActivePage is null)
                {
                    NavigationResult result = new();
                    if (await Navigation.CloseTab(this, Reason, result) && IsActiveTab)
                    {
                        Navigation.ActiveTab = Navigation.Tabs.LastOrDefault();
                    }
                }

                return Tracer.SetResult(PagesClosed.Count);
            }
        }

        /// <summary>
        /// Collects PrepareCloseAsync results for the same page set CloseAllPages would use, one
        /// per page. No dialog is shown and no history is changed.
        /// </summary>
        public async Task<IEnumerable<ClosePageResult>> CanCloseAllPages(CloseReason Reason, Func<PageViewModelBase, bool> Predicate = null)
        {
            using ITracer Tracer = Log.Tracer(Reason, Predicate);
            {
                var Pages = BackwardHistory.Concat(new[] { ActivePage }).Concat(ForwardHistory).Distinct().Where(f => f is not null && (Predicate is null || Predicate(f))).ToArray();
                var liste = new List<ClosePageResult>();
                foreach (var page in Pages)
                {
                    liste.Add(new(page, await page.PrepareCloseAsync(Reason)));
                }

                return Tracer.SetResult(liste);
            }
        }

        public override string ToString()
        {
            return $"Tab[#{Index}]";
        }

        /// <summary>
        /// Decides how a reload with changed parameters affects this tab's pages. Each page whose
        /// cloned parameter satisfies predicate is asked, first async and then through the sync
        /// overload only when the async one reports NotImplemented. Results outside the three
        /// handled values leave the page out.
        /// </summary>
        internal async Task<ReloadResult> CanReloadPages(Func<IPageParameter, bool> predicate)
        {
            using ITracer Tracer = Log.Tracer(predicate);
            {
                ReloadResult EndResult = new();

                List<Tuple<PageViewModelBase, IPageParameter>> ReloadedPages = new();
                List<Tuple<PageViewModelBase, IPageParameter>> ClosedPages = new();
                List<Tuple<PageViewModelBase, IPageParameter>> BlockedPages = new();

                var pages = BackwardHistory.Concat(new[] { ActivePage }).Concat(ForwardHistory).Where(p => p is not null).Distinct().ToArray();

                foreach (var page in pages)
                {
                    // Cloned so the predicate and the page checks work on a copy, and that copy is
                    // what gets stored with the page for the reload.
                    var NewParameter = page.GetParameter().Clone();
                    if (predicate(NewParameter))
                    {
                        var Result = await page.CanReloadWithParameterAsync(NewParameter);

                        if (Result == ReloadResult.ResultValue.NotImplemented)
                        {
                            Result = page.CanReloadWithParameter(NewParameter);
                        }

                        // EndResult only escalates: ClosePage replaces ReloadOk, PreventReload
                        // replaces either, and no case lowers it. Example with EndResult at
                        // ReloadOk and pages A ReloadOk, B ClosePage, C PreventReload: after A,
                        // reloaded is [A]. After B, the result becomes ClosePage and closed is
                        // [B]. After C, both lists are emptied, blocked is [C] and the result is
                        // PreventReload.
                        switch (Result)
                        {
                            case ReloadResult.ResultValue.ReloadOk:
                                if (EndResult.Result != ReloadResult.ResultValue.PreventReload)
                                {
                                    ReloadedPages.Add(new(page, NewParameter));
                                }
                                break;

                            case ReloadResult.ResultValue.ClosePage:
                                if (EndResult.Result == ReloadResult.ResultValue.ReloadOk)
                                {
                                    EndResult.Result = ReloadResult.ResultValue.ClosePage;
                                }
                                if (EndResult.Result == ReloadResult.ResultValue.ClosePage)
                                {
                                    ClosedPages.Add(new(page, NewParameter));
                                }
                                break;

                            case ReloadResult.ResultValue.PreventReload:
                                if (EndResult.Result != ReloadResult.ResultValue.PreventReload)
                                {
                                    ReloadedPages.Clear();
                                }
                                if (EndResult.Result == ReloadResult.ResultValue.ClosePage)
                                {
                                    ClosedPages.Clear();
                                }

                                EndResult.Result = ReloadResult.ResultValue.PreventReload;

                                BlockedPages.Add(new(page, NewParameter));

                                break;
                        }
                    }
                }

                EndResult.ReloadedPages = ReloadedPages;
                EndResult.BlockingPages = BlockedPages;
                EndResult.ClosedPages = ClosedPages;

                return Tracer.SetResult(EndResult);
            }
        }

        /// <summary>
        /// Intercepts the panel's close. With back history, the close is cancelled and the tab goes
        /// back one page instead; otherwise the close proceeds only if the navigator agrees to
        /// close the tab.
        /// </summary>
        internal async Task PageClosing(CancelEventArgs e)
        {
            using ITracer _ = Log.Tracer(e);

            if (HasBackHistory)
            {
                await NavigateBack();
                e.Cancel = true;
            }
            else
            {
                NavigationResult Result = new();
                e.Cancel = !await Navigation.CloseTab(this, CloseReason.UserClosedTab, Result);
            }
        }

        /// <summary>
        /// Shared step for back and forward moves: pops the last page of FromStack as the new
        /// active page and pushes the old one onto ToStack. FromStack must not be empty, since
        /// Last() throws InvalidOperationException on an empty list. Property names come as strings
        /// so the matching Has* properties can be raised.
        /// </summary>
        private async Task NavigateStack(List<PageViewModelBase> FromStack, string HasFromStackName, SimpleCommand FromCommand, List<PageViewModelBase> ToStack, string HasToStackName, SimpleCommand ToCommand)
        {
            using ITracer _ = Log.Tracer(HasFromStackName[3..], HasFromStackName, (HasFromStackName == "HasForwardHistory") ? nameof(NextPageCommand) : nameof(PrevPageCommand), HasToStackName[3..], HasToStackName, (HasToStackName == "HasForwardHistory") ? nameof(NextPageCommand) : nameof(PrevPageCommand));
            var OldPage = ActivePage;
            var NewPage = FromStack.Last();
            ActivePage = NewPage;

            FromStack.RemoveAt(FromStack.Count - 1);
            RaisePropertiesChanged(nameof(ActivePage), nameof(HasPages), HasFromStackName);
            FromCommand.Update();

            // With no previous page, ToStack is left unchanged.
            if (OldPage is not null)
            {
                ToStack.Add(OldPage);
                RaisePropertyChanged(HasToStackName);
                ToCommand.Update();

                await Application.Current.Dispatcher.BeginInvoke(
                   async () =>
                   {
                       await OldPage.ActivePageChanged(false);
                   },
                   DispatcherPriority.Loaded);
            }

            // Activation of the new page and the navigator event are queued only after the old
            // page's deactivation has run.
            await Application.Current.Dispatcher.BeginInvoke(
               async () =>
               {
                   if (NewPage is not null)
                   {
                       await NewPage.ActivePageChanged(true);
                   }
                   if (IsActiveTab)
                   {
                       Navigation.RaiseActivePageChanged(OldPage, NewPage);
                   }
               },
               DispatcherPriority.Loaded);
        }

        /// <summary>
        /// A page qualifies when it already holds an equal parameter, or when both the async and
        /// the sync CanChangeParameter agree; the sync check runs only if the async one returned
        /// true.
        /// </summary>
        private async Task<bool> CanNavigateTo(PageViewModelBase page, IPageParameter parameter)
        {
            using ITracer Tracer = Log.Tracer(page, parameter);
            {
                var canNavigateTo = page.GetParameter().Equals(parameter) || (await page.CanChangeParameterAsync(parameter) && page.CanChangeParameter(parameter));
                return Tracer.SetResult(canNavigateTo);
            }
        }

        /// <summary>
        /// In shared mode, the event goes to every navigator tab that also uses shared content, all
        /// with this tab as sender, since they display the same value. In per-tab mode, only this
        /// tab raises it.
        /// </summary>
        private void HasTabContentChanged(ITabContent oldContent, ITabContent newContent)
        {
            using (Log.Tracer(oldContent, newContent))
            {
                if (oldContent != newContent)
                {
                    if (!DontUseSharedTabContent)
                    {
                        foreach (var tab in Navigation.Tabs)
                            if (!tab.DontUseSharedTabContent)
                            {
                                tab.TabContentChanged.Invoke(this, new TabContentChangedEventArgs(oldContent, newContent));
                            }
                    }
                    else
                    {
                        TabContentChanged.Invoke(this, new TabContentChangedEventArgs(oldContent, newContent));
                    }
                }
            }
        }

        public event TabContentChangedEventHandler TabContentChanged;

        /// <summary>
        /// Closes forward pages that became unreachable after a new page was opened. Pages that are
        /// also in the back history or active are skipped because they stay in use, and a page
        /// listed several times is asked only once.
        /// </summary>
        private async Task<Result<object, string>> ClearForwardHistory(CloseReason Reason)
        {
            using ITracer Tracer = Log.Tracer(Reason);
            {
                List<PageViewModelBase> ToClose = new();
                Dictionary<PageViewModelBase, Result<object, string>> CanClosePage = new();
                List<PageViewModelBase> ProblemPages = new();

                foreach (var page in ForwardHistory)
                    if (!BackwardHistory.Contains(page) && ActivePage != page)
                    {
                        if (!CanClosePage.ContainsKey(page))
                        {
                            CanClosePage.Add(page, await page.PrepareCloseAsync(Reason));
                        }

                        if (CanClosePage[page])
                        {
                            if (!ToClose.Contains(page))
                            {
                                ToClose.Add(page);
                            }
                        }
                        else if (!ProblemPages.Any() || ProblemPages.Last() != page)
                        {
                            // Consecutive refusals by the same page are recorded once;
                            // ProblemPages only decides whether a failure is returned.
                            ProblemPages.Add(page);
                        }
                    }

                // Pages that agreed are closed and disposed even when another page refused.
                foreach (var page in ToClose)
                {
                    await page.PageClosedAsync();
                    page.PageClosed();
                    ((IDisposable)page).Dispose();
                }

                // Joins each refusing page's message, or a fallback naming its title, one per
                // line; the forward list is then left as it is.
                if (ProblemPages.Any())
                {
                    return Result<object, string>.False(string.Join(Environment.NewLine, CanClosePage.Where(r => !r.Value).Select(r =>
                    {
                        r.Value.IsFalse(out string s);

                        return s ?? $"{r.Key.Title} kann nicht geschlossen werden";

                    })));
                }

                // Reached only when every page agreed.
                ForwardHistory.Clear();

                return Tracer.SetResult(Result<object, string>.True());
            }
        }

        /// <summary>
        /// Makes NewPage active, pushes the previous page onto the back history and drops the
        /// forward history. It does nothing when the page is unchanged, and leaves the histories
        /// alone when there was no previous page.
        /// </summary>
        private async Task ChangeActivePage(PageViewModelBase NewPage)
        {
            using ITracer _ = Log?.Tracer(NewPage);
            {
                PageViewModelBase OldPage = ActivePage;
                if (OldPage != NewPage)
                {
                    ActivePage = NewPage;
                    RaisePropertiesChanged(nameof(ActivePage), nameof(HasPages));

                    if (OldPage is not null)
                    {
                        BackwardHistory.Add(OldPage);
                        // HasForwardHistory is raised only when clearing succeeded, since a
                        // refusal leaves the list unchanged.
                        if (await ClearForwardHistory(CloseReason.PageInLostForwardHistory))
                        {
                            RaisePropertiesChanged(nameof(HasForwardHistory), nameof(HasBackHistory));
                        }
                        else
                        {
                            RaisePropertyChanged(nameof(HasBackHistory));
                        }

                        PrevPageCommand.Update();
                        NextPageCommand.Update();

                        await Application.Current.Dispatcher.BeginInvoke(
                           async () =>
                           {
                               await OldPage.ActivePageChanged(false);
                           },
                           DispatcherPriority.Loaded);
                    }

                    await Application.Current.Dispatcher.BeginInvoke(
                       async () =>
                       {
                           if (NewPage is not null)
                           {
                               await NewPage.ActivePageChanged(true);
                           }

                           if (IsActiveTab)
                           {
                               Navigation.RaiseActivePageChanged(OldPage, NewPage);
                           }
                       },
                       DispatcherPriority.Loaded);
                }
            }
        }

        /// <summary>
        /// Closes the active page after PrepareCloseAsync agrees or the user forces it. It then
        /// shows the previous page, or, without back history, the first forward entry.
        /// </summary>
        private async Task CloseCurrentPage(object obj)
        {
            using ITracer _ = Log.Tracer(obj);
            {
                PageViewModelBase DelPage = ActivePage;

                Result<object, string> result = await DelPage.PrepareCloseAsync(CloseReason.UserClosedTab);

                if (result || (result.IsFalse(out string Message) && PageNavigatorModule.GetMsg().Show("Navigation", $"Programmbereich kann nicht geschlossen werden", Message, new MsgButtons("Schließen erzwingen", MsgResult.OK, "Abbrechen", MsgResult.Cancel), MsgIcon.Warning) == MsgResult.OK))
                {
                    int Index = 0;
                    PageViewModelBase LastPage = null;

                    if (BackwardHistory.Any())
                    {
                        // Walks a snapshot while Index tracks the position in the live list,
                        // dropping DelPage and repeats of the last kept entry; the final kept
                        // entry is popped to become active. Example: back [A, D, A] with D
                        // deleted. A is kept, D is dropped, and the second A is dropped as a
                        // repeat, leaving [A]. A is then removed and becomes active.
                        foreach (PageViewModelBase Page in BackwardHistory.ToArray())
                        {
                            if (Page == DelPage || Page == LastPage)
                            {
                                BackwardHistory.RemoveAt(Index);
                            }
                            else
                            {
                                LastPage = Page;
                                Index += 1;
                            }
                        }

                        BackwardHistory.RemoveAt(BackwardHistory.Count - 1);
                    }
                    else if (ForwardHistory.Any())
                    {
                        LastPage = ForwardHistory.First();
                    }

                    if (ActivePage is not null)
                    {
                        await Application.Current.Dispatcher.BeginInvoke(
                           async () =>
                           {
                               await ActivePage.ActivePageChanged(false);
                           },
                           DispatcherPriority.Loaded);
                    }

                    ActivePage = LastPage;

                    if (ActivePage is not null)
                    {
                        await Application.Current.Dispatcher.BeginInvoke(
                           async () =>
                           {
                               await ActivePage.ActivePageChanged(true);
                           },
                           DispatcherPriority.Loaded);
                    }

                    Index = 0;

                    // Same cleanup on the forward list, seeded with the new active page, so a
                    // leading forward entry equal to it (always the case when it came from
                    // ForwardHistory.First()) is dropped.
                    foreach (PageViewModelBase Page in ForwardHistory.ToArray())
                    {
                        if (Page == DelPage || Page == LastPage)
                        {
                            ForwardHistory.RemoveAt(Index);
                        }
                        else
                        {
                            LastPage = Page;
                            Index += 1;
                        }
                    }

                    RaisePropertiesChanged(nameof(ActivePage), nameof(HasPages), nameof(HasBackHistory), nameof(HasForwardHistory));

                    if (IsActiveTab)
                    {
                        // Raised with DelPage as the old page; the page is closed and disposed
                        // right after.
                        Navigation.RaiseActivePageChanged(DelPage, ActivePage);
                    }

                    await DelPage.PageClosedAsync();
                    DelPage.PageClosed();
                    ((IDisposable)DelPage).Dispose();

                    PrevPageCommand.Update();
                    NextPageCommand.Update();

                    if (ActivePage is null)
                    {
                        NavigationResult Result = new();
                        await Navigation.CloseTab(this, default(CloseReason), Result);
                    }

                    HelperFunctions.CheckGC(20);
                }
            }
        }

        private async Task GotoPrevPage(object arg)
        {
            using ITracer _ = Log.Tracer(arg);
            {
                await NavigateBack();
            }
        }

        private async Task GotoNextPage(object arg)
        {
            using ITracer _ = Log.Tracer(arg);
            {
                await NavigateForward();
            }
        }

        /// <summary>
        /// CanExecute of PrevPageCommand, true only while back history exists.
        /// </summary>
        private bool CanGotoPrevPage(object arg)
        {
            using ITracer Tracer = Log.Tracer(arg);
            {
                return Tracer.SetResult(HasBackHistory);
            }
        }

        private bool CanGotoNextPage(object arg)
        {
            using ITracer Tracer = Log.Tracer(arg);
            {
                return Tracer.SetResult(HasForwardHistory);
            }
        }

        /// <summary>
        /// Does nothing when the tab has no active page.
        /// </summary>
        private void RefreshPage(object arg)
        {
            using ITracer _ = Log.Tracer(arg);
            {
                ActivePage?.ForceReload();
            }
        }

        /// <summary>
        /// Moves the next forward page to active and pushes the current page onto the back history;
        /// NavigateBack below does the reverse.
        /// </summary>
        private async Task NavigateForward()
        {
            using ITracer _ = Log.Tracer();
            {
                await NavigateStack(ForwardHistory, "HasForwardHistory", NextPageCommand, BackwardHistory, "HasBackHistory", PrevPageCommand);
            }
        }

        private async Task NavigateBack()
        {
            using ITracer _ = Log.Tracer();
            {
                await NavigateStack(BackwardHistory, "HasBackHistory", PrevPageCommand, ForwardHistory, "HasForwardHistory", NextPageCommand);
            }
        }
    }
}
