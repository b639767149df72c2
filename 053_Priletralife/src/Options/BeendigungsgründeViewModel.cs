/*
 * Loads the Beendigungsgruende rows the current user may see into Items, then fills their Mandant,
 * Auftrag, Abschnitt and Auftragstyp display texts from the three ID-to-name dictionaries and
 * Listings. Edit, add and delete each pass through PermissionManager.ProtectView at write level,
 * then open a BeendigungsgrundEditViewModel dialog or a confirmation box. Saving goes through
 * AddItemAsync or UpdateItemAsync, which open a fresh data context per attempt and offer Retry or
 * Abort on failure. A successful update also runs LoadAdditionalData to fetch names for IDs not
 * yet cached. The bulk SaveData path writes every item back at once and clears the cached list.
 */
using System.Data;
using UICommand = DevExpress.Mvvm.UICommand;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using seltania.controlsWPF;
using Priletra.emaw.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Images;
using Priletra.life.Managers.Auftrag;
using Priletra.life.Managers.Navigation;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using static Priletra.life.Settings;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Options;

public class BeendigungsgründeViewModel : ListDataItemsViewModel<BeendigungsgrundViewModel>
{
    /// <summary>
    /// Lazily filled backing store for AccessableClientIDs; LoadData sets it to null so the next
    /// access recomputes it from the current user's rights.
    /// </summary>
    private int[] _ClientIdCache;
    /// <summary>
    /// ID-to-display-name caches filled by LoadDataAsync and extended by LoadAdditionalData; the
    /// item display texts are read from them by ID.
    /// </summary>
    private Dictionary<int, string> Mandanten { get; set; } = new Dictionary<int, string>();
    private Dictionary<int, string> Aufträge { get; set; } = new Dictionary<int, string>();
    private Dictionary<int, string> Abschnitte { get; set; } = new Dictionary<int, string>();


    /// <summary>
    /// Commands are wired to their CanExecute checks here, and the EmawGründe list for the edit
    /// dialog is fetched once per view model.
    /// </summary>
    public BeendigungsgründeViewModel()
    {
        EditCommand = new RelayCommand(EditCommandExecuted, EditCommandCanExecute);
        AddCommand = new RelayCommand(AddCommandExecuted, AddCommandCanExecute);
        DeleteCommand = new RelayCommand(DeleteCommandExecuted, DeleteCommandCanExecute);

        EmawGründe = Helper.GetBeendigungsgründe();
    }

    #region Interface IPresentationAware

    /// <summary>
    /// Resets every cache and collection before reloading, because LoadDataAsync uses
    /// Dictionary.Add, which throws on a key that already exists.
    /// </summary>
    public override void LoadData(LoadEventMessage data)
    {
        AccessableClients = (List<Mandanten>)NavigationParameter;
        _ClientIdCache = null;
        Items.Clear();
        Mandanten.Clear();
        Aufträge.Clear();
        Abschnitte.Clear();
        LoadDataAsync();
    }

    /// <summary>
    /// Incremented by every LoadDataAsync call; a call whose captured number no longer matches
    /// after an await knows a newer load has started.
    /// </summary>
    int _LoadVersion;

