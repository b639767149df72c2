/*
 * Lists the certificate templates that are not soft-deleted, and drives add, edit and delete
 * through ActionCommand. The cached menus bind to that command with ADD, EDIT or DELETE, and each
 * action runs behind a write-access permission check for ViewPermissionId. Editing shows a dialog
 * in a loop until it is cancelled or the save succeeds. Saving and deleting both go through
 * UpdateItemAsync, which opens a fresh data context per attempt, writes the view model into a new
 * or loaded entity, removes queued entries and commits. Deleting is soft: TechDaten is marked
 * deleted and saved, and then the item leaves the list.
 */
using DevExpress.Mvvm;

using Microsoft.EntityFrameworkCore;

using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;

using System;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Options;

public class ZeugnisConfigVorlagenViewModel : ListDataItemsViewModel<ZeugnisConfigVorlageViewModel>, Raldero.Components.ActionMenu.ISupportsActionMenu
{
    /// <summary>
    /// Permission identifier checked with write access before add, edit and delete.
    /// </summary>
    public const string ViewPermissionId = "F01ED39A-6B21-4D39-9B4D-15C8C402DD3E";

    #region Constructors

    public ZeugnisConfigVorlagenViewModel()
    {
        this.ActionCommand = new RelayCommand<string>(this.ActionCommandExecuted, this.ActionCommandCanExecute);
    }

    #endregion Constructors

    #region Properties

    public RelayCommand<string> ActionCommand { get; }

    #endregion Properties

    #region Commands

