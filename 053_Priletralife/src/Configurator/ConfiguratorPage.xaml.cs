/*
 * Code-behind for the page configurator: it loads page configuration rows from the database on a
 * background worker and builds the category, group and page tree in the view model. It also
 * handles the routed commands for the page lifecycle (edit, deploy, undeploy, lock, unlock,
 * delete, destroying the data structure, restoring from the change log), XML import and export,
 * preview navigation, and tool editing (delete, duplicate, reorder, cut, copy, paste). Most
 * handlers read the same view-model selection state: LastSelectedPage, SelectedItem and
 * LastSelectedTool. Tools being copied are held in a static cache that is shared by every instance
 * of the page. Handlers that change a page first commit the pending property grid edit with
 * TryCommitPropertyEdit, and saving goes through SaveData, which also triggers a rebuild of the
 * main window's custom page ribbon.
 */
using System.Buffers;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Dynamic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Components.Dialogs;
using Raldero.Components.Ribbon;
using Ql.History;
using Raldero.Types.Enums;
using Priletra.life.Configurator.Tools;
using Priletra.life.Content.Orga.Ressourcen.Views;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Resources;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Mvvm;
using Priletra.life.Enumerations;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Navigator;

namespace Priletra.life.Configurator
{
    public partial class ConfiguratorPage : BasePage
    {
        /// <summary>
        /// The view model is created once in the constructor and is also the DataContext. All
        /// selection state and the loaded page tree live here, so every command handler below reads
        /// it.
        /// </summary>
        private readonly ConfiguratorPageViewModel ViewModel;
        /// <summary>
        /// Static, so a tool copied or cut in one configurator instance can be pasted in another.
        /// The system clipboard only carries a marker and action string; the tool object itself is
        /// held here.
        /// </summary>
        private static ToolBase ClipboardCache;

        #region RoutedCommands
        /// <summary>
        /// Opens the preview mode of the current page.
        /// An open page does not need to be saved if using the command.
        /// </summary>
        public static RoutedCommand PagePreviewCommand = new RoutedCommand("PagePreviewOPEN|Seitenvorschau öffnen|Ermöglicht es die Seitenvorschau zu öffnen.", typeof(ConfiguratorPage));

        /// <summary>
        /// Either deploys, undeploys, locks or unlocks a page.
        /// </summary>
        public static RoutedCommand PageDeployCommand = new RoutedCommand("PageDEPLOY|Seite bereitstellen|Ermöglicht es, eine Seite bereitzustellen.", typeof(ConfiguratorPage));

        /// <summary>
        /// Adds a page to a group.
        /// </summary>
        public static RoutedCommand AddPageCommand = new RoutedCommand("AddPage|Seite hinzufügen|Ermöglicht es, eine Seite hinzuzufügen.", typeof(ConfiguratorPage));

        /// <summary>
        /// Starts or ends editing of a page.
        /// </summary>
        public static RoutedCommand EditPageCommand = new RoutedCommand("EditPage|Seite bearbeiten|Ermöglicht es, eine Seite zu bearbeiten.", typeof(ConfiguratorPage));

        /// <summary>
        /// Deletes a page by requesting either destruction of the data or setting it inactive.
        /// </summary>
        public static RoutedCommand DelPageCommand = new RoutedCommand("DelPage|Seite löschen/Datenstruktur zerstören|Ermöglicht es, eine Seite und seine Datenstruktur zu löschen.", typeof(ConfiguratorPage));

        /// <summary>
        /// Deletes a tool.
        /// </summary>
        public static RoutedCommand DelToolCommand = new RoutedCommand("DelTool|Seitenelement löschen|Ermöglicht es, ein Seitenelement zu löschen.", typeof(ConfiguratorPage));

        /// <summary>
        /// Creates a copy of a tool.
        /// </summary>
        public static RoutedCommand AddToolCommand = new RoutedCommand("AddTool|Seitenelement duplizieren|Ermöglicht es, ein Seitenelement aus dem selektierten neu zu erstellen.", typeof(ConfiguratorPage));

        /// <summary>
        /// Order a tool to be shown sooner.
        /// </summary>
        public static RoutedCommand OrderUpCommand = new RoutedCommand("OrderUpTool|Seitenelement nach oben schieben|Ermöglicht es, ein Seitenelement nach oben zu verschieben.", typeof(ConfiguratorPage));

        /// <summary>
        /// Order a tool to be shown later.
        /// </summary>
        public static RoutedCommand OrderDownCommand = new RoutedCommand("OrderDownTool|Seitenelement nach unten schieben|Ermöglicht es, ein Seitenelement nach unten zu verschieben.", typeof(ConfiguratorPage));
        #endregion

        /// <summary>
        /// Setup order matters: InitializeComponent builds the XAML tree first, then the view model
        /// is created, given this page as parent and bound as DataContext. Only after that does the
        /// page start receiving PageConfigMessage notifications. The selection-changed subscription
        /// is deferred to the Loaded handler.
        /// </summary>
        public ConfiguratorPage()
        {
            InitializeComponent();
            Loaded += ConfiguratorPage_Loaded;
            Unloaded += ConfiguratorPage_Unloaded;

            ViewModel = new ConfiguratorPageViewModel();
            ViewModel.SetParent(this);
            DataContext = ViewModel;

            // Incoming page configuration messages are routed to PageConfigMessageReceived, which
            // only acts on pages already present in the loaded tree.
            Messenger.Register<PageConfigMessage>(this, PageConfigMessageReceived);
        }

        /// <summary>
        /// Exposes the view model's last selected tool, so callers outside the page can see which
        /// tool the user is working on.
        /// </summary>
        public ToolBase CurrentTool => ViewModel.LastSelectedTool;

        #region Staticals
        /// <summary>
        /// Hides the base static member with new. It returns PageRightZuständigkeitart.Keine
        /// whatever page name or guard flag is passed.
        /// </summary>
        public static new PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard )
        {
            return PageRightZuständigkeitart.Keine;
        }
        #endregion

