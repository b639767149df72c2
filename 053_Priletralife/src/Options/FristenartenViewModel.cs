/*
 * Lists the Fristenart records of the clients the user may access, and lets authorised users add,
 * edit and soft-delete them through dialogs. LoadData resets the state and starts LoadDataAsync,
 * which fills Items and then a dictionary from client ID to name that supplies each item's Mandant
 * text. A version counter stops an older load from writing into the collections. Each command
 * checks rights in its CanExecute method and sends the work through PermissionManager.ProtectView
 * to a dialog method, which loops until the save succeeds or the dialog is left. AddItemAsync and
 * UpdateItemAsync each open their own data context, copy values with WriteValues and ReadValues,
 * and report errors in a message box.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Priletra.connect.core;
using Priletra.Dal.EFHelper;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using static Priletra.life.Log;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using Priletra.life.UI.CommonGui;
using Priletra.life.UI.UI;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Components.Commands;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Options;

public class FristenartenViewModel : ListDataItemsViewModel<FristenartViewModel>
{
    #region Permission

    /// <summary>
    /// Permission ID passed to every ProtectView call in this class, both for opening dialogs and
    /// before each update.
    /// </summary>
    public const string ViewPermissionId = "68D3EBEB-4CB0-452F-ADEB-BFA2BB0C650F";

    #endregion

    #region Onetimes

    /// <summary>
    /// Holds the result of AccessableClientIDs once it has been computed; LoadData sets it back to
    /// null so the rights are read again.
    /// </summary>
    private int[]? _ClientIdCache;

    /// <summary>
    /// Maps a client ID to its display name; LoadDataAsync and LoadAdditionalData fill it, and each
    /// item's Mandant text is looked up here.
    /// </summary>
    private Dictionary<int, string> Mandanten { get; set; } = new Dictionary<int, string>();

    public FristenartenViewModel()
    {
        EditCommand = new RelayCommand(EditCommandExecuted, EditCommandCanExecute);
        AddCommand = new RelayCommand(AddCommandExecuted, AddCommandCanExecute);
        DeleteCommand = new RelayCommand(DeleteCommandExecuted, DeleteCommandCanExecute);
    }

    public override void LoadData(LoadEventMessage data)
    {
        // The navigation parameter must be a List of Mandanten, or the cast throws; the list is
        // handed on to the edit dialogs.
        AccessableClients = (List<Mandanten>)NavigationParameter;
        _ClientIdCache = null;
        Items.Clear();
        Mandanten.Clear();
        LoadDataAsync();
    }

    #endregion
    #region Data

    int _LoadVersion;

    public async void LoadDataAsync()
    {
        // Each call takes a new number. For example, if load 1 is still waiting on its query when
        // load 2 starts, _LoadVersion becomes 2, so load 1 fails the check below and returns.
        var loadVersion = ++_LoadVersion;
        await using (var db = ConnectionManager.NewDataContext("LoadDataAsync"))
        {
            var itemBaseData = await db.Fristenarten
                .Where(g => g.MandantID != null && AccessableClientIDs.Contains(g.MandantID.Value))
                .ToArrayAsync();
            // A newer load has started meanwhile, so this one leaves the collections to it.
            if (loadVersion != _LoadVersion)
                return;
            foreach (var x in itemBaseData)
                Items.Add(new FristenartViewModel(x));

            // Collects each distinct client ID so that the names are fetched in one query instead
            // of one per item.
            var MandantenIDs = itemBaseData.Where(g => g.MandantID.HasValue).Select(g => g.MandantID!.Value).Distinct().ToArray();

            var Mandanten = await db.Mandanten.AsNoTracking()
                .Where(m => MandantenIDs.Contains(m.ID))
                .ToArrayAsync();
            // Checked again because the client query also awaits, and a newer load may have
            // cleared the collections in the meantime.
            if (loadVersion != _LoadVersion)
                return;

            foreach (var m in Mandanten)
            {
                this.Mandanten.Add(m.ID, m.Anzeigename);
            }

            foreach (var item in Items)
            {
                // Items without a client ID get no Mandant text; every other ID must have been
                // loaded into the dictionary above, or the indexer throws.
                if (item.MandantID is int idMandant)
                    item.Mandant = this.Mandanten[idMandant];
                else
                    item.Mandant = null;
            }
        }
    }

    #endregion
    #region Acess

    private List<Mandanten> AccessableClients { get; set; }

    private int[] AccessableClientIDs
    {
        // A client admin gets only their own client ID and every other user gets an empty array.
        // The result is cached on first read, so rights changes take effect only after the next
        // LoadData.
        get { return _ClientIdCache ??= MainModule.GetRightsManager().User.IsClientAdmin ? [IdentityManager.ClientId] : []; }
    }

    #endregion Acess

    #region Edit

    public RelayCommand EditCommand { get; private set; }

    /// <summary>
    /// A global admin may edit any selected item. Other users may edit only items whose client ID
    /// is in AccessableClientIDs, and never items without a client ID.
    /// </summary>
    private bool EditCommandCanExecute(object? Arg)
    {
        if (SelectedItem != null)
        {
            if (!MainModule.GetRightsManager().User.IsGlobalAdmin)
            {
                if (SelectedItem.MandantID.HasValue)
                {
                    return AccessableClientIDs.Contains(SelectedItem.MandantID.Value);
                }
                return false;
            }
            return true;
        }
        return false;
    }

    private void EditCommandExecuted(object? Arg)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, (Raldero.Infrastructure.Interfaces.ISupportViewPermission)NavigationViewModel,
            EditByDialog);
    }

    async void EditByDialog()
    {
        while (true)
        {
            // The same selected item goes to the edit dialog, so the dialog changes it directly;
            // that is why Cancel restores its original values.
            switch (DialogService.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Fristenart bearbeiten",
                        new FristenartEditViewModel(SelectedItem!, AccessableClients)).Id)
            {
                case MessageResult.OK:
                    // A failed save breaks out of the switch and the loop shows the dialog again
                    // with the user's input still in place.
                    if (await UpdateItemAsync(SelectedItem!) == false) break;
                    return;
                case MessageResult.Cancel:
                    SelectedItem!.RestoreOriginalValues();
                    return;
                default:
                    return;
            }
        }
    }

    #endregion Edit

    #region Add

    public RelayCommand AddCommand { get; private set; }

    private bool AddCommandCanExecute(object? Arg)
    {
        // Adding needs only an admin role and does not depend on a selection.
        return MainModule.GetRightsManager().User.IsGlobalAdmin || MainModule.GetRightsManager().User.IsClientAdmin;
    }

    private void AddCommandExecuted(object? Arg)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, (Raldero.Infrastructure.Interfaces.ISupportViewPermission)NavigationViewModel, AddByDialog);
    }

    #endregion Add

    #region Delete

    public RelayCommand DeleteCommand { get; private set; }

    /// <summary>
    /// Uses the same rules as EditCommandCanExecute.
    /// </summary>
    private bool DeleteCommandCanExecute(object? Arg)
    {
        if (SelectedItem != null)
        {
            if (!MainModule.GetRightsManager().User.IsGlobalAdmin)
            {
                if (SelectedItem.MandantID.HasValue)
                {
                    return AccessableClientIDs.Contains(SelectedItem.MandantID.Value);
                }
                return false;
            }
            return true;
        }
        return false;
    }

    private void DeleteCommandExecuted(object? Arg)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, (Raldero.Infrastructure.Interfaces.ISupportViewPermission)NavigationViewModel, DeleteByDialog);
    }

    async void DeleteByDialog()
    {
        if (Msg.Show("Auswahllistenverwaltung", "Löschen bestätigen",
                "Soll die Fristenart \"" + SelectedItem!.Bezeichnung + "\" wirklich gelöscht werden?", MsgButtons.YesNo, MsgIcons.YesNo, MsgResult.No) == MsgResult.Yes)
        {
            // Deletion only sets the deleted flag, date and user in TechDaten; the row stays in
            // the database and is saved by UpdateItemAsync.
            SelectedItem!.TechDaten.Geloescht = true;
            SelectedItem.TechDaten.GeloeschtDatum = DateTime.Now;
            SelectedItem.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
            if (await UpdateItemAsync(SelectedItem))
            {
                Log.Info($"Fristenart gelöscht: ID {SelectedItem!.ID}");
                // The item leaves the list only once the save has succeeded.
                Items.Remove(SelectedItem);
            }
        }
    }

    async void AddByDialog()
    {
        // New items belong to the current client and start with next-working-day shifting, the
        // deadline date and first advance deadline visible, and both advance-deadline offsets set
        // to the same value.
        var NewItem = new FristenartViewModel
        {
            MandantID = IdentityManager.ClientId,
            Mandant = MainModule.ActMandant.Anzeigename,
            TechDaten = new(),
            Verschiebung = FristVerschiebungsarten.NächsterWerktag,
            FristdatumSichtbar = true,
            Vorfrist1Sichtbar = true,
            AbstandVorfrist1 = new(new Priletra.life.data.ValueTypeClasses.RelativerZeitraumType(2, null)),
            AbstandVorfrist2 = new(new Priletra.life.data.ValueTypeClasses.RelativerZeitraumType(2, null)),
        };
        while (true)
        {
            switch ((DialogService.ShowDialog([OkDialogCommand, CancelDialogCommand], "Neue Fristenart", new FristenartEditViewModel(NewItem, AccessableClients))).Id)
            {
                case MessageResult.Cancel:
                    return;
                case MessageResult.OK:
                    // On success the dialog closes; on failure the loop shows it again with the
                    // same NewItem.
                    if (await AddItemAsync(NewItem))
                        return;
                    break;
                default:
                    return;
            }
        }
    }

    private async Task<bool> AddItemAsync(FristenartViewModel Item)
    {
        while (true)
        {
            try
            {
                await using (var db = ConnectionManager.NewDataContext("AddItemAsync"))
                {
                    var DbItem = new Fristenart();
                    // Copies the view model into a new entity; ReadValues after the save copies
                    // the stored entity back, so Item.ID is set before it is logged.
                    Item.WriteValues(DbItem);

                    db.Fristenarten.Add(DbItem);
                    await db.SaveChangesAsync();
                    Item.ReadValues(DbItem);
                }

                // The item is added to the list and selected only after the database save has
                // succeeded.
                Items.Add(Item);
                SelectedItem = Item;
                Log.Info($"Fristenart hinzugefügt: ID {Item.ID}");
                return true;
            }
            catch (Exception exc)
            {
                Log.Info("FristenartViewModel-AddItem-Exception: " + exc.Message);
                // After the error dialog is closed, the save gives up and returns false.
                Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern", "Es trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.Close, MsgIcons.Error, MsgResult.Close, exc);
                return false;
            }
        }
    }

    private async Task<bool> UpdateItemAsync(FristenartViewModel Item)
    {
        // Checked here as well because delete also reaches this method, not only the edit dialog.
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, (Raldero.Infrastructure.Interfaces.ISupportViewPermission)NavigationViewModel);
        while (true)
        {
            try
            {
                await using (var db = ConnectionManager.NewDataContext("UpdateItemAsync"))
                {
                    // Single throws unless exactly one row has this ID; the catch below then
                    // reports the error and returns false.
                    var DbItem = db.Fristenarten.Single(b => b.ID == Item.ID);
                    Item.WriteValues(DbItem);
                    // The change date and user are stamped and a save happens only when the
                    // context detects changes; otherwise the method still returns true without
                    // writing.
                    if (db.HasChanges(true))
                    {
                        DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                        DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        await db.SaveChangesAsync();
                        Log.Info($"Fristenart aktualisiert: ID {Item.ID}");
                        Item.ReadValues(DbItem);
                        // Started without awaiting, so the Mandant text can refresh after this
                        // method has already returned.
                        LoadAdditionalData(Item);
                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                Log.Info("FristenartViewModel-UpdateItem-Exception: " + exc.Message);
                Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.Close, MsgIcons.Error, MsgResult.Close, exc);
                return false;
            }
        }
    }

    private async void LoadAdditionalData(FristenartViewModel item)
    {
        await using (var db = ConnectionManager.NewDataContext("LoadAdditionalData"))
        {
            Mandanten[] MandantenArr = [];
            // The database is queried only for a client ID that is not in the dictionary yet;
            // known IDs are served from the dictionary.
            if (item.MandantID is int idMandant && !Mandanten.ContainsKey(idMandant))
            {
                MandantenArr = await db.Mandanten.AsNoTracking()
                    .Where(m => m.ID == item.MandantID!.Value)
                    .ToArrayAsync();
            }
            foreach (var m in MandantenArr)
            {
                Mandanten.Add(m.ID, m.Anzeigename);
            }

            // Works like the matching step in LoadDataAsync.
            if (item.MandantID is int MID)
                item.Mandant = Mandanten[MID];
            else
                item.Mandant = null;
        }
    }

    #endregion Delete

    #region Events

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    /// <summary>
    /// A save is requested only when at least one item reports changes.
    /// </summary>
    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return Items.Any(x => x.HasChanges);
    }

    public override bool SaveData(SaveEventMessage data)
    {
        // Writes all listed items into their tracked entities in one context and saves them
        // together, whether or not each item changed.
        using (QlDataContext db = ConnectionManager.NewDataContext("SaveData"))
        {
            var itemIds = Items.Select(x => x.ID).ToList();
            var items = db.Fristenarten.Where(x => itemIds.Contains(x.ID)).ToArray();
            foreach (var item in Items)
            {
                // Single throws if an item's ID was not found by the query above, which stops the
                // save.
                item.WriteValues(items.Single(x => x.ID == item.ID));
            }
            db.SaveChanges();

            // Clears the cached Fristenarten list so that later readers load the saved values.
            Listings.ClearCache(CachedListToClear.Fristenarten);
            return true;
        }
    }

    /// <summary>
    /// Static, so every instance shares the same two dialog buttons; OK is the default button and
    /// Cancel is marked as the cancel button.
    /// </summary>
    private static readonly UICommand OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
    private static readonly UICommand CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

    #endregion Events
}
