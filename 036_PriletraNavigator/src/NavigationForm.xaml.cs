/*
 * Hosts page frames as tabs inside docking document groups and keeps the shared static page
 * manager in step with what the user does to those tabs. The dependency properties copy their
 * values into that manager. One scale transform is shared by every frame, so PageZoom rescales all
 * tabs at once. Opening a page either goes through the manager in the current frame or builds a
 * new frame inside a document panel added to a resolved group. CheckTab and the dock-manager
 * handlers keep ActiveP, the manager's current frame and each group's settings aligned as tabs are
 * activated, dragged and docked. CloseAllPages asks the manager to reset, then strips the returned
 * frames' panels and any groups left empty.
 */
using DevExpress.Xpf.Docking.Customization;
using Priletra.Navigator;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Layout.Core;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Mvvm;
using Priletra.life.Controls;
using Priletra.life.CommonBase;
using DevExpress.Xpf.Core;
using nistAppTools;
using DevExpress.Mvvm.UI.ViewServices;
using CommonBase;
using Priletra.life.Controls.DevExprBase;
using Priletra.life.Controls.Ext;
using DevExpress.Xpf.Layout.GroupWindow;
using Priletra.life.Controls.Ext.Caption;
using System.Windows.Threading;

namespace Priletra.Navigator
{
    /// <summary>
    /// Interaktionslogik für Navigator.xaml
    /// </summary>
    public partial class Navigator : LayoutGroup
    {
        /// <summary>
        /// Assigned as LayoutTransform to every frame in newTab, so one change to ScaleX and ScaleY
        /// rescales all open frames together.
        /// </summary>
        private readonly ScaleTransform PageTransform = new ScaleTransform();
        private const string DefaultDocumentPanelStyleKey = "DefaultDocumentPanelStyle";
        /// <summary>
        /// Filled lazily by newTab with one FindResource lookup under the key above. FindResource
        /// throws if the key does not resolve.
        /// </summary>
        private Style DefaultDocumentPanelStyle;
        /// <summary>
        /// Static, so all Navigator instances share the template loaded by the first one
        /// constructed. It is also the marker CheckDocumentGroupSettings compares against: a group
        /// whose control-box template is a different reference counts as not yet configured.
        /// </summary>
        private static DataTemplate TabGroupControlsTemplate;
        /// <summary>
        /// Time of the last activation PaneActivated accepted. Once ActiveP is set, activations
        /// within 100 ms of this are not allowed to replace ActiveP.
        /// </summary>
        private DateTime LastActivation = DateTime.Now;


        /// <summary>
        /// Subscribers are called synchronously from CantOpenNewPage.
        /// </summary>
        public delegate void CantOpenPageEventHandler(object sender, CantOpenPageEventArgs e);
        public event CantOpenPageEventHandler CantOpenPage;
        /// <summary>
        /// Wenn eine Seite nicht angezeigt werden kann, kann das bei Facharbeitern
        /// evtl. normal sein (z.B. weil zuerst ein Datensatz ausgewählt werden muss, bevor
        /// Zeitlinie/Diagramm/.. angezeigt wird. Also vorher fragen, was da sinnvoll ist!
        /// </summary>
        public CantOpenPageEventArgs CantOpenNewPage(string page, string Reason = null, Exception Exception = null)
        {
            // Handlers get the same args instance that is returned, so after the invoke the caller
            // can read any OpenInNewTab value a handler set. With no subscribers, the args come
            // back unchanged.
            var e = new CantOpenPageEventArgs(page, Reason, Exception);
            CantOpenPage?.Invoke(this, e);
            return e;
        }
        public class CantOpenPageEventArgs : EventArgs
        {
            public readonly string PageTitel;
            public readonly string Reason;
            public readonly Exception Exception;
            /// <summary>
            /// The only writable field, so handlers can report back through it. Unless a handler
            /// sets it, it keeps the enum's default value.
            /// </summary>
            public PageManager.NewTabOption OpenInNewTab;

            public CantOpenPageEventArgs(string page, string Reason, Exception Exception)
            {
                this.PageTitel = page;
                this.Reason = Reason;
                this.Exception = Exception;
            }
        }


