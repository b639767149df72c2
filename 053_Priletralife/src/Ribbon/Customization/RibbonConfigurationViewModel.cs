/*
 * Backs the ribbon profile configuration screen. It loads the current client's non-deleted
 * profiles from the database and shows the selected profile's custom categories next to the
 * built-in default categories. The user can add, edit and delete categories, groups and command
 * items through dialogs. These edits change the in-memory tree under CustomRibbonGroup. Saving
 * serializes that tree, together with the visibility of each default category, into the selected
 * profile's ProfileDescription and writes the row back through UpdateProfileAsync. Changing the
 * selection first saves a profile that is in an editing state, then deserializes the newly
 * selected profile into the shared custom root.
 */
namespace Priletra.life.Ribbon.Customization
{
    using Priletra.life.Managers;
    using Priletra.life.Content.Allgemein;
    using UIViewModelBase = Raldero.Components.UI.ViewModelBase;
    using Resources;
    using Raldero.Components.Dialogs;
    using Raldero.Components.Ribbon.Customization;
    using Raldero.Components.Windows;
    using Raldero.Infrastructure.Extensions;
    using DevExpress.Mvvm;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Threading.Tasks;
    using Raldero.Infrastructure.Messages;
    using System.Linq;
    using Priletra.life.data;
    using Priletra.life.data.EntityClasses;
    using Raldero.Infrastructure.BaseClasses;
    using Raldero.Components.Extensions;
    using System;
    using Raldero.Components.Commands;
    using Priletra.life.data.ValueTypeClasses;
    using DevExpress.Xpf.Editors;
    using Microsoft.EntityFrameworkCore;

    using static Priletra.life.ConnectionManager;
    using Priletra.life.Identity;

    /// <summary>
    /// Items, inherited from the list base class, holds the profile view models. The two tree roots
    /// below are handed to every selected profile as its EditCategories.
    /// </summary>
    public class RibbonConfigurationViewModel : ListDataItemsViewModel<RibbonProfileViewModel>
    {
        /// <summary>
        /// Builds the default ribbon and supplies the command list for the item picker. It also
        /// fills in command details after deserialization. One instance lives as long as this view
        /// model.
        /// </summary>
        private readonly RibbonConfigurationManager Manager = new();

        /// <summary>
        /// Editable root. Its Categories collection is cleared and refilled each time a profile
        /// becomes selected. It is the only tree that FindParentRibbonItem searches, so parents of
        /// default nodes are never found.
        /// </summary>
        private RibbonConfigurationGroupViewModel CustomRibbonGroup;
        /// <summary>
        /// Root of the built-in categories. It is filled only on the first load and then reused for
        /// every profile. Per profile, only the IsVisible flag of its categories is changed, by
        /// ApplySelectedProfileDescription.
        /// </summary>
        private RibbonConfigurationGroupViewModel DefaultRibbonGroup;
        /// <summary>
        /// When it has a value, EvaluateSelectedItem reselects the profile with this ID after a
        /// reload. Otherwise it falls back to the first profile.
        /// </summary>
        private int? LastSelectedItemID;

        internal static readonly RibbonProfileState[] NotEditableStates = new RibbonProfileState[] { RibbonProfileState.Edit, RibbonProfileState.Published, RibbonProfileState.Created };
        /// <summary>
        /// ProfileActionCommandCanExecute offers EDIT only for profiles in one of these states, and
        /// only when the user also holds the edit permission.
        /// </summary>
        internal static readonly RibbonProfileState[] EditableStates = new RibbonProfileState[] { RibbonProfileState.Unpublished, RibbonProfileState.Locked };

        /// <summary>
        /// States in which a profile's tree counts as being edited. Switching away from such a
        /// profile saves it first. The Edit and Delete profile commands also require one of these
        /// states.
        /// </summary>
        internal static readonly RibbonProfileState[] EditingStates = new RibbonProfileState[] { RibbonProfileState.Created, RibbonProfileState.Edit };

        /// <summary>
        /// Shared by all dialogs of this view model. Each dialog loop casts the returned Id back to
        /// MessageResult to decide between saving and leaving.
        /// </summary>
        private static readonly UICommand OkDialogCommand = new()
        { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };

        private static readonly UICommand CancelDialogCommand = new()
        { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

        /// <summary>
        /// An instance field because AddItemCommandExecuted sets its Command to the picker's
        /// SelectCommand before each dialog. That binds the OK button to the current picker view
        /// model.
        /// </summary>
        private readonly UICommand OkRibbonItemDialogCommand;

        /// <summary>
        /// Pairs each RelayCommand with its Executed and CanExecute methods. It then creates both
        /// tree roots, so they exist before LoadDataAsync or a selection change touches them.
        /// </summary>
        public RibbonConfigurationViewModel()
        {
            this.OpenSelectedItemCommand = new RelayCommand<string>(this.OpenSelectedItemCommandExecuted, this.OpenSelectedItemCommandCanExecute);
            this.ProfileActionCommand = new RelayCommand<string>(this.ProfileActionCommandExecuted, this.ProfileActionCommandCanExecute);
            this.PreviewCommand = new RelayCommand(this.PreviewCommandExecuted, this.PreviewCommandCanExecute);

            this.AddProfileCommand = new RelayCommand(this.AddProfileCommandExecuted, this.AddProfileCommandCanExecute);
            this.EditProfileCommand = new RelayCommand(this.EditProfileCommandExecuted, this.EditProfileCommandCanExecute);
            this.DuplicateProfileCommand = new RelayCommand(this.DuplicateProfileCommandExecuted, this.DuplicateProfileCommandCanExecute);
            this.DeleteProfileCommand = new RelayCommand(this.DeleteProfileCommandExecuted, this.DeleteProfileCommandCanExecute);

            this.AddCategoryCommand = new RelayCommand(this.AddCategoryCommandExecuted, this.AddCategoryCommandCanExecute);
            this.EditCategoryCommand = new RelayCommand(this.EditCategoryCommandExecuted, this.EditCategoryCommandCanExecute);
            this.DeleteCategoryCommand = new RelayCommand(this.DeleteCategoryCommandExecuted, this.DeleteCategoryCommandCanExecute);

            this.AddGroupCommand = new RelayCommand(this.AddGroupCommandExecuted, this.AddGroupCommandCanExecute);
            this.EditGroupCommand = new RelayCommand(this.EditGroupCommandExecuted, this.EditGroupCommandCanExecute);
            this.DeleteGroupCommand = new RelayCommand(this.DeleteGroupCommandExecuted, this.DeleteGroupCommandCanExecute);

            this.AddItemCommand = new RelayCommand(this.AddItemCommandExecuted, this.AddItemCommandCanExecute);
            this.EditItemCommand = new RelayCommand(this.EditItemCommandExecuted, this.EditItemCommandCanExecute);
            this.DeleteItemCommand = new RelayCommand(this.DeleteItemCommandExecuted, this.DeleteItemCommandCanExecute);

            this.OkRibbonItemDialogCommand = new UICommand { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };

            // Both roots start empty and expanded. LoadDataAsync fills the default one, and
            // StartDeserializeSelectedProfile fills the custom one.
            InitializeEditGroups();
        }

        private void InitializeEditGroups()
        {
            this.DefaultRibbonGroup = new RibbonConfigurationGroupViewModel("Priletra.life-Vorgaben", [], true)
            { IsExpanded = true };

            this.CustomRibbonGroup = new RibbonConfigurationGroupViewModel("Individuelle Anpassungen", [])
            { IsExpanded = true };
        }

        #region Treeview-Daten

        /// <summary>
        /// Ignores the incoming message and starts a fresh load scoped to IdentityManager.ClientId.
        /// The load is not awaited, so LoadData returns before the profiles arrive.
        /// </summary>
        public override void LoadData(LoadEventMessage Data)
        {
            this.LoadDataAsync(new LoadEventMessage 
            {
                Parameters = IdentityManager.ClientId
            });
        }

        /// <summary>
        /// Builds the default tree once, replaces Items with the matching profiles and then selects
        /// a profile. That selection triggers deserialization of the profile's custom tree.
        /// </summary>
        private async void LoadDataAsync(LoadEventMessage Data)
        {
            // Later reloads keep the existing default category instances. Visibility flags set on
            // them therefore survive until a profile applies its own values.
            if (!this.DefaultRibbonGroup.Categories.Any())
            {
                this.SetBusy("Daten werden vorbereitet...");
                foreach (var item in await this.Manager.BuildDefaultRibbonAsync())
                {
                    this.DefaultRibbonGroup.Categories.Add(item);
                }
            }
            // Items is emptied before the busy text for the query is shown, so profiles from a
            // previous load never stay next to the new ones.
            this.Items.Clear();
            this.SetBusy("Profile werden abgerufen...");
            // A new context is used for each load. Rows are read without tracking because they are
            // only copied into view models. Updates later fetch the row again in their own
            // context.
            await using QlDataContext db = NewDataContext();
            // Parameters must hold a boxed int, or this unboxing cast throws an
            // InvalidCastException.
            int MandantId = (int)Data.Parameters;
            // Keeps rows not flagged as deleted whose MandantID is either empty or equal to the
            // current client. Example for client 5: rows with MandantID null or 5 are kept, and a
            // row with 7 is dropped.
            foreach (RibbonConfiguration DbItem in await db.RibbonConfiguration.AsNoTracking()
                .Where(d => !d.TechDaten.Geloescht && ((!d.MandantID.HasValue) || (d.MandantID.Value == MandantId))).ToArrayAsync())
            {
                var item = new RibbonProfileViewModel(DbItem);
                this.Items.Add(item);
            }

            // SelectedItem still refers to the profile selected before the reload. If that profile
            // was in Created or Edit, the setter saves it once more before switching.
            this.EvaluateSelectedItem();
            this.ClearBusy();
        }

        /// <summary>
        /// Accepts every load request. The actual work is started by LoadData.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage Data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage Data)
        {
            return true;
        }

        /// <summary>
        /// Runs UpdateSelectedProfile on the UI thread through App.Dispatcher, which matters
        /// because the add and update helpers call SaveData inside Task.Run. Invoke returns once
        /// the async method reaches its first await, so the true result does not wait for the
        /// database write to finish.
        /// </summary>
        public override bool SaveData(SaveEventMessage Data)
        {
            App.Dispatcher.Invoke(this.UpdateSelectedProfile);
            return true;
        }

        /// <summary>
        /// Does nothing while no profile is selected.
        /// </summary>
        private async void UpdateSelectedProfile()
        {
            if (this.SelectedItem != null)
            {
                // Must come first, because UpdateProfileAsync copies ProfileDescription into the
                // row. Without it, tree edits would not reach the database.
                this.SerializeSelectedProfile();
                await this.UpdateProfileAsync(this.SelectedItem);
            }
        }

        /// <summary>
        /// The node selected in the tree. Every category, group and item command picks its target,
        /// and its CanExecute result, from the runtime type of this value.
        /// </summary>
        public RibbonItemBase SelectedRibbonItem
        {
            get => this.GetValue<RibbonItemBase>();
            set => this.SetValue(value);
        }

        public RibbonProfileViewModel SelectedItem
        {
            get => this.GetValue<RibbonProfileViewModel>();
            // OnSelectedItemChanging runs before the new value is stored, so the outgoing profile
            // is saved while SelectedItem still points to it. OnSelectedItemChanged is passed to
            // SetValue as the follow-up.
            set => this.OnSelectedItemChanging(() => this.SetValue(value, this.OnSelectedItemChanged));

        }

        /// <summary>
        /// Only profiles in Created or Edit are saved here. Published, unpublished and locked
        /// profiles are left untouched.
        /// </summary>
        private void OnSelectedItemChanging(Action SubsequentAction)
        {
            if (this.SelectedItem != null)
            {
                // UpdateSelectedProfile is async void, so the new selection is stored before this
                // save's database write has finished.
                if (EditingStates.Contains(this.SelectedItem.State))
                {
                    this.UpdateSelectedProfile();

                }
            }
            SubsequentAction();
        }

        /// <summary>
        /// Runs after a new profile is stored and does nothing for null.
        /// </summary>
        public override void OnSelectedItemChanged()
        {
            if (this.SelectedItem != null)
            {
                // Every profile receives the same two root instances, custom first. Switching
                // profiles therefore reuses the trees instead of building new ones.
                this.SelectedItem.EditCategories =
                [
                    this.CustomRibbonGroup, this.DefaultRibbonGroup
                ];

                // Replaces the contents of the shared custom root with this profile's categories
                // and applies its default visibilities.
                this.StartDeserializeSelectedProfile();
            }

        }

        private void EvaluateSelectedItem()
        {
            // SingleOrDefault throws if two profiles share the remembered ID. Example: with ID 12
            // and profiles 3, 12 and 20, profile 12 is selected. With 12 absent, or no ID
            // remembered, profile 3 is selected. An empty list yields null.
            var SelectedProfile = (this.LastSelectedItemID.HasValue ? this.Items.SingleOrDefault(x => x.ID == this.LastSelectedItemID.Value) : null) ?? this.Items.FirstOrDefault();
            this.SelectedItem = SelectedProfile;
        }

        /// <summary>
        /// Resolved through GetService on every access. All CanExecute methods ask it whether the
        /// current user may run a given page command.
        /// </summary>
        internal IRightsguardResolverService PermissionService => this.GetService<IRightsguardResolverService>();

        #endregion Treeview-Daten

        #region Kommandos

        #region Elektionskommando

        /// <summary>
        /// Opens the edit dialog that matches the selected node's type. The string parameter is
        /// ignored.
        /// </summary>
        public RelayCommand<string> OpenSelectedItemCommand { get; set; }

        /// <summary>
        /// Blocks a null selection and nodes flagged IsDefault. As a result, built-in nodes cannot
        /// be opened for editing.
        /// </summary>
        private bool OpenSelectedItemCommandCanExecute(string Parameter)
        {
            return this.SelectedRibbonItem != null && !this.SelectedRibbonItem.IsDefault;
        }

        private void OpenSelectedItemCommandExecuted(string Parameter)
        {

            // Categories and groups are tested first. Any other node that is not a root is treated
            // as a command item. A selected root falls through and nothing happens.
            if (this.SelectedRibbonItem is RibbonCategory)
            {
                this.EditCategoryCommand.Execute(null);
            }

            else if (this.SelectedRibbonItem is RibbonGroup)
            {
                this.EditGroupCommand.Execute(null);
            }

            else if (this.SelectedRibbonItem is not RibbonConfigurationGroupViewModel)
            {
                this.EditItemCommand.Execute(null);
            }
        }

        #endregion

        #region Profilkommandos

        /// <summary>
        /// The string parameter selects the lifecycle action: EDIT, EDITEND, PUBLISH, UNPUBLISH,
        /// LOCK or UNLOCK. Any other string, or no selected profile, is never executable.
        /// </summary>
        public RelayCommand<string> ProfileActionCommand { get; set; }

        private bool ProfileActionCommandCanExecute(string Parameter)
        {
            if (this.SelectedItem == null)
                return false;

            // Cases that only `break` fall through to the final false, so a profile in the wrong
            // state always disables that action.
            switch (Parameter)
            {
                // Profil editieren
                case "EDIT":
                    if (EditableStates.Contains(this.SelectedItem.State))
                        return this.PermissionService.AllowCommand(RibbonConfigurationPage.EditProfileCommand);
                    break;

                // Editieren abschließen
                case "EDITEND":
                    // Allowed in either of two ways. One: the profile reports IsEditable and the
                    // user holds the edit permission. Two: the user carries one of the admin or
                    // support flags on ActUser and the profile is in Created or Edit; this branch
                    // does not consult the permission service.
                    return (this.SelectedItem.IsEditable && this.PermissionService.AllowCommand(RibbonConfigurationPage.EditProfileCommand)) ||
                        ((MainModule.ActUser.IsClientAdmin || MainModule.ActUser.IsGlobalAdmin || MainModule.ActUser.IsSeltaniaSupport) &&
                        EditingStates.Contains(this.SelectedItem.State));

                // Publizieren
                case "PUBLISH":
                    // Publishing works from Unpublished or while IsEditable is true. Both cases
                    // also require the edit permission.
                    return (this.SelectedItem.State == RibbonProfileState.Unpublished || this.SelectedItem.IsEditable) &&
                        this.PermissionService.AllowCommand(RibbonConfigurationPage.EditProfileCommand);

                // Zurückziehen
                case "UNPUBLISH":
                    // UNPUBLISH and LOCK have the same condition: the profile must be Published
                    // and the user must hold the edit permission.
                    if (this.SelectedItem.State == RibbonProfileState.Published)
                        return this.PermissionService.AllowCommand(RibbonConfigurationPage.EditProfileCommand);
                    break;

                // Sperren
                case "LOCK":
                    if (this.SelectedItem.State == RibbonProfileState.Published)
                        return this.PermissionService.AllowCommand(RibbonConfigurationPage.EditProfileCommand);
                    break;

                // Entsperren
                case "UNLOCK":
                    if (this.SelectedItem.State == RibbonProfileState.Locked)
                        return this.PermissionService.AllowCommand(RibbonConfigurationPage.EditProfileCommand);
                    break;
            }
            return false;
        }

        /// <summary>
        /// Each branch first calls the profile's state transition and continues only if it returns
        /// true. EDITEND and PUBLISH save through UpdateSelectedProfile, which also serializes the
        /// tree and stamps the change date and user. The other actions call UpdateProfileAsync with
        /// false, so only the new state is written and the change stamp stays as it was.
        /// </summary>
        private async void ProfileActionCommandExecuted(string Parameter)
        {
            switch (Parameter)
            {
                case "EDIT":
                    if (this.SelectedItem.StartEdit())
                    {
                        string text = "Die Bearbeitung des Profils ist jetzt möglich.<br/><br/>Beachten Sie, dass <u>kein anderer Benutzer</u> dieses Profil bearbeiten kann, bis Sie die Bearbeitung abgeschlossen haben.";
                        Msg.Show("Menüband-Konfiguration", "Profil bearbeiten", text);
                        // Writes the new edit state right away, without serializing the tree. The
                        // message shown just before tells the user that others cannot edit while
                        // this lasts.
                        await this.UpdateProfileAsync(this.SelectedItem, false);
                    }
                    break;

                case "EDITEND":
                    if (this.SelectedItem.EndEdit())
                    {
                        Msg.Show("Menüband-Konfiguration", "Bearbeitung abgeschlossen",
                            "Die Bearbeitung des Profils ist jetzt abgeschlossen.<br/><br/>Sie müssen das Profil veröffentlichen, wenn Sie den Benutzern zur Verfügung stehen soll.", MsgButtons.OK, MsgIcons.Information);
                        // The tree is serialized and saved together with the new state, so edits
                        // made during this editing session are persisted as the edit ends.
                        this.UpdateSelectedProfile();
                    }
                    break;

                case "PUBLISH":
                    if (this.SelectedItem.Publish())
                    {
                        Msg.Show("Menüband-Konfiguration", "Bereitstellung abgeschlossen",
                            "Die Bereitstellung des Profils wurde erfolgreich abgeschlossen. Das Profil kann nun verwendet werden.", MsgButtons.OK, MsgIcons.Information);
                        this.UpdateSelectedProfile();
                    }
                    break;

                case "UNPUBLISH":
                    if (this.SelectedItem.Unpublish())
                    {
                        Msg.Show("Menüband-Konfiguration", "Bereitstellung aufgehoben",
                            "Die Bereitstellung des Profils wurde erfolgreich aufgehoben. Das Profil kann nun bearbeitet werden und wird den Benutzern nicht mehr zur Auswahl angezeigt.", MsgButtons.OK, MsgIcons.Information);
                        await this.UpdateProfileAsync(this.SelectedItem, false);
                    }
                    break;

                case "LOCK":
                    if (this.SelectedItem.Lock())
                    {
                        Msg.Show("Menüband-Konfiguration", "Sperrung abgeschlossen",
                            "Die Sperrung des Profils wurde erfolgreich abgeschlossen. Die Seite kann nun nicht mehr verwendet werden.", MsgButtons.OK, MsgIcons.Information);
                        await this.UpdateProfileAsync(this.SelectedItem, false);
                    }
                    break;

                case "UNLOCK":
                    if (this.SelectedItem.Unlock())
                    {
                        Msg.Show("Menüband-Konfiguration", "Entsperrung abgeschlossen",
                            "Die Entsperrung des Profils wurde erfolgreich abgeschlossen. Das Profil kann nun bearbeitet werden. Sie wird den Benutzern derzeit nicht angezeigt.", MsgButtons.OK, MsgIcons.Information);
                        await this.UpdateProfileAsync(this.SelectedItem, false);
                    }
                    break;
            }
        }

        #endregion

        #region Vorschau

        public RelayCommand PreviewCommand { get; set; }

        /// <summary>
        /// False when nothing is selected, or when EditCategories is null or empty. After any
        /// selection, EditCategories holds both roots, so the preview is available whenever a
        /// profile is selected.
        /// </summary>
        private bool PreviewCommandCanExecute(object Parameter)
        {
            return this.SelectedItem?.EditCategories?.Any() ?? false;
        }

        private void PreviewCommandExecuted(object Parameter)
        {
            // Flattens the categories of both roots and keeps the visible ones. The query is
            // deferred, so each of the two uses below runs it again.
            var AllCategories = this.SelectedItem.EditCategories
                        .SelectMany(x => x.Categories)
                        .Where(x => x.IsVisible);
            // Splits the visible categories into ordinary ones and CustomPageRibbonCategory
            // instances. The preview view model receives them as two separate lists.
            var VM = new RibbonPreviewViewModel(AllCategories.Where(x => x is not CustomPageRibbonCategory).ToList(),
                AllCategories.OfType<CustomPageRibbonCategory>().ToList());

            // Shown modelessly as a tool window, so editing can continue while it is open. The
            // preview receives its category lists as they are at this moment.
            ThemedWindow Preview = new("Arbeitsbereich - Vorschau", 
                new RibbonPreviewControl() { DataContext = VM })
            { WindowKind = DevExpress.Xpf.Core.WindowKind.ToolWindow };
            Preview.Show();
        }

        #endregion

        #region Profil

        /// <summary>
        /// Inserts a new row and tries again for as long as the user picks Retry in the error
        /// prompt. Only after SaveChangesAsync succeeds is the row read back into the view model,
        /// added to Items and selected. It returns false once the user declines to retry.
        /// </summary>
        private async Task<bool> AddProfileAsync(RibbonProfileViewModel Item)
        {
            while (true)
            {
                try
                {
                    await using QlDataContext db = NewDataContext();
                    RibbonConfiguration DbItem = new RibbonConfiguration();
                    Item.LastSaveAppVersion = App.Settings.SoftwareVersion;
                    // A null description becomes an empty string before WriteValues copies it into
                    // the row.
                    Item.ProfileDescription ??= string.Empty;
                    Item.WriteValues(DbItem);
                    db.RibbonConfiguration.Add(DbItem);
                    await db.SaveChangesAsync();
                    // Reads the saved row back so the view model reflects what was stored. The
                    // logged ID below comes from this read.
                    Item.ReadValues(DbItem);
                    Item.OriginalItem = DbItem;
                    this.Items.Add(Item);
                    // This triggers the selection handlers. A previously selected profile in
                    // Created or Edit is saved, and the new profile's description is deserialized
                    // into the custom root.
                    this.SelectedItem = Item;
                    UIViewModelBase.Log.Info($"Ribbon-Profil hinzugefügt: ID {Item.ID}");
                    return true;
                }
                catch (Exception ex)
                {
                    // Every attempt opens a fresh context. Any exception is logged and shown with
                    // Retry and Cancel, and any answer other than Retry leaves the loop.
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel::AddProfileAsync-Exception: " + ex.Message);
                    var Message = "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.";
                    var Result = Msg.Show("Menüband konfigurieren", "Fehler beim Speichern", Message, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex);
                    if (Result != MsgResult.Retry)
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Fetches the row by ID and copies the view model into it. It saves only when HasChanges
        /// reports a difference, so an unchanged profile causes no write and keeps its change
        /// stamp.
        /// </summary>
        private async Task<bool> UpdateProfileAsync(RibbonProfileViewModel Item, bool SetChangedTechData = true)
        {
            while (true)
            {
                try
                {
                    await using QlDataContext db = NewDataContext();
                    // Single throws when no row has this ID. The exception lands in the catch
                    // block and the retry prompt below.
                    var DbItem = db.RibbonConfiguration.Single(b => b.ID == Item.ID);
                    Item.LastSaveAppVersion = App.Settings.SoftwareVersion;
                    Item.WriteValues(DbItem);
                    if (db.HasChanges(true))
                    {
                        // The lifecycle actions pass false, so their state changes leave
                        // GeaendertDatum and GeaendertUser as they were.
                        if (SetChangedTechData)
                        {
                            DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                            DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        }

                        await db.SaveChangesAsync();

                        UIViewModelBase.Log.Info($"Ribbon-Profil aktualisiert: ID {Item.ID}");
                        Item.ReadValues(DbItem);
                        Item.OriginalItem = DbItem;
                    }
                    // Returns true also when nothing differed and nothing was written.
                    return true;
                }
                catch (Exception ex)
                {
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel::UpdateProfileAsync-Exception: " + ex.Message);
                    var Message = "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.";
                    var Result = Msg.Show("Menüband konfigurieren", "Fehler beim Speichern", Message, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex);
                    if (Result != MsgResult.Retry)
                        break;
                }
            }
            return false;

        }

        public RelayCommand AddProfileCommand { get; set; }

        private bool AddProfileCommandCanExecute(object Parameter)
        {
            return this.PermissionService.AllowCommand(RibbonConfigurationPage.AddProfileCommand);
        }

        private void AddProfileCommandExecuted(object Parameter)
        {
            this.AddProfileByDialog(null);
        }

        /// <summary>
        /// Shared by new and duplicated profiles. A brand-new profile starts with the current
        /// user's acronym in TechDaten and a fixed default colour. A closed dialog, Cancel or any
        /// other result ends the method without saving.
        /// </summary>
        private async void AddProfileByDialog(RibbonProfileViewModel NewDuplicatedItem = null)
        {
            RibbonProfileViewModel NewItem;
            if (NewDuplicatedItem == null)
            {
                NewItem = new RibbonProfileViewModel
                {
                    TechDaten = new TechDatenType { GeaendertUser = MainModule.ActUser.Acronym },
                    Color = Raldero.Components.Media.ColorHelper.ColorFromHex("#FF92CBEE")
                };
            }
            else
            {
                NewItem = NewDuplicatedItem;
            }

            // Both new and duplicated profiles use the same profile edit dialog and the same edit
            // view model type.
            var Dialog = this.GetDialogService("RibbonProfileEditDialog");
            var EditItem = new RibbonProfileEditViewModel(NewItem);
            while (true)
            {
                var Result = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Neues Profil", EditItem);
                if (Result == null)
                    break;
                switch ((MessageResult)Result.Id)
                {
                    case MessageResult.OK:
                        // If the dialog's view model set ApplyFilterAction, it runs before the
                        // profile is saved.
                        EditItem.ApplyFilterAction?.Invoke();
                        if (await this.AddProfileAsync(NewItem))
                            return;
                        // A failed save whose retry prompt was declined breaks out of the switch
                        // only. The loop then reopens the dialog with the values already entered.
                        break;
                    case MessageResult.Cancel:
                    default:
                        return;
                }
            }

        }

        public RelayCommand EditProfileCommand { get; set; }

        private bool EditProfileCommandCanExecute(object Parameter)
        {
            return (this.SelectedItem != null) && EditingStates.Contains(this.SelectedItem.State) && this.PermissionService.AllowCommand(RibbonConfigurationPage.EditProfileCommand);
        }

        private void EditProfileCommandExecuted(object Parameter)
        {
            this.EditProfileByDialog();
        }

        /// <summary>
        /// The same profile instance is edited in the dialog, so Cancel has to restore its original
        /// values. A null Result, as when the dialog is closed, is treated like Cancel.
        /// </summary>
        private async void EditProfileByDialog()
        {
            var Dialog = this.GetDialogService("RibbonProfileEditDialog");
            var EditItem = new RibbonProfileEditViewModel(this.SelectedItem);
            while (true)
            {
                var Result = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Profil bearbeiten", EditItem);
                if (Result == null)
                {
                    this.SelectedItem.RestoreOriginalValues();
                    return;
                }
                switch ((MessageResult)Result.Id)
                {
                    case MessageResult.OK:
                        EditItem.ApplyFilterAction?.Invoke();
                        // This save stamps the change date and user. When it fails and the retry
                        // prompt is declined, the dialog opens again with the edited values still
                        // in place.
                        if (await this.UpdateProfileAsync(this.SelectedItem))
                            return;
                        break;
                    case MessageResult.Cancel:
                        this.SelectedItem.RestoreOriginalValues();
                        return;
                    default:
                        return;
                }
            }

        }

        public RelayCommand DuplicateProfileCommand { get; set; }
        private bool DuplicateProfileCommandCanExecute(object Parameter)
        {
            return (this.SelectedItem != null) && this.PermissionService.AllowCommand(RibbonConfigurationPage.DuplicateProfileCommand);
        }

        /// <summary>
        /// Copies name, description (the serialized tree), client, formula and version into a fresh
        /// view model with new TechDaten. ID, state and colour are not copied. The copy reaches the
        /// database only when the add dialog is confirmed.
        /// </summary>
        private void DuplicateProfileCommandExecuted(object Parameter)
        {
            var Duplicated = new RibbonProfileViewModel
            {
                TechDaten = new TechDatenType(),
                AvailableFormula = this.SelectedItem.AvailableFormula,
                MandantID = this.SelectedItem.MandantID,
                LastSaveAppVersion = this.SelectedItem.LastSaveAppVersion,
                Name = this.SelectedItem.Name,
                ProfileDescription = this.SelectedItem.ProfileDescription

            };

            this.AddProfileByDialog(Duplicated);
        }

        public RelayCommand DeleteProfileCommand { get; set; }
        private bool DeleteProfileCommandCanExecute(object Parameter)
        {
            return (this.SelectedItem != null) && EditingStates.Contains(this.SelectedItem.State) && this.PermissionService.AllowCommand(RibbonConfigurationPage.DelProfileCommand);
        }

        private void DeleteProfileCommandExecuted(object Parameter)
        {
            this.DeleteProfileByDialog();
        }

        /// <summary>
        /// Deletion is soft. It sets the deleted flag, date and user on the profile's TechDaten and
        /// saves them through UpdateProfileAsync. LoadDataAsync filters such rows out on the next
        /// load. No is the preselected answer.
        /// </summary>
        private async void DeleteProfileByDialog()
        {
            if (Msg.Show("Löschen bestätigen", "Wirklich löschen?", "Soll das Profil \"" + this.SelectedItem.Name + "\" wirklich gelöscht werden?",
                MsgButtons.YesNo, MsgIcons.Question, MsgResult.DefaultButton2) == MsgResult.Yes)
            {
                // The profile's own TechDaten object is changed in place, not a copy, so the flags
                // are already set on the view model before the save runs.
                var TechDaten = this.SelectedItem.TechDaten;
                TechDaten.Geloescht = true;
                TechDaten.GeloeschtDatum = DateTime.Now;
                TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;

                if (await this.UpdateProfileAsync(this.SelectedItem))
                {
                    UIViewModelBase.Log.Info($"Ribbon-Profil gelöscht: ID {this.SelectedItem.ID}");
                    this.Items.Remove(this.SelectedItem);
                    // Selects the first remaining profile, or null when none is left. Deleting
                    // requires Created or Edit, so the setter's change handler saves the removed
                    // profile once more before switching.
                    this.SelectedItem = this.Items.FirstOrDefault();
                }
            }
        }
        #endregion

        #region Registerkarten

        public RelayCommand AddCategoryCommand { get; set; }
        /// <summary>
        /// Allowed on the custom root, where the new category is appended, or on a category, where
        /// it is inserted right after it. Default nodes are excluded.
        /// </summary>
        private bool AddCategoryCommandCanExecute(object Parameter)
        {
            return (this.SelectedRibbonItem is not null) && !this.SelectedRibbonItem.IsDefault
                && (this.SelectedRibbonItem is RibbonConfigurationGroupViewModel or RibbonCategory) && this.PermissionService.AllowCommand(RibbonConfigurationPage.AddCategoryCommand);
        }

        private void AddCategoryCommandExecuted(object Parameter)
        {
            this.AddCategoryByDialog();
        }

        private async void AddCategoryByDialog()
        {
            RibbonCategory NewItem = new();
            var Dialog = this.GetDialogService("RibbonCategoryEditDialog");
            // The edit view model receives every category of both roots. AddCategoryAsync copies
            // the groups of whichever one the user picks as SelectedTemplateCategory.
            var EditItem = new RibbonCategoryEditViewModel(NewItem, this.SelectedItem.EditCategories.SelectMany(x => x.Categories));

            while (true)
            {
                var Result = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Neue Registerkarte", EditItem);
                if (Result == null)
                    break;
                switch ((MessageResult)Result.Id)
                {
                    case MessageResult.OK:
                        // Captions are compared exactly and ordinally, and only against custom
                        // categories. A caption equal to a default category's caption is accepted.
                        if (this.CustomRibbonGroup.Categories.Any(x => x.Caption == EditItem.Category.Caption))
                        {
                            Msg.Show("Registerkarte hinzufügen", "Bezeichnung bereits vorhanden",
                                "Die Registerkarte kann nicht gespeichert werden, da die Bezeichnung bereits vorhanden ist.<br/><br/>" +
                                "Brechen Sie Vorgang ab oder korrigieren Sie Ihre Eingabe.",
                                MsgButtons.OK, MsgIcons.None, MsgResult.OK);
                        }
                        else
                        {
                            EditItem.ApplyFilterAction?.Invoke();
                            if (await this.AddCategoryAsync(EditItem))
                                return;
                        }
                        break;
                    case MessageResult.Cancel:
                    default:
                        return;
                }
            }

        }

        private async Task<bool> AddCategoryAsync(RibbonCategoryEditViewModel Item)
        {
            // With the root selected, it is the destination. With a category selected,
            // FindParentRibbonItem returns the custom root.
            var DestinationGroup = (this.SelectedRibbonItem is RibbonConfigurationGroupViewModel) ? (RibbonConfigurationGroupViewModel)this.SelectedRibbonItem :
                this.FindParentRibbonItem<RibbonConfigurationGroupViewModel>(this.SelectedRibbonItem);
            // The template's groups pass through CopyItems before they are added to the new
            // category.
            if (Item.SelectedTemplateCategory != null)
            {
                foreach (RibbonGroup RibbonItem in RibbonConfigurationManager.CopyItems(Item.SelectedTemplateCategory.Groups))
                {
                    Item.Category.Groups.Add(RibbonItem);
                }
            }
            // Inserts right after the selected category, or at the end when the root is selected.
            // The insert happens before the save attempts and stays in the tree when the retry
            // prompt is declined.
            this.InsertItems<RibbonCategory>(this.SelectedRibbonItem as RibbonCategory, [Item.Category], DestinationGroup.Categories); do
            {
                // SaveData runs inside Task.Run and marshals its own work back to the UI thread.
                // Its result decides between selecting the new node and showing the retry prompt.
                if (await Task.Run(() => this.SaveData(null)))
                {
                    this.SelectedRibbonItem = Item.Category;
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel Registerkarte hinzugefügt: Caption " + Item.Category.Caption);
                    return true;
                }
                else
                {
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel AddCategoryAsync: SaveData failed");
                    var Message = "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.";
                    if (Msg.Show("Menüband konfigurieren", "Fehler beim Speichern", Message,
                        MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, null) != MsgResult.Retry)
                        break;
                }
            }
            while (true);
            return false;
        }

        public RelayCommand EditCategoryCommand { get; set; }

        private bool EditCategoryCommandCanExecute(object Parameter)
        {
            // Only a non-default category qualifies. Roots, groups and command items are all
            // rejected.
            return (this.SelectedRibbonItem is not null)
                && !this.SelectedRibbonItem.IsDefault
                && this.SelectedRibbonItem is not RibbonConfigurationGroupViewModel
                && this.SelectedRibbonItem is RibbonCategory
                && this.PermissionService.AllowCommand(RibbonConfigurationPage.EditCategoryCommand);
        }

        private void EditCategoryCommandExecuted(object Parameter)
        {
            this.EditCategoryByDialog();
        }

        private async void EditCategoryByDialog()
        {
            // The category is edited in place. On Cancel, or when the dialog is closed,
            // RestoreValues puts back the values the edit view model kept.
            RibbonCategory SelectedCategory = (RibbonCategory)this.SelectedRibbonItem;
            var Dialog = this.GetDialogService("RibbonCategoryEditDialog");
            var EditItem = new RibbonCategoryEditViewModel(SelectedCategory);

            while (true)
            {
                var Result = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Registerkarte bearbeiten", EditItem);
                if (Result == null)
                {
                    EditItem.RestoreValues();
                    return;
                }
                switch ((MessageResult)Result.Id)
                {
                    case MessageResult.OK:
                        // The duplicate check skips the edited category by reference. Keeping its
                        // own caption therefore does not count as a clash.
                        if (this.CustomRibbonGroup.Categories.Any(x => x != EditItem.Category && x.Caption == EditItem.Category.Caption))
                        {
                            Msg.Show("Registerkarte bearbeiten", "Bezeichnung bereits vorhanden",
                                "Die Registerkarte kann nicht gespeichert werden, da die Bezeichnung bereits vorhanden ist.<br/><br/>" +
                                "Brechen Sie Vorgang ab oder korrigieren Sie Ihre Eingabe.",
                                MsgButtons.OK, MsgIcons.None, MsgResult.OK);
                        }
                        else
                        {
                            EditItem.ApplyFilterAction?.Invoke();
                            if (await this.UpdateCategoryAsync(SelectedCategory))
                                return;
                        }
                        break;
                    case MessageResult.Cancel:
                        EditItem.RestoreValues();
                        return;
                    default:
                        return;
                }
            }

        }

        /// <summary>
        /// The dialog already changed the category instance, so nothing in the tree needs updating
        /// here. This only saves the whole profile through SaveData, with a retry prompt while
        /// SaveData returns false.
        /// </summary>
        private async Task<bool> UpdateCategoryAsync(RibbonCategory Item)
        {
            do
            {
                if (await Task.Run(() => this.SaveData(null)))
                {
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel Registerkarte aktualisiert: Caption " + Item.Caption);
                    return true;
                }
                else
                {
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel UpdateCategoryAsync: SaveData failed");
                    var Message = "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.";
                    if (Msg.Show("Menüband konfigurieren", "Fehler beim Speichern", Message,
                        MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, null) != MsgResult.Retry)
                        break;
                }
            }
            while (true);
            return false;
        }

        public RelayCommand DeleteCategoryCommand { get; set; }
        private bool DeleteCategoryCommandCanExecute(object Parameter)
        {
            return (this.SelectedRibbonItem is not null)
                && !this.SelectedRibbonItem.IsDefault
                && this.SelectedRibbonItem is not RibbonConfigurationGroupViewModel
                && this.SelectedRibbonItem is RibbonCategory
                && this.PermissionService.AllowCommand(RibbonConfigurationPage.DelCategoryCommand);
        }

        private void DeleteCategoryCommandExecuted(object Parameter)
        {
            this.RemoveCategoryByDialog();
        }

        /// <summary>
        /// Removes the category, with all its groups, from the custom root in memory only. The
        /// removal reaches the database with the next save of the profile.
        /// </summary>
        private void RemoveCategoryByDialog()
        {
            RibbonCategory DestinationCategory = (RibbonCategory)this.SelectedRibbonItem;
            // For a category, FindParentRibbonItem always yields the custom root.
            RibbonConfigurationGroupViewModel ParentItem = this.FindParentRibbonItem<RibbonConfigurationGroupViewModel>(DestinationCategory);

            if (Msg.Show("Registerkarte löschen", "Wirklich löschen?",
                $"Soll die Registerkarte \"{DestinationCategory.Caption}\" wirklich gelöscht werden?" +
                "<br/><br/>Es werden alle Gruppen, die zu dieser Registerkarte gehören ebenfalls gelöscht.",
                MsgButtons.YesNo, MsgIcons.Question, MsgResult.DefaultButton2) == MsgResult.Yes)
            {
                // The removal happens only after Yes. No is the preselected answer.
                ParentItem.Categories.Remove(DestinationCategory);
                UIViewModelBase.Log.Info("Registerkarte gelöscht: Caption " + DestinationCategory.Caption);
            }
        }

        #endregion

        #region Gruppe

        public RelayCommand AddGroupCommand { get; set; }
        private bool AddGroupCommandCanExecute(object Parameter)
        {
            // Allowed on a category, where the new group is appended, or on a group, where it is
            // inserted right after that group in its category.
            return (this.SelectedRibbonItem is not null) && !this.SelectedRibbonItem.IsDefault
                && (this.SelectedRibbonItem is RibbonCategory or RibbonGroup) && this.PermissionService.AllowCommand(RibbonConfigurationPage.AddGroupCommand);
        }

        private void AddGroupCommandExecuted(object Parameter)
        {
            this.AddGroupByDialog();
        }

        private async void AddGroupByDialog()
        {
            RibbonGroup GroupItem = new();
            var Dialog = this.GetDialogService("RibbonGroupEditDialog");
            // Builds one template entry for every group of every category in both roots, pairing
            // each group with the category it belongs to.
            var TemplateGroups = this.SelectedItem.EditCategories.SelectMany(x => x.Categories).SelectMany(c => c.Groups, (c, g) => new TemplateGroupViewModel(c, g));

            var EditItem = new RibbonGroupEditViewModel(GroupItem, TemplateGroups);

            while (true)
            {
                var Result = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Neue Gruppe", EditItem);
                if (Result == null)
                    break;
                switch ((MessageResult)Result.Id)
                {
                    case MessageResult.OK:
                        EditItem.ApplyFilterAction?.Invoke();
                        if (await this.AddGroupAsync(EditItem))
                            return;
                        break;
                    case MessageResult.Cancel:
                    default:
                        return;
                }
            }

        }

        /// <summary>
        /// Finds the target category, converts the group to the class its SpecialFunction requires,
        /// adds template commands, inserts it and then saves the profile.
        /// </summary>
        private async Task<bool> AddGroupAsync(RibbonGroupEditViewModel Item)
        {
            var DestinationCategory = (this.SelectedRibbonItem is RibbonCategory) ? (RibbonCategory)this.SelectedRibbonItem :
                this.FindParentRibbonItem<RibbonCategory>(this.SelectedRibbonItem);
            var NewGroup = Item.Group;
            // The group may be replaced by an instance of another class, so Item.Group is
            // reassigned. The code below must use Item.Group rather than the original object.
            this.ApplyGroupSpecialFunction(ref NewGroup);
            Item.Group = NewGroup;
            // The template group's commands pass through CopyItems before they are added to the
            // new group.
            if (Item.SelectedTemplateGroup != null)
            {
                foreach (RibbonItemBase RibbonItem in RibbonConfigurationManager.CopyItems(Item.SelectedTemplateGroup.Commands))
                {
                    Item.Group.Commands.Add(RibbonItem);
                }
            }

            // With a group selected, the new group follows it in the parent category. With a
            // category selected the anchor is null and the group is appended. Like categories, the
            // insert stays when the save is abandoned.
            this.InsertItems<RibbonGroup>(this.SelectedRibbonItem as RibbonGroup, [Item.Group], DestinationCategory.Groups); do
            {
                if (await Task.Run(() => this.SaveData(null)))
                {
                    this.SelectedRibbonItem = Item.Group;
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel Gruppe hinzugefügt: Caption " + Item.Group.Caption);
                    return true;
                }
                else
                {
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel AddGroupAsync: SaveData failed");
                    var Message = "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.";
                    if (Msg.Show("Menüband konfigurieren", "Fehler beim Speichern", Message,
                        MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, null) != MsgResult.Retry)
                        break;
                }
            }
            while (true);
            return false;
        }

        /// <summary>
        /// Maps SpecialFunction to a group class. ActualOrderPane, ActualPersonPane and
        /// OnlineLibraries each get their dedicated class. Any other value gets a plain
        /// RibbonGroup, so turning a special group back to normal converts it as well.
        /// </summary>
        private void ApplyGroupSpecialFunction(ref RibbonGroup Group)
        {
            switch (Group.SpecialFunction)
            {
                case RibbonSpecialGroupFunction.ActualOrderPane:
                    Group = this.ChangeGroupType<RibbonActualOrderGroup>(Group);
                    break;
                case RibbonSpecialGroupFunction.ActualPersonPane:
                    Group = this.ChangeGroupType<RibbonActualPersonGroup>(Group);
                    break;
                case RibbonSpecialGroupFunction.OnlineLibraries:
                    Group = this.ChangeGroupType<RibbonOnlineLibrariesGroup>(Group);
                    break;
                default:
                    Group = this.ChangeGroupType<RibbonGroup>(Group);
                    break;
            }
        }

        private RibbonGroup ChangeGroupType<T>(RibbonGroup Group) where T : RibbonGroup
        {
            // Compares exact types, not `is`. Example: a RibbonActualOrderGroup asked to become
            // RibbonGroup has a different GetType than typeof(RibbonGroup), so it is converted
            // through As rather than kept.
            return Group.GetType() == typeof(T) ? Group : Group.As<T, RibbonGroup>();
        }

        public RelayCommand EditGroupCommand { get; set; }

        private bool EditGroupCommandCanExecute(object Parameter)
        {
            return (this.SelectedRibbonItem is not null)
                && !this.SelectedRibbonItem.IsDefault
                && this.SelectedRibbonItem is not RibbonCategory
                && this.SelectedRibbonItem is RibbonGroup
                && this.PermissionService.AllowCommand(RibbonConfigurationPage.EditGroupCommand);
        }

        private void EditGroupCommandExecuted(object Parameter)
        {
            this.EditGroupByDialog();
        }

        private async void EditGroupByDialog()
        {
            var Dialog = this.GetDialogService("RibbonGroupEditDialog");
            var EditItem = new RibbonGroupEditViewModel((RibbonGroup)this.SelectedRibbonItem);
            while (true)
            {
                var Result = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Gruppe bearbeiten", EditItem);
                if (Result == null)
                    break;
                switch ((MessageResult)Result.Id)
                {
                    case MessageResult.OK:
                        EditItem.ApplyFilterAction?.Invoke();
                        if (await this.UpdateGroupAsync((RibbonGroup)this.SelectedRibbonItem))
                            return;
                        break;
                    case MessageResult.Cancel:
                    default:
                        return;
                }
            }

        }

        private async Task<bool> UpdateGroupAsync(RibbonGroup Item)
        {
            // The parent lookup and the index use the selected node, which is the same instance
            // the dialog edited.
            var ParentCategory = this.FindParentRibbonItem<RibbonCategory>(this.SelectedRibbonItem);
            // The index is taken before any conversion, so the slot of the original group is known
            // even if a new instance replaces it.
            var index = ParentCategory.Groups.IndexOf((RibbonGroup)this.SelectedRibbonItem);
            this.ApplyGroupSpecialFunction(ref Item);
            // Writes the possibly converted instance back into the same slot. Example: a group at
            // index 2 switched to ActualPersonPane is replaced at index 2 by a
            // RibbonActualPersonGroup. SelectedRibbonItem keeps pointing to the old instance.
            ParentCategory.Groups[index] = Item;

            do
            {
                if (await Task.Run(() => this.SaveData(null)))
                {
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel Gruppe aktualisiert: Caption " + Item.Caption);
                    return true;
                }
                else
                {
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel UpdateGroupAsync: SaveData failed");
                    var Message = "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.";
                    if (Msg.Show("Menüband konfigurieren", "Fehler beim Speichern", Message,
                        MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, null) != MsgResult.Retry)
                        break;
                }
            }
            while (true);
            return false;
        }

        public RelayCommand DeleteGroupCommand { get; set; }
        private bool DeleteGroupCommandCanExecute(object Parameter)
        {
            return (this.SelectedRibbonItem is not null) && !this.SelectedRibbonItem.IsDefault && this.SelectedRibbonItem is not RibbonCategory && 
                (this.SelectedRibbonItem is RibbonGroup) && this.PermissionService.AllowCommand(RibbonConfigurationPage.DelGroupCommand);
        }

        private void DeleteGroupCommandExecuted(object Parameter)
        {
            this.RemoveGroupByDialog();
        }

        /// <summary>
        /// Removes the group and its command items from the parent category in memory only. The
        /// next save of the profile persists the removal.
        /// </summary>
        private void RemoveGroupByDialog()
        {
            RibbonGroup DestinationGroup = (RibbonGroup)this.SelectedRibbonItem;
            RibbonCategory ParentItem = this.FindParentRibbonItem<RibbonCategory>(DestinationGroup);

            if (Msg.Show("Gruppe löschen", "Wirklich löschen?",
                $"Soll die Gruppe \"{DestinationGroup.Caption}\" wirklich gelöscht werden?" +
                "<br/><br/>Es werden alle Programmebreiche, die zu dieser Gruppe gehören ebenfalls gelöscht.",
                MsgButtons.YesNo, MsgIcons.Question, MsgResult.DefaultButton2) == MsgResult.Yes)
            {
                // The removal happens only after Yes. No is the preselected answer.
                ParentItem.Groups.Remove(DestinationGroup);
                UIViewModelBase.Log.Info("Gruppe gelöscht: Caption " + DestinationGroup.Caption);
            }
        }

        #endregion

        #region Programmbereich

        public RelayCommand AddItemCommand { get; set; }
        private bool AddItemCommandCanExecute(object Parameter)
        {
            // Allowed on a group or on a command item. Roots, categories and default nodes are
            // excluded.
            return (this.SelectedRibbonItem is not null) && !this.SelectedRibbonItem.IsDefault && this.SelectedRibbonItem is not RibbonConfigurationGroupViewModel && 
                this.SelectedRibbonItem is not RibbonCategory && this.PermissionService.AllowCommand(RibbonConfigurationPage.AddCommandItemCommand);
        }

        /// <summary>
        /// Opens the picker with all available commands. Without a parameter, only the first picked
        /// command is copied and opened in the edit dialog, which saves on OK. With DIRECT, every
        /// picked command is copied and inserted without a dialog and without saving. Any other
        /// parameter does nothing.
        /// </summary>
        private void AddItemCommandExecuted(object Parameter)
        {
            var Dialog = this.GetDialogService("RibbonSelectViewDialog");
            // A selected group is its own target. For a selected item, the holder found by
            // FindParentRibbonItem can be a group, a split command or a sub command.
            var DestinationGroup = this.SelectedRibbonItem as RibbonGroup ?? this.FindParentRibbonItem<ICommandHolder>(this.SelectedRibbonItem);

            var VM = new RibbonItemSelectViewModel(this.Manager.AvailableRibbonCommands.Select(x => x.Value).ToList());
            // Binds the OK button to the picker's SelectCommand before the dialog opens.
            this.OkRibbonItemDialogCommand.Command = VM.SelectCommand;
            var Result = Dialog.ShowDialog(new[] { this.OkRibbonItemDialogCommand, CancelDialogCommand }, "Elemente auswählen", VM);
            if (Result != null && (MessageResult)Result.Id == MessageResult.OK)
            {
                if (Parameter == null)
                {
                    // VM.SelectedItems must hold at least one entry, or First throws. The copy,
                    // not the catalogue entry, is what gets edited and inserted.
                    var NewItem = RibbonConfigurationManager.CopyItems([ VM.SelectedItems.First() ]).Single();
                    this.AddItemByDialog(NewItem, DestinationGroup);
                }
                else if (Parameter.ToString() == "DIRECT")
                {
                    var NewItems = RibbonConfigurationManager.CopyItems(VM.SelectedItems);
                    // With a group selected, IndexOf finds no anchor in its Commands and returns
                    // -1. The batch therefore starts at index 0, in picked order. With a command
                    // selected, the batch follows that command.
                    this.InsertItems(this.SelectedRibbonItem, NewItems, DestinationGroup.Commands);
                }
            }
        }

        private async void AddItemByDialog(RibbonItemBase NewItem, ICommandHolder DestinationGroup)
        {
            var Dialog = this.GetDialogService("RibbonItemEditDialog");
            var EditItem = new RibbonCommandEditViewModel(NewItem);
            while (true)
            {
                var Result = Dialog.ShowDialog([OkDialogCommand, CancelDialogCommand],
                    "Programmbereich hinzufügen", EditItem);
                if (Result == null)
                    break;
                switch ((MessageResult)Result.Id)
                {
                    case MessageResult.OK:
                        EditItem.ApplyFilterAction?.Invoke();
                        if (await this.AddItemAsync(NewItem, DestinationGroup))
                            return;
                        break;
                    case MessageResult.Cancel:
                    default:
                        return;
                }
            }

        }

        private async Task<bool> AddItemAsync(RibbonItemBase Item, ICommandHolder DestinationGroup)
        {
            // Inserts with the same anchor rules as the DIRECT path, then saves the profile and
            // selects the new item on success. The insert stays when the retry prompt is declined.
            this.InsertItems(this.SelectedRibbonItem, [Item], DestinationGroup.Commands); do
            {
                if (await Task.Run(() => this.SaveData(null)))
                {
                    this.SelectedRibbonItem = Item;
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel Programmbereich hinzugefügt: Caption " + Item.Caption);
                    return true;
                }
                else
                {
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel AddItemAsync: SaveData failed");
                    var Message = "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.";
                    if (Msg.Show("Menüband konfigurieren", "Fehler beim Speichern", Message,
                        MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, null) != MsgResult.Retry)
                        break;
                }
            }
            while (true);
            return false;
        }

        public RelayCommand EditItemCommand { get; set; }

        private bool EditItemCommandCanExecute(object Parameter)
        {
            var x = (this.SelectedRibbonItem is not null)
                && !this.SelectedRibbonItem.IsDefault
                && this.SelectedRibbonItem is not RibbonConfigurationGroupViewModel
                && this.SelectedRibbonItem is not RibbonCategory
                && this.SelectedRibbonItem is not RibbonGroup
                && this.PermissionService.AllowCommand(RibbonConfigurationPage.EditCommandItemCommand);
            return x;
        }

        private void EditItemCommandExecuted(object Parameter)
        {
            this.EditItemByDialog();
        }

        private async void EditItemByDialog()
        {
            var Dialog = this.GetDialogService("RibbonItemEditDialog");
            // The selected item is edited in place, so UpdateItemAsync only has to save the
            // profile.
            var EditItem = new RibbonCommandEditViewModel(this.SelectedRibbonItem);
            while (true)
            {
                var Result = Dialog.ShowDialog([OkDialogCommand, CancelDialogCommand],
                    "Programmbereich bearbeiten", EditItem);
                if (Result == null)
                    break;
                switch ((MessageResult)Result.Id)
                {
                    case MessageResult.OK:
                        EditItem.ApplyFilterAction?.Invoke();
                        if (await this.UpdateItemAsync(this.SelectedRibbonItem))
                            return;
                        break;
                    case MessageResult.Cancel:
                    default:
                        return;
                }
            }

        }

        /// <summary>
        /// Saves the whole profile through SaveData and prompts for a retry while it returns false.
        /// The item itself was already changed by the dialog.
        /// </summary>
        private async Task<bool> UpdateItemAsync(RibbonItemBase Item)
        {
            do
            {
                if (await Task.Run(() => this.SaveData(null)))
                {
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel Programmbereich aktualisiert: Caption " + Item.Caption);
                    return true;
                }
                else
                {
                    UIViewModelBase.Log.Info("RibbonConfigurationViewModel UpdateItemAsync: SaveData failed");
                    var Message = "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.";
                    if (Msg.Show("Menüband konfigurieren", "Fehler beim Speichern", Message,
                        MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, null) != MsgResult.Retry)
                        break;
                }
            }
            while (true);
            return false;
        }

        public RelayCommand DeleteItemCommand { get; set; }
        private bool DeleteItemCommandCanExecute(object Parameter)
        {

            var x = (this.SelectedRibbonItem is not null)
                && !this.SelectedRibbonItem.IsDefault
                && this.SelectedRibbonItem is not RibbonConfigurationGroupViewModel
                && this.SelectedRibbonItem is not RibbonCategory
                && this.SelectedRibbonItem is not RibbonGroup
                && this.PermissionService.AllowCommand(RibbonConfigurationPage.DelCommandItemCommand);
            return x;
        }

        private void DeleteItemCommandExecuted(object Parameter)
        {
            this.RemoveCommandByDialog();
        }

        private void RemoveCommandByDialog()
        {
            var DestinationItem = this.SelectedRibbonItem;
            // Finds the group, split command or sub command that holds the item. The search covers
            // the custom root only.
            var ParentItem = this.FindParentRibbonItem<ICommandHolder>(DestinationItem);
            // Null means no holder was found in the custom root, or the node type is not handled.
            // A message is shown instead of deleting anything.
            if (ParentItem == null)
            {
                Msg.Show("Arbeitsbereichkonfigurator", "Vorgang nicht möglich",
                    "Dieser Vorgang ist nicht vorgesehen.<br/><br/>Die Ausführung wird unterbrochen.");
                return;
            }
            if (Msg.Show("Programmbereich löschen", "Wirklich löschen?", "Soll der Programmbereich \"" + DestinationItem.Caption + "\" wirklich gelöscht werden?",
                MsgButtons.YesNo, MsgIcons.Question, MsgResult.DefaultButton2) == MsgResult.Yes)
            {
                ParentItem.Commands.Remove(DestinationItem);
                UIViewModelBase.Log.Info("Programmbereich gelöscht: Caption " + DestinationItem.Caption);
            }
        }

        #endregion

        #endregion

        #region private Hilfsmethode

        /// <summary>
        /// Refills the shared custom root from the selected profile's stored description, showing
        /// busy text while it deserializes.
        /// </summary>
        private async void StartDeserializeSelectedProfile()
        {
            // Cleared before the check below, so a profile with an empty description shows no
            // custom categories. In that case the default visibilities are not reapplied and keep
            // the values of the previously shown profile.
            this.CustomRibbonGroup.Categories.Clear();

            // Deserialization and applying its results run only when a description is present.
            if (!string.IsNullOrEmpty(this.SelectedItem.ProfileDescription))
            {
                this.SetBusy("Profil wird geladen...");
                var ProfileDescription = await RibbonConfigurationManager.DeserializeProfileAsync(this.SelectedItem.Name, this.SelectedItem.ProfileDescription);
                this.ApplySelectedProfileDescription(ProfileDescription);

                this.ClearBusy();
            }
        }

        /// <summary>
        /// Adds the deserialized categories to the custom root and replaces each group's Commands
        /// with the result of Manager.ApplyCommandDetails. It then copies stored visibility flags
        /// onto the matching default categories.
        /// </summary>
        private void ApplySelectedProfileDescription(ProfileDescription ProfileDescription)
        {
            foreach (var item in ProfileDescription.Categories)
                this.CustomRibbonGroup.Categories.Add(item);
            foreach (var category in this.CustomRibbonGroup.Categories)
            {
                foreach (var group in category.Groups)
                    group.Commands = this.Manager.ApplyCommandDetails(group.Commands);
            }
            // Default categories that have no stored entry keep their current IsVisible value.
            foreach (var Item in ProfileDescription.DefaultCategoryVisibilities)
            {
                // Matches by exact caption. A stored entry with no match is ignored.
                // SingleOrDefault throws if two default categories share a caption.
                var Category = DefaultRibbonGroup.Categories.SingleOrDefault(x => x.Caption == Item.Caption);
                if (Category != null)
                {
                    Category.IsVisible = Item.IsVisible;
                }
            }
        }

        /// <summary>
        /// The inverse of ApplySelectedProfileDescription. It captures the custom root's Categories
        /// collection plus one caption and visibility pair for every default category. Example:
        /// defaults A visible and B hidden give the entries {A, true} and {B, false}.
        /// </summary>
        internal void SerializeSelectedProfile()
        {
            var CategoryDescription = new ProfileDescription
            {
                Categories = this.CustomRibbonGroup.Categories,
                DefaultCategoryVisibilities = this.DefaultRibbonGroup.Categories.Select(x => new DefaultCategory
                { Caption = x.Caption, IsVisible = x.IsVisible }).ToArray()
            };

            // The profile's Name is passed with the description. The serialized result becomes the
            // text that UpdateProfileAsync writes to the row.
            this.SelectedItem.ProfileDescription = RibbonConfigurationManager.SerializeProfileDescription(this.SelectedItem.Name, CategoryDescription);
        }

        /// <summary>
        /// Searches only the custom root. For command-like items it looks for a containing group
        /// first, then a split command, then a sub command. Groups map to their category,
        /// categories to the custom root, and a root to itself. Other types return default.
        /// </summary>
        private T FindParentRibbonItem<T>(RibbonItemBase RibbonItem)
        {
            if (RibbonItem is RibbonCommand or RibbonStaticItem or CustomPageRibbonCommand)
            {
                var Result = this.CustomRibbonGroup.Categories.SelectMany(x => x.Groups).Where(x => x.Commands.Contains(RibbonItem))
                        .OfType<T>().SingleOrDefault();
                // Only runs when no group directly holds the item. OfType<T> means a holder of the
                // wrong type counts as no match.
                if (Result == null)
                    Result = this.CustomRibbonGroup.Categories.SelectMany(x => x.Groups).SelectMany(x => x.Commands)
                           .OfType<RibbonSplitCommand>().Where(x => x.Commands.Contains(RibbonItem)).OfType<T>().SingleOrDefault();
                if (Result == null)
                    Result = this.CustomRibbonGroup.Categories.SelectMany(x => x.Groups).SelectMany(x => x.Commands)
                           .OfType<RibbonSubCommand>().Where(x => x.Commands.Contains(RibbonItem)).OfType<T>().SingleOrDefault();
                return Result;
            }
            if (RibbonItem is RibbonGroup)
            {
                // Single throws if no custom category contains the group. Groups from the default
                // tree therefore have no parent here.
                return this.CustomRibbonGroup.Categories.Where(x => x.Groups.Contains((RibbonGroup)RibbonItem)).OfType<T>().Single();
            }
            if (RibbonItem is RibbonCategory)
            {
                // Cast through object because T has no compile-time link to the root's type. If T
                // is neither the root's type nor one of its bases or interfaces, the cast throws.
                return (T)(object)this.CustomRibbonGroup;
            }
            if (RibbonItem is RibbonConfigurationGroupViewModel)
            {
                return (T)(object)RibbonItem;
            }

            // Reached for types not handled above.
            return default;
        }

        /// <summary>
        /// With no anchor, the items are appended in order. With an anchor, each item goes right
        /// after the previous one, so a batch keeps its order. Example: anchor at index 1 and items
        /// X, Y gives X at 2 and Y at 3.
        /// </summary>
        private void InsertItems<T>(T PresentItem, IEnumerable<T> ItemsToAdd, ObservableCollection<T> ListToInsert)
            where T : RibbonItemBase
        {
            if (PresentItem == null)
            {
                foreach (var item in ItemsToAdd)
                {
                    ListToInsert.Add(item);
                }
            }
            else
            {
                foreach (var item in ItemsToAdd)
                {
                    // If the anchor is missing from the list, IndexOf returns -1 and the first
                    // item goes to index 0.
                    var index = ListToInsert.IndexOf(PresentItem) + 1;
                    ListToInsert.Insert(index, item);
                    // Moving the anchor to the item just inserted is what keeps the batch in its
                    // original order.
                    PresentItem = item;
                }
            }
        }

        #endregion
    }
}
