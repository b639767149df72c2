/*
 * Backs the master-data screen of the logged-in client (Mandant): it loads the client, the other
 * clients that can be picked as group members, and the sport list, then writes the edits back.
 * LoadData fills the properties, and SaveDataRequested reads their change trackers to decide
 * whether a save is due. SaveData checks write permission, drops empty reference numbers and
 * blocks on SaveDataAsync. SaveDataAsync copies the client, club data, reference numbers,
 * deletions and group memberships into one data context and commits them in a single
 * SaveChangesAsync call.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.SdKontakt;
using Priletra.life.Content.IxraLix.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Permissions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.IxraLix.ViewModels;

public class StammdatenViewModel : CollectionNavViewModelBase, ISupportsActionMenu
{
    /// <summary>
    /// Permission ID checked with write access level in SaveData before anything is saved.
    /// </summary>
    public const string ViewPermissionId = "5A8380D2-BA4E-442A-B88C-76599D2A7322";

    /// <summary>
    /// Permission ID routed through PermissionManager.ProtectCommand when reference numbers are
    /// edited.
    /// </summary>
    public const string EditRefNrPermissionId = "1D9CDA01-133F-4C16-BAA6-8BE450C826F2";

    /// <summary>
    /// Assigned from NavigationViewModel on every LoadData call.
    /// </summary>
    private IxraLixPageViewModel ParentViewModel;

    public StammdatenViewModel()
    {
        MakeVereinCommand = new RelayCommand<object>(MakeVerein);
    }

    /// <summary>
    /// Mandantendaten
    /// </summary>
    public Priletra.life.Content.IxraLix.ViewModels.Items.MandantViewModel Mandant
    {
        get => GetValue<Priletra.life.Content.IxraLix.ViewModels.Items.MandantViewModel>(nameof(Mandant));
        set => SetValue(value);
    }

    /// <summary>
    /// All sports ordered by Bezeichnung; replaced with a new list on every load.
    /// </summary>
    public List<Sportarten> AvailableSportarten
    {
        get => GetValue<List<Sportarten>>(nameof(AvailableSportarten));
        set => SetValue(value);
    }

    /// <summary>
    /// Every other non-deleted client, with IsChecked and Anteil set from this client's group
    /// registrations at load time.
    /// </summary>
    public ObservableCollection<BgMandantViewModel> BgSelectableMandanten
    {
        get => GetValue<ObservableCollection<BgMandantViewModel>>(nameof(BgSelectableMandanten));
        set => SetValue(value);
    }

    /// <summary>
    /// Every load request is accepted.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }
    /// <summary>
    /// async void: exceptions from loading are caught and shown here, and ClearBusy always runs.
    /// </summary>
    public override async void LoadData(LoadEventMessage data)
    {
        SetBusy("Stammdaten werden abgerufen...");
        try
        {
            // The navigation parent must be a IxraLixPageViewModel; any other type throws here.
            ParentViewModel = (IxraLixPageViewModel)NavigationViewModel;
            await LoadDataAsync();
        }
        catch (Exception ex)
        {
            Msg.Show("Stammdaten", "Laden nicht möglich", ex.Message);
        }
        finally
        {
            ClearBusy();
        }
    }
    private async Task LoadDataAsync()
    {
        using var db = ConnectionManager.NewDataContext();

        int mandantId = Identity.IdentityManager.ClientId;
        // SingleAsync throws if the client is missing or soft-deleted; LoadData catches this and
        // shows the message.
        var mandant = await db.Mandanten.SingleAsync(x =>
            x.ID == mandantId
            && !x.TechDaten.Geloescht);

        var vereinsdaten = await db.Vereinsdaten.Include(x => x.VereinsdatenSportarten.Where(sp => !sp.TechDaten.Geloescht)).SingleOrDefaultAsync(x => x.VereinID == mandantId);

        var memberSbgReg = await db.MandantenBgRegistration.Where(x => x.MandantID == mandantId).ToArrayAsync();

        // The current client is excluded, so it can never be picked as its own group member.
        var sbgMandanten = await db.Mandanten.Where(x => !x.TechDaten.Geloescht && x.ID != mandantId).OrderBy(x => x.Anzeigename).ToArrayAsync();
        var bgsArray = sbgMandanten.Select(x => new BgMandantViewModel(x)).ToArray();
        foreach (var item in bgsArray)
        {
            // SingleOrDefault throws if two registrations point at the same member, which aborts
            // the whole load.
            var isMitglied = memberSbgReg.SingleOrDefault(x => x.MitgliedsdatenID == item.Id);
            item.IsChecked = isMitglied != null;
            if (item.IsChecked && isMitglied != null)
            {
                item.Anteil = isMitglied.Anteil;
            }
            // Resetting after IsChecked and Anteil are set makes the loaded state the baseline, so
            // SaveDataRequested only reacts to edits made by the user.
            item.ResetChangeTracker();
        }
        BgSelectableMandanten = new ObservableCollection<BgMandantViewModel>(bgsArray);

        var referenzen = await db.Referenznummern
            .Include(x => x.Art)
            .Where(x => x.FirmaID == mandantId
                && !x.TechDaten.Geloescht)
            .ToArrayAsync();

        var alleSportarten = await db.Sportarten.OrderBy(x => x.Bezeichnung).ToArrayAsync();
        AvailableSportarten = new List<Sportarten>(alleSportarten);

        // Mandant is assigned last, so SaveDataRequested sees null and reports no changes until
        // loading has finished.
        Mandant = new Priletra.life.Content.IxraLix.ViewModels.Items.MandantViewModel(mandant, GetDialogService("SportartEditDialog"));
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        // Club data is checked only when IsVerein is set, and group selections only when IstBg is
        // set. Edits to either are ignored while its flag is off.
        if (Mandant != null
            && (Mandant.HasChanges
            || Mandant.Referenznummern.Any(x => x.HasChanges)
            || Mandant.DeletedRefNumIds.Any()
            || (Mandant.IsVerein && Mandant.Vereinsdaten.HasChanges)
            || (Mandant.IstBg && BgSelectableMandanten.Any(b => b.HasChanges))
            ))
        {
            return true;
        }
        return false;
    }
    public override bool SaveData(SaveEventMessage data)
    {
        // Berechtigungsprüfung (schreibend)
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId);

        SetBusy("Stammdaten werden gespeichert...");
        RemoveEmptyReferenznummern();
        // RunSync blocks the caller until SaveDataAsync completes, so SaveData returns only after
        // the commit has finished.
        AsyncHelper.RunSync(SaveDataAsync);
        ClearBusy();
        return true;
    }
    private void RemoveEmptyReferenznummern()
    {
        // Takes a snapshot with ToArray so that items can be removed from the same collection
        // inside the loop. For example, values "A", "" and null leave only "A".
        var leereNummernListe = Mandant.Referenznummern
            .Where(r => r.Value == null || r.Value == string.Empty).ToArray();

        foreach (var refNum in leereNummernListe)
        {
            Mandant.Referenznummern.Remove(refNum);
        }
    }

    private async Task SaveDataAsync()
    {
        using var db = ConnectionManager.NewDataContext();

        var mandantId = Identity.IdentityManager.ClientId;
        var dbMandant = await db.Mandanten.SingleAsync(x =>
            x.ID == mandantId
            && !x.TechDaten.Geloescht
        );

        // The null-conditional yields null when there is no club data.
        int[] vereinsdatenIds = Mandant.Vereinsdaten?.Sportarten.Select(x => x.Model.VereinsdatenID).ToArray();

        // The client's own fields are copied first; the steps below only handle related rows.
        Mandant.To(dbMandant);

        if (Mandant.IsVerein)
        {
            // Id 0 marks club data that is not yet stored, such as data created by MakeVerein. It
            // is added through the client's collection; otherwise the stored row is loaded and
            // overwritten.
            if (Mandant.Vereinsdaten.Id == 0)
            {
                dbMandant.Vereinsdaten.Add(Mandant.Vereinsdaten.To());
            }
            else
            {
                var dbVereinsdaten = await db.Vereinsdaten.SingleOrDefaultAsync(x => x.VereinID == mandantId);
                Mandant.Vereinsdaten.To(dbVereinsdaten);
            }
        }

        if (Mandant.Referenznummern.Any(x => x.HasChanges))
        {
            // New reference numbers (ID 0) are attached to the client's collection and given this
            // client's FirmaID; existing ones are matched by ID in the loop below.
            foreach (var item in Mandant.Referenznummern.Where(x => x.ID == 0).ToArray())
            {
                var dbItem = item.To();
                dbMandant.Referenznummern.Add(dbItem);
                dbItem.FirmaID = mandantId;
            }
            var dbItems = db.Referenznummern.Where(x => x.FirmaID == mandantId).ToArray();
            foreach (var item in Mandant.Referenznummern)
            {
                var dbItem = dbItems.SingleOrDefault(x => x.ID == item.ID);
                item.To(dbItem);
            }
        }

        // Deleted reference numbers are soft-deleted by setting Geloescht. SingleAsync throws if
        // an ID no longer exists.
        if (Mandant.DeletedRefNumIds.Any())
        {
            // The snapshot lets DeletedRefNumIds shrink during the loop. Each ID is removed once
            // its row is flagged, so it is not processed again on the next save.
            var allRefIds = Mandant.DeletedRefNumIds.ToArray();
            foreach (var refId in allRefIds)
            {
                var dbRef = await db.Referenznummern.SingleAsync(dbRef => dbRef.ID == refId);
                dbRef.TechDaten.Geloescht = true;
                Mandant.DeletedRefNumIds.Remove(refId);
            }
        }

        if (Mandant.IstBg)
        {
            await UpdateBgMitglieder(db, Mandant.Model.ID, dbMandant);
        }

        // Every change above is committed in this one call; the trackers are reset only after it
        // succeeds.
        await db.SaveChangesAsync(true);

        Mandant.ResetChangeTracker();

        Mandant.Vereinsdaten?.ResetChangeTracker();
    }

    /// <summary>
    /// Syncs stored group registrations with the checked list. Example: stored members 5 and 7,
    /// checked 7 and 9; 5 is removed, 7 gets the new Anteil, and 9 gets a new registration.
    /// </summary>
    private async Task UpdateBgMitglieder(QlDataContext db, int mandantId, Mandanten dbMandant)
    {
        var dbBgSelection = await db.MandantenBgRegistration.Where(x => x.MandantID == mandantId).ToArrayAsync();
        var selectedMandanten = BgSelectableMandanten.Where(x => x.IsChecked).ToArray();

        var removedList = dbBgSelection.ToList();
        foreach (var mitglied in removedList)
        {
            if (!selectedMandanten.Any(s => s.Id == mitglied.MitgliedsdatenID))
            {
                db.MandantenBgRegistration.Remove(mitglied);
            }
        }

        foreach (var item in selectedMandanten)
        {
            // New registrations start with IstHauptbieter false; stored ones keep their existing
            // value.
            var regSbg = dbBgSelection.FirstOrDefault(x => x.MitgliedsdatenID == item.Id) ?? new MandantenBgRegistration()
            {
                MitgliedsdatenID = item.Id,
                Anteil = item.Anteil,
                IstHauptbieter = false
            };
            // ID 0 means the registration was just created here, so it is attached through the
            // client's BgMitglieder collection rather than updated.
            if (regSbg.ID == 0)
            {
                dbMandant.BgMitglieder.Add(regSbg);
            }
            else
            {
                regSbg.Anteil = item.Anteil;
            }
        }
    }

    /// <summary>
    /// Hands the caller's continuation to PermissionManager together with the reference-number
    /// permission ID and this page/view pair.
    /// </summary>
    public void OnRefNumCheckPermissionRequested(Action continueExecution)
    {
        PermissionManager.ProtectCommand<IxraLixPage, Content.IxraLix.Views.StammdatenView>(EditRefNrPermissionId, continueExecution);
    }

    /// <summary>
    /// Rebuilt on every read, so the licence is checked again each time the menu is requested.
    /// </summary>
    public ActionItemBase[] ActionMenuItems => GetActionMenu();
    private ActionItemBase[] GetActionMenu()
    {
        // The conversion entry is offered only when the club module is licensed; otherwise the
        // menu is empty.
        if (Licensing.IsLicensed(Licensing.Modules.club))
        {
            return new ActionItemBase[] {
            new ActionItem("Mandant in Verein konvertieren", "LinkToIcon", MakeVereinCommand)
        };
        }
        else
        {
            return [];
        }
    }
    public ActionItemBase[] ContextMenuItems { get; }
    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

    public RelayCommand<object> MakeVereinCommand { get; }

    protected void MakeVerein(object param)
    {
        // Clients that are already a club are refused with a message and left unchanged.
        if (Mandant.IsVerein)
        {
            Msg.Show("Verein", "Aktion nicht möglich", "Dieser Mandant ist bereits ein Verein. Wenn Sie die Vereinsfunktionen aus diesem Mandanten entfernen möchten, wenden Sie sich an den Support.");
            return;
        }

        // Changes only the view model. Nothing is stored until the next save, which inserts club
        // data whose Id is 0.
        Mandant.MakeVerein();
    }
}