        public Type StartPageType
        {
            get { return (Type)GetValue(StartPageTypeProperty); }
            set { SetValue(StartPageTypeProperty, value); }
        }
        /// <summary>
        /// WPF does not run the changed callback for the default value, so PageManager.StartPage
        /// only changes once StartPageType is set explicitly.
        /// </summary>
        public static readonly DependencyProperty StartPageTypeProperty = DependencyProperty.Register(
            "StartPageType", typeof(Type), typeof(Navigator), new PropertyMetadata(typeof(DefaultStartPage), StartPageChanged));
        /// <summary>
        /// Writes to the static manager, so the navigator that sets the value last decides it for
        /// all of them.
        /// </summary>
        private static void StartPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PageManager.StartPage = (Type)e.NewValue;
        }
        public IValueConverter GroupStringConverter
        {
            get { return (IValueConverter)GetValue(GroupStringConverterProperty); }
            set { SetValue(GroupStringConverterProperty, value); }
        }
        public static readonly DependencyProperty GroupStringConverterProperty = DependencyProperty.Register(
            "GroupStringConverter", typeof(IValueConverter), typeof(Navigator), new PropertyMetadata(null, GroupStringConverterChanged));
        private static void GroupStringConverterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PageManager.GroupStringConverter = (IValueConverter)e.NewValue;
        }


        public double PageZoom
        {
            get { return (double)GetValue(PageZoomProperty); }
            set { SetValue(PageZoomProperty, value); }
        }
        /// <summary>
        /// A ScaleTransform starts at scale 1, and nothing touches it until PageZoom changes from
        /// its 0.0 default. Setting 1.5, for example, makes every frame 150 percent in both
        /// directions.
        /// </summary>
        public static readonly DependencyProperty PageZoomProperty = DependencyProperty.Register(
            "PageZoom", typeof(double), typeof(Navigator), new PropertyMetadata(0.0, Zoom));
        private static void Zoom(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Navigator)d).PageTransform.ScaleX = (double)e.NewValue;
            ((Navigator)d).PageTransform.ScaleY = (double)e.NewValue;
        }


        public DataTemplate TabExtendTemplate
        {
            get { return (DataTemplate)GetValue(TabExtendTemplateProperty); }
            set { SetValue(TabExtendTemplateProperty, value); }
        }
        public static readonly DependencyProperty TabExtendTemplateProperty = DependencyProperty.Register(
            "TabExtendTemplate", typeof(DataTemplate), typeof(Navigator), new PropertyMetadata(null, TabExtendTemplateChanged));
        /// <summary>
        /// Goes to the shared manager, not to this instance, like the other template callback
        /// below.
        /// </summary>
        private static void TabExtendTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PageFrame.Manager.TabExtendTemplate = (DataTemplate)e.NewValue;
        }


        public DataTemplate TabRightClickTemplate
        {
            get { return (DataTemplate)GetValue(TabRightClickTemplateProperty); }
            set { SetValue(TabRightClickTemplateProperty, value); }
        }
        public static readonly DependencyProperty TabRightClickTemplateProperty = DependencyProperty.Register(
            "TabRightClickTemplate", typeof(DataTemplate), typeof(Navigator), new PropertyMetadata(null, TabRightClickTemplateChanged));
        private static void TabRightClickTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PageFrame.Manager.TabRightClickTemplate = (DataTemplate)e.NewValue;
        }

        /// <summary>
        /// Static shortcut to PageFrame.Manager, so every navigator works against the same manager
        /// instance.
        /// </summary>
        public static PageManager PageManager { get { return PageFrame.Manager; } }
        public Navigator()
        {
            // Must come first, because the FindResource call below needs the resources that
            // InitializeComponent loads.
            this.InitializeComponent();
            if (TabGroupControlsTemplate == null) { TabGroupControlsTemplate = (DataTemplate)FindResource("ControlBoxTemplate"); }
            // With several navigators, the one constructed last is the one the manager refers to.
            PageManager.Navigator = this; //Sonst kommt Navigator nicht an PageManager heran
        }
        #region RefreshCommand
        public static RoutedCommand RefreshCommand = new RoutedCommand();
        private void RefreshCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // CanExecute below enables the command only when a current frame has a current page,
            // so this path is reached only in that state.
            PageManager.CurrentFrame.CurrentPage.RefreshData(null, true);
        }
        private void RefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = PageManager.CurrentFrame?.CurrentPage != null;
        }
        #endregion

        /// <summary>
        /// Re-entrancy guard for CheckTab, which can trigger layout and activation events that lead
        /// back into it.
        /// </summary>
        bool _CheckingTab = false;
        DockLayoutManager _DockManager;
        public DockLayoutManager DockManager
        {
            get
            {
                // Walks up the parent chain until a layout item reports a dock manager. If none is
                // found, null is returned and the walk repeats on the next access.
                if (_DockManager == null)
                {
                    BaseLayoutItem item = this;
                    DockLayoutManager ctrl = null;
                    while (ctrl == null && item != null)
                    {
                        ctrl = LayoutItemsHelper.GetDockLayoutManager(item);
                        item = item.Parent;
                    }
                    if (ctrl != null)
                    {
                        // The handlers are attached only on the first successful lookup, because
                        // later calls return the cached manager. This keeps each event from being
                        // subscribed twice.
                        _DockManager = ctrl;
                        ctrl.LayoutUpdated += CheckLayout;
                        ctrl.DockItemActivated += PaneActivated;
                        ctrl.DockOperationCompleted += PaneDocked;
                        ctrl.ShowingDockHints += ShowDocking;
                    }
                }
                return _DockManager;
            }
        }
        #region Tabverwaltung

        /// <summary>
        /// Vorhandene Gruppe holen oder eine neue erzeugen.
        /// </summary>
        public void CheckTabGroup()
        {
            // The group is found by climbing from the current frame: frame, then its
            // ContentPresenter, then the DocumentPanel, then the panel's parent.
            if (PageManager.CurrentFrame != null)
            {
                if (((DocumentPanel)((ContentPresenter)PageManager.CurrentFrame.Parent).Parent).Parent is DocumentGroup)
                {
                    TabGroup = (DocumentGroup)((DocumentPanel)((ContentPresenter)PageManager.CurrentFrame.Parent).Parent).Parent; //hole aktuelle Gruppe
                }
                else
                {
                    // When the current panel is not in a document group (for example after
                    // floating), the first group of any other frame that is still attached to a
                    // parent is taken.
                    TabGroup = PageManager.GetFrames.Select(x => ((DocumentPanel)((ContentPresenter)x.Parent).Parent).Parent).OfType<DocumentGroup>().Where(x => x.Parent != null).FirstOrDefault(); //hole aus anderen offenen Frames
                }
            }
            // A group whose Parent is null counts as detached. The fallbacks try this navigator's
            // own first DocumentGroup, then create a new one docked here.
            if (TabGroup?.Parent == null)
            {
                if (TabGroup?.Parent == null)
                {
                    TabGroup = Items.OfType<DocumentGroup>().FirstOrDefault(); //nimm erstbeste Gruppe
                }
                if (TabGroup?.Parent == null)
                {
                    TabGroup = CreateDocumentGroup(); //einfach irgendwas!
                }
            }
            // Runs on every path, so whichever group is chosen ends up with the tab settings.
            CheckDocumentGroupSettings(TabGroup);
        }

        /// <summary>
        /// Einstellungen für schönere PageFrames auf die TabGroup anwenden.
        /// </summary>
        /// <param name="Group"></param>
        public void CheckDocumentGroupSettings(DocumentGroup Group)
        {
            // The template reference stands in for the whole set of settings.
            // ApplyDocumentGroupSettings assigns it last.
            if (Group.ControlBoxContentTemplate != TabGroupControlsTemplate)
            {
                ApplyDocumentGroupSettings(Group);
            }
        }

        public void CheckTab()
        {
            // A nested call made while a check is running returns at once instead of recursing.
            if (_CheckingTab) { return; }
            _CheckingTab = true;
            try
            {
                CheckTabGroup();
                // With no active panel, the group's selection is used. Failing that, the last
                // child is used, but only when there is more than one. Example: 3 children and no
                // selection gives index 2. A single unselected child leaves ActiveP null, which
                // leads to NewTab below.
                if (ActiveP == null)
                {
                    ActiveP = (DocumentPanel)TabGroup.SelectedItem;
                    if (ActiveP == null && TabGroup.GetChildrenCount() > 1)
                    { ActiveP = (DocumentPanel)TabGroup[TabGroup.GetChildrenCount() - 1]; }
                    if (ActiveP != null)
                    {
                        ActiveP.IsActive = true;
                    }
                }
                // A panel that has been detached, or whose frame holds no page, is replaced by a
                // fresh start-page tab. Otherwise only the manager's current frame is synced to
                // the panel.
                if (ActiveP?.Parent == null || ((PageFrame)ActiveP.Content).Content == null)
                {
                    NewTab(); //StartPge
                }
                else if (PageManager.CurrentFrame != (PageFrame)ActiveP.Content)
                {
                    PageManager.CurrentFrame = (PageFrame)ActiveP.Content;
                }
                // Every frame is updated, not only the active one.
                foreach (var x in PageManager.GetFrames)
                {
                    x.Update();
                }
                // The flag is cleared on success and again in the catch, so a failure cannot leave
                // CheckTab blocked for good. The exception is still rethrown.
                _CheckingTab = false;
            }
            catch
            {
                _CheckingTab = false;
                throw;
            }
        }
        /// <summary>
        /// Written by CheckTab and by PaneActivated. Its Content is cast to PageFrame wherever it
        /// is read.
        /// </summary>
        public DocumentPanel ActiveP { get; set; }

        /// <summary>
        /// Schließt alle Seiten, die geschlossen werden können. Ansonsten wird eine Frage gestellt.
        /// </summary>
        /// <returns></returns>
        public bool CloseAllPages(bool IgnoreCanSave = false)
        {
            try
            {
                // Parents outside the main TabGroup are collected in the first pass and cleaned up
                // in the second.
                var ParentList = new List<DependencyObject>();
                // The frames the manager returns are the ones whose tabs get removed here.
                // IgnoreCanSave is passed straight through to the manager.
                var result = PageManager.Reset(IgnoreCanSave);
                foreach (var x in result)
                {
                    // Climbs from the frame through its ContentPresenter to the DocumentPanel that
                    // holds it.
                    var p = (DocumentPanel)((ContentPresenter)x.Parent).Parent;
                    if (p?.Parent != null)
                    {
                        if (p.Parent != TabGroup && !ParentList.Contains(p.Parent)) { ParentList.Add(p.Parent); }
                        if (p.Parent is DocumentGroup)
                        {
                            var g = p.Parent;
                            if (g != null)
                            {
                                // The frame is unregistered before its panel is removed. A group
                                // left with no items is then removed from its own parent.
                                if (p.Content is PageFrame) { PageManager.RemoveFrame((PageFrame)p.Content); }
                                g.Items.Remove(p);
                                if (!g.Items.Any())
                                {
                                    g.Parent.Remove(g);
                                }
                            }
                        }
                    }
                }
                // Only collected parents that are still attached are handled. Float groups are
                // emptied of every document panel and their frames are unregistered.
                foreach (var x in ParentList.OfType<FrameworkElement>())
                {
                    if (x.Parent != null)
                    {
                        if (x is FloatGroup fg)
                        {
                            // ToArray takes a snapshot, because Items is changed inside the loop.
                            foreach (var y in fg.Items.OfType<DocumentPanel>().ToArray())
                            {
                                if (y?.Content is PageFrame yf)
                                {
                                    PageManager.RemoveFrame(yf);
                                }
                                fg.Items.Remove(y);
                            }
                        }
                        else
                        {
                            // Handles a collected element that sits in a ContentPresenter under a
                            // document group: its frame is unregistered and it is removed from
                            // that group.
                            if (((ContentPresenter)x.Parent).Parent is DocumentGroup dg)
                            {
                                if ((x as DocumentPanel)?.Content is PageFrame pf)
                                {
                                    PageManager.RemoveFrame((PageFrame)((DocumentPanel)x).Content);
                                }
                                dg.Items.Remove((BaseLayoutItem)x);
                                if (!dg.Items.Any())
                                {
                                    dg.Parent.Remove(x.Parent as BaseLayoutItem);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //nix, ist bloß gui-mäßiges .Focusable = false
            }
            // The result comes from the manager, whether or not the removal above completed. Any
            // exception thrown during removal is discarded by the catch.
            return PageManager.PagesClosed();
        }

        public T GetPage<T>() where T : BasePageCore
        {
            return PageManager.GetPage<T>();
        }

        /// <param name="Params">open with this params</param>        
        public void OpenPage(Type NewPageType, object[] Params, string Bereich, string Title, bool InNewTab)
        {
            // Forwards with no explicit group, so the target group is resolved later.
            OpenPage(NewPageType, Params, Bereich, Title, InNewTab, null);
        }
        public BasePageCore OpenPage<TPage>(object[] Params, string Bereich, string Title, bool InNewTab = false, DocumentGroup TabGroup = null)
        {
            return OpenPage(typeof(TPage), Params, Bereich, Title, InNewTab, TabGroup);
        }
        public BasePageCore OpenPage(Type NewPageType, object[] Params, string Bereich, string Title, bool InNewTab = false, DocumentGroup TabGroup = null)
        {
            // Switches the application-wide cursor to wait before the page is built.
            Mouse.OverrideCursor = Cursors.Wait;
            if (InNewTab)
            {
                // The new-tab path logs and creates its own frame. The other path opens the page
                // in the manager's current frame with NewTabOption.None.
                var Page = NewTab(NewPageType, Params, Bereich, Title, TabGroup); //damit das als erstes geschrieben wird in AplicatoinLog
                return Page;
            }
            else
            {
                return PageManager.OpenPage(NewPageType, Params, Title, PageManager.NewTabOption.None, Bereich, null, null);
            }
        }

        /// <summary>
        /// Erstellt einen neue PageFrame mit StartPage. Wenn eine Seite übergeben wird, wird
        /// diese in genau dieser Seite geöffnet. (Dann wird NICHT die StartPage angezeigt!)
        /// </summary>
        /// <param name="Page">Kann auch NULL sein.</param>
        /// <returns></returns>
        public BasePageCore NewTab(BasePageCore Page = null, DocumentGroup TabGroup = null)
        {
            if (Page != null)
            {
                // A supplied page logs its own navigation. Without one, the current page logs a
                // navigation to the start page, provided a current page exists.
                Page.LogNavigationNewTab(Page.GetType().Name, Page.Title, Page.LastParameter);
            }
            else if (PageManager.CurrentFrame != null && PageManager.CurrentFrame.CurrentPage != null)
            {
                PageManager.CurrentFrame.CurrentPage.LogNavigationNewTab(PageManager.StartPage.Name, "Startseite", new object[0]);
            }

            // The frame is built with the page, which may be null.
            var Frame = new PageFrame(Page);
            return newTab(Frame, TabGroup);
        }
        /// <summary>
        /// Erstellt einen neue PageFrame. Der Workflow bei nachfolgend OpenPage() ist effektiver.
        /// </summary>
        /// <param name="NewPageType"></param>
        /// <param name="Params"></param>
        /// <param name="Bereich"></param>
        /// <param name="Title"></param>
        /// <returns></returns>
        public BasePageCore NewTab(Type NewPageType, object[] Params, string Bereich, string Title, DocumentGroup TabGroup = null)
        {
            //NewTab()=StartPage ist nicht zu loggen.
            if (PageFrame.Manager.CurrentFrame != null && PageFrame.Manager.CurrentFrame.CurrentPage != null)
            {
                // Logged on the page that is current before the new frame exists, because newTab
                // switches the current frame.
                PageFrame.Manager.CurrentFrame.CurrentPage.LogNavigationNewTab(NewPageType.Name, Title, Params);
            }

            var Frame = new PageFrame();
            // The frame is attached and made current before OpenPage runs, so the page opens
            // inside a frame that is already registered.
            newTab(Frame, TabGroup);
            var Page = Frame.OpenPage(NewPageType, Bereich, Title, Params);
            // The caption is set after opening, because the page title is only known then. It
            // becomes null if no page was returned.
            Frame.Tab.Caption = Page?.Title;
            return Frame.CurrentPage;
        }

        private BasePageCore newTab(PageFrame frame, DocumentGroup TabGroup = null)
        {
            // A caller-supplied group is used only if it is still attached. Otherwise the group is
            // resolved the way CheckTabGroup does it.
            if (TabGroup?.Parent == null)
            {
                CheckTabGroup();
                TabGroup = this.TabGroup;
            }
            else
            {
                CheckDocumentGroupSettings(TabGroup);
            }

            if (DefaultDocumentPanelStyle == null)
            { DefaultDocumentPanelStyle = (Style)FindResource(DefaultDocumentPanelStyleKey); }
            // The panel is created through the dock controller inside the resolved group, then
            // styled, activated and given the frame.
            var dp = DockManager.DockController.AddDocumentPanel(TabGroup);
            dp.Style = DefaultDocumentPanelStyle;
            dp.IsActive = true;
            dp.Content = frame;
            dp.Caption = frame.CurrentPage?.Title ?? string.Empty;
            // Every frame shares PageTransform, which is how PageZoom reaches all tabs.
            frame.LayoutTransform = PageTransform;
            // The frame keeps a back-reference to its panel and to this navigator; elsewhere in
            // this class the frame's panel is read back through Tab.
            frame.Focusable = false;
            frame.Tab = dp;
            frame.Navigator = this;
            // The frame is registered and made current before the update loop, so the update sees
            // it as current.
            PageManager.AddFrame(frame);
            PageManager.CurrentFrame = frame;
            foreach (var x in PageManager.GetFrames)
            {
                frame = x;
                frame.Update();
            }
            return frame.CurrentPage;
        }
        private void ApplyDocumentGroupSettings(DocumentGroup Group)
        {
            // The template goes last because CheckDocumentGroupSettings treats it as the sign that
            // every setting above is in place.
            Group.Focusable = false;
            Group.ClosePageButtonShowMode = ClosePageButtonShowMode.InAllTabPageHeaders;
            Group.ShowWhenEmpty = true;
            Group.ShowDropDownButton = false;
            Group.FloatOnDoubleClick = false;
            Group.ControlBoxContentTemplate = TabGroupControlsTemplate;
        }
        private DocumentGroup CreateDocumentGroup()
        {
            // The new group is set up before it is docked to fill this navigator.
            var Group = DockManager.DockController.AddDocumentGroup(DockType.Fill);
            ApplyDocumentGroupSettings(Group);
            DockManager.DockController.Dock(Group, this, DockType.Fill);
            return Group;
        }


        /// <summary>
        /// Handled Event für GUI-Aktivierte Tabs.
        /// </summary>
        private void PaneActivated(object sender, DockItemActivatedEventArgs e)
        {
            var p = e.Item as DocumentPanel;
            if (p != null)
            {
                // Debounce: say ActiveP is set at t=0. A second activation at t=50 ms keeps
                // ActiveP but still runs the selection and update steps below. One at t=150 ms
                // replaces it.
                if (ActiveP == null || (DateTime.Now - LastActivation).TotalMilliseconds > 100)
                {
                    ActiveP = p;
                    LastActivation = DateTime.Now;
                }
                if (DockManager != null)
                {
                    // The dock manager is told to select whichever panel is active after the
                    // debounce.
                    DockManager.SelectItem(ActiveP);
                }
                if (ActiveP.Parent is DocumentGroup)
                {
                    CheckDocumentGroupSettings((DocumentGroup)ActiveP.Parent);
                }
                try
                {
                    // The activate command is run only while the panel is attached. Any exception
                    // it throws is ignored.
                    if (ActiveP?.Parent != null) //Update the Pageframe... With uncorrect TabGroup we will get Exceptions
                    {
                        ActiveP.ActivateCommand.Execute(null);
                    }
                }
                catch (Exception)
                {
                }
            }
            // Keeps the manager's current frame equal to the active panel's frame. This is also
            // done when the event item is not a document panel.
            if (ActiveP != null && PageManager.CurrentFrame != (PageFrame)ActiveP.Content)
            {
                PageManager.CurrentFrame = (PageFrame)ActiveP.Content;
            }
            // Marks the event handled once processing is done.
            e.Handled = true;
        }

        /// <summary>
        /// Event wird ausgelöst, wenn Tabs im Gui verschoben wurden.
        /// </summary>
        private void PaneDocked(object sender, DockOperationCompletedEventArgs e)
        {
            // After a drag, the moved item's new parent is checked. A document group without a
            // control-box template gets the same settings as ApplyDocumentGroupSettings, and then
            // all frames are updated.
            var p = e.Item.Parent;
            var dg = p as DocumentGroup;
            if (dg != null && p.ControlBoxContentTemplate == null)
            {
                dg.Focusable = false;
                dg.ClosePageButtonShowMode = ClosePageButtonShowMode.InAllTabPageHeaders;
                dg.ShowWhenEmpty = true;
                dg.ShowDropDownButton = false;
                dg.FloatOnDoubleClick = false;
                dg.ControlBoxContentTemplate = TabGroupControlsTemplate;
                foreach (var x in PageManager.GetFrames)
                {
                    x.Update();
                }
            }
        }

        /// <summary>
        /// Runs on every LayoutUpdated, so it only looks at the group that holds the current
        /// frame's tab.
        /// </summary>
        private void CheckLayout(object sender, EventArgs e)
        {
            if (PageManager.CurrentFrame?.Tab?.Parent is DocumentGroup dg)
            {
                CheckDocumentGroupSettings(dg);
            }
        }

        #endregion

        private void ShowDocking(object sender, ShowingDockHintsEventArgs e)
        {
            // Dragging anything other than a document panel over a group hides and disables all
            // tab hints and disables all center hints. Over a document panel, only the tab hints
            // are hidden and disabled. Dragging a document panel leaves every hint untouched.
            if (e.DraggingSource is DocumentPanel == false && e.DraggingTarget is DocumentGroup)
            {
                e.Hide(DockHint.TabBottom);
                e.Hide(DockHint.TabHeader);
                e.Hide(DockHint.TabLeft);
                e.Hide(DockHint.TabTop);
                e.Hide(DockHint.TabRight);

                e.Disable(DockHint.CenterBottom);
                e.Disable(DockHint.CenterLeft);
                e.Disable(DockHint.CenterRight);
                e.Disable(DockHint.CenterTop);
                e.Disable(DockHint.Center);
                e.Disable(DockHint.TabBottom);
                e.Disable(DockHint.TabHeader);
                e.Disable(DockHint.TabLeft);
                e.Disable(DockHint.TabTop);
                e.Disable(DockHint.TabRight);
            }
            else if (e.DraggingSource is DocumentPanel == false && e.DraggingTarget is DocumentPanel)
            {
                e.Hide(DockHint.TabBottom);
                e.Hide(DockHint.TabHeader);
                e.Hide(DockHint.TabLeft);
                e.Hide(DockHint.TabTop);
                e.Hide(DockHint.TabRight);


                e.Disable(DockHint.TabBottom);
                e.Disable(DockHint.TabHeader);
                e.Disable(DockHint.TabLeft);
                e.Disable(DockHint.TabTop);
                e.Disable(DockHint.TabRight);
            }
        }
    }
    /// <summary>
    /// A plain mutable carrier with no logic. Its flags start false and its references start null.
    /// </summary>
    public class NavigateEventArgs : EventArgs
    {
        public NavigateStatus Status;
        public bool SaveClosing = false;
        public bool SaveCancel = false;
        public string CancelReason;
        public Exception CancelError = null;
        public string CancledPageTitel;
        public bool Cancel = false;
        public BasePageCore Page = null;
        public Action LastNavigationAction = null;
    }

}
