/*
 * Manages the list of payment terms in the options area: it loads all rows not marked deleted and
 * offers add, duplicate, edit and delete through a modal dialog. Every command first passes a
 * write-access permission check for this view. It then hands a ZahlungsbedingungViewModel to
 * StartDialog, together with the database action to run on OK. The add and update actions each
 * open a short-lived data context, write the view model into an entity, save, and read the entity
 * back. Terms referenced by any invoice open read-only for editing and cannot be deleted, and
 * deletion only sets the deleted flags.
 */
using DevExpress.Mvvm;

using Microsoft.EntityFrameworkCore;

using Priletra.life.Managers.Permissions;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;

namespace Priletra.life.Options;

public class ZahlungsbedingungenViewModel : ListDataItemsViewModel<ZahlungsbedingungViewModel>
{
    /// <summary>
    /// Identifier of this view, passed to every permission check.
    /// </summary>
    private const string ZahlungsbedingungenViewId = "A8ECD5E8-50C9-4ECF-A468-3B66A8A2A528";

    /// <summary>
    /// Shared dialog buttons; their Id values are what StartDialog switches on.
    /// </summary>
    private static readonly UICommand OkDialogCommand = new()
    {
        Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true
    };

    private static readonly UICommand CancelDialogCommand = new()
    {
        Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false
    };

    /// <summary>
    /// AddCommand takes a string parameter so that one command serves both new and duplicate.
    /// </summary>
    public ZahlungsbedingungenViewModel()
    {
        EditCommand = new RelayCommand(EditCommandExecuted, EditCommandCanExecute);
        AddCommand = new RelayCommand<string>(AddCommandExecuted, AddCommandCanExecute);
        DeleteCommand = new RelayCommand(DeleteCommandExecuted, DeleteCommandCanExecute);
    }

    #region General ***************************************************************************************************

    /// <summary>
    /// Clears the list before the reload starts; LoadDataAsync is async void, so this returns
    /// before any rows arrive.
    /// </summary>
    public override void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
    {
        Items.Clear();
        LoadDataAsync();
    }

    /// <summary>
    /// Rows are read without change tracking because each one is only copied into a view model;
    /// updates later reload the entity by ID in a fresh context. Deleted rows are filtered out, so
    /// soft-deleted terms disappear on the next load.
    /// </summary>
    public async void LoadDataAsync()
    {
        SetBusy("Zahlungsbedingungen werden abgerufen...");

        await using (var db = ConnectionManager.NewDataContext($"{nameof(ZahlungsbedingungenViewModel)}::{nameof(LoadDataAsync)}"))
        {
            foreach (var item in await db.RechnungenZahlungsbedingungen
                         .Where(g => g.TechDaten.Geloescht == false)
                         .AsNoTracking()
                         .ToArrayAsync())
            {
                Items.Add(new ZahlungsbedingungViewModel(item));
            }
        }

        ClearBusy();
    }

    #endregion

    #region "Edit" commands *******************************************************************************************

    public RelayCommand EditCommand { get; private set; }

    /// <summary>
    /// Edit and delete both need a selected row.
    /// </summary>
    private bool EditCommandCanExecute(object Arg)
    {
        return SelectedItem != null;
    }