    public async void LoadDataAsync()
    {
        // Example: a second call raises the counter from 1 to 2, so the first call sees 1 != 2
        // after its query and returns without touching Items.
        var loadVersion = ++_LoadVersion;
        await using var db = ConnectionManager.NewDataContext();
        // Global admins see every non-deleted row; all other users see only rows whose MandantID
        // is in AccessableClientIDs. A row with null TechDaten or a null Geloescht counts as not
        // deleted.
        var items = await db.Beendigungsgruende
            .AsNoTracking()
            .Where(b =>
                (MainModule.GetRightsManager().User.IsGlobalAdmin || (b.MandantID.HasValue &&
                                                                      AccessableClientIDs.Contains(
                                                                          b.MandantID.Value))) && // alle (Global Admin) oder zugelassene
                (b.TechDaten == null || ((bool?)b.TechDaten.Geloescht ?? false) == false)) // nicht gelöscht
            .OrderBy(g => g.MandantID!.Value)
            .ThenBy(g => g.Bezeichnung)
            .Select(b => new BeendigungsgrundViewModel
            {
                ID = b.ID,
                Kuerzel = b.Kuerzel,
                Bezeichnung = b.Bezeichnung,
                Beschreibung = b.Beschreibung,
                MandantID = b.MandantID,
                TypEmaw = b.TypEmaw,
                TechDaten = b.TechDaten!,
                AuftragID = b.AuftragID,
                AuftragstypID = b.AbschnittID.HasValue
                    ? Listings.Abschnitte.Single(a => a.ID == b.AbschnittID).AuftragstypID
                    : (b.AuftragID.HasValue
                        ? Listings.Aufträge.Single(a => a.ID == b.AuftragID).AuftragstypID
                        : null),
                AbschnittID = b.AbschnittID
            })
            .ToArrayAsync();

        // A newer load has started meanwhile, so this one leaves the collections to it.
        if (loadVersion != _LoadVersion)
            return;

        foreach (var item in items) Items.Add(item);

        // Distinct IDs let each related table be read with a single Contains query instead of one
        // query per item.
        var mandantenIDs = items.Where(g => g.MandantID.HasValue).Select(g => g.MandantID!.Value).Distinct().ToArray();
        var auftraegeIDs = items.Where(g => g.AuftragID.HasValue).Select(g => g.AuftragID!.Value).Distinct().ToArray();
        var abschnittIDs = items.Where(g => g.AbschnittID.HasValue).Select(g => g.AbschnittID!.Value).Distinct()
            .ToArray();

        // An empty ID list skips the database round trip and yields an empty array.
        var relatedMandanten = mandantenIDs.Length == 0
            ? Array.Empty<Mandanten>()
            : await db.Mandanten.AsNoTracking().Where(a => mandantenIDs.Contains(a.ID)).ToArrayAsync();

        var relatedAufträge = auftraegeIDs.Length == 0
            ? Array.Empty<Auftraege>()
            : await db.Auftraege.AsNoTracking().Where(a => auftraegeIDs.Contains(a.ID)).ToArrayAsync();

        var relatedAbschnitte = abschnittIDs.Length == 0
            ? Array.Empty<AuftraegeStufen>()
            : await db.AuftraegeStufen.AsNoTracking().Where(a => abschnittIDs.Contains(a.ID)).ToArrayAsync();

        // The related-entity queries awaited again, so the version check is repeated before the
        // shared dictionaries are written.
        if (loadVersion != _LoadVersion)
            return;

        foreach (var m in relatedMandanten) Mandanten.Add(m.ID, m.Anzeigename);
        foreach (var a in relatedAufträge) Aufträge.Add(a.ID, a.Anzeigename);
        foreach (var s in relatedAbschnitte) Abschnitte.Add(s.ID, s.Bezeichnung);

        // The dictionary indexers throw KeyNotFoundException if a referenced ID had no matching
        // row in the related query.
        foreach (var g in items)
        {
            g.Mandant = g.MandantID.HasValue
                ? Mandanten[g.MandantID.Value]
                : null;

            // Auftragstyp text comes from Listings.Auftragstypen, not from the dictionaries;
            // Single requires exactly one matching type.
            g.Auftragstyp = g.AuftragstypID.HasValue
                ? Listings.Auftragstypen.Single(a => a.ID == g.AuftragstypID.Value).KürzelAnzeige
                : null;

            g.Auftrag = g.AuftragID.HasValue
                ? Aufträge[g.AuftragID.Value]
                : null;

            g.Abschnitt = g.AbschnittID.HasValue
                ? Abschnitte[g.AbschnittID.Value]
                : null;
        }
    }

    public List<BeendigungsgrundModel> EmawGründe { get; set; }


    private List<Mandanten> AccessableClients { get; set; }

