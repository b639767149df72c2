/*
 * Hosts a page, usually a BasePage, inside an EditDialogWindow that is placed on the shared static
 * ParentGrid, and routes the window's OK and close buttons to the page's save logic and to caller
 * callbacks. The static ShowDialog and GetDialogResult helpers get a page through GetPage, which
 * caches page instances by type and title, then call SetPage and one of the instance ShowDialog
 * overloads. The callback overloads return at once, while the bool overload pushes a nested
 * DispatcherFrame and blocks until the window closes. On Loaded, WinLoaded finds the
 * EditDialogWindow in the template and attaches it through the Window setter.
 * WindowForPages_Loaded sizes the window when it opens, and when it closes removes this control
 * from ParentGrid and ends the frame. ParentGrid and ZoomValue must be set before any dialog is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Priletra.life.Identity;
using Priletra.Navigator;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;
using static Priletra.life.Log;
using Image = System.Windows.Controls.Image;

namespace Priletra.life
{
    public partial class EditWindowsForPages : UserControl, INotifyPropertyChanged
    {
        #region DECLARATIONS

        /// <summary>
        /// Raised only through Changed, so bindings on Titel, Menu, SaveFilename and the other
        /// notifying properties refresh.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Sizing rule applied in WindowForPages_Loaded. NaN sizes the window relative to
        /// ParentGrid, positive infinity uses the main window's size, and any other value is used
        /// as given.
        /// </summary>
        public double FixedWidth = double.NaN;
        public double FixedHeight = double.NaN;
        /// <summary>
        /// Plain fields copied onto the window once, in WinLoaded. Changing them after the window
        /// is attached has no effect on it.
        /// </summary>
        public Visibility HelpButtonVisibility = Visibility.Collapsed;

        /// <summary>
        /// Page_Loaded builds Menu only when this is true and a window is attached.
        /// </summary>
        public bool ActionMenuVisible;
        public Visibility OkButtonVisibility;
        public Visibility CancelButtonVisibility;
        /// <summary>
        /// Handed to each window attached through the Window setter. The constructor gives it a
        /// placeholder TextBlock.
        /// </summary>
        public UIElement HelpContent;

        private EditDialogWindow _Window;

        /// <summary>
        /// The setter first removes every handler and the help content from the previous window,
        /// then subscribes the new one. Re-assigning never leaves two subscriptions on one window.
        /// Assigning null only detaches.
        /// </summary>
        public EditDialogWindow Window
        {
            get => _Window;
            set
            {
                if (_Window != null)
                {
                    _Window.HelpContent = null;
                    _Window.OkButtonClicked -= OkClicked;
                    _Window.CloseButtonClicked -= CancelClicked;
                    _Window.PropertyChanged -= WindowForPages_Loaded;
                }
                _Window = value;
                if (_Window != null)
                {
                    _Window.OkButtonClicked += OkClicked;
                    _Window.CloseButtonClicked += CancelClicked;
                    _Window.PropertyChanged += WindowForPages_Loaded;
                    _Window.HelpContent = HelpContent;
                }
            }
        }

        /// <summary>
        /// Despite its name, this handles the window's PropertyChanged and reacts only to
        /// IsWindowOpen. A close tears the dialog down and releases a blocking ShowDialog. An open
        /// applies the size rules.
        /// </summary>
        private void WindowForPages_Loaded(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(EditDialogWindow.IsWindowOpen))
            {
                if (!Window.IsWindowOpen)
                {
                    try
                    {
                        // Takes the dialog out of the shared grid so the next dialog starts clean.
                        ParentGrid.Children.Remove(this);
                    }
                    catch (NullReferenceException ex)
                    {
                        // A NullReferenceException whose stack trace comes from the DevExpress
                        // BarControl display-mode update is swallowed. Any other one is rethrown
                        // with its original stack.
                        if (!ex.StackTrace.Contains("DevExpress.Xpf.Bars.BarControl.UpdateItemsDisplayMode()"))
                            throw;
                    }
                    // Going through the setter unsubscribes OK, close and this very handler from
                    // the closed window.
                    Window = null;
                    // Only set during the synchronous ShowDialog. Clearing Continue makes
                    // Dispatcher.PushFrame return there.
                    if (DispatcherFrame != null) DispatcherFrame.Continue = false;
                }
                else
                {
                    // Default width is three quarters of the zoomed grid width. For example,
                    // ActualWidth 1200 with ZoomValue 1.0 gives 1200 * 1.0 * 3 / 4 = 900. With
                    // ZoomValue left at 0 the width becomes 0.
                    if (double.IsNaN(FixedWidth))
                        Window.Width = ParentGrid.ActualWidth * ZoomValue * 3.0 / 4.0;
                    else if (double.IsPositiveInfinity(FixedWidth))
                        Window.Width = Application.Current.MainWindow.ActualWidth;
                    else
                        Window.Width = FixedWidth;

                    // Default height is four fifths of the zoomed grid height. For example,
                    // ActualHeight 1000 with ZoomValue 1.0 gives 800.
                    if (double.IsNaN(FixedHeight))
                        Window.Height = ParentGrid.ActualHeight * ZoomValue * 4.0 / 5.0;
                    else if (double.IsPositiveInfinity(FixedHeight))
                        Window.Height = Application.Current.MainWindow.ActualHeight;
                    else
                        Window.Height = FixedHeight;
                }
            }
        }

        #endregion

        #region PROPERTIES

        private string _Titel = null;

        /// <summary>
        /// Becomes the window's EditTitel in WinLoaded. When it is blank, the hosted BasePage's
        /// Title is used instead.
        /// </summary>
        public string Titel
        {
            get => _Titel;
            set
            {
                _Titel = value;
                Changed(nameof(Titel));
            }
        }

        private string _Beschreibung = null;

        /// <summary>
        /// Also notifies BeschreibungVisibility, because that value is computed from this one.
        /// </summary>
        public string Beschreibung
        {
            get => _Beschreibung;
            set
            {
                _Beschreibung = value;
                Changed(nameof(Beschreibung));
                Changed(nameof(BeschreibungVisibility));
            }
        }

        /// <summary>
        /// Derived from whether the description is blank, passed through the ToVisibilityReverse
        /// extension. WinLoaded copies it to the window's DescriptionVisibility.
        /// </summary>
        public Visibility BeschreibungVisibility =>
            string.IsNullOrWhiteSpace(Beschreibung).ToVisibilityReverse();

        private UIElement _WindowContent = null;

        /// <summary>
        /// The setter raises the notification under the name Page rather than WindowContent.
        /// </summary>
        public UIElement WindowContent
        {
            get => _WindowContent;
            set
            {
                _WindowContent = value;
                Changed(nameof(Page));
            }
        }

        /// <summary>
        /// Starts empty so bindings never see null before Page_Loaded fills it.
        /// </summary>
        private IEnumerable<FrameworkElement> _Menu = [];

        /// <summary>
        /// The action items shown with the dialog, built in Page_Loaded. Only this class and
        /// subclasses can replace the list.
        /// </summary>
        public IEnumerable<FrameworkElement> Menu
        {
            get => _Menu;
            protected set
            {
                _Menu = value;
                Changed(nameof(Menu));
            }
        }

        private bool _MenuWorkaround;

        /// <summary>
        /// Pulsed true and back to false by WinLoaded over two dispatcher passes.
        /// </summary>
        public bool MenuWorkaround
        {
            get => _MenuWorkaround;
            protected set
            {
                _MenuWorkaround = value;
                Changed(nameof(MenuWorkaround));
            }
        }

        /// <summary>
        /// Passed as CommandParameter of the refresh item built in Page_Loaded. Reloads the hosted
        /// page's data and assumes the content is a BasePage, so the cast throws otherwise.
        /// </summary>
        private void refreshPage(object sender, EventArgs e)
        {
            ((BasePage)(object)WindowContent).RefreshData(null, true);
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Subscribed to the page's Loaded event by SetPage. It unsubscribes itself only after
        /// building the menu. If no window is attached yet, or ActionMenuVisible is false, it stays
        /// subscribed and runs again on the next Loaded.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (Window != null && ActionMenuVisible)
            {
                var Page = (BasePage)(object)WindowContent;
                var btnRefresh = App.FindDataTemplate("symbol-refresh-small");
                var vw = App.GetBrush("QlGreenDark");
                List<FrameworkElement> newl = [];

                // The exact type is compared, so subclasses of the two choose pages still get the
                // refresh item.
                if (new[] { typeof(ChooseListPage), typeof(ChooseListGridPage) }.Contains(Page.GetType()) == false)
                {
                    var refresh = new ActionMenuItem
                    {
                        Icon = btnRefresh,
                        Foreground = vw,
                        Background = Brushes.Transparent,
                        Header = "Aktualisieren",
                        ToolTip = "Aktualisieren",
                        Command = Page.ClickCommand,
                        CommandTarget = Page,
                        CommandParameter = new Action<object, EventArgs>(refreshPage)
                    };
                    newl.Add(refresh);
                }

                // Close-and-save and cancel items are filtered out by their Tag. Delegate equality
                // makes a new RoutedEventHandler for the same page method compare equal to the
                // stored one. Those actions are covered by the dialog's own OK and close buttons.
                if (LoadActionMenu)
                {
                    foreach (var item in Page.ActionMenu)
                    {
                        if (item is ActionMenuItem)
                        {
                            var actionMenuItem = (ActionMenuItem)item;
                            if (!object.Equals(actionMenuItem.Tag, new RoutedEventHandler(Page.CloseAndSaveActionMenu)))
                                if (!object.Equals(actionMenuItem.Tag, new RoutedEventHandler(Page.CancelActionMenu)))
                                    newl.Add(actionMenuItem);
                        }
                        else
                        {
                            // Any entry that is not an ActionMenuItem is added as a Control. A
                            // non-Control entry makes this cast throw.
                            newl.Add((Control)item);
                        }
                    }
                }
                else
                {
                    // Without the full menu, only items marked ForceLoadInModal are taken. They
                    // get a leading separator only when at least one exists.
                    var l = Page.ActionMenu.Where(x => x is ActionMenuItem item && item.ForceLoadInModal).OfType<ActionMenuItem>().ToList();
                    if (l.Count > 0)
                        newl.Add(new Separator());
                    foreach (var item in l)
                    {
                        if (!object.Equals(item.Tag, new RoutedEventHandler(Page.CloseAndSaveActionMenu)))
                            if (!object.Equals(item.Tag, new RoutedEventHandler(Page.CancelActionMenu)))
                                newl.Add(item);
                    }
                }
                // True when the page offers no cancel item. CancelClicked then passes
                // !SaveByCancel to SavePage. Each menu entry is cast to Control here.
                SaveByCancel = !Page.ActionMenu.Any(x => object.Equals(((Control)x).Tag, new RoutedEventHandler(Page.CancelActionMenu)));

                Keyboard.Focus(Page);
                // Detaching before assigning Menu keeps later Loaded events, for example after
                // re-templating, from rebuilding the menu.
                Page.Loaded -= Page_Loaded;
                Menu = newl;
            }
        }

        /// <summary>
        /// On OK, the page's ModalReturnValue is read before SavePage runs, and OkAction receives
        /// it. On cancel, SavePage(true) runs and then CancelAction. The window is closed first in
        /// both cases.
        /// </summary>
        public void CloseWindow(bool DialogResult)
        {
            if (Window != null)
                Window.Close();
            if (DialogResult)
            {
                if (WindowContent is BasePage)
                {
                    ReturnValue = ((BasePage)(object)WindowContent).ModalReturnValue;
                    ((BasePage)(object)WindowContent).SavePage();
                }

                Info("EditWindowsForPages - Ok");
                if (OkAction != null) OkAction(ReturnValue);
            }
            else
            {
                if (WindowContent is BasePage)
                    ((BasePage)(object)WindowContent).SavePage(true);
                Info("EditWindowsForPages - Cancel");
                if (CancelAction != null) CancelAction();
            }
        }

        /// <summary>
        /// Handles the page's ModalReturnValueSetted, wired in SetPage. In save mode on a
        /// BibliothekPage, picking an existing file needs an overwrite confirmation. The result is
        /// then redirected to that file's parent node, and the file name is kept as SaveFilename.
        /// </summary>
        private void ReturnValueSetted(object sender, object ModalReturnValue)
        {
            // A direct cast, so it throws if the content is not a BasePage.
            var Page = (BasePage)WindowContent;
            if (SaveDialog && Page is BibliothekPage && ModalReturnValue is DirectoryEntryFile)
            {
                if (ModalReturnValue != null && Msg.Show("Speichern", "Datei bereits vorhanden", "Die Datei " + ((DirectoryEntryFile)ModalReturnValue).Bezeichnung + " ist bereits vorhanden.<br>Möchten Sie diese überschreiben? Damit geht der ursprüngliche Inhalt verloren.", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
                {
                    ((BibliothekPage)(object)Page).FileList.SelectedItemChanged -= SaveFileChanged;
                    // The backing field is written directly, so the AsFilenameName normalisation
                    // and the selection clearing in the SaveFilename setter are bypassed.
                    _SaveFilename = ((DirectoryEntryFile)ModalReturnValue).Bezeichnung;
                    Page.ModalReturnValue = ((DirectoryEntryFile)ModalReturnValue).ParentTreeNode;
                    ModalReturnValue = ((DirectoryEntryFile)ModalReturnValue).ParentTreeNode;
                    SaveDialog = false;
                }
                else
                {
                    if(ReturnValue == null)
                        ReturnValue = null;
                    // Declining leaves the dialog open without saving, so another target can be
                    // picked.
                    return;
                }
            }
            // Unlike OkClicked, OkAction runs through the dispatcher before the window is closed.
            // For the blocking ShowDialog this sets the result first, and the frame ends once the
            // window reports IsWindowOpen false.
            Page.SavePage();
            ReturnValue = ModalReturnValue;

            if (OkAction != null)
                Dispatcher.Invoke(OkAction, ReturnValue);
            if (Window != null)
                Window.Close();
            Info("EditWindowsForPages - Ok");
        }

        /// <summary>
        /// Sets Init on cached pages of the given type: every title when Titel is null, otherwise
        /// only the matching one. An unknown type or title changes nothing. The collection is
        /// locked while it is read.
        /// </summary>
        public static void MustReload(Type type, string? Titel = null)
        {
            lock (PageCollection)
            {
                if (PageCollection.ContainsKey(type))
                {
                    if (Titel == null)
                    {
                        foreach (var item in PageCollection[type].Values)
                            item.Item2.Init = true;
                    }
                    else
                    {
                        if (PageCollection[type].ContainsKey(Titel))
                            PageCollection[type][Titel].Item2.Init = true;
                    }
                }
            }
        }

        /// <summary>
        /// Prepares the dialog before it is shown. Page events are wired only when the page's
        /// direct base type is BasePage, so deeper subclasses get no ModalReturnValueSetted or
        /// Loaded handling. StdOkAction and CancelClicked later undo this wiring.
        /// </summary>
        public void SetPage(UIElement Page, string Title, string? Titlezusatz, bool LoadActionMenu, string? Beschreibung = null, object PreSelectedValue = null)
        {
            Menu = new FrameworkElement[0];
            Titel = Title;
            this.Beschreibung = Beschreibung;
            // A null suffix becomes empty so the title concatenation in WinLoaded trims to the
            // plain title.
            Titelzusatz = Titlezusatz == null ? string.Empty : Titlezusatz;
            this.LoadActionMenu = LoadActionMenu;
            if (Page.GetType().BaseType == typeof(BasePage))
            {
                ((BasePage)(object)Page).LoadActionMenuInModal = LoadActionMenu;
                ((BasePage)(object)Page).IsModal = true;
                ((BasePage)(object)Page).ModalReturnValueSetted += ReturnValueSetted;
                ((BasePage)(object)Page).Loaded += Page_Loaded;
            }
            // The same direct-base-type rule decides whether PreSelectedValue reaches a
            // ChooseListPage.
            if (Page.GetType().BaseType == typeof(ChooseListPage))
                ((ChooseListPage)(object)Page).PreSelectedValue = PreSelectedValue;
            // Skips the assignment, and its change notification, when the same page is set again.
            if (WindowContent != Page)
                WindowContent = Page;
        }

        /// <summary>
        /// Filled by the OK paths and cleared by a successful cancel. GetDialogResult converts it
        /// after a blocking dialog.
        /// </summary>
        public object? ReturnValue { get; set; }

        /// <summary>
        /// Handles the window's OK button with one branch per content type. The save-dialog branch
        /// does not close the window. It sets the page's ModalReturnValue, and the dialog finishes
        /// through ReturnValueSetted if the page raises that event. Each declined confirmation
        /// returns and leaves the dialog open.
        /// </summary>
        private void OkClicked(object sender, EditDialogWindow e)
        {
            if (SaveDialog && WindowContent is BibliothekPage)
            {
                var Page = (BibliothekPage)(object)WindowContent;
                if (Page.ViewModel.CurrentItem != null)
                {
                    // A selected file is overwritten only after confirmation. Its parent node
                    // becomes the result and its name becomes the save name.
                    if (Page.ViewModel.CurrentItem is DirectoryEntryFile)
                    {
                        if (Msg.Show("Speichern", "Datei überschreiben?", "Möchten sie die Datei " + ((DirectoryEntryFile)Page.ViewModel.CurrentItem).Bezeichnung + " wirklich überschreiben?", MsgButtons.YesNo, MsgIcons.Asterisk) == MsgResult.Yes)
                        {
                            SaveDialog = false;
                            Page.FileList.SelectedItemChanged -= SaveFileChanged;
                            _SaveFilename = ((DirectoryEntryFile)Page.ViewModel.CurrentItem).Bezeichnung;
                            Page.ModalReturnValue = ((DirectoryEntryFile)Page.ViewModel.CurrentItem).ParentTreeNode;
                        }
                        else
                            return;
                    }
                    else
                    {
                        // A selected directory needs confirmation only when it already holds a
                        // file named SaveFilename. The || short-circuits the prompt away
                        // otherwise.
                        if (!((DirectoryEntryDirectory)Page.ViewModel.CurrentItem).HasFile(SaveFilename) ||
                            Msg.Show("Speichern", "Datei überschreiben?", "Möchten sie die Datei " + SaveFilename + " wirklich überschreiben?", MsgButtons.YesNo, MsgIcons.Asterisk) == MsgResult.Yes)
                        {
                            SaveDialog = false;
                            Page.FileList.SelectedItemChanged -= SaveFileChanged;
                            Page.ModalReturnValue = ((DirectoryEntryDirectory)Page.ViewModel.CurrentItem).TreeNode;
                        }
                        else
                            return;
                    }
                }
                else if (Page.Tree.SelectedItem != null && ((TreeNode)Page.Tree.SelectedItem).Bibliothek != null && SaveFilename != null)
                {
                    // With nothing selected in the file list, the selected tree node is used when
                    // it belongs to a library and a name exists. The same overwrite check is made
                    // through GetFile.
                    if ((((TreeNode)Page.Tree.SelectedItem).GetFile(SaveFilename) == null || Msg.Show("Speichern", "Datei überschreiben?", "Möchten sie die Datei " + SaveFilename + " wirklich überschreiben?", MsgButtons.YesNo, MsgIcons.Asterisk) == MsgResult.Yes))
                    {
                        SaveDialog = false;
                        Page.FileList.SelectedItemChanged -= SaveFileChanged;
                        Page.ModalReturnValue = (TreeNode)Page.Tree.SelectedItem;
                    }
                    else
                        return;
                }
            }
            else if (WindowContent is OptionenPage && ((OptionenPage)(object)WindowContent).IsModal)
            {
                // The options page is closed only when SaveFromExtern succeeds. Otherwise the
                // dialog stays open.
                if (((OptionenPage)(object)WindowContent).SaveFromExtern())
                {
                    ReturnValue = ((OptionenPage)(object)WindowContent).GetReturnValue();
                    Window.Close();
                    Info("EditWindowsForPages - OK");
                    if (OkAction != null)
                        OkAction(ReturnValue);
                }
            }
            else if (WindowContent is BasePage)
            {
                // The window closes here only when saving succeeds and the page has a return
                // value. Otherwise this method leaves it open.
                if (((BasePage)(object)WindowContent).SavePage())
                {
                    if (((BasePage)(object)WindowContent).HasReturnValue)
                    {
                        ReturnValue = ((BasePage)(object)WindowContent).GetReturnValue();
                        Window.Close();
                        Info("EditWindowsForPages - OK");
                        if (OkAction != null)
                            OkAction(ReturnValue);
                    }
                    else
                        return;
                }
            }
            else
            {
                // Content that is not a page closes at once and passes null to OkAction.
                Window.Close();
                Info("EditWindowsForPages - OK");
                if (OkAction != null)
                    OkAction(null);
            }
        }

        /// <summary>
        /// Handles the window's close button. For a BasePage, the window closes and its handlers
        /// are detached only if SavePage(!SaveByCancel) returns true. A false result keeps the
        /// dialog open. Any other content always closes.
        /// </summary>
        private void CancelClicked(object sender, EditDialogWindow e)
        {
            if (WindowContent is BasePage)
            {
                if (((BasePage)(object)WindowContent).SavePage(!SaveByCancel))
                {
                    ReturnValue = null;
                    Window.Close();
                    ((BasePage)(object)WindowContent).ModalReturnValueSetted -= ReturnValueSetted;
                    ((BasePage)(object)WindowContent).Loaded -= Page_Loaded;
                    Info("EditWindowsForPages - Cancel");
                    if (CancelAction != null)
                        CancelAction();
                }
                return;
            }
            Window.Close();
            Info("EditWindowsForPages - Cancel");
            if (CancelAction != null)
                CancelAction();
        }

        /// <summary>
        /// Delegates to the two-callback overload with no cancel callback.
        /// </summary>
        public void ShowDialog(Action<object> OkAction)
        {
            MainWindow.CloseApplicationMenu();
            ShowDialog(OkAction, null);
        }
        /// <summary>
        /// Non-blocking: stores the callbacks and adds this control to ParentGrid. The Loaded event
        /// then runs WinLoaded, which shows the window. The callbacks fire later from the OK and
        /// cancel handlers.
        /// </summary>
        public void ShowDialog(Action<object> OkAction, Action CancelAction)
        {
            Info("EditWindowsForPages - Open " + Titel + " (Async)");
            MainWindow.CloseApplicationMenu();
            this.OkAction = OkAction;
            this.CancelAction = CancelAction;
            ParentGrid.Children.Add(this);        
        }
        /// <summary>
        /// Copied from SetPage and checked in Page_Loaded to choose between the full menu and the
        /// forced items.
        /// </summary>
        protected bool LoadActionMenu;
        protected Action<object>? OkAction;
        protected Action? CancelAction;
        private bool SaveByCancel;

        /// <summary>
        /// Non-null only while the blocking ShowDialog is waiting.
        /// </summary>
        protected DispatcherFrame DispatcherFrame;

        /// <summary>
        /// When true, WinLoaded hooks WindowLayoutUpdate once, and the mouse override cursor is
        /// reset after the window first shows.
        /// </summary>
        protected bool ClearCursor;

        public bool IsModal;

        /// <summary>
        /// Blocking: replaces any stored callbacks with closures that set the local DialogResult.
        /// It then runs a nested message loop until the close path clears the frame. Returns true
        /// only if the OK callback ran. The finally block clears the frame even when showing
        /// throws.
        /// </summary>
        public virtual bool ShowDialog(bool ClearCursor = false)
        {
            Info("EditWindowsForPages - Open " + Titel + " (Sync)");
            MainWindow.CloseApplicationMenu();
            this.ClearCursor = ClearCursor;
            var DialogResult = false;
            
            this.OkAction = returnValue => { DialogResult = true; };
            this.CancelAction = () => { DialogResult = false; };
            DispatcherFrame = new DispatcherFrame();
            try
            {
                ParentGrid.Children.Add(this);
                Dispatcher.PushFrame(DispatcherFrame);
                return DialogResult;
            }
            finally
            {
                DispatcherFrame = null;
            }
        }

        /// <summary>
        /// Detaches the handlers that SetPage attached, using the same direct-base-type test. Call
        /// it after a successful OK so a cached page does not keep calling into this dialog.
        /// </summary>
        public void StdOkAction()
        {
            if (WindowContent.GetType().BaseType == typeof(BasePage))
            {
                ((BasePage)(object)WindowContent).ModalReturnValueSetted -= ReturnValueSetted;
                ((BasePage)(object)WindowContent).Loaded -= Page_Loaded;
            }
        }

        /// <summary>
        /// Callback style with a permission check. An OptionenPage may open while nobody is logged
        /// in, which skips the rights check. The OK callback casts the return value to T, so a
        /// mismatched value throws there. Denied access shows a message instead.
        /// </summary>
        [Obsolete("Stattdessen Dialog.ShowSelectDialog() verwenden.")]
        public static void ShowDialog<T>(Type PageType, object[] Parameter, string Title, Action<T> OkAction, bool LoadActionMenu = false, string? Titelzusatz = null, double Width = double.NaN,
            double Height = double.NaN, Visibility CloseButtonVisibility = Visibility.Visible, Visibility OkButtonVisibility = Visibility.Visible, bool ActionMenuVisible = true, bool IsModal = true, string? Beschreibung = null)
        {
            if ((PageType == typeof(OptionenPage) && !IdentityManager.IsLoggedIn) ||
                MainModule.GetRightsManager().AllowViewPage(PageType, Parameter, null))
            {
                var Instance = new EditWindowsForPages { IsModal = IsModal, FixedWidth = Width, FixedHeight = Height, ActionMenuVisible = ActionMenuVisible, OkButtonVisibility = OkButtonVisibility, CancelButtonVisibility = CloseButtonVisibility};
                Instance.SetPage(GetPage(PageType, Parameter, Title, LoadActionMenu), Title, Titelzusatz, LoadActionMenu, Beschreibung);
                Instance.ShowDialog(delegate (object tmp)
                {
                    OkAction((T)tmp);
                    Instance.StdOkAction();
                });
                return;
            }
            Msg.Show("Berechtigungen", "Keine Berechtigung", "Sie besitzen keine ausreichenden Berechtigungen, um die Auswahl zu öffnen. Sie benötigen mindestens Leseberechtigung für den Programbereich \"" + Title + "\".", MsgButtons.OK, MsgIcons.Exclamation);
        }

        /// <summary>
        /// Same as the overload above, plus a cancel callback and a preselected value. This
        /// overload has no exception for the options page when nobody is logged in.
        /// </summary>
        [Obsolete("Stattdessen Dialog.ShowSelectDialog() verwenden.")]
        public static void ShowDialog<T>(Type PageType, object[] Parameter, string Title, Action<T> OkAction, Action CancelAction, bool LoadActionMenu = false, string? Titelzusatz = null, double Width = double.NaN,
            double Height = double.NaN, Visibility CloseButtonVisibility = Visibility.Visible, Visibility OkButtonVisibility = Visibility.Visible, bool ActionMenuVisible = true, 
            bool IsModal = true, string? Beschreibung = null, T? PreSelectedValue = default)
        {
            if (MainModule.GetRightsManager().AllowViewPage(PageType, Parameter, null))
            {
                var Instance = new EditWindowsForPages { IsModal = IsModal, FixedWidth = Width, FixedHeight = Height, ActionMenuVisible = ActionMenuVisible, OkButtonVisibility = OkButtonVisibility, CancelButtonVisibility = CloseButtonVisibility};
                Instance.SetPage(GetPage(PageType, Parameter, Title, LoadActionMenu), Title, Titelzusatz, LoadActionMenu, Beschreibung, PreSelectedValue);
                Instance.ShowDialog(delegate (object tmp)
                {
                    OkAction((T)tmp);
                    Instance.StdOkAction();
                }, CancelAction);
                return;
            }
            Msg.Show("Berechtigungen", "Keine Berechtigung", "Sie besitzen keine ausreichenden Berechtigungen, um die Auswahl zu öffnen. Sie benötigen mindestens Leseberechtigung für den Programbereich \"" + Title + "\".", MsgButtons.OK, MsgIcons.Exclamation);
        }

        /// <summary>
        /// Uses the supplied page instance instead of the cache, with the rights check done on that
        /// instance.
        /// </summary>
        [Obsolete("Stattdessen Dialog.ShowSelectDialog() verwenden.")]
        public static void ShowDialog<T>(BasePage Page, string Title, Action<T> OkAction, bool LoadActionMenu = false, string? Titelzusatz = null, double Width = double.NaN,
                                         double Height = double.NaN, Visibility CloseButtonVisibility = Visibility.Visible, Visibility OkButtonVisibility = Visibility.Visible, bool ActionMenuVisible = true, bool IsModal = true, string? Beschreibung = null)
        {
            if (MainModule.GetRightsManager().AllowViewPage(Page))
            {
                var Instance = new EditWindowsForPages { IsModal = IsModal, FixedWidth = Width, FixedHeight = Height, ActionMenuVisible = ActionMenuVisible, OkButtonVisibility = OkButtonVisibility, CancelButtonVisibility = CloseButtonVisibility};
                Instance.SetPage(Page, Title, Titelzusatz, LoadActionMenu, Beschreibung);
                Instance.ShowDialog(delegate (object tmp)
                {
                    OkAction((T)tmp);
                    Instance.StdOkAction();
                });
                return;
            }
            Msg.Show("Berechtigungen", "Keine Berechtigung", "Sie besitzen keine ausreichenden Berechtigungen, um die Auswahl zu öffnen. Sie benötigen mindestens Leseberechtigung für den Programbereich \"" + Title + "\".", MsgButtons.OK, MsgIcons.Exclamation);
        }

        /// <summary>
        /// Same as the overload above, with a cancel callback.
        /// </summary>
        [Obsolete("Stattdessen Dialog.ShowSelectDialog() verwenden.")]
        public static void ShowDialog<T>(BasePage Page, string Title, Action<T> OkAction, Action CancelAction, bool LoadActionMenu = false, string? Titelzusatz = null, double Width = double.NaN,
                                         double Height = double.NaN, Visibility CloseButtonVisibility = Visibility.Visible, Visibility OkButtonVisibility = Visibility.Visible, bool ActionMenuVisible = true, bool IsModal = true, string? Beschreibung = null)
        {
            if (MainModule.GetRightsManager().AllowViewPage(Page))
            {
                var Instance = new EditWindowsForPages {IsModal = IsModal, FixedWidth = Width, FixedHeight = Height, ActionMenuVisible = ActionMenuVisible, OkButtonVisibility = OkButtonVisibility, CancelButtonVisibility = CloseButtonVisibility };
                Instance.SetPage(Page, Title, Titelzusatz, LoadActionMenu, Beschreibung);
                Instance.ShowDialog(delegate (object tmp)
                {
                    OkAction((T)tmp);
                    Instance.StdOkAction();
                }, CancelAction);
                return;
            }
            Msg.Show("Berechtigungen", "Keine Berechtigung", "Sie besitzen keine ausreichenden Berechtigungen, um die Auswahl zu öffnen. Sie benötigen mindestens Leseberechtigung für den Programbereich \"" + Title + "\".", MsgButtons.OK, MsgIcons.Exclamation);
        }

        /// <summary>
        /// Blocking and without a rights check. Handlers are detached only on OK. After a cancel,
        /// CancelClicked has already detached them for a BasePage.
        /// </summary>
        [Obsolete("Stattdessen Dialog.ShowSelectDialog() verwenden.")]
        public static bool ShowDialog(Type PageType, object[] Parameter, string Title, bool LoadActionMenu = false, string? Titelzusatz = null, double Width = double.NaN,
            double Height = double.NaN, Visibility CloseButtonVisibility = Visibility.Visible, Visibility OkButtonVisibility = Visibility.Visible, bool ActionMenuVisible = true, bool IsModal = true, string? Beschreibung = null)
        {
            var Instance = new EditWindowsForPages { IsModal = IsModal, FixedWidth = Width, FixedHeight = Height, ActionMenuVisible = ActionMenuVisible, OkButtonVisibility = OkButtonVisibility, CancelButtonVisibility = CloseButtonVisibility };
            Instance.SetPage(GetPage(PageType, Parameter, Title, LoadActionMenu), Title, Titelzusatz, LoadActionMenu, Beschreibung);

            var Rv = Instance.ShowDialog();
            if (Rv)
                Instance.StdOkAction();
            return Rv;

        }

        /// <summary>
        /// Blocking variant for an existing page instance, again without a rights check.
        /// </summary>
        [Obsolete("Stattdessen Dialog.ShowSelectDialog() verwenden.")]
        public static bool ShowDialog(BasePage Page, string Title, bool LoadActionMenu = false, string? Titelzusatz = null, double Width = double.NaN,
                                      double Height = double.NaN, Visibility CloseButtonVisibility = Visibility.Visible, Visibility OkButtonVisibility = Visibility.Visible, bool ActionMenuVisible = true, bool IsModal = true, string? Beschreibung = null)
        {
            var Instance = new EditWindowsForPages { IsModal = IsModal, FixedWidth = Width, FixedHeight = Height, ActionMenuVisible = ActionMenuVisible, OkButtonVisibility = OkButtonVisibility, CancelButtonVisibility = CloseButtonVisibility };
            Instance.SetPage(Page, Title, Titelzusatz, LoadActionMenu, Beschreibung);

            var Rv = Instance.ShowDialog();
            if (Rv)
                Instance.StdOkAction();
            return Rv;
        }

        /// <summary>
        /// Blocking dialog whose ReturnValue is converted to T. Cancel gives default(T).
        /// </summary>
        [Obsolete("Stattdessen Dialog.ShowSelectDialog() verwenden.")]
        public static T? GetDialogResult<T>(Type PageType, object[] Parameter, string Title, bool LoadActionMenu = false, string? Titelzusatz = null, double Width = double.NaN,
            double Height = double.NaN, Visibility CloseButtonVisibility = Visibility.Visible, Visibility OkButtonVisibility = Visibility.Visible, bool ActionMenuVisible = true, bool IsModal = true, string? Beschreibung = null)
        {
            var Instance = new EditWindowsForPages { IsModal = IsModal, FixedWidth = Width, FixedHeight = Height, ActionMenuVisible = ActionMenuVisible, OkButtonVisibility = OkButtonVisibility, CancelButtonVisibility = CloseButtonVisibility};
            Instance.SetPage(GetPage(PageType, Parameter, Title, LoadActionMenu), Title, Titelzusatz, LoadActionMenu, Beschreibung);

            var Rv = Instance.ShowDialog();
            if (Rv)
            {
                Instance.StdOkAction();
                var val = Instance.ReturnValue;

                // Conversion order: return the value if it already is a T; for generic enumerable
                // T wrap it in a one-element list; for other T unwrap the first item of an
                // enumerable, giving default when it is empty; else cast directly.
                if (val is T)
                    return (T)val;

                // Example: T is List<int> and ReturnValue is a boxed 5. That is not a List<int>,
                // and List<int> is generic and enumerable, so the result is a new List<int>
                // holding 5.
                if (typeof(T).IsGenericType && typeof(T).GetInterface("IEnumerable") != null)
                    return WrapSingleValue<T>(val);

                if (!typeof(T).IsGenericType || typeof(T).GetInterface("IEnumerable") == null)
                {
                    // Example: T is a non-generic class and ReturnValue is a list of two such
                    // objects. The first one is returned. An empty list gives default.
                    if (val is System.Collections.IEnumerable e)
                    {
                        var ie = e.GetEnumerator();
                        if (ie.MoveNext())
                            return (T)ie.Current;
                        return default;
                    }
                }

                // A value that fits none of the cases is cast as is, which throws when the types
                // do not match.
                return (T)val;
            }
            else
                return default;            
        }

        /// <summary>
        /// Same blocking dialog and conversion rules as the overload above, for a page instance
        /// passed by the caller.
        /// </summary>
        [Obsolete("Stattdessen Dialog.ShowSelectDialog() verwenden.")]
        public static T? GetDialogResult<T>(BasePage Page, string Title, bool LoadActionMenu = false, string? Titelzusatz = null, double Width = double.NaN,
                                            double Height = double.NaN, Visibility CloseButtonVisibility = Visibility.Visible, Visibility OkButtonVisibility = Visibility.Visible, bool ActionMenuVisible = true, bool IsModal = true, string? Beschreibung = null)
        {
            var Instance = new EditWindowsForPages { IsModal = IsModal, FixedWidth = Width, FixedHeight = Height, ActionMenuVisible = ActionMenuVisible, OkButtonVisibility = OkButtonVisibility, CancelButtonVisibility = CloseButtonVisibility};
            Instance.SetPage(Page, Title, Titelzusatz, LoadActionMenu, Beschreibung);
            if (Instance.ShowDialog())
            {
                Instance.StdOkAction();
                var val = Instance.ReturnValue;
                if (val is T)
                    return (T)val;

                if (typeof(T).IsGenericType && typeof(T).GetInterface("IEnumerable") != null)
                    return WrapSingleValue<T>(val);

                if (!typeof(T).IsGenericType || typeof(T).GetInterface("IEnumerable") == null)
                {
                    if (val is System.Collections.IEnumerable e)
                    {
                        var ie = e.GetEnumerator();
                        if (ie.MoveNext())
                            return (T)ie.Current;
                        return default;
                    }
                }

                return (T)val;
            }
            else
                return default;
        }

        /// <summary>
        /// Builds a List of T's first generic argument by reflection and adds the value through the
        /// non-generic IList. That Add throws if the value does not fit the element type. The final
        /// cast succeeds only when T is that list type or an interface it implements.
        /// </summary>
        private static T WrapSingleValue<T>(object? val)
        {
            var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(typeof(T).GetGenericArguments()[0]))!;
            list.Add(val);
            return (T)list;
        }

        /// <summary>
        /// Mirrors the file picked in the library into SaveFilename. Directories and null
        /// selections leave the name unchanged. OkClicked and ReturnValueSetted unsubscribe it once
        /// a target is confirmed.
        /// </summary>
        private void SaveFileChanged(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.NewItem != null && e.NewItem is DirectoryEntryFile)
            {
                SaveFilename = ((DirectoryEntryFile)e.NewItem).Bezeichnung;
            }
        }

        private string? _SaveFilename;

        /// <summary>
        /// The value is normalised by AsFilenameName before it is stored. If the current library
        /// item is a file with a different name, the selection is cleared. OkClicked then falls
        /// through to the tree-node branch and saves under the typed name.
        /// </summary>
        public string? SaveFilename
        {
            get => _SaveFilename;
            set
            {
                _SaveFilename = value.AsFilenameName();
                Changed(nameof(SaveFilename));
                if (WindowContent is BibliothekPage && ((BibliothekPage)(object)WindowContent).ViewModel.CurrentItem != null
                    && ((BibliothekPage) (object) WindowContent).ViewModel.CurrentItem is DirectoryEntryFile &&
                    ((DirectoryEntryFile)((BibliothekPage)(object)WindowContent).ViewModel.CurrentItem).Bezeichnung != _SaveFilename)
                {
                    ((BibliothekPage)(object)WindowContent).ViewModel.SelectedItems.Clear();
                    ((BibliothekPage)(object)WindowContent).ViewModel.CurrentItem = null;
                }
            }
        }

        private bool _SaveDialog = false;

        /// <summary>
        /// Turns on the save-target handling in OkClicked and ReturnValueSetted. Both turn it off
        /// again once a target is confirmed.
        /// </summary>
        public bool SaveDialog
        {
            get => _SaveDialog;
            set
            {
                _SaveDialog = value;
                Changed(nameof(SaveDialog));
            }
        }

        /// <summary>
        /// Shared host for every dialog and set from outside. ShowDialog adds to it, and WinLoaded
        /// does nothing while it is null.
        /// </summary>
        public static Grid ParentGrid = null;

        /// <summary>
        /// Multiplier used by the default window sizing. Its value of 0 gives zero size until set.
        /// </summary>
        public static double ZoomValue = 0;

        public static string LastPath = string.Empty;

        /// <summary>
        /// Cache keyed by page type, then by title. Each entry stores the user id at creation, or 0
        /// without a user, together with the page instance.
        /// </summary>
        private static readonly Dictionary<Type, Dictionary<String, Tuple<int, BasePage>>> PageCollection = new Dictionary<Type, Dictionary<String, Tuple<int, BasePage>>>();

        /// <summary>
        /// Appended to the window title in WinLoaded.
        /// </summary>
        private string Titelzusatz = "";

        /// <summary>
        /// Reuses the cached page for this type and title when it was created for the current user.
        /// Before returning it, the page re-initialises if the database, client or user changed,
        /// its modal value is reset, and it is navigated to Parameter. Otherwise a new page is
        /// created and cached.
        /// </summary>
        public static BasePage GetPage(Type PageType, object[] Parameter, string Titel, bool LoadActionMenu)
        {
            // An empty array makes Activator use the parameterless constructor.
            if (Parameter == null)
                Parameter = [];
            // A disposed page drops the whole type entry, with all its titles, so a fresh page is
            // created below.
            if ((PageCollection.ContainsKey(PageType) && PageCollection[PageType].ContainsKey(Titel) && PageCollection[PageType][Titel].Item2.disposedValue))
                PageCollection.Remove(PageType);
            if (PageCollection.ContainsKey(PageType))
            {
                if (PageCollection[PageType].ContainsKey(Titel))
                {
                    // A missing user gives null, which never equals the stored int, so a new page
                    // replaces the cached one.
                    if (MainModule.GetRightsManager()?.User?.UserId == PageCollection[PageType][Titel].Item1)
                    {                    
                        var Page = PageCollection[PageType][Titel].Item2;
                        if (MainModule.ActiveGroupId != null)
                            Page.GroupMightHaveChanged((int)MainModule.ActiveGroupId);
                        // Switching database stamps the current client and user and forces Init.
                        if (Page._WFP_DbConnectionString != MainModule.DbConnectionString)
                        {
                            if (MainModule.ActMandant != null)
                                Page._WFP_MandantID = IdentityManager.ClientId;
                            if (MainModule.ActUser != null)
                                Page._WFP_UserID = MainModule.ActUser.UserId;
                            Page.Init = true;
                        }
                        else
                        {
                            // Same database: Init is forced only when the stamped client or user
                            // differs from the current one.
                            if (MainModule.ActMandant != null)
                            {
                                if (Page._WFP_MandantID == null || Page._WFP_MandantID != IdentityManager.ClientId)
                                {
                                    Page._WFP_MandantID = IdentityManager.ClientId;
                                    if (MainModule.ActUser != null)
                                        Page._WFP_UserID = MainModule.ActUser.UserId;
                                    Page.Init = true;
                                }
                            }
                            if (MainModule.ActUser != null)
                            {
                                if (Page._WFP_UserID == null || Page._WFP_UserID != MainModule.ActUser.UserId)
                                {
                                    Page._WFP_UserID = MainModule.ActUser.UserId;
                                    Page.Init = true;
                                }
                            }
                        }
                        // Clears the previous dialog's result and passes the new parameters to the
                        // reused page.
                        Page.ResetModalValue();
                        Page.NavigatedTo(Parameter);
                        return Page;
                    }
                }
                // A new page for a type that is already cached either replaces the entry for this
                // title or is added beside the others.
                var Instance = (BasePage)Activator.CreateInstance(PageType, Parameter);
                Instance._WFP_DbConnectionString = MainModule.DbConnectionString;
                if (MainModule.ActMandant != null)
                    Instance._WFP_MandantID = IdentityManager.ClientId;
                if (MainModule.ActUser != null)
                    Instance._WFP_UserID = MainModule.ActUser.UserId;
                Instance.Title = Titel;
                Instance.LoadActionMenuInModal = LoadActionMenu;
                Instance.IsModal = true;
                if (MainModule.ActiveGroupId != null)
                    Instance.GroupMightHaveChanged((int)MainModule.ActiveGroupId);
                if (PageCollection[PageType].ContainsKey(Titel))
                    PageCollection[PageType][Titel] = new Tuple<int, BasePage>(MainModule.GetRightsManager()?.User?.UserId ?? 0, Instance);
                else
                    PageCollection[PageType].Add(Titel, new Tuple<int, BasePage>(MainModule.GetRightsManager()?.User?.UserId ?? 0, Instance));

                return Instance;

            }
            else
            {
                var Instance = (BasePage)Activator.CreateInstance(PageType, Parameter);
                Instance._WFP_DbConnectionString = MainModule.DbConnectionString;
                if (MainModule.ActMandant != null)
                    Instance._WFP_MandantID = IdentityManager.ClientId;
                if (MainModule.ActUser != null)
                    Instance._WFP_UserID = MainModule.ActUser.UserId;
                Instance.Title = Titel;
                Instance.IsModal = true;
                Instance.LoadActionMenuInModal = LoadActionMenu;
                if (MainModule.ActiveGroupId != null)
                    Instance.GroupMightHaveChanged((int)MainModule.ActiveGroupId);
                // First page of this type: creates its title dictionary.
                PageCollection.Add(PageType, new Dictionary<string, Tuple<int, BasePage>>());
                PageCollection[PageType].Add(Titel, new Tuple<int, BasePage>(MainModule.GetRightsManager()?.User?.UserId ?? 0, Instance));
                return Instance;
            }
        }

        /// <summary>
        /// Runs on Loaded and, through WinLayoutChange, on each layout pass until a window is
        /// attached. It finds the EditDialogWindow in the applied template, copies the dialog
        /// settings onto it, refreshes the page and shows it as an MDI insert. The MenuWorkaround
        /// pulse at the end runs on every call.
        /// </summary>
        public void WinLoaded()
        {
            if (ParentGrid == null)
                return;
            // Before the template is applied this is null and nothing is attached, so a later
            // layout pass retries.
            var Frame = (EditDialogWindow?)Template?.FindName("EditWindowForPages", this);

            if (Frame != null)
            {
                if (Window == null || Window != Frame)
                {
                    Window = Frame;
                    if (ClearCursor)
                    {
                        ClearCursor = false;
                        // Resets the cursor only once, because ClearCursor is cleared before the
                        // hook is added.
                        Window.WindowLayoutUpdate += WindowLayoutUpdate;
                    }
                    Window.SetParentElement(ParentGrid);
                    Window.IsModal = IsModal;
                    Window.OkButtonVisibility = OkButtonVisibility;
                    Window.CloseButtonVisibility = CancelButtonVisibility;
                    Window.HelpButtonVisibility = HelpButtonVisibility;
                    Window.Description = Beschreibung;
                    Window.DescriptionVisibility = BeschreibungVisibility;
                    Window.EditTitel = Titel;
                    if (WindowContent != null && WindowContent is BasePage)
                    {
                        if (string.IsNullOrWhiteSpace(Titel))
                            Window.EditTitel = ((BasePage)(object)WindowContent).Title;
                        ((BasePage)(object)WindowContent).RefreshData();
                    }

                    // Example: title "Orders" with an empty suffix gives "Orders " trimmed to
                    // "Orders". With the suffix "(new)" it gives "Orders (new)".
                    Window.EditTitel = (Window.EditTitel + " " + Titelzusatz).Trim();
                    Window.Show(seltania.controlsWPF.EditDialogWindow.EditModes.InsertMDI);
                    // Assumes content has been set through SetPage, since a null WindowContent
                    // would throw here.
                    WindowContent.Focus();
                    Keyboard.Focus(WindowContent);
                }
            }

            // MenuWorkaround is set true at Background priority, then reset at Normal priority in
            // a later dispatcher pass.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                MenuWorkaround = true;
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    MenuWorkaround = false;
                }));
            }));
        }

        /// <summary>
        /// Waits until the adorner window is loaded and visible, then unsubscribes. It clears the
        /// override cursor only after idle, render and idle passes, so pending layout and drawing
        /// finish first.
        /// </summary>
        private void WindowLayoutUpdate(object sender, EventArgs e)
        {
            if (sender != null && ((EditDialogAdornerWindow)sender).IsLoaded && ((EditDialogAdornerWindow)sender).IsVisible)
            {
                Window.WindowLayoutUpdate -= WindowLayoutUpdate;
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                        {
                            Mouse.OverrideCursor = null;
                        }));
                    }));
                }));
            }
        }

        /// <summary>
        /// LayoutUpdated fires often, so WinLoaded is retried only while no window is attached.
        /// </summary>
        public void WinLayoutChange()
        {
            if (Window == null)
                WinLoaded();
        }

        public void Changed(string Propertyname)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
        }

        /// <summary>
        /// Hooks loading and layout so the window attaches as soon as the template exists. The
        /// large spans make the control cover all rows and columns of ParentGrid, because Grid
        /// limits spans to the rows and columns it has.
        /// </summary>
        public EditWindowsForPages()
        {
            HelpContent = new TextBlock { Text = "Hilfetext" };
            Loaded += delegate
            {
                WinLoaded();
            };
            LayoutUpdated += delegate
            {
                WinLayoutChange();
            };
            
            Grid.SetRowSpan(this, 9999);
            Grid.SetColumnSpan(this, 9999);
        }
        #endregion
    }
}
