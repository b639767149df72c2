/*
 * Lists the non-deleted education qualifications, shows each one's client by display name, and
 * lets users add, edit or soft-delete them through dialogs. LoadData resets the cached client IDs
 * and both collections, then LoadDataAsync fills the client-name lookup before building the list
 * rows from it. The edit, add and delete commands each pass the same page key to
 * PermissionManager.ProtectView, which then calls the dialog method. The dialogs save through
 * AddItemAsync or UpdateItemAsync, and each of these opens its own data context and retries for as
 * long as the user picks Retry.
 */
using System.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.CodeGenerators;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;

namespace Priletra.life.Options;

public class AbschlüsseViewModel : Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel<AbschlussViewModel>
{
    private int[]? _ClientIdCache;
    private Dictionary<int, string> Mandanten { get; set; } = [];

    /// <summary>
    /// Each command pairs an action with a CanExecute check, and the checks read SelectedItem and
    /// the current user's rights.
    /// </summary>
    public AbschlüsseViewModel()
    {
        EditCommand = new RelayCommand(EditCommandExecuted, EditCommandCanExecute);
        AddCommand = new RelayCommand(AddCommandExecuted, AddCommandCanExecute);
        DeleteCommand = new RelayCommand(DeleteCommandExecuted, DeleteCommandCanExecute);
    }

    /// <summary>
    /// Clearing _ClientIdCache here makes AccessableClientIDs ask the rights manager again after
    /// each navigation, so a change of user or rights takes effect.
    /// </summary>
    override public void LoadData(LoadEventMessage data)
    {
        // The cast throws if the navigation parameter is not a List<Mandanten>.
        AccessableClients = (List<Mandanten>)NavigationParameter;

        _ClientIdCache = null;
        Items.Clear();
        Mandanten.Clear();
        LoadDataAsync();
    }

    /// <summary>
    /// The method is not awaited, so LoadData returns while rows are still arriving and Items grows
    /// as the queries finish.
    /// </summary>
    public async void LoadDataAsync()
    {
        await using var db = ConnectionManager.NewDataContext();
        {
            var MandantenIDs = await db.Mandanten
                .AsNoTracking()
                .Where(m => !m.TechDaten.Geloescht)
                .ToArrayAsync();

            // TryAdd keeps the first name when an ID repeats, so a duplicate ID does not throw.
            foreach (var item in MandantenIDs)
                Mandanten.TryAdd(item.ID, item.Anzeigename);

            var All = await db.Schulabschluesse
                .AsNoTracking()
                .Where(s => !s.TechDaten.Geloescht)
                .OrderBy(s => s.Reihenfolge)
                .ToArrayAsync();
            foreach (var item in All)
            {
                var cur = new AbschlussViewModel(item);
                // A null MandantID shows "Systemdaten". An ID missing from the lookup, for example
                // the deleted client 7, shows its number "7". Any other ID shows that client's
                // display name.
                cur.Mandant = item.MandantID != null ? Mandanten.GetValueOrDefault((int)item.MandantID, item.MandantID.ToString()!) : "Systemdaten";
                Items.Add(cur);
            }
        }
    }

    private List<Mandanten> AccessableClients { get; set; }

    /// <summary>
    /// Holds the current client's ID for a client admin and is empty for anyone else, so a user
    /// without either admin role can edit or delete nothing. The result is cached until the next
    /// LoadData.
    /// </summary>
    private int[] AccessableClientIDs
    {
        get
        {
            if (_ClientIdCache == null)
            {
                if (MainModule.GetRightsManager().User.IsClientAdmin)
                {
                    _ClientIdCache = [IdentityManager.ClientId];
                }
                else
                {
                    _ClientIdCache = [];
                }
            }

            return _ClientIdCache;
        }
    }

    #region Edit 
    public RelayCommand EditCommand { get; private set; }