    /// <summary>
    /// Sets the command's enabled state: ADD is always available, EDIT needs a SelectedItem, DELETE
    /// needs at least one selected item, and any other parameter disables the command.
    /// </summary>
    private bool ActionCommandCanExecute(string arg)
    {
        switch (arg)
        {
            case AddParameter:
                return true;

            case EditParameter:
                return this.SelectedItem != null;

            case DeleteParameter:
                return this.SelectedItems.Any();

            default:
                return false;
        }
    }
    private const string AddParameter = "ADD";
    private const string EditParameter = "EDIT";
    private const string DeleteParameter = "DELETE";
    /// <summary>
    /// Each action is passed to PermissionManager.ProtectView as a callback, together with the
    /// write access level and ViewPermissionId. An unknown parameter throws NotSupportedException
    /// here, whereas CanExecute merely returns false for it.
    /// </summary>
    private void ActionCommandExecuted(string parameter)
    {
        switch (parameter)
        {
            case AddParameter:
                PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, this.NavigationViewModel, this.StartAdd); // do not use the end message
                break;
            case EditParameter:
                PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, this.NavigationViewModel, this.StartEdit); // do not use the end message
                break;
            case DeleteParameter:
                PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, this.NavigationViewModel, this.DeleteSelectedVorlagen); // do not use the end message
                break;
            default:
                throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The new entity carries the current client ID; UpdateItemAsync later treats an item whose Id
    /// is 0 as new and inserts it.
    /// </summary>
    private void StartAdd()
    {
        var dbItem = new ZeugnisseVorlagen
        {
            MandantID = IdentityManager.ClientId,
        };
        ZeugnisConfigVorlageViewModel item = new(dbItem);

        this.StartEditDialog(item, true);
    }
    private void StartEdit()
    {
        this.StartEditDialog(this.SelectedItem);
    }
    private async void StartEditDialog(ZeugnisConfigVorlageViewModel item, bool isAdding = false)
    {
        string dialogTitle = isAdding ? "Vorlage hinzufügen" : "Vorlage bearbeiten";

        await using QlDataContext db = ConnectionManager.NewDataContext();

        // Subjects for the dialog are loaded untracked, without soft-deleted ones, and ordered by
        // Gruppierung and then Bezeichnung. The context stays open until the method ends.
        var faecher = await db.ZeugnisseFaecher
            .AsNoTracking()
            .Where(x => x.TechDaten.Geloescht == false)
            .OrderBy(x => x.Gruppierung)
            .ThenBy(x => x.Bezeichnung)
            .ToArrayAsync();

        ZeugnisConfigVorlageEditViewModel dialogVm = new(item, [.. faecher]);
        var dialog = this.GetDialogService("EditVorlageDialog");
        // After a failed save (UpdateItemAsync returns false only when the user declines its retry
        // prompt), the dialog reopens with the edits kept. Cancel, or any result other than OK,
        // ends the loop.
        while (true)
        {
            MessageResult result = dialog.ShowDialog(MessageButton.OKCancel, dialogTitle, dialogVm);
            if (result == MessageResult.Cancel)
            {
                // reset changes by reassigning the original item to restore the original values we read before editing
                if (!isAdding)
                {
                    item.RestoreOriginalValues();
                }
                break;
            }

            if (result != MessageResult.OK)
            {
                break;
            }

            // save changes
            this.SetBusy("Vorlage wird gespeichert...");
            if (!await this.UpdateItemAsync(item))
            {
                this.ClearBusy();
                continue;
            }
            else if (isAdding)
            {
                // A new item joins Items only after a successful save, so a cancelled or failed
                // add leaves the list unchanged.
                this.Items.Add(item);
            }
            break;
        }

        // clear the busy-flag
        this.ClearBusy();
    }
    private void DeleteSelectedVorlagen()
    {
        var vorlagen = this.SelectedItems.ToArray()!;
        var ressourceId = "Zeugnisvorlagen";
        // With one selected template the message names it by its Bezeichnung under the caption
        // "Vorlage löschen". With several, for example 3, it reads "Sie haben 3 Vorlagen zum
        // Löschen ausgewählt."
        var caption = vorlagen?.Length > 1
            ? "Vorlagen löschen"
            : "Vorlage löschen";
        var text = vorlagen?.Length > 1
            ? string.Format("Sie haben {0} Vorlagen zum Löschen ausgewählt.<br/><br/>Wollen Sie fortfahren?", vorlagen.Length)
            : string.Format("Sie haben die Vorlage \"{0}\" zum Löschen ausgewählt.<br/><br/>Wollen Sie fortfahren?", vorlagen?.First().Bezeichnung);

        if (Msg.Show(
            ressourceId,
            caption,
            text,
                buttons: MsgButtons.YesNo,
                icon: MsgIcons.Question,
                defaultButton: MsgResult.No) != MsgResult.Yes)
        {
            return;
        }

        // Not awaited: DeleteVorlagenAsync is async void, so this method returns before the
        // deletions finish.
        DeleteVorlagenAsync(vorlagen);
    }
    private async void DeleteVorlagenAsync(ZeugnisConfigVorlageViewModel[] items)
    {
        // Items are saved one after another. One whose save fails, and whose retry is declined,
        // stays in the list with its TechDaten already marked deleted.
        foreach (var item in items)
        {
            item.TechDaten.DeletedNow();
            // HasChanges is set explicitly because UpdateItemAsync stamps and saves only when it
            // is true; DeletedNow changes TechDaten in place rather than through a property
            // setter.
            item.HasChanges = true;

            // save changes in database
            if (await this.UpdateItemAsync(item))
            {
                this.Items.Remove(item);
            }
        }
    }
    private async Task<bool> UpdateItemAsync(ZeugnisConfigVorlageViewModel item)
    {
        // Each attempt builds a new data context, so a failed attempt leaves no tracked entities
        // behind for the next one. The loop repeats only while the user picks Retry.
        bool retry = false;

        do
        {
            try
            {
                await using QlDataContext db = ConnectionManager.NewDataContext();

                // Check. if is new
                bool IsAdding = item.Id == 0;
                ZeugnisseVorlagen dbItem;
                if (IsAdding)
                {
                    dbItem = new ZeugnisseVorlagen
                    {
                        Eintraege = [],
                    };
                    db.ZeugnisseVorlagen.Add(dbItem);
                }
                else
                {
                    // Entries are included because WriteEintraege looks up existing entries by ID
                    // in this collection, and the deletion pass below walks it.
                    dbItem = await db.ZeugnisseVorlagen
                        .Include(x => x.Eintraege)
                        .SingleAsync(x => x.ID == item.Id);
                }

                item.WriteValues(dbItem);

                // removed a entity
                int[] vorlagenIDs = item.DeletedEintraege.Select(x => x.ID).ToArray();
                // Entries queued in DeletedEintraege are removed by matching their IDs in the
                // loaded collection; for a new template the collection is empty, so nothing
                // matches.
                foreach (var e in dbItem.Eintraege)
                {
                    if (vorlagenIDs.Contains(e.ID))
                    {
                        db.ZeugnisseVorlagenEintraege.Remove(e);
                    }
                }

                // Nothing is stored unless the view model reports changes, and the method still
                // returns true in that case.
                if (item.HasChanges)
                {
                    dbItem.TechDaten.ChangedNow();
                    await db.SaveChangesAsync();

                    Log.Info($"Zeugnisse-Vorlagen {(IsAdding ? "hinzugefügt" : "aktualisiert")}: Id {item.Id}");

                    // update original item and ui controls
                    item.OriginalItem = dbItem;
                    // Reading back from the saved entity refreshes Id, Eintraege and TechDaten and
                    // clears DeletedEintraege. Resetting the change tracker afterwards makes the
                    // item count as unchanged.
                    item.ReadValues(dbItem);
                    item.ResetChangeTracker();
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"{nameof(ZeugnisConfigVorlagenViewModel)}::UpdateItemAsync()-Exception: " + ex.Message);

                // Retry is the default button; choosing it repeats the whole attempt with a fresh
                // context, and any other choice ends the method with false.
                retry = Msg.Show(
                    "Zeugnisvorlagen",
                    "Fehler beim Speichern",
                    "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                    MsgButtons.RetryCancel,
                    MsgIcons.Error,
                    MsgResult.Retry,
                    ex) == MsgResult.Retry;
            }
        }
        while (retry);

        return false;
    }
    #endregion Commands

    #region Methods

    public override async void LoadData(LoadEventMessage data)
    {
        // set the busy-flag with a message
        this.SetBusy("Laden der Zeugnisvorlagen...");

        await this.LoadDataAsync();

        // clear the busy-flag
        this.ClearBusy();
    }

    /// <summary>
    /// Templates and entries are loaded in two queries and joined in memory by ZeugnisvorlageID.
    /// Entries whose subject is soft-deleted are dropped, and the rest are ordered by subject group
    /// and then by name, an order that each template's Eintraege keeps.
    /// </summary>
    private async Task LoadDataAsync()
    {
        await using QlDataContext db = ConnectionManager.NewDataContext();

        var vorlagen = await db.ZeugnisseVorlagen
            .Where(x => x.TechDaten.Geloescht == false)
            .OrderBy(x => x.Bezeichnung)
            .ToArrayAsync();

        var eintraege = await db.ZeugnisseVorlagenEintraege
            .Where(x => x.Fach.TechDaten.Geloescht == false)
            .Include(x => x.Fach)
            .OrderBy(x => x.Fach.Gruppierung)
            .ThenBy(x => x.Fach.Bezeichnung)
            .ToArrayAsync();

        foreach (var av in vorlagen)
        {
            av.Eintraege = [.. eintraege.Where(x => x.ZeugnisvorlageID == av.ID)];
        }

        foreach (var vorlage in vorlagen.Select(x => new ZeugnisConfigVorlageViewModel(x)))
        {
            Items.Add(vorlage);
        }
    }

    /// <summary>
    /// Loading is always accepted, while save requests are declined and SaveData returns false
    /// without storing anything; changes are stored per item through UpdateItemAsync.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data) => true;

    public override bool SaveDataRequested(SaveEventMessage data) => false;
    public override bool SaveData(SaveEventMessage data) => false;

    #endregion Methods

    #region Implementation of ISupportsActionMenu

    /// <summary>
    /// The action menu gets a fresh copy of the cached array, while ContextMenuItems returns the
    /// cached array itself.
    /// </summary>
    public ActionItemBase[] ActionMenuItems => this.GetActionMenu();

    private ActionItemBase[] GetActionMenu()
    {
        // get the items from the prepared or cached array and return it
        return this.GetContextMenu().ToArray();
    }

    private ActionItemBase[]? contextMenu;
    public ActionItemBase[] ContextMenuItems => this.GetContextMenu();

    /// <summary>
    /// Built on first request and reused afterwards, so both menus share the same ActionItem
    /// instances bound to ActionCommand.
    /// </summary>
    private ActionItemBase[] GetContextMenu()
    {
        // use the previous created array
        if (this.contextMenu != null)
        {
            return this.contextMenu;
        }

        // prepare new array of action items
        this.contextMenu = new ActionItemBase[]
        {
            new ActionItem("Vorlage hinzufügen...", "symbol-add-small", this.ActionCommand, AddParameter),
            new ActionItem("Vorlage bearbeiten...", "tool-pencil-small", this.ActionCommand, EditParameter),
            new ActionSeparatorItem(),
            new ActionItem("Vorlage(n) löschen...", "trash-small", this.ActionCommand, DeleteParameter),
        };

        // return the prepared array
        return this.contextMenu;
    }

    public Action<ISupportsActionMenu>? UpdateActionMenuItems { get; set; }

    #endregion
}