        #region Overriden
        /// <summary>
        /// Returns Keine independent of ChangeRights, in the same way as the static variant above.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Keine;
        }

        /// <summary>
        /// Looks up the local model by the message's TableID. If no page with that ID is loaded,
        /// the message is ignored.
        /// </summary>
        private void PageConfigMessageReceived(PageConfigMessage Data)
        {
            CustomPageModel? LocalPage = ViewModel.PageConfig.GetPage(Data.Page.TableID);

            if (LocalPage != null)
            {
                // Only new initial table layout settings are applied; any other message type is
                // dropped. The page is saved with its current State, so applying the settings does
                // not move the page to another lifecycle state.
                if (Data.MessageType == PageConfigMessageType.NewTableLayoutInitialSettings)
                {
                    LocalPage.InitialSettings = Data.Page.InitialSettings;
                    LocalPage.Save(LocalPage.State);
                }
            }
        }

        /// <summary>
        /// Raised by the view model whenever the selected page changes. The title is reset on every
        /// call, even when the selection became null. In that case nothing else happens.
        /// </summary>
        private void SelectedPageChanged(object sender, EventArgs e)
        {
            Title = Strings.Names_SeitenKonfigurator;

            if (ViewModel.LastSelectedPage != null)
            {
                var page = ViewModel.LastSelectedPage;
                MainModule.ActivateSplashScreen("Die Seite wird geladen...", true, true);
                Mouse.OverrideCursor = Cursors.Wait;

                // A page whose layout has not been loaded yet is loaded now. The returned model
                // replaces the local variable, so the assignments below act on the loaded
                // instance.
                if (!page.IsLayoutLoaded)
                {
                    try
                    {
                        page = CustomPageModel.Load(page, true);
                    }
                    catch (Exception ex)
                    {
                        // On a load failure the exception message is shown inline and the
                        // exception is passed along. Splash screen and wait cursor are undone
                        // before returning, because the deferred reset at the end of the method is
                        // never reached on this path.
                        Msg.Show(Strings.Names_SeitenKonfigurator, "Seite nicht aufrufbar",
                        "Die gewünschte Seite konnte nicht geladen werden." +
                        "<br/><br/>" + ex.Message + "<br/><br/>Wenden Sie sich ggfs. an den Support.",
                        MsgButtons.OK,
                        MsgIcons.Warning,
                        MsgResult.OK, ex);
                        MainModule.DeactivateSplashScreen();
                        Mouse.OverrideCursor = null;
                        return;
                    }
                }

                // The page needs a reference to its view. The two change notifications that follow
                // make bindings re-read the edit state and its reason once the view is attached.
                page!.View = this;
                page?.Changed("IsEditEnabled");
                page?.Changed("EditDisabledReason");

                // The splash screen and wait cursor are cleared at ApplicationIdle priority, so
                // they stay visible until the dispatcher has finished the pending rendering work
                // for the newly shown page.
                Dispatcher.BeginInvoke(() =>
                {
                    MainModule.DeactivateSplashScreen();
                    Mouse.OverrideCursor = null;
                }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Builds the page's action menu. The string arguments such as STARTEDIT, DEPLOY or DEL
        /// match the parameter values switched on in the CanExecute and Executed handlers below, so
        /// one routed command serves several menu items.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CancelActionMenu, "Abbrechen", BasePageCore.Icons.close);
            AddMenuItem(CloseAndSaveActionMenu, "Speichern & schließen");
            AddMenuItem(PagePreviewCommand, "Seitenvorschau", BasePageCore.Icons.puzzle, true);
            AddMenuItem(EditPageCommand, "STARTEDIT", "Seite bearbeiten", BasePageCore.Icons.edit, true);
            AddMenuItem(EditPageCommand, "ENDEDIT", "Bearbeitung abschließen", BasePageCore.Icons.edit);
            AddMenuItem(PageDeployCommand, "DEPLOY", "Seite bereitstellen", BasePageCore.Icons.puzzle_file, true);
            AddMenuItem(PageDeployCommand, "UNDEPLOY", "Seite unveröffentlichen", BasePageCore.Icons.puzzle_file);
            AddMenuItem(PageDeployCommand, "LOCK", "Seite sperren", BasePageCore.Icons.@lock, true);
            AddMenuItem(PageDeployCommand, "UNLOCK", "Seite entsperren", BasePageCore.Icons.lock_open);
            AddMenuItem(AddPageCommand, "Seite hinzufügen", BasePageCore.Icons.newobject, true);
            AddMenuItem(DelPageCommand, "DEL", "Seite löschen", BasePageCore.Icons.delete, false);
            AddMenuItem(DelPageCommand, "DESTRUCT", "Datenstruktur zerstören", "table-trash", true, false);
            AddMenuItem(PageExport, "Seitenlayout exportieren", Icons.document_file, true, default, default, false);
            AddMenuItem(PageImport, "Seitenlayout importieren", Icons.document_folder, false, default, default, false);
            // Publishing a template is offered only when the current user is on one of the two
            // database kinds checked here.
            if (IdentityManager.User.IsSeltaniaCrmDb || IdentityManager.User.IsSeltaniaDevDb)
            {
                AddMenuItem(StartUploadTemplateDialog, "Vorlage veröffentlichen", Icons.security_device, true);
            }
        }

        private void StartUploadTemplateDialog(object sender, RoutedEventArgs e)
        {
            ViewModel.StartUploadTemplateDialog();
        }

        /// <summary>
        /// Imports an XML page layout into the currently selected group. Without a selected group
        /// nothing is loaded and the user gets a hint instead.
        /// </summary>
        private void PageImport(object sender, RoutedEventArgs e)
        {
            if (ViewModel.LastSelectedGroup != null)
            {
                using(var d = new CommonOpenFileDialog())
                {
                    d.Title = "Layout importieren";
                    d.Multiselect = false;
                    d.EnsureFileExists = true;
                    d.EnsurePathExists = true;
                    d.Filters.Add(new CommonFileDialogFilter("XML-Dateien", "*.xml"));
                    d.Filters.Add(new CommonFileDialogFilter("Alle Dateien", "*.*"));

                    if (d.ShowDialog() == CommonFileDialogResult.Ok)
                    {
                        RibbonGroup group = ViewModel.LastSelectedGroup;
                        // The imported model is treated as new: its state is set to Created, its
                        // tech data is replaced by a record holding only the current user's
                        // acronym as changer, and it is flagged as having tool changes.
                        CustomPageModel page = CustomPageModel.Load(d.FileName, group, true);
                        page.State = CustomPageStates.Created;
                        page.TechDaten = new TechDatenType()
                        {
                            GeaendertUser = MainModule.RightManager().User.Acronym
                        };
                        page.HasToolChanges = true;

                        // A null icon is left as is. A set icon that is empty, or not a key in
                        // Listings.Icons, falls back to "page", so the ribbon never refers to an
                        // unknown icon.
                        if (page.Icon is not null)
                        {
                            if (string.IsNullOrEmpty(page.Icon) || !Listings.Icons.ContainsKey(page.Icon))
                            {
                                page.Icon = "page";
                            }
                        }

                        // The page is added to the group and selected before saving, so SavePage
                        // acts on the imported page.
                        group.CustomPages.Add(page);
                        ViewModel.SelectedItem = page;
                        
                        SavePage(false);
                    }
                }
            }
            else
            {
                Msg.Show(Strings.Names_SeitenKonfigurator, "Importziel wählen", "Der Import kann nicht durchgeführt werden, da im Seitenpaneel keine Seitengruppe ausgewählt wurde. Wählen Sie eine Seitengruppe oder eine Seite aus, zu der die importierte Seite abgelegt werden soll und wiederholen Sie dann den Vorgang.", MsgButtons.OK, MsgIcons.Information);
            }
        }

        /// <summary>
        /// Exports the selected page's layout to an XML file picked by the user.
        /// </summary>
        private void PageExport(object sender, RoutedEventArgs e)
        {
            if(ViewModel.LastSelectedPage != null)
            {
                // Categories listed in NoPageDesCategories are rejected before the dialog opens,
                // because such pages carry no content to export.
                if(Array.Exists(CustomPageModel.NoPageDesCategories, item => item == ViewModel.LastSelectedPage.DataCategory))
                {
                    Msg.Show(Strings.Names_SeitenKonfigurator, "Seite nicht exportierbar", "Der Export dieser Art von Seiten ist nicht vorgesehen, da sie keinen Inhalt hat.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Information);
                    return;
                }

                SaveFileDialog d = new SaveFileDialog();

                d.AddExtension = true;
                d.CheckPathExists = true;
                d.CreatePrompt = false;
                d.DefaultExt = "xml";
                // The suggested file name is built from the table name; for a table "Kunden" it
                // becomes "Priletra.life Seitenlayout Kunden.xml". OverwritePrompt makes the
                // dialog ask before an existing file is replaced.
                d.FileName = "Priletra.life Seitenlayout " + ViewModel.LastSelectedPage.TableName + ".xml";
                d.Filter = "XML-Dateien|*.xml|Alle Dateien|*.*";
                d.FilterIndex = 0;
                d.OverwritePrompt = true;
                d.Title = "Layout exportieren";

                if(d.ShowDialog() == true)
                {
                    ViewModel.LastSelectedPage.Save(d.FileName);
                }
            }
            else
            {
                Msg.Show(Strings.Names_SeitenKonfigurator, "Keine Seite ausgewählt", "Der Export kann nicht durchgeführt werden, da keine Seite ausgewählt wurde.", MsgButtons.OK, MsgIcons.Information);
            }
        }

        private void PagePreviewCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.LastSelectedPage != null;
        }

        /// <summary>
        /// The page is saved first, so the preview shows the current configuration; if saving
        /// fails, no preview opens. The target page type depends on the data category, and each
        /// target gets a title with the suffix " (Vorschau)".
        /// </summary>
        private void PagePreviewCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (SavePage(false))
            {
                switch (ViewModel.LastSelectedPage.DataCategory)
                {
                    case DataCategories.PersonenListeProfil:
                        string Title = $"{ViewModel.LastSelectedPage.PageTitle} (Vorschau)";
                        // Person list profiles open in TeilnehmerListen. The arguments are the
                        // profile ID, the preview title and the custom page ID.
                        MainModule.NavigateTo(typeof(TeilnehmerListen), [ViewModel.LastSelectedPage.PersonListProfileID, Title, ViewModel.LastSelectedPage.CustomPageId], Title, true);
                        break;

                    case DataCategories.Ressourcenart:
                        string Title2 = $"{ViewModel.LastSelectedPage.PageTitle} (Vorschau)";
                        MainModule.NavigateTo(typeof(ResourcesPage), [ViewModel.LastSelectedPage.RessourcenArtId, Title2, ViewModel.LastSelectedPage.CustomPageId], Title2, true);
                        break;

                    default:
                        // Every other category opens in the generic CustomPage. The arguments are
                        // the table ID, the category and a true flag; unlike the two cases above,
                        // no custom page ID is passed.
                        MainModule.NavigateTo(typeof(CustomPage), [ViewModel.LastSelectedPage.TableID, ViewModel.LastSelectedPage.DataCategory, true], ViewModel.LastSelectedPage.PageTitle + " (Vorschau)", true);
                        break;
                }
            }
        }

        /// <summary>
        /// A null parameter disables the command. The allowed transitions are: DEPLOY from Created
        /// or Undeployed, UNDEPLOY and LOCK from Active, and UNLOCK from Locked. Unknown parameters
        /// always disable it.
        /// </summary>
        private void PageDeployCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter != null)
            {

                // Pages being edited (Deleted stands for Edit) allow no state change at all. The
                // per-parameter checks below run only for other states.
                e.CanExecute = ViewModel?.LastSelectedPage?.State != CustomPageStates.Deleted;

                if (e.CanExecute)
                {
                    // Each case also checks LastSelectedPage for null, because the state check
                    // above passes when no page is selected: a null State is not equal to Deleted.
                    switch (e.Parameter.ToString())
                    {
                        case "DEPLOY":
                            e.CanExecute = ViewModel?.LastSelectedPage != null
                                && (ViewModel.LastSelectedPage.State == CustomPageStates.Created
                                    || ViewModel.LastSelectedPage.State == CustomPageStates.Undeployed);
                            break;

                        case "UNDEPLOY":
                            e.CanExecute = ViewModel?.LastSelectedPage != null
                                && ViewModel.LastSelectedPage.State == CustomPageStates.Active;
                            break;

                        case "LOCK":
                            e.CanExecute = ViewModel?.LastSelectedPage != null
                                && ViewModel.LastSelectedPage.State == CustomPageStates.Active;
                            break;

                        case "UNLOCK":
                            e.CanExecute = ViewModel?.LastSelectedPage != null
                                && ViewModel.LastSelectedPage.State == CustomPageStates.Locked;
                            break;

                        default:
                            e.CanExecute = false;
                            break;
                    }

                }
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Any value still being edited in the property grid is committed first; if that fails, no
        /// state change is attempted. Each transition method reports success as a bool, and the
        /// confirmation message appears only on true.
        /// </summary>
        private void PageDeployCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if( !ViewModel.TryCommitPropertyEdit() )
            {
                return;
            }

            switch (e.Parameter.ToString())
            {
                case "DEPLOY":
                    if (ViewModel.LastSelectedPage.Deploy())
                    {
                        Msg.Show(Strings.Names_SeitenKonfigurator, "Bereitstellung abgeschlossen", $"Die Bereitstellung der Seite \"{ViewModel.LastSelectedPage.PageTitle}\" wurde erfolgreich abgeschlossen.<br/><br/>Die Seite kann nun verwendet werden.", MsgButtons.OK, MsgIcons.Success, MsgResult.OK);
                    }
                    break;

                case "UNDEPLOY":
                    if (ViewModel.LastSelectedPage.Undeploy())
                    {
                        Msg.Show(Strings.Names_SeitenKonfigurator, "Unveröffentlichung abgeschlossen", $"Die Unveröffentlichung der Seite \"{ViewModel.LastSelectedPage.PageTitle}\" wurde erfolgreich abgeschlossen.<br/><br/>Die Seite kann nun bearbeitet werden und wird den Benutzern nicht mehr angezeigt.", MsgButtons.OK, MsgIcons.Success, MsgResult.OK);
                    }
                    break;

                case "LOCK":
                    if (ViewModel.LastSelectedPage.Lock())
                    {
                        Msg.Show(Strings.Names_SeitenKonfigurator, "Sperrung abgeschlossen", $"Die Sperrung der Seite \"{ViewModel.LastSelectedPage.PageTitle}\" wurde erfolgreich abgeschlossen.<br/><br/>Die Seite kann nicht mehr verwendet werden, bis sie entsperrt wurde.", MsgButtons.OK, MsgIcons.Success, MsgResult.OK);
                    }
                    break;

                case "UNLOCK":
                    if (ViewModel.LastSelectedPage.Unlock())
                    {
                        Msg.Show(Strings.Names_SeitenKonfigurator, "Entsperrung abgeschlossen", $"Die Entsperrung der Seite \"{ViewModel.LastSelectedPage.PageTitle}\" wurde erfolgreich abgeschlossen.<br/><br/>Die Seite kann nun wieder verwendet werden.", MsgButtons.OK, MsgIcons.Success, MsgResult.OK);
                    }
                    break;
            }

            // Runs after every parameter, whatever the outcome, so the page's read-only state
            // always matches the state it now has.
            ViewModel.LastSelectedPage.UpdateReadOnly();
        }

        private void AddPageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel != null;
        }

        /// <summary>
        /// When nothing is selected, the first category and its first group become the target for
        /// the new page. First throws if the configuration has no categories, or if that category
        /// has no groups.
        /// </summary>
        private void AddPageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (ViewModel.LastSelectedCategory == null)
            {
                ViewModel.LastSelectedCategory = ViewModel.PageConfig.RibbonCategories.First();
            }
            if (ViewModel.LastSelectedGroup == null)
            {
                ViewModel.LastSelectedGroup = ViewModel.LastSelectedCategory.RibbonGroups.First();
            }

            ViewModel.StartNewPage();
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, STARTEDIT is allowed when a page is selected
        /// and any of these holds: the user is client admin for the page's own client, is support,
        /// is global admin, or the page's current state is in EditableStates.
        /// </summary>
        private void EditPageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            switch (e.Parameter?.ToString())
            {
                case "STARTEDIT":
                    e.CanExecute = ViewModel?.LastSelectedPage != null && 
                        (IdentityManager.User.IsClientAdmin && ViewModel.LastSelectedPage.DbEntry?.MandantID == IdentityManager.ClientId
                         || IdentityManager.User.IsSeltaniaSupport
                         || IdentityManager.User.IsGlobalAdmin
                         || CustomPageModel.EditableStates.Contains(ViewModel.LastSelectedPage.CurrentState()));
                    break;

                case "ENDEDIT":
                    // In ENDEDIT the final && groups only with the state check. A user without the
                    // admin or support rights may end editing only when the page is in an editing
                    // state and the current changer is that same user (matched by acronym).
                    e.CanExecute = ViewModel?.LastSelectedPage != null &&
                        (IdentityManager.User.IsClientAdmin && ViewModel.LastSelectedPage.DbEntry?.MandantID == IdentityManager.ClientId
                         || IdentityManager.User.IsSeltaniaSupport
                         || IdentityManager.User.IsGlobalAdmin
                         || CustomPageModel.EditingStates.Contains(ViewModel.LastSelectedPage.CurrentState()) 
                         && ViewModel.LastSelectedPage.CurrentChangedUser() == MainModule.RightManager().User.Acronym);
                    break;

                // Any other parameter leaves CanExecute unchanged, so unknown menu parameters do
                // not enable the command.
                default:
                    break;
            }
        }

        /// <summary>
        /// BeginEdit and EndEdit return false when the transition does not happen, and the
        /// information message is shown only on success.
        /// </summary>
        private void EditPageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            switch (e.Parameter?.ToString())
            {
                case "STARTEDIT":
                    if(ViewModel.LastSelectedPage.BeginEdit())
                    {
                        Msg.Show(Strings.Names_SeitenKonfigurator, "Seite bearbeiten", $"Die Bearbeitung der Seite \"{ViewModel.LastSelectedPage.PageTitle}\" ist jetzt möglich.<br/><br/>Beachten Sie, dass <u>kein anderer Benutzer</u> diese Seite bearbeiten kann, bis Sie die Bearbeitung abgeschlossen haben.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
                    }
                    break;

                case "ENDEDIT":
                    // Before ending the edit, the pending property grid value is committed, so it
                    // is part of the finished edit. A failed commit keeps the page in editing.
                    if(ViewModel.TryCommitPropertyEdit())
                    {
                        if(ViewModel.LastSelectedPage.EndEdit())
                        {
                            Msg.Show(Strings.Names_SeitenKonfigurator, "Bearbeitung abgeschlossen", $"Die Bearbeitung der Seite \"{ViewModel.LastSelectedPage.PageTitle}\" ist jetzt abgeschlossen.<br/><br/>Sie müssen die Seite veröffentlichen, wenn Sie den Benutzern zur Verfügung stehen soll.", MsgButtons.OK, MsgIcons.Success, MsgResult.OK);
                        }
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Deletion needs the page itself to be the current item. While a tool or group is
        /// selected, the page delete items stay disabled even when a page was selected before.
        /// </summary>
        private void DelPageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.LastSelectedPage != null 
                && ViewModel.SelectedItem == ViewModel.LastSelectedPage
                && ViewModel.LastSelectedPage.IsEditEnabled;
        }

        /// <summary>
        /// The parameter picks the mode. DEL deletes the page and optionally its data, DESTRUCT
        /// only drops the data structure, and RESTORE opens the history dialog. Any other value
        /// does nothing.
        /// </summary>
        private void DelPageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            bool Final = e.Parameter.ToString() == "DEL";
            bool Destruct = e.Parameter.ToString() == "DESTRUCT";
            bool RestoreHistory = e.Parameter.ToString() == "RESTORE";

            if (Final)
            {
                MsgResult UserResult = Msg.Show(Strings.Names_SeitenKonfigurator, "Seite löschen",
                    "Das Löschen entfernt die Seite \""
                    +
                    ViewModel.LastSelectedPage.PageTitle
                    +
                    "\". Dies geht einher mit dem möglichen Verlust der Daten, die ggfs. auf dieser Seite von Benutzern gespeichert wurden." +
                    "<br /><br/>Sie können wählen, ob Sie die Daten löschen oder intern beibehalten möchten. Letzteres ist nur zur Fehlerbehebung sinnvoll.<br /><br />Wie möchten Sie fortfahren?",
                new MsgCustomButtons(MsgButtons.Custom1Custom2Cancel, "Daten löschen", "Daten behalten", "Abbrechen"),
                MsgIcons.Exclamation);

                // Custom1 destroys the data structure first and then deletes the page. That order
                // matters: DestructPage reads ViewModel.LastSelectedPage for its log text and
                // messages, and DeletePage can set that to null. Custom2 keeps the data and only
                // deletes the page; Cancel does nothing.
                switch (UserResult)
                {
                    case MsgResult.Custom1:
                        DestructPage(ViewModel.LastSelectedPage);
                        DeletePage(ViewModel.LastSelectedPage);
                        break;

                    case MsgResult.Custom2:
                        DeletePage(ViewModel.LastSelectedPage);
                        break;

                    default:
                        break;
                }
            }
            else if (Destruct)
            {
                if (Msg.Show(Strings.Names_SeitenKonfigurator, "Seitenstruktur zerstören",
                    "Diese Funktion löscht die Datenstruktur der Seite \""
                    +
                    ViewModel.LastSelectedPage.PageTitle
                    +
                    "\", sofern diese Seite bereits mindestens ein Mal veröffentlicht war. Dies geht einher mit dem möglichen Verlust der Daten, die ggfs. auf dieser Seite von Benutzern gespeichert wurden." +
                    "<br /><br/>Diese Funktion ist ausschließlich zur Fehlerbehebung gedacht. Der Datenverlust ist permanent.<br /><br />Wie möchten Sie fortfahren?",
                new MsgCustomButtons(MsgButtons.Custom1Cancel, "Daten löschen", "Abbrechen"),
                MsgIcons.Exclamation) == MsgResult.Custom1)
                {
                    DestructPage(ViewModel.LastSelectedPage);
                }

            }
            else if (RestoreHistory)
            {
                ShowRestoreDialog(ViewModel.LastSelectedPage);
            }
        }

        /// <summary>
        /// Loads up to the last 100 change log entries of the page, turns each into a page model
        /// keyed by its change date, and shows them in a selection grid. The chosen version can
        /// then replace the current page.
        /// </summary>
        private void ShowRestoreDialog(CustomPageModel Page)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            MainModule.ActivateSplashScreen("Die Seitenhistorie wird abgerufen...", true, true);
            
            IEnumerable<LogChanges> LogChanges;
            try
            {
                LogChanges = GetPageHistory(Page);
            }
            catch(Exception ex)
            {
                // A history query failure is logged and the splash screen closed. The exception is
                // then rethrown to the caller.
                Log.Error($"Fehler beim Abrufen der LogChanges: {ex.Message}");
                MainModule.DeactivateSplashScreen();
                throw;
            }

            MainModule.ActivateSplashScreen("Die Seitenhistorie wird aufbereitet...", true, true);
            Dictionary<DateTime, CustomPageModel> Pages = new Dictionary<DateTime, CustomPageModel>();

            foreach(LogChanges change in LogChanges)
            {
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                // Each log entry's XML holds the serialized page in the PageDescription attribute
                // of the first child of the first R element. That content is loaded as a model
                // based on the current page.
                xml.LoadXml(change.XML!);
                string PageContent = xml.GetElementsByTagName("R").Item(0)!.FirstChild!.Attributes!.GetNamedItem("PageDescription")!.Value!;
                DateTime Date = change.Date!;
                CustomPageModel LoadPage = CustomPageModel.Load(Page, PageContent);

                // Dictionary.Add throws ArgumentException when two log entries share the same
                // date, so entries are expected to have distinct timestamps.
                Pages.Add(Date, LoadPage);
            }

            // The columns bind to the KeyValuePair items of the dictionary. Key is the change
            // time, and Value.* reads properties of the historical page model.
            var Columns = new List<DevExpress.Xpf.Grid.GridColumn>([
                new DevExpress.Xpf.Grid.GridColumn()
                {
                    FieldName="Key",
                    Header = "Zeit",
                    HeaderToolTip = "Der Zeitpunkt, zu dem die Seitenkonfiguration überschrieben wurde.",
                    Style = (Style)FindResource("DateTimeColumnStyle")
                },
                new DevExpress.Xpf.Grid.GridColumn()
                {
                    FieldName="Value.AppVersion",
                    Header = "Version",
                    HeaderToolTip = "Die Priletra.life-Version, mit der die Seite zuletzt gespeichert wurde.",
                    Width = 150
                },
                new DevExpress.Xpf.Grid.GridColumn()
                {
                    FieldName="Value.PageTitle",
                    Header = "Seitentitel",
                    HeaderToolTip = "Der Seitentitel zum Zeitpunkt des Überschreibens.",
                    Width = 250
                },
                new DevExpress.Xpf.Grid.GridColumn()
                {
                    FieldName="Value.HasTools",
                    Header = "E",
                    HeaderToolTip = "Wenn aktiviert, enthält diese Seite mindestens ein Seitenelement.",
                    Style = (Style)FindResource("BoolColumnStyle")
                },
            ]);

            ViewModel.ClearBusy();

            // The callback gets the selected rows. Without a selection it does nothing. Declining
            // the confirmation returns before saving; after confirming, RestorePage runs, then the
            // page is saved and the busy state, splash screen and cursor are cleared.
            Dialog.ShowSelectDialog<object[]>(typeof(ChooseListGridPage), "Vorherige Version wiederherstellen", SelectedItems => 
            {
                object? SelectedItem = SelectedItems.FirstOrDefault();

                if(SelectedItem != null)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    MainModule.ActivateSplashScreen("Die Seite wird wiederhergestellt...", true, true);

                    if(SelectedItem is KeyValuePair<DateTime, CustomPageModel>)
                    {
                        KeyValuePair<DateTime, CustomPageModel> Item = (KeyValuePair<DateTime, CustomPageModel>)SelectedItem;

                        MainModule.DeactivateSplashScreen();
                        if (Msg.Show(Strings.Names_SeitenKonfigurator, "Seitenstruktur wiederherstellen",
                            $"Diese Funktion setzt die Datenstruktur der Seite \"{ViewModel.LastSelectedPage.PageTitle}\" auf die Version vom {Item.Key} zurück. Die jetzige Version wird unter der aktuellen Uhrzeit gespeichert." +
                            "<br /><br/>Diese Funktion ist ausschließlich zur Fehlerbehebung gedacht. Wenn die Datenstruktur inkompatibel ist, können in der Folge Fehler entstehen.<br /><br />Wie möchten Sie fortfahren?",
                        new MsgCustomButtons(MsgButtons.Custom1Cancel, "Wiederherstellen", "Abbrechen"),
                        MsgIcons.Warning) == MsgResult.Custom1)
                        {
                            // The splash screen was closed to show the confirmation, so it is
                            // brought back for the restore work.
                            MainModule.ReactivateSplashScreen();
                            RestorePage(Page, Item.Value);
                        }
                        else
                        {
                            return;
                        }
                    }

                    // Reached also when the selected item is not a KeyValuePair; in that case the
                    // page is saved without any restore.
                    SavePage(false);

                    ViewModel.ClearBusy();
                    MainModule.DeactivateSplashScreen();
                    Mouse.OverrideCursor = null;
                }
            }, new DialogSettings() { FixedHeight=400, FixedWidth=700 }, default, Pages, Columns);

            MainModule.DeactivateSplashScreen();
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// A forced refresh clears the selection before the base reload runs, so the selection no
        /// longer points at models from before the reload.
        /// </summary>
        public override bool RefreshData(object? Argument = null, bool ForceRefresh = false)
        {
            if(ForceRefresh)
            {
                ViewModel.SelectedItem = null;
                ViewModel.LastSelectedPage = null;
            }

            return base.RefreshData(Argument, ForceRefresh);
        }

        /// <summary>
        /// Builds a new model from the original and the historical version and puts it into the
        /// group at the original's index, so the ribbon order stays the same. For example, a page
        /// at index 2 of a group is replaced by the restored page at index 2.
        /// </summary>
        private void RestorePage(CustomPageModel OriginalPage, CustomPageModel RestorePage)
        {
            RibbonGroup PageGroup = OriginalPage.Parent;
            int PageIndex = PageGroup.CustomPages.IndexOf(OriginalPage);

            CustomPageModel Page = CustomPageModel.Load(OriginalPage, RestorePage);
            PageGroup.CustomPages.Remove(OriginalPage);
            PageGroup.CustomPages.Insert(PageIndex, Page);
            RestorePage.NotifyForToolChanges();
            RestorePage.TechDaten!.GeaendertUser = MainModule.RightManager().User.Acronym;
            RestorePage.TechDaten!.GeaendertDatum = DateTime.Now;
            
            // The restore is logged and the restored page selected only when saving succeeds. If
            // saving fails, the new model stays in the group but is not selected.
            if (SavePage(false))
            {
                Log.Info($"PageConfig: Page {Page.DbEntry!.ID} restored.");
                ViewModel.SelectedItem = Page;
            }
        }

        /// <summary>
        /// Reads the change log directly with ADO.NET over the EF context's connection. This lets
        /// the query filter on the XML column with the SQL Server XQuery value() method. The page
        /// ID is passed as a parameter.
        /// </summary>
        private IEnumerable<LogChanges> GetPageHistory(CustomPageModel Page)
        {
            using QlDataContext db = ConnectionManager.NewDataContext("GetPageHistory");
            
            // Matches custom configuration rows whose first /R/D element's ID attribute equals the
            // page ID. Rows are ordered by change ID, newest first, and capped at 100.
            string Command = $@"SELECT TOP(100) [CHG_ID], [CHG_DATE], [CHG_TYPE], [APP_NAME], [SCHEMA_NAME], [OBJECT_NAME], [XML_RECSET]
                       FROM   [Common].[LogChanges]
                       WHERE  [SCHEMA_NAME]=N'CUSTOM' AND [OBJECT_NAME]=N'Configuration' AND
                              [XML_RECSET].value('(/R/D/@ID)[1]', 'varchar(max)')=@PageID
                       ORDER BY [CHG_ID] DESC";
            SqlParameter PageParam = new SqlParameter("@PageID", Page.DbEntry!.ID);

            // The connection is opened only when it is not already open, and closed at the end
            // only when it is open.
            SqlConnection Connection = db.Database.GetDbConnection() as SqlConnection;
            SqlCommand sqlCmd = new SqlCommand(Command, Connection);
            sqlCmd.Parameters.Add(PageParam);
            sqlCmd.CommandTimeout = 120;

            if (Connection.State != ConnectionState.Open)
            {
                Connection.Open();
            }

            // Each row is materialized by ordinal. The column order in the SELECT above must stay
            // as it is, because MaterializeLogChange reads positions 0, 1, 2, 3 and 6.
            SqlDataReader reader = sqlCmd.ExecuteReader();

            List<LogChanges> result = new List<LogChanges>();
            while (reader.Read())
            {
                result.Add(MaterializeLogChange(reader));
            }

            if (Connection.State == ConnectionState.Open)
            {
                Connection.Close();
            }

            return result;
        }

        private LogChanges MaterializeLogChange(IDataRecord DataRecord)
        {
             // Columns 4 and 5 (schema and object name) are not read, since the query already
             // restricts them. CHG_ID is read as decimal, so the column must be of a decimal SQL
             // type or GetDecimal throws.
             return new LogChanges
             {
                 ID = DataRecord.GetDecimal(0),
                 Date = DataRecord.GetDateTime(1),
                 ChangeType = DataRecord.GetString(2),
                 AppName = DataRecord.GetString(3),
                 XML = DataRecord.GetString(6),
             };
        }
        #endregion

        #region Command implementation Pages

        /// <summary>
        /// Destructs the data structure for this page
        /// </summary>
        private void DestructPage(CustomPageModel Page)
        {
            // The log text and the messages below use ViewModel.LastSelectedPage rather than the
            // Page argument, so the selection must still be set when this runs.
            Log.Info($"Datenstruktur der Seite \"{ViewModel.LastSelectedPage.PageTitle}\" ({ViewModel.LastSelectedPage.TableID}) wird aufgrund der Anforderung durch den Benutzer zerstört...");
            MainModule.ActivateSplashScreen("Prüfung und Löschung der Datenstruktur...", true, true);

            // Destruct returns false when there is no structure to remove; the message explains
            // that the page was never published or was already destroyed. Both outcomes point the
            // user to the "Enthaltene Daten" property.
            if (Page.Destruct())
            {
                MainModule.DeactivateSplashScreen();
                Msg.Show(Strings.Names_SeitenKonfigurator, "Seitenstruktur gelöscht", $"Die Datenstruktur für die Seite \"{ViewModel.LastSelectedPage.PageTitle}\" wurde gelöscht.<br/>Wenn Sie die Seite neu veröffentlichen wird die Datenstruktur neu erstellt und die Seite kann wieder genutzt werden." +
                    $"<br/><br/>Falls Sie dies wünschen haben Sie jetzt die Möglichkeit die Eigenschaft \"Enthaltene Daten\" dieser Seite zu ändern.", MsgButtons.OK, MsgIcons.Success, MsgResult.OK);
            }
            else
            {
                MainModule.DeactivateSplashScreen();
                Msg.Show(Strings.Names_SeitenKonfigurator, "Seitenstruktur nicht vorhanden", $"Die Datenstruktur für die Seite \"{ViewModel.LastSelectedPage.PageTitle}\" konnte nicht gelöscht werden.<br/>Die Seite wurde offenbar nie veröffentlicht oder die Datenstruktur wurde bereits gelöscht." +
                      $"<br/><br/>Falls Sie dies wünschen haben Sie jetzt die Möglichkeit die Eigenschaft \"Enthaltene Daten\" dieser Seite zu ändern.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
            }
        }

        /// <summary>
        /// Deleting is a soft delete of the stored row. The deleted flag, date and user are set in
        /// the tech data and the whole configuration is saved through SaveData. The page is then
        /// removed from the tree.
        /// </summary>
        private void DeletePage(CustomPageModel Page)
        {
            // A page without tech data, for example one never saved, is skipped here and only
            // removed from the tree.
            if(Page.TechDaten != null)
            {
                Page.TechDaten!.Geloescht = true;
                Page.TechDaten!.GeloeschtDatum = DateTime.Now;
                Page.TechDaten!.GeloeschtUser = MainModule.ActUser.Acronym;
                Page.NotifyForToolChanges();

                SaveData(false);
            }

            RibbonGroup Group = Page.Parent;
            // Whether the page was the group's last entry is worked out before removal, because
            // afterwards it can no longer be compared.
            bool IsLastItem = Group.CustomPages.Last() == Page;

            Group.CustomPages.Remove(Page);
            
            // Removal cascades upward: an emptied group is removed from its category, and an
            // emptied category from the configuration. Example: deleting the only page of the only
            // group removes that category as well.
            if(Group.CustomPages.Count == 0 )
            {
                RibbonCategory Category = Group.Parent;
                Category.RibbonGroups.Remove(Group);
                ViewModel.LastSelectedPage = null;

                if(Category.RibbonGroups.Count == 0 )
                {
                    ViewModel.PageConfig.RibbonCategories.Remove(Category);
                }

            }
            else if(IsLastItem)
            {
                ViewModel.LastSelectedPage = null;
            }

            // The selection and tool selection are always cleared, so no handler keeps acting on
            // the removed page's items.
            ViewModel.SelectedItem = null;
            ViewModel.LastSelectedTool = null;
        }

        private void DelToolCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem is ToolBase && ViewModel?.LastSelectedPage != null && CustomPageModel.EditingStates.Contains(ViewModel.LastSelectedPage.State);
        }

        /// <summary>
        /// Extra wording is added when the page is Undeployed, because its fields may already hold
        /// user data. No is the default answer.
        /// </summary>
        private void DelToolCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if(Msg.Show(Strings.Names_SeitenKonfigurator, "Seitenelement löschen", 
                        "Das Löschen eines Seitenelements kann zu Datenverlusten führen, wenn die Seite bereits veröffentlicht war und Benutzer bereits in diesem Feld Daten hinterlegt haben."+
                        "<br/><br/>Wollen Sie das Seitenelement " + ViewModel.LastSelectedTool.Caption + " wirklich löschen?"+(ViewModel.LastSelectedPage.State == CustomPageStates.Undeployed? "<br />ACHTUNG! Etwaig in diesem Feld enthaltene Daten gehen verloren. Löschen Sie Felder nur, wenn Sie sich absolut sicher sind." : ""), MsgButtons.YesNo, MsgIcons.Exclamation, MsgResult.No) == MsgResult.Yes)
            {
                ToolBase ToolToDelete = ViewModel.LastSelectedTool;
                ToolBase[] Tools = [ToolToDelete]; 
                RemoveTools(Tools);
            }
        }

        /// <summary>
        /// Only the first tool's parent is used as the container, so every tool passed in must
        /// belong to it. The first tool must also be in that parent's Tools, or an
        /// InvalidOperationException is thrown.
        /// </summary>
        private void RemoveTools(ToolBase[] ToolsToRemove)
        {
            IContainerTool ToolParent = ToolsToRemove.First().Parent;
            int ToolBaseIndex = ToolParent.Tools.IndexOf(ToolsToRemove.First());
            if (ToolBaseIndex == -1)
            {
                throw new InvalidOperationException("The tool is not part of Parent.Tools");
            }

            // When a container tool is removed, its parent becomes the last selected container, so
            // the container selection does not point at the removed tool.
            if (ToolsToRemove.First() is IContainerTool) ViewModel.LastSelectedContainer = ToolParent;
            ViewModel.LastSelectedTool = null;
            var newTools = ToolParent.Tools.Except(ToolsToRemove).ToArray();
            int newCount = newTools.Length;
            bool IsNewItemAvailable = newCount > 0;

            // Selection moves to the neighbour of the removed tool. Example: with [A,B,C],
            // removing C (index 2) leaves 2 tools and selects B, the last one. Removing A (index
            // 0) selects B, which now sits at index 0. If no tool is left, the parent is selected.
            if (IsNewItemAvailable && ToolBaseIndex >= newCount)
            {
                ViewModel.SelectedItem = newTools.Last();
            }
            else if (IsNewItemAvailable && ToolBaseIndex <= newCount)
            {
                ViewModel.SelectedItem = newTools[ToolBaseIndex];
            }
            else
            {
                ViewModel.SelectedItem = ToolParent;
            }

            // The actual removal and the renumbering are queued on the dispatcher, so the new
            // selection is applied before the tools leave the collection.
            Dispatcher.BeginInvoke(() =>
            {
                foreach (ToolBase Tool in ToolsToRemove)
                {
                    ToolParent.Tools.Remove(Tool);
                }

                Log.Info($"ConfiguratorPage: Tools {string.Join(", ", ToolsToRemove.Select(x => x.ToString()))} removed by user.");
                SaveToolSortOrder(ToolParent);
            });
        }

        private void AddToolCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem is ToolBase && ViewModel?.LastSelectedPage != null && CustomPageModel.EditingStates.Contains(ViewModel.LastSelectedPage.State);
        }

        /// <summary>
        /// Duplicates the selected tool. For container tools the parent is passed as an extra
        /// argument; other tools use the shorter AddTool overload. The returned tool becomes the
        /// new selection.
        /// </summary>
        private void AddToolCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ToolBase SelectedItem = (ToolBase)ViewModel.SelectedItem;
            IContainerTool ToolParent = SelectedItem.Parent;
            ViewModel.SelectedItem = SelectedItem is IContainerTool ? ViewModel.AddTool(SelectedItem, true, false, ToolParent) : ViewModel.AddTool(SelectedItem, true);
        }

        /// <summary>
        /// Disabled for the first tool of its container. Parent.HasTools is checked before First(),
        /// which would throw on an empty collection.
        /// </summary>
        private void OrderUpCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            ToolBase? SelectedItem = ViewModel?.SelectedItem as ToolBase;
            IContainerTool? Parent = SelectedItem?.Parent;
            e.CanExecute = SelectedItem != null
                && Parent != null
                && Parent.HasTools
                && SelectedItem != Parent.Tools.First()
                && CustomPageModel.EditingStates.Contains(ViewModel.LastSelectedPage.State);
        }

        private void OrderUpCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ToolBase SelectedItem = (ToolBase)ViewModel.SelectedItem;
            IContainerTool Parent = SelectedItem.Parent;

            // Swaps the tool with its predecessor, then renumbers the whole container.
            Parent.Tools.Move(Parent.Tools.IndexOf(SelectedItem), Parent.Tools.IndexOf(SelectedItem)-1);
            SaveToolSortOrder(Parent);
        }

        /// <summary>
        /// The mirror case of OrderUp: disabled for the last tool, and Last() is guarded by
        /// HasTools.
        /// </summary>
        private void OrderDownCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            ToolBase? SelectedItem = ViewModel?.SelectedItem as ToolBase;
            IContainerTool? Parent = SelectedItem?.Parent;
            e.CanExecute = SelectedItem != null
                && Parent != null
                && Parent.HasTools
                && SelectedItem != Parent.Tools.Last()
                && CustomPageModel.EditingStates.Contains(ViewModel.LastSelectedPage.State);
        }

        private void OrderDownCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ToolBase SelectedItem = (ToolBase)ViewModel.SelectedItem;
            IContainerTool Parent = SelectedItem.Parent;

            // Moves the tool one position towards the end, then renumbers the whole container.
            Parent.Tools.Move(Parent.Tools.IndexOf(SelectedItem), Parent.Tools.IndexOf(SelectedItem)+1);
            SaveToolSortOrder(Parent);
        }

        /// <summary>
        /// Rewrites OrderIndex from 0 to n-1 in collection order. Example: after moving C up in
        /// [A,B,C], the order is [A,C,B] with indexes A=0, C=1, B=2.
        /// </summary>
        private void SaveToolSortOrder(IContainerTool container)
        {
            var Index = 0;
            foreach (ToolBase tool in container.Tools)
            {
                tool.OrderIndex = Index;
                ++Index;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Runs before the background load: it shows the busy text and empties the tree, so the
        /// partial callbacks build it from scratch.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object? Argument)
        {
            ViewModel.SetBusy("Kundenseiten werden vom Server abgerufen...");
            ViewModel.PageConfig.RibbonCategories.Clear();

            return true;
        }

        /// <summary>
        /// Runs on the worker. Status text and each row are passed back through PartialdataLoaded,
        /// and the rows are added to the tree in LoadDataAsyncPartial.
        /// </summary>
        protected override object? LoadDataAsync(BackgroundWorker? worker, object? Argument, ref bool Close)
        {
            RenewContext(worker);
            
            // Get data structures from database first
            PartialdataLoaded("Die Datenstruktur wird geladen...");
            
            // Only rows not marked deleted are loaded, either global (MandantID null) or belonging
            // to the current client. The query projects just the listed columns. After
            // AsEnumerable, the rows are copied into untracked PageConfiguration instances in
            // memory.
            var Structures = db.PageConfiguration.AsNoTracking()
                .Where(x => x.TechDaten!.Geloescht == false 
                    && (x.MandantID == null || x.MandantID == IdentityManager.ClientId))
                .Select(x => new
                {
                    x.AvailableFormula,
                    x.DataCategory,
                    x.ID,
                    x.Icon,
                    x.MandantID,
                    x.PageLayout,
                    x.PageTitle,
                    x.PageToolTip,
                    x.PrintDefinitionID,
                    x.RibbonCategory,
                    x.RibbonGroup,
                    x.RibbonTitle,
                    x.RibbonProperties,
                    x.State,
                    x.UserInfoText,
                })
                .AsEnumerable()
                .Select(x => new PageConfiguration
                {
                    AvailableFormula = x.AvailableFormula,
                    DataCategory = x.DataCategory,
                    ID = x.ID,
                    Icon = x.Icon,
                    MandantID = x.MandantID,
                    PageLayout = x.PageLayout,
                    PageTitle = x.PageTitle,
                    PageToolTip = x.PageToolTip,
                    PrintDefinitionID = x.PrintDefinitionID,
                    RibbonCategory = x.RibbonCategory,
                    RibbonGroup = x.RibbonGroup,
                    RibbonTitle = x.RibbonTitle,
                    RibbonProperties = x.RibbonProperties,
                    State = x.State,
                    UserInfoText = x.UserInfoText,
                }).ToArray();

            // Pass loaded data structure to partial load function
            foreach (PageConfiguration structure in Structures)
            {
                // The value 1 marks the payload as a PageConfiguration row, in line with the case
                // 1 branch of LoadDataAsyncPartial.
                PartialdataLoaded(structure, 1);
            }

            // "FIRST" if no data structures are found. This is used to create some sample custom data after loading is complete
            return !Structures.Any() ? "FIRST" : null;
        }

        /// <summary>
        /// Builds the tree one row at a time. A category and a group are created the first time
        /// their ribbon title appears. Their sort order comes from the ribbon properties of that
        /// first row, and later rows with the same title do not change it.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object? PartialLoadedData, int PercentageLoaded)
        {
            switch (PercentageLoaded)
            {
                // Percentage loaded == 0 for text message
                case 0:
                    ViewModel.SetBusy(PartialLoadedData.ToString());
                    break;

                // Percentage loaded == 1 for a PageConfiguration entry
                case 1:
                    var DbEntry = (PageConfiguration)PartialLoadedData;
                    var settings = CustomPageModel.GetRibbonConfig(DbEntry.RibbonProperties);

                    if (!ViewModel.PageConfig.RibbonCategories.Any(x => x.RibbonTitle == DbEntry.RibbonCategory))
                    {
                        ViewModel.PageConfig.RibbonCategories.Add(new RibbonCategory(ViewModel) { RibbonTitle = DbEntry.RibbonCategory, Reihenfolge = settings.CategorySortOrder });
                    }


                    // Single is safe at this point because a category is only added when none with
                    // that title exists, so exactly one matches. The group lookup below works the
                    // same way.
                    RibbonCategory MatchedCategory = ViewModel.PageConfig.RibbonCategories.Single(x => x.RibbonTitle == DbEntry.RibbonCategory);

                    if (!MatchedCategory.RibbonGroups.Any(x => x.RibbonTitle == DbEntry.RibbonGroup))
                    {
                        MatchedCategory.RibbonGroups.Add(new RibbonGroup(MatchedCategory) { RibbonTitle = DbEntry.RibbonGroup, Reihenfolge = settings.GroupSortOrder });
                    }

                    RibbonGroup MatchedGroup = MatchedCategory.RibbonGroups.Single(x => x.RibbonTitle == DbEntry.RibbonGroup);

                    // The page takes its sort order from the row's ribbon properties and is added
                    // under the matching group.
                    MatchedGroup.CustomPages.Add(CustomPageModel.Create(DbEntry, MatchedGroup, settings.PageSortOrder));
                    break;

                default: break;
            }
        }

        /// <summary>
        /// On an error, Retry returns false; Cancel clears the busy state and the method returns
        /// true. Without an error and without cancellation, the tree is shown and expanded.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object? Argument, object? LoadedData, Exception? Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // If error occured
                MsgResult Result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception);
                switch (Result)
                {
                    case MsgResult.Cancel:
                        ViewModel.ClearBusy();
                        break;

                    case MsgResult.Retry:
                        return false;

                    default:
                        break;
                }
            }
            else if (!Canceled)
            {
                
                // With no stored rows at all, a sample tree is created: the category
                // "Zusatzdaten", a group named after the client's display name, and one page in
                // Created state, so the configurator does not start empty.
                if(LoadedData?.ToString() == "FIRST" && !ViewModel.PageConfig.RibbonCategories.Any())
                {
                    ViewModel.PageConfig.RibbonCategories.Add(new RibbonCategory(ViewModel) { RibbonTitle = "Zusatzdaten", Reihenfolge = 1 });
                    ViewModel.PageConfig.RibbonCategories.Last().RibbonGroups.Add(new RibbonGroup(ViewModel.PageConfig.RibbonCategories.Last()) { RibbonTitle = MainModule.ActMandant.Anzeigename + " - Programmbereiche", Reihenfolge = 1 });
                    ViewModel.PageConfig.RibbonCategories.Last().RibbonGroups.Last().CustomPages.Add(new CustomPageModel(ViewModel.PageConfig.RibbonCategories.Last().RibbonGroups.Last(), true)
                    {
                        PageTitle = "Erste eigene Seite",
                        RibbonTitle = "Erste eigene Seite",
                        PageDescription = "Hier kann eine Seitenbeschreibung wie z.B. der Zweck der Seite hinterlegt werden.",
                        PageToolTip = "Dies ist ein selbst definierter Programmbereich",
                        Icon = "page",
                        State = CustomPageStates.Created,
                        Reihenfolge = 1,
                        View = this
                    });
                }

                // Raises a change notification for the categories, so the tree view picks up the
                // rebuilt collection.
                ViewModel.PageConfig.Changed("RibbonCategories");
                ExpandRibbconCategoriesAndGroups();
                ViewModel.ClearBusy();
            }
            return true;
        }

        /// <summary>
        /// Expands each category at ApplicationIdle priority, so the tree has generated its nodes
        /// before IsExpanded is set. Groups are not touched here.
        /// </summary>
        private void ExpandRibbconCategoriesAndGroups()
        {
            Dispatcher.BeginInvoke(()=>
            {
                foreach (RibbonCategory category in ViewModel.PageConfig.RibbonCategories)
                {
                    category.IsExpanded = true;
                }
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// With Cancel set, nothing is committed or saved; only the busy state is cleared, and the
        /// method returns true. Otherwise a failed property grid commit aborts the save with false.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            if (!Cancel && !ViewModel.TryCommitPropertyEdit())
            {
                return false;
            }

            // The loop exists only for Retry: a general exception with Retry goes around again,
            // while Ignore returns true and Cancel returns false.
            while (true)
            {
                try
                {
                    if( !Cancel)
                    {
                        try
                        {
                            ViewModel.PageConfig.Save();
                        }
                        catch (ArgumentException ex)
                        {
                            ViewModel.ClearBusy();
                            MsgResult Result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, "Beim Überprüfen des Seitenmodels ist ein Fehler aufgetreten. Dieser muss behoben sein, bevor die Änderungen gespeichert werden:<br /><br />" + ex.Message, MsgButtons.IgnoreCancel, MsgIcons.Warning, MsgResult.Cancel, ex);
                            switch (Result)
                            {
                                case MsgResult.Cancel:
                                    return false;

                                case MsgResult.Ignore:
                                    return true;

                                default:
                                    break;
                            }

                        }
                        finally
                        {
                            (MainModule.AppMainWindow as MainWindow)?.ViewModel?.StartRebuildCustomPageRibbon();
                        }
                    }

                    ViewModel.ClearBusy();
                    break;
                }
                catch (Exception ex)
                {
                    ViewModel.ClearBusy();
                    MsgResult Result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreRetryCancel, MsgIcons.Error, MsgResult.Cancel, ex);
                    switch (Result)
                    {
                        case MsgResult.Ignore:
                            return true;

                        case MsgResult.Cancel:
                            return false;

                        case MsgResult.Retry: default: break;

                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Printing is not offered in the configurator. The message points the user to the preview
        /// or productive page instead.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            Msg.Show(Strings.Names_SeitenKonfigurator, Strings.TopDruckenNichtMöglich, "Um eine Druckdefinition für diese Seite zu erstellen, öffnen Sie die Seite im Vorschau- oder Produktivmodus und nutzen Sie dann die Drucken-Funktion.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The subscription is bound to Loaded and Unloaded, so a page that is unloaded stops
        /// reacting to selection changes, and a reload subscribes again.
        /// </summary>
        private void ConfiguratorPage_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedPageChanged += SelectedPageChanged;
        }

        private void ConfiguratorPage_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedPageChanged -= SelectedPageChanged;
        }

        /// <summary>
        /// A value changed in the property grid marks every page it affects. For a category that is
        /// all pages of all its groups, for a group all its pages, and otherwise the last selected
        /// page.
        /// </summary>
        private void PropertyGridControl_CellValueChanged(object sender, CellValueChangedEventArgs args)
        {
            if (ViewModel.SelectedItem is RibbonCategory)
            {
                SetPageHasChanges(((RibbonCategory)ViewModel.SelectedItem).RibbonGroups.SelectMany(p => p.CustomPages));
            }
            else if (ViewModel.SelectedItem is RibbonGroup)
            {
                SetPageHasChanges(((RibbonGroup)ViewModel.SelectedItem).CustomPages);
            }
            else
            {
                SetPageHasChanges([ViewModel.LastSelectedPage]);
            }
        }

        /// <summary>
        /// For each page, tool changes are notified first and then its modified values are updated.
        /// </summary>
        private void SetPageHasChanges(IEnumerable<CustomPageModel> Pages)
        {
            foreach (var Page in Pages)
            {
                Page.NotifyForToolChanges();
                Page.UpdateModifiedValues();
            }
        }

        private void ClipboardCopyCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.SelectedItemIsTool;
        }

        /// <summary>
        /// The tool object goes into the static cache. The system clipboard gets only a custom
        /// format whose value says the action was a copy.
        /// </summary>
        private void ClipboardCopyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CopyToolToClipboard();
            System.Windows.Clipboard.SetData("Ql.Configurator.Tool", "Ql.Action.Copy");
        }

        private void ClipboardCutCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Cut is possible only when copy and tool deletion are both possible, both checked
            // against this page as target.
            e.CanExecute = ApplicationCommands.Copy.CanExecute(null, this) && DelToolCommand.CanExecute(null, this);
        }

        /// <summary>
        /// The tool is cached and marked as cut before RemoveTools takes it out of its container,
        /// so the cached reference remains available for pasting.
        /// </summary>
        private void ClipboardCutCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CopyToolToClipboard();
            System.Windows.Clipboard.SetData("Ql.Configurator.Tool", "Ql.Action.Cut");
            RemoveTools([(ToolBase)ViewModel.SelectedItem]);
        }

        private void CopyToolToClipboard()
        {
            ClipboardCache = ViewModel.SelectedTool;
        }

        /// <summary>
        /// Pasting needs an editable tool context, a cached tool, and the custom format still on
        /// the system clipboard. If another application replaced the clipboard content, paste is
        /// disabled even though the cache is still filled.
        /// </summary>
        private void ClipboardPasteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem is ToolBase && ViewModel?.LastSelectedPage != null && CustomPageModel.EditingStates.Contains(ViewModel.LastSelectedPage.State);
            e.CanExecute &= ClipboardCache != null && System.Windows.Clipboard.ContainsData("Ql.Configurator.Tool");
        }

        /// <summary>
        /// The clipboard value decides whether AddTool is told the source was cut. The tool is
        /// added relative to the cached tool's own parent, not to the currently selected item.
        /// </summary>
        private void ClipboardPasteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string Action = System.Windows.Clipboard.GetData("Ql.Configurator.Tool") as string;
            if (Action == null) return;

            ToolBase SelectedItem = ClipboardCache;
            IContainerTool? ToolParent = SelectedItem.Parent;
            ViewModel.SelectedItem = SelectedItem is IContainerTool ? ViewModel.AddTool(SelectedItem, true, Action == "Ql.Action.Cut", ToolParent) : ViewModel.AddTool(SelectedItem, true, Action == "Ql.Action.Cut");
        }

        /// <summary>
        /// Double-clicking a row toggles the node under the mouse between expanded and collapsed.
        /// Rows without a node are ignored.
        /// </summary>
        private void TreeListView_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            var handle = e.HitInfo.RowHandle;
            var treeListView = (DevExpress.Xpf.Grid.TreeListView)sender;

            var node = treeListView.GetNodeByRowHandle(handle);
            if (node != null)
            {
                node.IsExpanded = !node.IsExpanded;
            }
        }

        // Scrolls the tree to the end when an item is expanded.
        private void TreeListView_NodeExpanded(object sender, DevExpress.Xpf.Grid.TreeList.TreeListNodeEventArgs e)
        {
            // Scrolling to the last child first and then back to the node shows as many of the new
            // children as fit, while the expanded node itself stays in view.
            var treeListView = (DevExpress.Xpf.Grid.TreeListView)sender;
            var node = e.Node;
            if (node != null && node.IsExpanded && node.HasChildren)
            {
                treeListView.ScrollIntoView(node.Nodes.Last());
                treeListView.ScrollIntoView(node);
            }
        }
        #endregion
    }
}