    bool EditCommandCanExecute(object Arg)
    {
        // Berechtigungsprüfung für den gewählten Datensatz erforderlich.
        if (SelectedItem != null)
        {
            if (!MainModule.GetRightsManager().User.IsGlobalAdmin)
            {
                // Der ClientAdmin darf Inhalte nur in seinem eigenen Mandanten ändern.
                return AccessableClientIDs.Contains(SelectedItem.MandantID.GetValueOrDefault());
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    void EditCommandExecuted(object Arg)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "924D5479-F089-4EC1-8D29-5F3280652764",
            NavigationViewModel, EditByDialog);
    }

    private async void EditByDialog()
    {
        // The loop shows the dialog again after a failed save, keeping the user's edits, until a
        // save succeeds or the user leaves the dialog.
        while (true)
        {
            var Result = DialogService.ShowDialog([OkDialogCommand, CancelDialogCommand], "Bildungsabschluss bearbeiten", new AbschlussEditViewModel(SelectedItem, AccessableClients))
                .Id;

            if (Result is MessageResult.OK)
            {
                if (await UpdateItemAsync(SelectedItem))
                {
                    break;
                }
            }
            else
            {
                // Only an explicit Cancel rolls the item back. Any other non-OK result ends the
                // loop and keeps the changes on screen.
                if (Result is MessageResult.Cancel)
                {
                    SelectedItem.RestoreOriginalValues();
                }
                break;
            }
        }
    }

    #endregion Edit

    #region Add & Delete
    public RelayCommand AddCommand { get; private set; }
    public RelayCommand DeleteCommand { get; private set; }

    bool AddCommandCanExecute(object Arg)
    {
        // Either admin role may add. The new row's client is set in AddByDialog, not here.
        return MainModule.GetRightsManager().User.IsGlobalAdmin || MainModule.GetRightsManager().User.IsClientAdmin;
    }

    void AddCommandExecuted(object Arg)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "924D5479-F089-4EC1-8D29-5F3280652764",
            NavigationViewModel, AddByDialog);
    }

    bool DeleteCommandCanExecute(object Arg)
    {
        // Berechtigungsprüfung für den gewählten Datensatz erforderlich.
        if (SelectedItem != null)
        {
            if (!MainModule.GetRightsManager().User.IsGlobalAdmin)
            {
                // Der ClientAdmin darf Inhalte nur in seinem eigenen Mandanten ändern.
                if (SelectedItem.MandantID is { } id)
                {
                    return AccessableClientIDs.Contains(id);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    void DeleteCommandExecuted(object Arg)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "924D5479-F089-4EC1-8D29-5F3280652764",
            NavigationViewModel, DeleteByDialog);
    }

    /// <summary>
    /// Marks the row as deleted instead of removing it from the database. The row leaves the list
    /// only after UpdateItemAsync reports success.
    /// </summary>
    private async void DeleteByDialog()
    {
        if (Raldero.Components.Dialogs.Msg.Show("Löschen bestätigen", "Wirklich löschen?",
                "Soll der Bildungsabschluss \"" + SelectedItem.Bezeichnung + "\" wirklich gelöscht werden?",
                Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Warning,
                Raldero.Components.Dialogs.MsgResult.No, null) is Raldero.Components.Dialogs.MsgResult.Yes)
        {
            TechDatenType tmp = SelectedItem.TechDaten;
            tmp.Geloescht = true;
            tmp.GeloeschtDatum = DateTime.Now;
            tmp.GeloeschtUser = MainModule.ActUser.Acronym;

            if (await UpdateItemAsync(SelectedItem))
            {
                Log.Info("Abschluss gelöscht: ID {0}", SelectedItem.ID);
                Items.Remove(SelectedItem);
            }
        }
    }

    private async void AddByDialog()
    {
        // A new item starts out in the current client and carries fresh technical data for the
        // save.
        var NewItem = new AbschlussViewModel
        {
            MandantID = IdentityManager.ClientId,
            Mandant = MainModule.ActMandant.Anzeigename,
            TechDaten = new TechDatenType()
        };

        // Each OK tries to insert the item. A failed insert shows the dialog again, and any non-OK
        // result ends the loop without saving.
        while (DialogService.ShowDialog([OkDialogCommand, CancelDialogCommand], "Neuer Bildungsabschluss", new AbschlussEditViewModel(NewItem, AccessableClients))
                   .Id is MessageResult.OK)
        {
            if (await AddItemAsync(NewItem))
                break;
        }
    }
    #endregion Add & Delete

    #region Datenbankzugriffe
    /// <summary>
    /// Returns false only when the user picks anything but Retry after an error. The row is then
    /// neither added to the list nor selected.
    /// </summary>
    private async Task<bool> AddItemAsync(AbschlussViewModel Item)
    {
        while (true)
        {
            try
            {
                await using (var db = ConnectionManager.NewDataContext())
                {
                    var DbItem = new Schulabschluesse();
                    Item.WriteValues(DbItem);

                    db.Schulabschluesse.Add(DbItem);
                    await db.SaveChangesAsync();

                    // Reading back from the saved entity gives the item the ID that the database
                    // assigned, and the log line below uses it.
                    Item.OriginalItem = DbItem;
                    Item.ReadValues(DbItem);
                }

                Items.Add(Item);
                SelectedItem = Item;
                Log.Info("Abschluss hinzugefügt: ID {0}", Item.ID);

                return true;
            }
            catch (Exception e)
            {
                Log.Info("AbschlüsseViewModel-AddItem-Exception: " + e.Message);

                if (Raldero.Components.Dialogs.Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern",
                        "Leider trat ein Fehler beim Speichern auf." +
                        "<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich" +
                        " an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Error,
                        Raldero.Components.Dialogs.MsgResult.Retry, e) is not Raldero.Components.Dialogs.MsgResult.Retry)
                {
                    break;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The permission check runs once before the retry loop. Single throws if the row no longer
    /// exists, and that goes through the same error dialog.
    /// </summary>
    private async Task<bool> UpdateItemAsync(AbschlussViewModel Item)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "924D5479-F089-4EC1-8D29-5F3280652764",
            NavigationViewModel);

        while (true)
        {
            try
            {
                await using (var db = ConnectionManager.NewDataContext())
                {
                    var DbItem = db.Schulabschluesse.Single(b => b.ID == Item.ID);
                    Item.WriteValues(DbItem);

                    // Checking HasChanges keeps an unchanged OK from stamping a new change date
                    // and user. The method returns true either way.
                    if (db.HasChanges())
                    {
                        DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                        DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        await db.SaveChangesAsync();
                        Log.Info("Abschluss aktualisiert: ID {0}", Item.ID);

                        Item.OriginalItem = DbItem;
                        Item.ReadValues(DbItem);
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Info("AbschlüsseViewModel-UpdateItem-Exception: " + e.Message);

                if (Raldero.Components.Dialogs.Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern",
                        "Leider trat ein Fehler beim Speichern auf." +
                        "<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich" +
                        " an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Error,
                        Raldero.Components.Dialogs.MsgResult.Retry, e) is not Raldero.Components.Dialogs.MsgResult.Retry)
                {
                    break;
                }
            }
        }

        return false;
    }
    #endregion Datenbankzugriffe

    #region Event handling

    /// <summary>
    /// Always agrees to reload.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    // The edit and delete commands write each change at once; the list holds nothing unsaved.
    public override bool SaveData(SaveEventMessage data) => true;
    #endregion Event handling
    /// <summary>
    /// Its Id, OK, is the value that EditByDialog and AddByDialog compare the dialog result
    /// against. IsDefault marks it as the default button.
    /// </summary>
    private static readonly UICommand OkDialogCommand = new UICommand
    {
        Id = MessageResult.OK,
        Caption = Strings.ButtonTextSaveAndClose,
        IsCancel = false,
        IsDefault = true
    };

    /// <summary>
    /// Its Id, Cancel, is the result that makes EditByDialog restore the item's original values.
    /// </summary>
    private static readonly UICommand CancelDialogCommand = new UICommand
    {
        Id = MessageResult.Cancel,
        Caption = Strings.ButtonTextCancelAndDiscard,
        IsCancel = true,
        IsDefault = false
    };

}
