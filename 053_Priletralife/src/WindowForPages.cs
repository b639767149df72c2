/*
 * Shows a BasePage inside a themed window owned by the application's main window, with routed OK,
 * Cancel and Refresh commands acting on that page. Pages opened by type and title are created once
 * and kept in a static cache keyed by page type and then title. When a cached page is reused, it
 * is flagged with Init if the session's connection string, client id or user id differ from the
 * values stored on it, and MustReload can set that flag from outside. The page reports its result
 * through ModalReturnValueSetted, which sets DialogResult, and callers read it through
 * ReturnValue. A dedicated constructor turns the window into a save or load file picker over
 * BibliothekPage that asks before overwriting and remembers the folder in
 * EditWindowsForPages.LastPath.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Priletra.life.Components;
using Priletra.Navigator;
using Priletra.emaw.Core;
using Raldero.Components.Windows;
using Raldero.Infrastructure.Extensions;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using NLog;
using Priletra.life.Identity;

namespace Priletra.life
{
    public partial class WindowForPages : ThemedWindow, INotifyPropertyChanged
    {
        public static RoutedCommand OkCommand = new();
        public static RoutedCommand CancelCommand = new();
        public static RoutedCommand RefreshCommand = new();
        /// <summary>
        /// The outer key is the page type and the inner key is the title. The cache is static and
        /// shared by all windows, so GetPage and MustReload lock it, and a cached page outlives
        /// every window that shows it.
        /// </summary>
        private static readonly Dictionary<Type, Dictionary<string, BasePage>> PageCollection = new();

        protected internal BasePage ContentPage;
        /// <summary>
        /// Appended to the page title only when the window has no Title of its own when it loads.
        /// </summary>
        public string Titelzusatz = "";
        private readonly bool LoadActionMenu;
        /// <summary>
        /// The overwrite branches assign this field directly, which skips AsFilenameName and the
        /// PropertyChanged notification in the setter.
        /// </summary>
        private string _SaveFilename;

        public WindowForPages(BasePage ContentPage, bool LoadActionMenu = false)
        {
            InitializeComponent();
            this.LoadActionMenu = LoadActionMenu;
            // Only pages whose direct base type is BasePage get the modal flags and the two
            // handlers. A page derived through an intermediate class is shown without them, so
            // ReturnValueSetted and Page_Loaded never run for it.
            if (ContentPage.GetType().BaseType == typeof(BasePage))
            {
                ContentPage.LoadActionMenuInModal = LoadActionMenu;
                ContentPage.IsModal = true;
                ContentPage.ModalReturnValueSetted += ReturnValueSetted;
                ContentPage.Loaded += Page_Loaded;
            }
            this.ContentPage = ContentPage;

            // A cached page can still be the content of an earlier window, and a WPF element can
            // have only one logical parent, so it is detached first. The cast expects that parent
            // to be a ContentControl.
            if (ContentPage.Parent != null)
            {
                ((ContentControl)ContentPage.Parent).Content = null;
            }

            PageContentControl.Content = this.ContentPage;

            // Example: with no main window set, Owner stays null and the window centres on the
            // screen instead of on its owner.
            if (this != MainModule.AppMainWindow)
            {
                Owner = MainModule.AppMainWindow;
            }
            if (Owner == null)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }

        /// <summary>
        /// Gets a new or cached page from GetPage and hands it to the main constructor.
        /// </summary>
        public WindowForPages(Type PageType, object[] Parameter, string Titel, bool LoadActionMenu = false) : this(GetPage(PageType, Parameter, Titel, LoadActionMenu), LoadActionMenu)
        {
        }

        private static BasePage GetPage(Type PageType, object[] Parameter, string Titel, bool LoadActionMenu)
        {
            // With an empty array, Activator.CreateInstance uses the page's parameterless
            // constructor.
            if (Parameter == null)
            {
                Parameter = Array.Empty<object>();
            }

            BasePage neu;
            lock (PageCollection)
            {
                if (PageCollection.ContainsKey(PageType))
                {
                    // Titel must not be null: Dictionary.ContainsKey throws ArgumentNullException
                    // for a null key.
                    if (PageCollection[PageType].ContainsKey(Titel))
                    {
                        neu = PageCollection[PageType][Titel];
                        if (MainModule.ActiveGroupId.HasValue)
                        {
                            neu.GroupMightHaveChanged(MainModule.ActiveGroupId.Value);
                        }

                        // On a different connection, both ids are taken again from the current
                        // session and the page is flagged with Init.
                        if (neu._WFP_DbConnectionString != MainModule.DbConnectionString)
                        {
                            if (MainModule.ActMandant != null)
                            {
                                neu._WFP_MandantID = IdentityManager.ClientId;
                            }
                            if (MainModule.ActUser != null)
                            {
                                neu._WFP_UserID = MainModule.ActUser.UserId;
                            }
                            neu.Init = true;
                        }
                        else
                        {
                            // On the same connection, a missing or different client id refreshes
                            // both ids. Otherwise only the user id is checked. Example: stored
                            // client 5 and user 3, with current client 5 and user 4, updates just
                            // the user id and sets Init.
                            if (MainModule.ActMandant != null && ((!neu._WFP_MandantID.HasValue) || neu._WFP_MandantID != IdentityManager.ClientId))
                            {
                                neu._WFP_MandantID = IdentityManager.ClientId;
                                if (MainModule.ActUser != null)
                                {
                                    neu._WFP_UserID = MainModule.ActUser.UserId;
                                }

                                neu.Init = true;
                            }
                            else if (MainModule.ActUser != null)
                            {
                                if ((!neu._WFP_UserID.HasValue) || neu._WFP_UserID != MainModule.ActUser.UserId)
                                {
                                    neu._WFP_UserID = MainModule.ActUser.UserId;
                                    neu.Init = true;
                                }
                            }
                        }

                        // A reused page gets its new parameters here through NavigatedTo, after
                        // ResetModalValue. Newly created pages get them through their constructor
                        // instead.
                        neu.ResetModalValue();
                        neu.NavigatedTo(Parameter);
                    }
                    else
                    {
                        // CreateInstance chooses the constructor that matches Parameter and throws
                        // when none fits. The cast fails if PageType does not derive from
                        // BasePage.
                        neu = (BasePage)Activator.CreateInstance(PageType, Parameter);
                        neu._WFP_DbConnectionString = MainModule.DbConnectionString;
                        if (MainModule.ActMandant != null)
                        {
                            neu._WFP_MandantID = IdentityManager.ClientId;
                        }
                        if (MainModule.ActUser != null)
                        {
                            neu._WFP_UserID = MainModule.ActUser.UserId;
                        }

                        neu.Title = Titel;
                        neu.LoadActionMenuInModal = LoadActionMenu;
                        neu.IsModal = true;
                        if (MainModule.ActiveGroupId.HasValue)
                        {
                            neu.GroupMightHaveChanged(MainModule.ActiveGroupId.Value);
                        }

                        PageCollection[PageType].Add(Titel, neu);
                    }
                }
                else
                {
                    neu = (BasePage)Activator.CreateInstance(PageType, Parameter);
                    neu._WFP_DbConnectionString = MainModule.DbConnectionString;
                    if (MainModule.ActMandant != null)
                    {
                        neu._WFP_MandantID = IdentityManager.ClientId;
                    }
                    if (MainModule.ActUser != null)
                    {
                        neu._WFP_UserID = MainModule.ActUser.UserId;
                    }

                    neu.Title = Titel;
                    neu.IsModal = true;
                    neu.LoadActionMenuInModal = LoadActionMenu;
                    if (MainModule.ActiveGroupId.HasValue)
                    {
                        neu.GroupMightHaveChanged(MainModule.ActiveGroupId.Value);
                    }

                    // This is the first page of this type, so its inner dictionary is created
                    // before the page is stored.
                    PageCollection.Add(PageType, new Dictionary<string, BasePage>());
                    PageCollection[PageType].Add(Titel, neu);
                }
            }
            return neu;
        }



        /// <summary>
        /// Opens a BibliothekPage with the active participant's data and registration, or null for
        /// each. The two titles keep the save and load pickers as separate cached pages.
        /// </summary>
        public WindowForPages(bool Save = false) : this(typeof(BibliothekPage), new object[] { true, MainModule.TeilnehmerOperations.HasActive ? MainModule.TeilnehmerOperations.GetActive().Data : null, MainModule.TeilnehmerOperations.GetActiveRegistration() == null ? null : MainModule.TeilnehmerOperations.GetActiveRegistration() }, Save ? "Speicherort auswählen" : "Datei auswählen")
        {
            ContentPage.TnData = MainModule.TeilnehmerOperations.GetActive();
            ((BibliothekPage)ContentPage).TryGotoFile(EditWindowsForPages.LastPath, null);
            SaveDialog = Save;
            LoadDialog = !Save;
            // In save mode, selecting an existing file copies its name into SaveFilename.
            if (SaveDialog)
            {
                if (ContentPage is BibliothekPage)
                {
                    ((BibliothekPage)ContentPage).FileList.SelectedItemChanged += SaveFileChanged;
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // A modal OptionenPage is skipped here because OK saves it through SaveFromExtern. Any
            // other page is saved on every close, including Cancel.
            if (!(ContentPage is OptionenPage && ContentPage.IsModal))
            {
                ContentPage.SavePage(false, true, null, 0, false, false);
            }

            if (ContentPage != null)
            {
                // The page is cached and outlives this window, so its events are unhooked to stop
                // them calling into a closed window.
                ContentPage.ModalReturnValueSetted -= ReturnValueSetted;
                ContentPage.Loaded -= Page_Loaded;
            }
        }

        public object ReturnValue() => ContentPage.ModalReturnValue;

        /// <summary>
        /// Flags every cached page of the type when Titel is null, or just the page with that
        /// title. Unknown types or titles are ignored.
        /// </summary>
        public static void MustReload(Type type, string Titel = null)
        {
            lock (PageCollection)
            {
                if (PageCollection.ContainsKey(type))
                {
                    if (Titel == null)
                    {
                        foreach (BasePage p in PageCollection[type].Values)
                        {
                            p.Init = true;
                        }
                    }
                    else if (PageCollection[type].ContainsKey(Titel))
                    {
                        PageCollection[type][Titel].Init = true;
                    }
                }
            }
        }

        void ReturnValueSetted(object sender, object ModalReturnValue)
        {
            // In save mode, a chosen file needs confirmation. On Yes, the file name is kept in
            // _SaveFilename and the returned value becomes the file's parent tree node.
            if (SaveDialog && ContentPage is BibliothekPage && ModalReturnValue is DirectoryEntryFile)
            {
                if (Msg.Show("Speichern", "Datei überschreiben?", "Möchten sie die Datei " + ((DirectoryEntryFile)ModalReturnValue).Bezeichnung + " wirklich überschreiben?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                {
                    ((BibliothekPage)ContentPage).FileList.SelectedItemChanged -= SaveFileChanged;
                    _SaveFilename = ((DirectoryEntryFile)ModalReturnValue).Bezeichnung;

                    ContentPage.ModalReturnValue = ((DirectoryEntryFile)ModalReturnValue).ParentTreeNode;
                }
            }
            else
            {
                // A null value closes with false, and any other value closes with true.
                DialogResult = ModalReturnValue != null;
            }

        }

        /// <summary>
        /// In save mode on a BibliothekPage, OK needs a current grid item, or a selected tree node
        /// with a library and a file name. Every other case needs HasReturnValue.
        /// </summary>
        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            if (ContentPage != null)
            {
                if (SaveDialog)
                {
                    if (ContentPage is BibliothekPage)
                    {
                        if (((BibliothekPage)ContentPage).ViewModel.CurrentItem != null)
                        {
                            e.CanExecute = true;
                        }
                        else if (((BibliothekPage)ContentPage).Tree.SelectedItem is TreeNode treeNode && treeNode.Bibliothek != null && SaveFilename != null)
                        {
                            e.CanExecute = true;
                        }
                    }
                    else if (ContentPage.HasReturnValue)
                    {
                        e.CanExecute = true;
                    }
                }
                else if (ContentPage.HasReturnValue)
                {
                    e.CanExecute = true;
                }
            }
        }

        private void SaveFileChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
            // Directory and null selections leave the typed file name unchanged.
            if (e.NewItem != null && e.NewItem is DirectoryEntryFile)
            {
                SaveFilename = ((DirectoryEntryFile)e.NewItem).Bezeichnung;
            }
        }

        public string SaveFilename
        {
            get => _SaveFilename;
            set
            {
                _SaveFilename = value.AsFilenameName();
                Changed(nameof(SaveFilename));
                // If the typed name no longer matches the selected file, the selection is cleared
                // so OK saves under the typed name in the chosen folder. Example: with "a.txt"
                // selected, typing "b" clears it, and OK then takes the tree-node branch.
                if (ContentPage is BibliothekPage && ((BibliothekPage)ContentPage).ViewModel.CurrentItem != null
                                && ((BibliothekPage)ContentPage).ViewModel.CurrentItem is DirectoryEntryFile entryFile
                                && entryFile.Bezeichnung != _SaveFilename)
                {
                    ((BibliothekPage)ContentPage).ViewModel.SelectedItems.Clear();
                    ((BibliothekPage)ContentPage).ViewModel.CurrentItem = null;
                }
            }
        }

        public bool SaveDialog { get; set; }
        public bool LoadDialog { get; set; }

        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The save branch always returns a folder tree node, with the file name kept
            // separately in SaveFilename or _SaveFilename. It does not set DialogResult itself.
            if (SaveDialog && ContentPage is BibliothekPage)
            {
                if (((BibliothekPage)ContentPage).ViewModel.CurrentItem != null)
                {
                    if (((BibliothekPage)ContentPage).ViewModel.CurrentItem is DirectoryEntryFile file)
                    {
                        if (Msg.Show("Speichern", "Datei überschreiben?", "Möchten sie die Datei " + file.Bezeichnung + " wirklich überschreiben?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                        {
                            ((BibliothekPage)ContentPage).FileList.SelectedItemChanged -= SaveFileChanged;
                            _SaveFilename = file.Bezeichnung;

                            ContentPage.ModalReturnValue = file.ParentTreeNode;
                        }
                    }
                    else
                    {
                        // Any current item that is not a file is cast to DirectoryEntryDirectory.
                        // Confirmation is asked only when that folder already holds SaveFilename.
                        if (!((DirectoryEntryDirectory)((BibliothekPage)ContentPage).ViewModel.CurrentItem).HasFile(SaveFilename)
                            || Msg.Show("Speichern", "Datei überschreiben?", "Möchten sie die Datei " + SaveFilename + " wirklich überschreiben?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                        {
                            ((BibliothekPage)ContentPage).FileList.SelectedItemChanged -= SaveFileChanged;
                            ContentPage.ModalReturnValue = ((DirectoryEntryDirectory)((BibliothekPage)ContentPage).ViewModel.CurrentItem).TreeNode;
                        }
                    }
                }
                else if (((BibliothekPage)ContentPage).Tree.SelectedItem != null && ((TreeNode)((BibliothekPage)ContentPage).Tree.SelectedItem).Bibliothek != null && SaveFilename != null)
                {
                    // A null result from GetFile means the name is new, so no confirmation is
                    // needed.
                    if (((TreeNode)((BibliothekPage)ContentPage).Tree.SelectedItem).GetFile(SaveFilename) == null
                        || Msg.Show("Speichern", "Datei überschreiben?", "Möchten sie die Datei " + SaveFilename + " wirklich überschreiben?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                    {
                        ((BibliothekPage)ContentPage).FileList.SelectedItemChanged -= SaveFileChanged;
                        ContentPage.ModalReturnValue = (TreeNode)((BibliothekPage)ContentPage).Tree.SelectedItem;
                    }
                }
                // The folder is remembered even if the user declined to overwrite.
                EditWindowsForPages.LastPath = ((BibliothekPage)ContentPage).GetPath();
            }
            else if (ContentPage is OptionenPage && ContentPage.IsModal)
            {
                // If SaveFromExtern returns false, the options window stays open.
                if (((OptionenPage)ContentPage).SaveFromExtern())
                {
                    DialogResult = true;
                }
            }
            else if (ContentPage.SavePage(false) && ContentPage.HasReturnValue)
            {
                if (LoadDialog && ContentPage is BibliothekPage)
                {
                    EditWindowsForPages.LastPath = ((BibliothekPage)ContentPage).GetPath();
                }

                DialogResult = true;
            }
        }

        private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Cancel is always available, even with no page.
            e.CanExecute = true;
        }

        private void RefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ContentPage != null;
        }

        private void RefreshCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Refresh passes true, while the initial load in WindowForPages_Loaded passes false.
            ContentPage.RefreshData(null, true);
        }

        private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Unhooks the save-mode file tracking before closing with false.
            if (SaveDialog && ContentPage is BibliothekPage)
            {
                ((BibliothekPage)ContentPage).FileList.SelectedItemChanged -= SaveFileChanged;
            }

            DialogResult = false;
        }

        void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // With LoadActionMenu, every action menu entry is mirrored into the toolbar, and
            // entries that are not ActionMenuItem become separators.
            if (LoadActionMenu)
            {
                foreach (var item in ContentPage.ActionMenu)
                {
                    if (item is ActionMenuItem)
                    {
                        ActionMenuItem actionMenuItem = (ActionMenuItem)item;
                        _ = ItemToolBar.Items.Add(new ToolbarButton
                        {
                            Command = actionMenuItem.Command,
                            CommandParameter = actionMenuItem.CommandParameter,
                            CommandTarget = actionMenuItem.CommandTarget,
                            Foreground = actionMenuItem.Foreground,
                            Icon = actionMenuItem.Icon,
                            Text = actionMenuItem.Header.ToString(),
                            TextVisibility = Visibility.Visible
                        });


                    }
                    else
                    {
                        _ = ItemToolBar.Items.Add(new Separator());
                    }
                }
            }
            else
            {
                // Without LoadActionMenu, only items marked ForceLoadInModal appear, after one
                // leading separator, and none appear when no item is marked.
                List<ActionMenuItem> forceLoadInModal = ContentPage.ActionMenu.Where(x => x is ActionMenuItem && ((ActionMenuItem)x).ForceLoadInModal).OfType<ActionMenuItem>().ToList();
                if (forceLoadInModal.Count > 0)
                {
                    _ = ItemToolBar.Items.Add(new Separator());
                }

                foreach (ActionMenuItem actionMenuItem in forceLoadInModal)
                {
                    _ = ItemToolBar.Items.Add(new ToolbarButton
                    {
                        Command = actionMenuItem.Command,
                        CommandParameter = actionMenuItem.CommandParameter,
                        CommandTarget = actionMenuItem.CommandTarget,
                        Foreground = actionMenuItem.Foreground,
                        Icon = actionMenuItem.Icon,
                        Text = actionMenuItem.Header.ToString(),
                        TextVisibility = Visibility.Visible
                    });
                }

            }

            _ = Keyboard.Focus(ContentPage);

            // The handler removes itself so that later Loaded events of the same page add no
            // duplicate buttons.
            ContentPage.Loaded -= Page_Loaded;
        }



        private void Changed(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        private void WindowForPages_Loaded(object sender, RoutedEventArgs e)
        {
            // Example: page title "Optionen" with an empty Titelzusatz gives "Optionen", because
            // Trim drops the trailing space.
            if (string.IsNullOrWhiteSpace(Title))
            {
                Title = (ContentPage.Title + " " + Titelzusatz).Trim();
            }

            // Loads the page's data once the window is shown, then moves the keyboard focus into
            // the page.
            ContentPage.RefreshData(null, false);
            _ = ContentPage.Focus();
            _ = Keyboard.Focus(ContentPage);
        }
    }
}
