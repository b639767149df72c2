/*
 * Keeps the list of page frames hosted in docked tabs, tracks which frame is current, and opens,
 * closes and reloads pages across them. Opening a page first checks the optional rights manager,
 * then decides from the tab option, the Shift or Ctrl keys and whether the current page can be
 * saved if it opens in place, in a new tab or through a dialog delegate. Changing CurrentFrame
 * lets the page being left cancel, saves it, and raises static events shared by every instance.
 * The frame list is guarded by a lock and handed out as snapshot arrays, and the current frame can
 * only be found again among frames that went through AddFrame.
 */
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Layout.Core;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Priletra.Navigator
{
    public class PageManager : ViewModelBase
    {
        public static Type StartPage;

        private List<PageFrame> Framelist = new List<PageFrame>();
        /// <summary>
        /// Used to reach the dock manager, ask the user when a page cannot be left, and open new
        /// tabs; OpenPage checks it for null before opening a tab.
        /// </summary>
        internal Navigator Navigator;

        public PageManager()
        {
            // Both the action and its enabled check receive the PageFrame passed as the command
            // parameter.
            CloseAllButThisCommand = new RelayCommand<PageFrame>(CloseAllButThisCommandExecuted, CloseAllButThisCommandCanExecute);
        }

        public RelayCommand<PageFrame> CloseAllButThisCommand { get; }

        private void CloseAllButThisCommandExecuted(PageFrame frame)
        {
            // The frame must sit in a ContentPresenter inside a docking layout item; otherwise the
            // command does nothing.
            if ((frame.Parent as ContentPresenter)?.Parent is BaseLayoutItem layoutItem)
            {
                // The siblings are copied to an array first because closing them removes them from
                // Parent.Items, which must not change while it is being enumerated.
                var layouts = new BaseLayoutItem[layoutItem.Parent.Items.Count];
                layoutItem.Parent.Items.CopyTo(layouts, 0);
                foreach (var layout in layouts)
                {
                    if (layout != layoutItem)
                    {
                        // Document panels hold a PageFrame and go through CloseFrame with the save
                        // check on, so a page that cannot save can keep its tab open; other layout
                        // items are closed by the dock controller directly.
                        if (layout is DocumentPanel documentPanel)
                            CloseFrame((PageFrame)documentPanel.Content, false);
                        else
                            Navigator.DockManager.DockController.Close(layout);
                    }
                }
            }
        }

        private bool CloseAllButThisCommandCanExecute(PageFrame frame)
        {
            // Enabled only when the frame's layout item is open, has a parent, and shares that
            // parent with at least one other item.
            return (frame.Parent as ContentPresenter)?.Parent is BaseLayoutItem layoutItem && !layoutItem.IsClosed && layoutItem.Parent != null && layoutItem.Parent.Items.Count > 1;
        }

        #region "Frame/Page-Manager"
        //Zeitpunkt direkt vor CurrentFrameChanged
        public delegate void PreCurrentFrameChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Static, so handlers are shared by all PageManager instances and receive the raising
        /// manager as sender.
        /// </summary>
        public static event PreCurrentFrameChangedEventHandler PreCurrentFrameChanged;

        public delegate void CurrentFrameChangedEventHandler(object sender, EventArgs e);

        public static event CurrentFrameChangedEventHandler CurrentFrameChanged;

        public static event CurrentPageChangedEventHandler CurrentPageChanged;
        public delegate void CurrentPageChangedEventHandler(object sender, PageChangedEventArgs e);

        public class PageChangedEventArgs : EventArgs
        {
            public BasePageCore Page;

            public PageChangedEventArgs()
            {
            }
        }

        /// <summary>
        /// Only raises CurrentPageChanged with the given page; it performs no navigation itself.
        /// </summary>
        public void NavigateToPage(object sender, BasePageCore page)
        {
            CurrentPageChanged?.Invoke(sender, new PageChangedEventArgs { Page = page });
        }

        private PageFrame _CurrentFrame;

        public static IValueConverter GroupStringConverter { get; set; }

        public PageFrame CurrentFrame
        {
            get
            {
                // A frame whose tab has no Parent is treated as gone, and a replacement is looked
                // for only when frames exist.
                if (_CurrentFrame?.Tab.Parent == null && Framelist.Any())
                {
                    // Prefers an attached tab that is the selected item, then any attached tab;
                    // when one is found the getter itself raises both frame events and the change
                    // notification, so reading CurrentFrame can run handlers.
                    _CurrentFrame = Framelist.FirstOrDefault(x => x.Tab.Parent != null && x.Tab.IsSelectedItem);
                    if (_CurrentFrame?.Tab.Parent == null && Framelist.Any())
                        _CurrentFrame = Framelist.FirstOrDefault(x => x.Tab.Parent != null);

                    // If no tab is attached, _CurrentFrame becomes null and no events fire.
                    if (_CurrentFrame != null)
                    {
                        PreCurrentFrameChanged?.Invoke(this, EventArgs.Empty);
                        CurrentFrameChanged?.Invoke(this, EventArgs.Empty);
                        Changed("CurrentFrame");
                    }
                }

                return _CurrentFrame;
            }
            set
            {
                var previousFrame = _CurrentFrame;
                // Focus is moved off the focused element before the page is asked and saved, so
                // edits bound to update on lost focus reach their source, and it is restored at
                // the end.
                var focusedElement = Keyboard.FocusedElement;
                // LastNavigationAction repeats this same assignment, giving the page being left a
                // way to complete the switch later after cancelling it now.
                var e = new NavigateEventArgs
                {
                    Page = previousFrame?.CurrentPage,
                    LastNavigationAction = new Action(() =>
                    {
                        CurrentFrame = value;
                    })
                };

                (focusedElement as UIElement)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

                // The page being left can veto by setting Cancel; a veto returns before anything
                // is saved or changed.
                previousFrame?.CurrentPage?.NavigatingFrom(e);
                if (e.Cancel)
                    return;

                // The page is saved only after it has accepted being left.
                previousFrame?.CurrentPage?.SavePage(false, false);

                _CurrentFrame = value;
                // Both the old and the new frame raise IsCurrentFrame so bindings on each tab
                // update.
                previousFrame?.Changed("IsCurrentFrame");
                value?.Changed("IsCurrentFrame");

                var currentPage = _CurrentFrame?.CurrentPage;
                if (currentPage != null)
                {
                    // Runs on every assignment, even when the same frame is assigned again.
                    currentPage.GroupMightHaveChanged(_CurrentFrame.GroupID);

                    // NavigatedTo and the refresh run only when the frame actually changes. The
                    // refresh is forced when the page auto-reloads, is flagged Init, or is still
                    // loading without completing: AutoReload false, Init false, IsLoading true and
                    // IsLoadedComplete false give ForceRefresh true.
                    if (previousFrame == null || previousFrame != _CurrentFrame)
                    {
                        currentPage.NavigatedTo(currentPage.LastParameter);
                        currentPage.RefreshData(ForceRefresh: currentPage.AutoReload || currentPage.Init || (currentPage.IsLoading && !currentPage.IsLoadedComplete));
                    }
                }
                // These events fire even when the new value is null.
                PreCurrentFrameChanged?.Invoke(this, EventArgs.Empty);
                CurrentFrameChanged?.Invoke(this, EventArgs.Empty);

                Changed("CurrentFrame");

                Keyboard.Focus(focusedElement);
            }
        }

        /// <summary>
        /// Verwaltet die Rechte von Priletra.life. Steht der RightManager auf Null sind alle Berechtigungen erfüllt.
        /// </summary>

        #endregion

        #region "Page-Manager"
        public IPageRightsManager RightManager
        {
            get
            {
                // When this is null, OpenPage skips every rights check.
                return GetValue<IPageRightsManager>();
            }
            set
            {
                SetValue(value);
            }
        }

        private DataTemplate _TabExtendTemplate;
        public DataTemplate TabExtendTemplate
        {
            get
            {
                return _TabExtendTemplate;
            }
            set
            {
                // Each existing frame is told to re-read the template.
                _TabExtendTemplate = value;
                foreach (var Frame in Framelist)
                {
                    Frame.Changed("TabExtendTemplate");
                }
            }
        }

        private DataTemplate _TabRightClickTemplate;
        public DataTemplate TabRightClickTemplate
        {
            get
            {
                return _TabRightClickTemplate;
            }
            set
            {
                _TabRightClickTemplate = value;
                foreach (var Frame in Framelist)
                {
                    Frame.Changed("TabRightClickTemplate");
                }
            }
        }

        #region "CloseFrame"
        public void ClosePage(BasePageCore page, bool Cancel)
        {
            // Delegates to the page's own frame; Cancel is passed through unchanged.
            page.Frame.ClosePage(Cancel, page);
        }

        /// <summary>
        /// Called with the text returned by SearchPageThatCantSave; returning true lets the frame
        /// close anyway, and when unset, a frame holding such a page stays open.
        /// </summary>
        public static Func<string, bool> TabCanNotBeClosedMSGBox { get; set; }

        public bool CloseFrame(PageFrame Frame, bool IgnoreCanSave = false)
        {
            bool NeedtoRest = false;

            // With IgnoreCanSave the search is skipped and the frame closes without asking.
            string cannotSave = IgnoreCanSave ? null : Frame.History.SearchPageThatCantSave(true);

            if (IgnoreCanSave || string.IsNullOrWhiteSpace(cannotSave) || TabCanNotBeClosedMSGBox != null && TabCanNotBeClosedMSGBox(cannotSave))
            {
                DocumentPanel DP = null;

                // Requires the frame to be hosted in a ContentPresenter inside a DocumentPanel;
                // any other host makes these casts throw.
                DP = (DocumentPanel)((ContentPresenter)Frame.Parent).Parent;

                // All pages close even if the frame itself is kept below as the last one.
                if (Frame.CurrentPage != null)
                    Frame.CloseAllPages();

                if ((Framelist != null))
                {
                    lock (Framelist)
                    {
                        // The last remaining frame is never removed or disposed: with a single
                        // frame only its pages are closed, and NeedtoRest stays false.
                        if (Framelist.Count > 1 && Framelist.Contains(Frame))
                        {
                            Framelist.Remove(Frame);

                            DP.AllowClose = true;
                            DP.Closed = true;

                            Frame.Dispose();
                            NeedtoRest = true;
                        }
                        // Reading CurrentFrame goes through its getter, which may itself choose a
                        // replacement when the current tab is detached; if the closed frame is
                        // still current, the last frame in the list takes over and its tab is
                        // activated.
                        if (CurrentFrame == Frame && Framelist != null && Framelist.Any())
                        {
                            // When the last frame sits in a DocumentPanel, that panel's content
                            // becomes the current frame; otherwise the frame itself does.
                            if (((ContentPresenter)Framelist.Last().Parent).Parent is DocumentPanel)
                            {
                                CurrentFrame = (PageFrame)((DocumentPanel)((ContentPresenter)Framelist.Last().Parent).Parent).Content;
                            }
                            else
                            {
                                CurrentFrame = Framelist.LastOrDefault();
                            }

                            if (CurrentFrame != null && CurrentFrame.Tab != null)
                                CurrentFrame.Tab.IsActive = true;
                        }
                    }
                }
            }

            if (NeedtoRest)
            {
                // Only after an actual removal are listeners told that GetFrames changed and each
                // remaining frame updated.
                Changed("GetFrames");

                foreach (var F in Framelist)
                {
                    F.Update();
                }
            }
            return false;
        }
        #endregion
        #region "Add/Remove Frames"
        /// <summary>
        /// Neuen Frame hinzufügen und mittels Update der Tabs im Speicher halten
        /// Muss direkt nach erzeugung aufgerufen werden
        /// </summary>
        public void AddFrame(PageFrame Frame)
        {
            // Adding a frame already in the list leaves the list and the groups untouched, but the
            // notification and updates below still run.
            lock (Framelist)
            {
                if (!Framelist.Contains(Frame))
                {
                    Framelist.Add(Frame);
                    PageFrame.GroupsChanging();
                }
            }
            Changed("GetFrames");

            // Every frame is updated, not only the new one.
            foreach (var F in Framelist)
            {
                Frame = F;
                Frame.Update();
            }
        }

        /// <summary>
        /// Entfernt den angegeben Frame aus dem Speicher
        /// </summary>
        public void RemoveFrame(PageFrame Frame)
        {
            // Unlike CloseFrame, this removes and disposes without closing pages, touching the
            // panel, keeping a last frame or raising notifications.
            lock (Framelist)
            {
                if (Framelist.Contains(Frame))
                {
                    Framelist.Remove(Frame);
                    Frame.Dispose();
                }
            }
        }

        public IEnumerable<PageFrame> GetFrames
        {
            get
            {
                lock (Framelist)
                {
                    // A copy taken under the lock, so callers can iterate while frames are added
                    // or removed.
                    return Framelist.ToArray();
                }
            }
        }
        #endregion
        #region "Reset/Close"

        /// <summary>
        /// Seiten schließen.
        /// </summary>
        public IEnumerable<PageFrame> Reset(bool IgnoreCanSave = false)
        {
            lock (Framelist)
            {
                // Works on a snapshot, and CloseFrame re-enters the lock on the same thread. The
                // returned array lists every frame present at the start, including the last frame,
                // which CloseFrame keeps, and any frame whose close was refused.
                var removeList = Framelist.ToArray();
                foreach (var Frame in removeList)
                {
                    CloseFrame(Frame, IgnoreCanSave);
                }
                return removeList;
            }
        }
        #endregion
        #region "Status"
        public string CanAllPagesSave(bool isClosing = false)
        {
            // The first frame whose history reports a page that cannot save decides the result;
            // null means every page can save, while an empty string counts as a result and is
            // returned.
            foreach (var Frame in Framelist.ToArray())
            {
                var CannotSave = Frame.History.SearchPageThatCantSave(isClosing);
                if (CannotSave != null)
                {
                    return CannotSave;
                }
            }
            return null;
        }

        public bool PagesClosed()
        {
            // True when there are no frames, or a single frame with no back or forward history
            // whose current page can save.
            return !Framelist.Any() || Framelist.Count == 1 && !Framelist.First().History.HasBackHistory && !Framelist.First().History.HasForwardHistory && Framelist.First().CurrentPage.CanSavePage();
        }
        #endregion

        #region "Page-Funktionen"
        /// <summary>
        /// Alle verbundenen Seiten des Types type neu laden.
        /// </summary>
        public void ReInit(Type type, string Bereich = null)
        {
            // Iterates a snapshot, so frames added or closed during a reload do not disturb the
            // loop.
            foreach (var page in GetFrames)
            {
                page.History.ReInit(type, Bereich);
            }
        }

        /// <summary>
        /// Updates an existing entry in history under a specific range (Bereich).
        /// </summary>
        /// <remarks>
        /// Only updates the content of the existing entry in the stack. Does not change its place or add new entries. 
        /// Allows to update the paramters or payload (as specific object)
        /// </remarks>
        public void UpdateEntries(Type type, string Bereich, BasePageCore sender, object[] entrys)
        {
            foreach (var page in GetFrames)
            {
                // Forwards to each frame's history.
                page.History.UpdateEntries(type, Bereich, sender, entrys);
            }
        }

        public T GetPage<T>() where T : BasePageCore
        {
            return CurrentFrame.GetPage<T>();
        }

        public BasePageCore OpenPage(Type PageType, object[] Params, string Title, NewTabOption OpenInNewTab = NewTabOption.None, string Bereich = null, object staticParameter = null, Action<Type, string, object[]> DialogDelegate = null)
        {
            // A null Params becomes an empty array, so rights checks and page creation always
            // receive an array.
            if (Params == null)
            {
                Params = Array.Empty<object>();
            }

            // Types not derived from BasePageCore open nothing and return null.
            if (!PageType.IsSubclassOf(typeof(BasePageCore)))
                return null;

            //Don't open our page if we don't have right to open it.
            if (RightManager != null)
            {
                // A non-null permission decides alone; null falls back to a name and a
                // responsibility kind found by reflection.
                var permission = RightManager.GetViewPermission(PageType, Params);
                if (permission is not null)
                {
                    if (!RightManager.AllowViewPage(permission))
                    {
                        RightManager.ShowNoAccess();
                        return null;
                    }
                }
                else
                {
                    var Name = RightManager.GetName(PageType, Params);

                    //Zuständigkeitsart ermitteln.

                    MethodInfo Method = PageType.GetMethod("get_Zuständigkeitart", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
                    if (Method == null)
                    {
                        // A page type without a public static get_Zuständigkeitart, declared or
                        // inherited, makes this throw ArgumentNullException with that message.
                        throw new ArgumentNullException("Die Berechtigungen wurden nicht im PermissionManager hinterlegt.");
                    }
                    PageRightZuständigkeitart Zuständigkeitart = default(PageRightZuständigkeitart);
                    var Parameters = Method.GetParameters();
                    // The method's parameter count selects the call: two parameters get the name
                    // and false; three get name, false and Title when the third is a string, or
                    // staticParameter otherwise; any other count leaves the default enum value.
                    switch (Parameters.Length)
                    {
                        case 2:
                            Zuständigkeitart = (PageRightZuständigkeitart)Method.Invoke(null, [Name, false]);
                            break;
                        case 3:
                            if (Parameters[2].ParameterType == typeof(string))
                            {
                                Zuständigkeitart = (PageRightZuständigkeitart)Method.Invoke(null, [Name, false, Title]);
                            }
                            else
                            {
                                Zuständigkeitart = (PageRightZuständigkeitart)Method.Invoke(null, [Name, false, staticParameter]);
                            }
                            break;
                    }

                    if (!RightManager.AllowViewPage(Name, Zuständigkeitart))
                    {
                        RightManager.ShowNoAccess();
                        return null;
                    }
                }
            }

            if (OpenInNewTab == NewTabOption.None)
            {
                // Holding Shift or Ctrl turns an in-place open into a new docked tab.
                OpenInNewTab = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl) ? NewTabOption.DockedDocumentTab : NewTabOption.None;
            }

            //Check if we cannot save the current page. Ask if we want to open a new tab.
            bool openPageNow = OpenInNewTab == NewTabOption.None && CurrentFrame?.CurrentPage != null && !CurrentFrame.CurrentPage.CanSavePage();
            if (openPageNow)
            {
                // When staying in place but the current page cannot be saved, the Navigator asks
                // the user and its answer replaces the option; an answer of None leaves
                // openPageNow true, so the method returns null below without opening anything.
                OpenInNewTab = Navigator.CantOpenNewPage(CurrentFrame.CurrentPage.Title).OpenInNewTab;
            }

            if (OpenInNewTab == NewTabOption.Dialog)
            {
                // Dialog opens nothing here: the delegate receives the type, title and parameters
                // and the method returns null.
                DialogDelegate.Invoke(PageType, Title, Params);
                return null;
            }

            if (Navigator != null && OpenInNewTab != NewTabOption.None)
            {
                DevExpress.Xpf.Docking.DocumentGroup floatGroup = null;
                // The new tab joins the current tab's document group when there is one.
                // Without a current frame no group is passed.
                var documentGroup = CurrentFrame?.Tab.Parent as DevExpress.Xpf.Docking.DocumentGroup;
                if (documentGroup != null)
                {
                    floatGroup = documentGroup;
                }

                // Bereich falls back to Title, so with Bereich null and Title "Orders" both of
                // these arguments are "Orders".
                return Navigator.NewTab(PageType, Params, Bereich ?? Title, Title, floatGroup);
            }

            if (!openPageNow)
            {
                // In place, the current frame opens the page with the same Bereich fallback; with
                // no current frame the result is null.
                return CurrentFrame?.OpenPage(PageType, Bereich ?? Title, Title, Params);
            }

            return null;
        }

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The first four members are the only distinct values and every later name is an alias of
        /// None or DockedDocumentTab, so OpenPage cannot tell aliases apart, and turning a value
        /// into text may give any name that has that value.
        /// </summary>
        public enum NewTabOption
        {
            /// <summary>
            /// The in-place option, which Shift or Ctrl can upgrade in OpenPage.
            /// </summary>
            None,
            DockedDocumentTab,
            UndockedDocumentTab,
            Dialog,
            // names the program (053) uses: open in place (the user is asked if the page can't be left)
            Default = None, Open = None, NotSelect = None, ChangeNever = None, AsksUser = None, InActiveTab = None, NewCurrentWindow = None,
            // names the program (053) uses: open in a new docked tab
            NewTab = DockedDocumentTab, AlwaysNewTab = DockedDocumentTab, Always = DockedDocumentTab, AllwaysNew = DockedDocumentTab,
            Forced = DockedDocumentTab, Force = DockedDocumentTab, ForceNewTab = DockedDocumentTab, OpenAlways = DockedDocumentTab,
            AsNewTab = DockedDocumentTab, NewTabTab = DockedDocumentTab, NewTabBackground = DockedDocumentTab, ToLast = DockedDocumentTab,
            FirstViewAlwaysNewTab = DockedDocumentTab, NewEditPage = DockedDocumentTab, OnlyOneForEach = DockedDocumentTab
        }
        #endregion
        #endregion
    }
}