    private void EditCommandExecuted(object Arg)
    {
        // The dialog opens only from inside the callback, after the write-access check for this
        // view passes.
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess,
            ZahlungsbedingungenViewId, NavigationViewModel,
            () => { EditByDialog(SelectedItem); });
    }

    /// <summary>
    /// The edit dialog is read-only when any invoice already refers to these terms. Cancel calls
    /// RestoreOriginalValues on the item because the dialog edits the list's own view model
    /// directly.
    /// </summary>
    private async void EditByDialog(ZahlungsbedingungViewModel Item)
    {
        var editItem = new ZahlungsbedingungEditViewModel(Item)
        {
            IsReadOnly = !await CheckCanEditAsync(SelectedItem)
        };

        StartDialog("Zahlungsbedingung bearbeiten", editItem, UpdateItemAsync, () => Item.RestoreOriginalValues());
    }

    #endregion

    #region "Add" commands ********************************************************************************************

    public RelayCommand<string> AddCommand { get; private set; }

    /// <summary>
    /// Example: the argument "DUPLICATE" with no selection gives false; any other argument,
    /// including null, gives true whatever the selection.
    /// </summary>
    private bool AddCommandCanExecute(string Arg)
    {
        return (Arg != "DUPLICATE") || (SelectedItem != null);
    }

    private void AddCommandExecuted(string Arg)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess,
            ZahlungsbedingungenViewId, NavigationViewModel, () =>
            {
                if (Arg == "DUPLICATE")
                    AddByDialog(Duplicate(SelectedItem));
                else
                    AddByDialog(new ZahlungsbedingungViewModel());
            });
    }

    /// <summary>
    /// New items get no cancel action, because the edited object is not in the list until
    /// AddItemAsync adds it, so dropping it is enough.
    /// </summary>
    private void AddByDialog(ZahlungsbedingungViewModel NewItem)
    {
        var editItem = new ZahlungsbedingungEditViewModel(NewItem);

        StartDialog("Neue Zahlungsbedingung", editItem, AddItemAsync);
    }

    /// <summary>
    /// Keeps the dialog open until OkAction reports success. When the save fails and the user
    /// declines a retry, OkAction returns false and the dialog shows again with the same entries.
    /// Cancel runs CancelAction; any other result closes the dialog without it.
    /// </summary>
    private async void StartDialog(string Title, ZahlungsbedingungEditViewModel EditItem,
        Func<ZahlungsbedingungViewModel, Task<bool>> OkAction, Action CancelAction = null)
    {
        while (true)
        {
            switch (DialogService.ShowDialog([OkDialogCommand, CancelDialogCommand], Title, EditItem).Id)
            {
                case MessageResult.OK:
                    if (await OkAction(EditItem.Zahlungsbedingung)) return;
                    break;

                case MessageResult.Cancel:
                    CancelAction?.Invoke();
                    return;

                default:
                    return;
            }
        }
    }

    #endregion

    #region "Delete" commands *****************************************************************************************

    public RelayCommand DeleteCommand { get; private set; }

    private bool DeleteCommandCanExecute(object Arg)
    {
        return SelectedItem != null;
    }

    private void DeleteCommandExecuted(object Arg)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess,
            ZahlungsbedingungenViewId, NavigationViewModel, DeleteByDialog);
    }

    /// <summary>
    /// The selection is captured first because the awaits below let SelectedItem change before the
    /// item is used.
    /// </summary>
    private async void DeleteByDialog()
    {
        var itemToDelete = SelectedItem;

        if (await CheckCanEditAsync(itemToDelete))
        {
            if (Msg.Show("Löschen bestätigen", "Wirklich löschen?",
                    $"Soll die Zahlungsbedingung \"{itemToDelete.Bezeichnung}\" wirklich gelöscht werden?",
                    MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                // Deletion is soft: the deleted flag, time and user acronym are set on the view
                // model's TechDaten and written through UpdateItemAsync, which also stamps the
                // change fields.
                var techdaten = itemToDelete.TechDaten;
                techdaten.Geloescht = true;
                techdaten.GeloeschtDatum = DateTime.Now;
                techdaten.GeloeschtUser = MainModule.ActUser.Acronym;

                // The row leaves the list only after the save succeeds.
                if (await UpdateItemAsync(itemToDelete))
                {
                    Log.Info($"{nameof(ZahlungsbedingungenViewModel)}::{nameof(DeleteByDialog)} with ID {itemToDelete.ID}");
                    Items.Remove(itemToDelete);
                }
            }
        }
        else
        {
            Msg.Show("Zahlungsbedingungen löschen", "Vorgang nicht möglich",
                "Die Zahlungsbedingung kann nicht gelöscht werden, da diese bereits verwendet wurde. Wenn eine Zahlungsbedingung einmal verwendet wurde, darf diese nicht gelöscht werden.<br/><br/>Der Vorgang wird abgebrochen.");
        }
    }

    #region Support for DeleteCommand

    /// <summary>
    /// Returns true only when no invoice row references Item.ID; the query runs in its own context
    /// on each call.
    /// </summary>
    private async Task<bool> CheckCanEditAsync(ZahlungsbedingungViewModel Item)
    {
        var CanEdit = false;

        await using (var db = ConnectionManager.NewDataContext($"{nameof(ZahlungsbedingungenViewModel)}::{nameof(CheckCanEditAsync)}"))
        {
            var used = await db.Rechnungen.AnyAsync(x => x.ZahlungsbedingungID == Item.ID);

            CanEdit = !used;
        }

        return CanEdit;
    }

    #endregion

    #endregion

    #region Support for AddCommand

    /// <summary>
    /// Copies the editable fields but not ID or TechDaten, so the copy starts with the fresh
    /// TechDaten from the constructor and is saved as a new row. ZahlungszielArt is set before
    /// ZahlungszielTage so the copied day count is not cleared by the art's change handler.
    /// </summary>
    private ZahlungsbedingungViewModel Duplicate(ZahlungsbedingungViewModel Item)
    {
        var newItem = new ZahlungsbedingungViewModel
        {
            Bezeichnung = Item.Bezeichnung,
            Rechnungstext = Item.Rechnungstext,
            Skonto = Item.Skonto,
            SkontoTage = Item.SkontoTage,
            Zahlungsweise = Item.Zahlungsweise,
            ZahlungszielArt = Item.ZahlungszielArt,
            ZahlungszielTage = Item.ZahlungszielTage,
            Modus = Item.Modus
        };

        return newItem;
    }

    #region "Datenbankzugriffe: Hinzufügen"

    /// <summary>
    /// Loops until the save succeeds or the user declines another try. It returns true on success
    /// and false otherwise, and StartDialog uses that to decide whether to reopen the dialog.
    /// </summary>
    private async Task<bool> AddItemAsync(ZahlungsbedingungViewModel Item)
    {
        var TryAgain = false;

        do
        {
            try
            {
                await using (var db = ConnectionManager.NewDataContext($"{nameof(ZahlungsbedingungenViewModel)}::{nameof(AddItemAsync)}"))
                {
                    var DbItem = new RechnungenZahlungsbedingungen();

                    Item.WriteValues(DbItem);

                    db.RechnungenZahlungsbedingungen.Add(DbItem);
                    await db.SaveChangesAsync();

                    // Reading the saved entity back brings values set during saving into the view
                    // model, and OriginalItem now points at the stored entity.
                    Item.ReadValues(DbItem);
                    Item.OriginalItem = DbItem;
                }

                // The item joins the list only after a successful save, so a failed add leaves the
                // list unchanged.
                Items.Add(Item);
                SelectedItem = Item;

                Log.Info($"{nameof(ZahlungsbedingungenViewModel)}::{nameof(AddItemAsync)} with ID {Item.ID}");
                return true;
            }
            catch (Exception ex)
            {
                Log.Info($"{nameof(ZahlungsbedingungenViewModel)}::{nameof(AddItemAsync)}-Exception: {ex.Message}");

                TryAgain = Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern",
                    "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                    MsgButtons.BackupTryAgainCancel, MsgIcons.Error, MsgResult.TryAgain, ex) == MsgResult.TryAgain;
            }
        } while (TryAgain);

        return false;
    }

    #endregion

    #endregion

    #region Support for EditCommand

    #region "Datenbankzugriffe: Verändern"

    /// <summary>
    /// Loads the tracked entity by ID in a fresh context. SingleAsync throws when no row or several
    /// rows match, and that lands in the retry prompt like any other save error.
    /// </summary>
    private async Task<bool> UpdateItemAsync(ZahlungsbedingungViewModel Item)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess,
            ZahlungsbedingungenViewId, NavigationViewModel);

        var TryAgain = false;

        do
        {
            try
            {
                await using (var db = ConnectionManager.NewDataContext($"{nameof(ZahlungsbedingungenViewModel)}::{nameof(UpdateItemAsync)}"))
                {
                    RechnungenZahlungsbedingungen DbItem =
                        await db.RechnungenZahlungsbedingungen.SingleAsync(b => b.ID == Item.ID);

                    Item.WriteValues(DbItem);

                    // The change stamps and the save happen only when WriteValues altered
                    // something; with no changes the method still returns true, so the dialog
                    // closes.
                    if (db.HasChanges(true))
                    {
                        DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                        DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;

                        await db.SaveChangesAsync();

                        Log.Info($"{nameof(ZahlungsbedingungenViewModel)}::{nameof(UpdateItemAsync)} with ID {Item.ID}");

                        Item.ReadValues(DbItem);
                        Item.OriginalItem = DbItem;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Info($"{nameof(ZahlungsbedingungenViewModel)}::{nameof(UpdateItemAsync)}-Exception: {ex.Message}");

                TryAgain = Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern",
                    "Es trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                    MsgButtons.BackupTryAgainCancel, MsgIcons.Error, MsgResult.TryAgain, ex) == MsgResult.TryAgain;
            }
        } while (TryAgain);

        return false;
    }

    #endregion

    #endregion

    /// <summary>
    /// The page-level load and save hooks have nothing to do because every dialog action writes to
    /// the database itself, so each one reports success.
    /// </summary>
    public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data)
    {
        return true;
    }

    public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data)
    {
        return true;
    }
}
