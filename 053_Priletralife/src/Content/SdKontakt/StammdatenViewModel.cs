/*
 * Edits a contact's master data, its reference numbers and its address book assignments for a
 * navigation page. LoadData reads the contact, its non-deleted reference numbers and its filter
 * registrations into view models. SaveDataRequested reports whether anything is pending, and
 * SaveData blocks on SaveDataAsync, which writes every change through one data context. The
 * address book dialog works on copies of the assignment list and the pending-removal IDs, and
 * these replace the live lists unless the dialog is cancelled. LoadData must run first, because
 * saving, the dialog and the permission checks all read ReceivedParameters.
 */
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Raldero.Infrastructure.Messages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Data.Filtering;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Components.Dialogs.DX;
using Raldero.Components.Editors;
using Raldero.Components.Tokens;
using Raldero.Components.UI;
using Priletra.life.Content.Services;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.Content.SdKontakt.ViewModels.Items.Filter;
using Priletra.life.Content.SdKontakt.ViewModels.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Import.Pdf.PdfObjects;
using Priletra.life.Manager;
using Priletra.life.Managers.Documents;
using Priletra.life.Managers.Permissions;
using Priletra.life.TechData;
using Priletra.life.UI.Manager;
using Priletra.life.UI.Manager.Components;
using Priletra.life.Templates.Tokens;
using Priletra.life.TokenReplace;
using Priletra.life.Transactions;
using Priletra.life.Types;
using Priletra.life.Services.AddressManagerService;

namespace Priletra.life.Content.SdKontakt;

public partial class StammdatenViewModel : CollectionNavViewModelBase, ISupportsActionMenu
{
    /// <summary>
    /// IDs of KontaktefilterReg rows queued for removal; filled by the dialog, deleted on save, and
    /// emptied on load and after a successful commit.
    /// </summary>
    List<int> DeletedAdrBookAssignments = new List<int>();
    /// <summary>
    /// Null until the first load finishes, which keeps AddressBooksCommand disabled until then.
    /// </summary>
    List<KontakteFilterRegViewModel> AddressBookAssignments;

    /// <summary>
    /// Permission IDs passed to PermissionManager in the view, reference-number and address book
    /// checks below.
    /// </summary>
    public const string ViewPermissionId = "A1BF9240-24E0-487F-8685-97E89011DC09";
    public const string EditRefNrPermissionId = "7B8F3EB0-5FAA-4341-A5A6-FF908917A02A";
    public const string AssignToAddressBooksPermissionId = "0AC07071-488B-406A-ACC7-F36D292513C2";

    public StammdatenViewModel() : base(){
        AddressBooksCommand = new RelayCommand(AddressBooksCommandExecuted, AddressBooksCommandCanExecute);
    }

    public KontaktViewModel Kontakt
    {
        get => GetValue<KontaktViewModel>(nameof(Kontakt));
        set => SetValue(value, nameof(Kontakt));
    }

    SdKontaktPageViewModel ParentViewModel => (SdKontaktPageViewModel)NavigationViewModel;

    StammdatenViewParams ReceivedParameters;

    public override bool LoadDataRequested(LoadEventMessage data) => true;
    public override async void LoadData(LoadEventMessage data){
        SetBusy("Stammdaten werden abgerufen...");

        // Kept for the whole page lifetime; saving, permission checks and the action menu all read
        // the contact ID and callbacks from it.
        ReceivedParameters = (StammdatenViewParams)NavigationParameter;

        // The finally clears the busy indicator even when loading throws.
        try {
            await LoadDataAsync();
        }
        finally {
            ClearBusy();
        }
    }