    /// <summary>
    /// Through ??=, client admins get an array holding only IdentityManager.ClientId and all other
    /// users an empty array. Global admins bypass this list in the query and CanExecute checks.
    /// </summary>
    private int[] AccessableClientIDs
    {
        get
        {
            return _ClientIdCache ??= MainModule.GetRightsManager().User.IsClientAdmin
                ? [IdentityManager.ClientId]
                : [];
        }
    }

    #endregion

    #region Edit

    public RelayCommand EditCommand { get; private set; }

    /// <summary>
    /// Same visibility rule as the load query: global admins may edit any selected item, others
    /// only items whose MandantID is one of their accessible clients.
    /// </summary>
    private bool EditCommandCanExecute(object Arg)
    {
        if (SelectedItem == null) return false;

        if (MainModule.GetRightsManager().User.IsGlobalAdmin) return true;

        return SelectedItem.MandantID.HasValue && AccessableClientIDs.Contains(SelectedItem.MandantID.Value);
    }

    private void EditCommandExecuted(object Arg)
    {
        // EditByDialog is handed to PermissionManager.ProtectView together with write-level access
        // and a fixed page identifier.
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "8BA2C48D-2937-4D4C-B730-C646696CDC5B", NavigationViewModel,
            EditByDialog);
    }

    private async void EditByDialog()
    {
        // The loop reopens the dialog on the same SelectedItem when saving fails, so the user's
        // edits stay in the form for another try.
        while (true)
        {
            var dialogResult = DialogService.ShowDialog(
                [OkDialogCommand, CancelDialogCommand], "Beendigungsgrund bearbeiten",
                new BeendigungsgrundEditViewModel(SelectedItem, EmawGründe, AccessableClients));
            switch (dialogResult.Id)
            {
                case MessageResult.OK:
                    // UpdateItemAsync returns false only after the user chose Abort in its error
                    // box; break then leaves the switch and the while loop shows the dialog again.
                    if (!await UpdateItemAsync(SelectedItem)) break;
                    return;
                case MessageResult.Cancel:
                    // The item is edited in place by the dialog, so cancelling must restore its
                    // original values or the list would show the discarded changes.
                    SelectedItem.RestoreOriginalValues();
                    return;
                default:
                    return;
            }
        }
    }

    #endregion

    #region Add

    public RelayCommand AddCommand { get; private set; }

    /// <summary>
    /// Adding needs no selection; global and client admins may add.
    /// </summary>
    private bool AddCommandCanExecute(object Arg)
    {
        return MainModule.GetRightsManager().User.IsGlobalAdmin || MainModule.GetRightsManager().User.IsClientAdmin;
    }

    private void AddCommandExecuted(object Arg)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "8BA2C48D-2937-4D4C-B730-C646696CDC5B", NavigationViewModel,
            AddByDialog);
    }

    #endregion

    #region Delete

    public RelayCommand DeleteCommand { get; private set; }

    private bool DeleteCommandCanExecute(object Arg)
    {
        if (SelectedItem == null) return false;

        if (MainModule.GetRightsManager().User.IsGlobalAdmin) return true;

        return SelectedItem.MandantID.HasValue && AccessableClientIDs.Contains(SelectedItem.MandantID.Value);
    }

    private void DeleteCommandExecuted(object Arg)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "8BA2C48D-2937-4D4C-B730-C646696CDC5B", NavigationViewModel,
            DeleteByDialog);
    }

    /// <summary>
    /// Deleting is a soft delete: the TechDaten flags, date and user acronym are set and the row is
    /// then written through UpdateItemAsync.
    /// </summary>
    private async void DeleteByDialog()
    {
        if (Msg.Show("Löschen bestätigen", "Wirklich löschen?",
                $"Soll der Beendigungsgrund \"{SelectedItem.Bezeichnung}\" wirklich gelöscht werden?",
                MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes) return;

        var toUpdate = SelectedItem.TechDaten;
        toUpdate.Geloescht = true;
        toUpdate.GeloeschtDatum = DateTime.Now;
        toUpdate.GeloeschtUser = MainModule.ActUser.Acronym;

        // The item leaves Items only after the update succeeded.
        if (await UpdateItemAsync(SelectedItem))
        {
            Log.Info($"Beendigungsgrund gelöscht: ID {SelectedItem.ID}");
            Items.Remove(SelectedItem);
        }
    }

    #endregion

    #region Eigentliche Tasks

    async void AddByDialog()
    {
        // A new item starts on the current client with its display name and a fresh TechDatenType
        // so TechDaten is never null when written.
        BeendigungsgrundViewModel NewItem = new BeendigungsgrundViewModel
        {
            MandantID = IdentityManager.ClientId,
            Mandant = MainModule.ActMandant.Anzeigename,
            TechDaten = new TechDatenType()
        };
        while (true)
        {
            var dialogResult = DialogService.ShowDialog(
                [OkDialogCommand, CancelDialogCommand], "Neuer Beendigungsgrund",
                new BeendigungsgrundEditViewModel(NewItem, EmawGründe, AccessableClients));
            switch (dialogResult.Id)
            {
                case MessageResult.OK:
                    // On failure the loop reopens the dialog with the same NewItem, keeping the
                    // entered values.
                    if (await AddItemAsync(NewItem))
                        return;
                    break;
                case MessageResult.Cancel:
                    return;
                default:
                    return;
            }
        }
    }



    /// <summary>
    /// Each attempt opens a new data context, so a failed SaveChanges leaves no tracked state
    /// behind for the retry. Returns true on success and false after Abort.
    /// </summary>
    private async Task<bool> AddItemAsync(BeendigungsgrundViewModel Item)
    {
        var repeat = false;
        do
        {
            try
            {
                await using(var db = ConnectionManager.NewDataContext())
                {
                    Beendigungsgruende DbItem = new Beendigungsgruende();
                    Item.WriteValues(DbItem);

                    db.Beendigungsgruende.Add(DbItem);
                    await db.SaveChangesAsync();
                    // Reading the saved entity back copies values set during the save, such as the
                    // new ID used in the log line, into the view model.
                    Item.ReadValues(DbItem);
                }
                
                Items.Add(Item);
                SelectedItem = Item;
                Log.Info($"Beendigungsgrund hinzugefügt: ID {Item.ID}");
                return true;
            }
            catch (Exception e)
            {
                Log.Info("BeendigungsgründeViewModel-AddItem-Exception: " + e.Message);
                // Retry sets repeat and runs the loop again; Abort ends it with a false result.
                repeat = Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern",
                    "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                    MsgButtons.Retry_Abort,
                    MsgIcons.Error, MsgResult.Retry, e) == MsgResult.Retry;
            }
        } while (repeat);

        return false;
    }

    private async Task<bool> UpdateItemAsync(BeendigungsgrundViewModel Item)
    {
        // Called without a callback here, so the permission check is repeated before every update,
        // including soft deletes.
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "8BA2C48D-2937-4D4C-B730-C646696CDC5B", NavigationViewModel);
        var repeat = false;
        do
        {
            try
            {
                await using (var db = ConnectionManager.NewDataContext())
                {
                    // The entity is loaded tracked so HasChanges can compare it with the values
                    // WriteValues puts in; Single throws if the row is gone, which lands in the
                    // retry dialog.
                    var DbItem = db.Beendigungsgruende.Single(b => b.ID == Item.ID);
                    Item.WriteValues(DbItem);

                    // Change date and user are stamped only when a field actually changed; an
                    // unchanged item still returns true without saving.
                    if (db.HasChanges())
                    {
                        DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                        DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        await db.SaveChangesAsync();
                        Log.Info($"Beendigungsgrund aktualisiert: ID {Item.ID}");
                        Item.ReadValues(DbItem);
                        // The IDs may have changed in the dialog, so the display texts are
                        // rebuilt; LoadAdditionalData runs without being awaited.
                        LoadAdditionalData(Item);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Log.Info("BeendigungsgründeViewModel-UpdateItem-Exception: " + e.Message);
                repeat = Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern",
                    "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                    MsgButtons.Retry_Abort,
                    MsgIcons.Error, MsgResult.Retry, e) == MsgResult.Retry;
            }
        } while (repeat);

        return false;
    }

    /// <summary>
    /// Queries only IDs missing from the caches; example: after MandantID changes to 7 and 7 is not
    /// a key in Mandanten, one row is fetched and added, while a cached 7 needs no query.
    /// </summary>
    private async void LoadAdditionalData(BeendigungsgrundViewModel item)
    {
        await using var db = ConnectionManager.NewDataContext();
        var relatedMandanten = item.MandantID is null || Mandanten.ContainsKey(item.MandantID.Value)
            ? Array.Empty<Mandanten>()
            : await db.Mandanten.AsNoTracking().Where(a => a.ID == item.MandantID).ToArrayAsync();

        var relatedAufträge = item.AuftragID is null || Aufträge.ContainsKey(item.AuftragID.Value)
            ? Array.Empty<Auftraege>()
            : await db.Auftraege.AsNoTracking().Where(a => a.ID == item.AuftragID).ToArrayAsync();

        var relatedAbschnitte = item.AbschnittID is null || Abschnitte.ContainsKey(item.AbschnittID.Value)
            ? Array.Empty<AuftraegeStufen>()
            : await db.AuftraegeStufen.AsNoTracking().Where(a => a.ID == item.AbschnittID).ToArrayAsync();

        foreach (var m in relatedMandanten) Mandanten.Add(m.ID, m.Anzeigename);
        foreach (var a in relatedAufträge) Aufträge.Add(a.ID, a.Anzeigename);
        foreach (var s in relatedAbschnitte) Abschnitte.Add(s.ID, s.Bezeichnung);

        // The indexers throw if an ID was neither cached nor found in the database.
        item.Mandant = item.MandantID.HasValue
            ? Mandanten[item.MandantID.Value]
            : null;

        item.Auftragstyp = item.AuftragstypID.HasValue
            ? Listings.Auftragstypen.Single(a => a.ID == item.AuftragstypID.Value).KürzelAnzeige
            : null;

        item.Auftrag = item.AuftragID.HasValue
            ? Aufträge[item.AuftragID.Value]
            : null;

        item.Abschnitt = item.AbschnittID.HasValue
            ? Abschnitte[item.AbschnittID.Value]
            : null;
    }

    #endregion

    #region Interface ISaveableData

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        // Saving is requested only while at least one item reports HasChanges.
        return Items.Any(x => x.HasChanges);
    }

    /// <summary>
    /// Fetches all rows for the listed IDs in one query, then writes each item into its row; Single
    /// requires exactly one fetched row per item ID.
    /// </summary>
    public override bool SaveData(SaveEventMessage data)
    {
        using var db = ConnectionManager.NewDataContext();
        var itemIds = Items.Select(x => x.ID).ToList();
        var dbItems = db.Beendigungsgruende.Where(x => itemIds.Contains(x.ID)).ToArray();
        foreach (var item in Items)
        {
            item.WriteValues(dbItems.Single(x => x.ID == item.ID));
        }

        db.SaveChanges();
        // The cached Beendigungsgründe list in Listings is cleared so later reads pick up the
        // saved values.
        Listings.ClearCache(CachedListToClear.Beendigungsgründe);
        return true;
    }

    #endregion

    /// <summary>
    /// IsDefault makes this the command the dialog runs on Enter; its Id is compared as
    /// MessageResult.OK in the dialog switches.
    /// </summary>
    private static readonly UICommand OkDialogCommand = new()
    {
        Id = MessageResult.OK,
        Caption = Priletra.life.Resources.Strings.ButtonTextSaveAndClose,
        IsCancel = false,
        IsDefault = true
    };

    /// <summary>
    /// IsCancel makes this the command used when the dialog is cancelled, for example with Escape,
    /// and it maps to MessageResult.Cancel.
    /// </summary>
    private static readonly UICommand CancelDialogCommand = new()
    {
        Id = MessageResult.Cancel,
        Caption = Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard,
        IsCancel = true,
        IsDefault = false
    };
}