    /// <summary>
    /// Loads the contact named by the navigation parameters with its reference numbers, and its
    /// address book assignments; pending removals are dropped (written from its callers: LoadData
    /// and the reload after saving new reference numbers).
    /// </summary>
    async Task LoadDataAsync(){
        await using var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));

        var kontaktId = ReceivedParameters.KontaktId;
        var entity = await Singleton<AddressManager>.Instance.LoadContact(db, kontaktId);
        // Rows soft-deleted through TechDaten are excluded, matching the DeletedNow call used when
        // saving.
        var refNums = await db.Referenznummern.Where(x => x.FirmaID == kontaktId && !x.TechDaten.Geloescht).AsNoTracking().ToArrayAsync();

        Kontakt = new KontaktViewModel(entity, refNums);

        // Read without tracking because the view models only copy values; saving attaches fresh
        // entities in its own context.
        var assignments = await db.KontaktefilterReg.Where(x => x.KontaktID == kontaktId).AsNoTracking().ToArrayAsync();
        AddressBookAssignments = assignments.Select(x => new KontakteFilterRegViewModel(x)).ToList();
        // The freshly read list already reflects the database, so no queued removals may survive a
        // reload.
        DeletedAdrBookAssignments.Clear();
    }

    /// <summary>
    /// True if the contact, any reference number or any assignment changed, or removals are queued.
    /// Example: contact and reference numbers unchanged but one queued removal, so the inner check
    /// fails and the method returns true.
    /// </summary>
    public override bool SaveDataRequested(SaveEventMessage data){
        if (Kontakt.HasChanges is false){
            if (Kontakt.Referenznummern.Any(x => x.HasChanges) is false && DeletedAdrBookAssignments.Any() is false){
                return AddressBookAssignments.Any(x => x.HasChanges);
            }
        }

        return true;
    }

    public override bool SaveData(SaveEventMessage data){
        SetBusy("Stammdaten werden gespeichert...");

        // SaveData is synchronous for its caller, so it blocks until the async save has finished.
        AsyncHelper.RunSync(async () => {
            await SaveDataAsync();
        });

        ClearBusy();

        return true;
    }

    async Task SaveDataAsync(){
        // Disposed in the finally below instead of with await using, so it stays open across the
        // nested try.
        var db = ConnectionManager.NewDataContext(nameof(SaveDataAsync));

        try {
            // If no contact is found, nothing is written and SaveData still returns true.
            var entity = await Singleton<AddressManager>.Instance.LoadContact(db, ReceivedParameters.KontaktId, false);

            if (entity is not null){
                // Taken before the save, since ID 0 marks unsaved rows and tells the code after
                // the commit whether a reload is needed.
                var refNumsOnSave = Kontakt.Referenznummern.Any(x => x.ID == 0);

                Kontakt.WriteValues(entity);

                var delIDs = Kontakt.DeletedRefNumIds;

                if (delIDs is not null && delIDs.Count > 0) {
                    // Marked deleted through TechDaten instead of removed, so the rows stay in the
                    // table but are filtered out on load.
                    var entities = await db.Referenznummern.Where(x => Kontakt.DeletedRefNumIds.Contains(x.ID)).ToArrayAsync();

                    foreach (var item in entities) {
                        item.TechDaten.DeletedNow();
                    }

                    // Cleared only after a successful commit, so a failed save keeps these IDs
                    // and the deletions are retried on the next save.
                }

                // ID 0 marks items to insert. The loader fetches existing rows of this contact by
                // their IDs, the matcher pairs them by ID, and SetFirmaId stamps new rows with the
                // contact ID.
                await SaveCollectionAsync(Kontakt.Referenznummern, db.Referenznummern, x => x.ID == 0, async (items) => {
                    if (items == null) { return Array.Empty<Referenznummern>(); }

                    var kontaktId = ReceivedParameters.KontaktId;
                    var kIDs = items.Select(b => b.ID).ToArray();

                    return await db.Referenznummern.Where(x => x.FirmaID == kontaktId && kIDs.Contains(x.ID)).ToArrayAsync();
                }, (dbItems, item) => dbItems.SingleOrDefault(x => x.ID == item.ID), (dbItem) => SetFirmaId(dbItem));

                var addressBooksChanged = AddressBookAssignments.Any(x => x.HasChanges);

                // Each changed assignment is inserted as a new row, never updated in place; the
                // array snapshot keeps the loop independent of the list.
                foreach (var filterReg in AddressBookAssignments.Where(x => x.HasChanges).ToArray()){
                    var addressBook = new KontaktefilterReg();

                    filterReg.WriteValues(addressBook);
                    addressBook.KontaktID = ReceivedParameters.KontaktId;

                    db.KontaktefilterReg.Add(addressBook);
                }

                // Contains becomes an IN query over the queued IDs; an empty list matches no rows.
                var deletedFilters = await db.KontaktefilterReg.Where(x => DeletedAdrBookAssignments.Contains(x.ID)).ToArrayAsync();

                foreach (var filterReg in deletedFilters) {
                    db.KontaktefilterReg.Remove(filterReg);
                }

                try{
                    await db.SaveChangesAsync();

                    delIDs?.Clear();

                    // Reloads only when new reference numbers or address book assignments were
                    // inserted, so the view models pick up their generated IDs and later saves
                    // update rather than insert them again.
                    if(refNumsOnSave || addressBooksChanged){await LoadDataAsync();}

                    // Needed when no reload happened, since only LoadDataAsync clears this list
                    // otherwise.
                    DeletedAdrBookAssignments.Clear();

                    if (addressBooksChanged){
                        // Tells the page through its parameter callback that assignments changed.
                        ReceivedParameters.ReloadIsPageReadOnly?.Invoke();
                    }
                }
                catch (RetryLimitExceededException ex){
                    // Unwraps the execution-strategy exception so callers see the underlying
                    // database error; throwing the inner exception object restarts its stack trace
                    // here.
                    if (ex.InnerException != null){
                        throw ex.InnerException;
                    }
                    else {
                        throw;
                    }
                }
            }
        }
        catch (Exception ex){
            throw;
        }
        finally {
            await db.DisposeAsync();
        }
    }

    public void OnBerufsfeldDialogRequested(object sender, EventArgs e){
        Dialog.ShowSelectDialog<int?>(typeof(BerufsfelderPage), "Berufsfelder auswählen", (ReturnValue) => {
            if (ReturnValue.HasValue){
                // A returned ID missing from the cached list clears that cache before
                // Listings.Berufsfelder is read again on the next line.
                if (Listings.Berufsfelder.All(x => x.ID != ReturnValue.Value)){
                    Priletra.life.Enumerations.Listings.ClearCache(CachedListToClear.Berufsfelder);
                }

                Kontakt.Betrieb.Berufsfelder = Listings.Berufsfelder;
            }

            ((ComboBoxEdit)sender).EditValue = ReturnValue;
        }, new DialogSettings {LoadActionMenu = true});
    }

    public void OnRefNumCheckPermissionRequested(Action continueExecution){
        // The continuation goes to PermissionManager with the page view model instead of running
        // here.
        PermissionManager.ProtectCommand(EditRefNrPermissionId, ReceivedParameters.PageViewModel, continueExecution, false);
    }

    void SetFirmaId(Referenznummern dbItem)
    {
        // Applied to each reference number row handled by SaveCollectionAsync, tying it to the
        // loaded contact.
        dbItem.FirmaID = ReceivedParameters.KontaktId;
    }

    public ActionItemBase[] ActionMenuItems => new ActionItemBase[]{
        new ActionItem("Adressbuchzuordnung", "gear-small", AddressBooksCommand),
    };

    public ActionItemBase[] ContextMenuItems => null;

    /// <summary>
    /// Action menu refreshes go through the page view model; this view model does not accept a
    /// replacement.
    /// </summary>
    public Action<ISupportsActionMenu> UpdateActionMenuItems { get => ReceivedParameters.PageViewModel.UpdateActionMenuItems; set => throw new NotSupportedException("Setter isn't supported!"); }

    public RelayCommand AddressBooksCommand
    {
        get => GetValue<RelayCommand>(nameof(AddressBooksCommand));
        set => SetValue(value, nameof(AddressBooksCommand));
    }


    bool AddressBooksCommandCanExecute(object a){
        // Enabled only after loading and when the navigation parameters supply address books.
        return AddressBookAssignments != null && ReceivedParameters?.AddressBooks != null;
    }
    void AddressBooksCommandExecuted(object a){
        // Needs write access to the view and then the assign permission; if either check fails,
        // the command stops without opening the dialog.
        if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, false)){
            return;
        }

        if (PermissionManager.ProtectCommand(ViewPermissionId, AssignToAddressBooksPermissionId, false) == false){
            return;
        }

        EditAddressBooks();
    }

    void EditAddressBooks(){
        var service = GetDialogService("AssignToAddressBooksDialog");
        // Copies, so entries added or removed in a cancelled dialog never reach the live lists.
        var assignmentsList = new List<IFilterRegViewModel>(AddressBookAssignments);
        var deleteIdsList = new List<int>(DeletedAdrBookAssignments);
        var editMdl = new FilterKategorieEditViewModel(assignmentsList, ReceivedParameters.AddressBooks, deleteIdsList);
        var cmds = editMdl.CreateDialogCommands();
        var result = service.ShowDialog(cmds, "Adressbücher auswählen", editMdl);

        if (result is UICommand uICommand && uICommand.Id is MessageResult.Cancel){
            return;
        }

        // OfType keeps only KontakteFilterRegViewModel entries from the edited list.
        AddressBookAssignments = new List<KontakteFilterRegViewModel>(assignmentsList.OfType<KontakteFilterRegViewModel>());
        DeletedAdrBookAssignments = deleteIdsList;
    }
}
