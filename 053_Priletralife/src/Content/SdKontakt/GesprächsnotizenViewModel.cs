/*
 * Lets the user view, add, duplicate, edit and delete the conversation notes of one contact, whose
 * id comes from the navigation parameter. LoadData fills Gesprächsnotizen with item view models,
 * and the action menu commands change that list only in memory. Deletions are queued in
 * DeletedGesprächeIds, and edits are kept as HasChanges on each item. SaveData later writes all of
 * these through one data context and a single SaveChangesAsync call. The navigation parameter must
 * be read in LoadData before any action or save runs.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.SdKontakt.Models;
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.SdKontakt;

public class GesprächsnotizenViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu, ISupportsTagsList
{
    private const string EditDialogName = "EditNotizDialog";
    /// <summary>
    /// Permission id checked by CheckPermission together with write access before any action
    /// command runs.
    /// </summary>
    public const string ViewPermissionId = "5DB27322-7BA7-4A3B-BFCA-B2F208CF6C94";
    /// <summary>
    /// Ids of notes removed from the list, waiting for the next save; unsaved notes add their id
    /// here too, and the save step filters these out with x &gt; 0.
    /// </summary>
    private readonly List<long> DeletedGesprächeIds = [];
    /// <summary>
    /// Set in LoadData; saving, adding and permission checks dereference it, so it must be assigned
    /// before they run.
    /// </summary>
    private SdViewParams ReceivedParameters;
    private EntryCategories[] Markierungen;
    private string[] Themen;
    /// <summary>
    /// Shared OK and Cancel commands; each dialog call builds a new array from these plus the
    /// item's own MarkierungenDialogCommand.
    /// </summary>
    private readonly DevExpress.Mvvm.UICommand[] DialogCommands = new DevExpress.Mvvm.UICommand[]
    {
        new() { Id = DevExpress.Mvvm.MessageResult.OK, Caption = "Spei_chern", IsCancel = false, IsDefault = true },
        new() { Id = DevExpress.Mvvm.MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false },
    };

    public GesprächsnotizenViewModel()
    {
        // CheckPermission runs before ActionCommandExecuted and receives the continuation that
        // performs the action.
        this.ActionCommand = new CallbackRelayCommand<string>(CheckPermission, ActionCommandExecuted, ActionCommandCanExecute);
        this.Gesprächsnotizen = [];
        this.SelectedGesprächsnotizen = [];
    }

    public ObservableCollection<GesprächViewModel> Gesprächsnotizen { get => GetValue<ObservableCollection<GesprächViewModel>>(); set => SetValue(value); }
    public GesprächViewModel SelectedGesprächsnotiz { get => GetValue<GesprächViewModel>(); set => SetValue(value); }
    public ObservableCollection<GesprächViewModel> SelectedGesprächsnotizen { get => GetValue<ObservableCollection<GesprächViewModel>>(); set => SetValue(value); }

    public override bool LoadDataRequested(LoadEventMessage data) => true;
    /// <summary>
    /// Casts NavigationParameter to SdViewParams, so any other parameter type throws before loading
    /// starts. AvailableTags is derived from Markierungen, so its change is raised only after
    /// loading has replaced them. ClearBusy sits in finally so a failed load still ends the busy
    /// state.
    /// </summary>
    public override async void LoadData(LoadEventMessage data)
    {
        SetBusy("Gesprächsnotizen werden geladen...");
        ReceivedParameters = (SdViewParams)NavigationParameter;
        try
        {
            await LoadDataAsync();
            Changed(nameof(this.AvailableTags));
        }
        finally
        {
            ClearBusy();
        }
    }

    private async Task LoadDataAsync()
    {
        await using QlDataContext db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
        // Markierungen and Themen are handed to every GesprächViewModel as shared choice lists.
        this.Markierungen = await MainModule.Queries.GetMarkierungenForKontakte.Invoke(db, IdentityManager.ClientId).ToArrayAsync();
        // Themes are gathered from all non-deleted notes in the table, not only this contact's.
        // Empty themes are excluded, and the list is sorted and de-duplicated.
        this.Themen = await (from x in db.KontakteGesprächsnotizen where !x.TechDaten.Geloescht && !string.IsNullOrEmpty(x.Thema) select x.Thema).OrderBy(x => x).Distinct().AsNoTracking().ToArrayAsync();
        var gespraechsnotizen = await AddressManager.Instance.LoadGesprächsnotizen(db, this.ReceivedParameters.KontaktId);
        this.Gesprächsnotizen = new(gespraechsnotizen.Select(x => new GesprächViewModel(x, this.Markierungen, this.Themen)));
    }

    /// <summary>
    /// A save is requested when at least one deletion is queued or any item reports HasChanges.
    /// </summary>
    public override bool SaveDataRequested(SaveEventMessage data) => DeletedGesprächeIds.Count > 0 || this.Gesprächsnotizen.Any(x => x.HasChanges);

    public override bool SaveData(SaveEventMessage data)
    {
        SetBusy("Gesprächsnotizen werden gespeichert...");
        AsyncHelper.RunSync(SaveDataAsync);
        ClearBusy();
        return true;
    }

    private async Task SaveDataAsync()
    {
        // Deletes, inserts and updates are all tracked on this one context and committed together
        // by the single SaveChangesAsync below.
        await using QlDataContext db = ConnectionManager.NewDataContext(nameof(SaveDataAsync));

        // Gelöschte Einträge löschen
        foreach (var id in DeletedGesprächeIds.Where(x => x > 0).ToArray())
        {
            // SingleAsync throws when the row no longer exists, which aborts the whole save before
            // anything is committed.
            var gesp = await db.KontakteGesprächsnotizen.SingleAsync(x => x.ID == id); // MUSS vorhanden sein!
            db.Remove(gesp);
        }

        // Neue Einträge anlegen (bei den hinzugefügten Einträgen)
        foreach (var item in this.Gesprächsnotizen.Where(x => x.Id == 0 && x.HasChanges).ToArray())
        {
            // New rows are tied to the current contact; the item's own values are written on top.
            var gesp = new KontakteGesprächsnotizen() { FirmaID = ReceivedParameters.KontaktId };
            item.WriteValues(gesp);
            await db.KontakteGesprächsnotizen.AddAsync(gesp);
        }

        // Bestehende Einträge aktualisieren
        foreach (var itemVm in this.Gesprächsnotizen.Where(x => x.Id > 0 && x.HasChanges).ToArray())
        {
            // If the row was removed elsewhere, the edited item is dropped from the list instead
            // of being written.
            var item = await db.KontakteGesprächsnotizen.SingleOrDefaultAsync(x => x.ID == itemVm.Id);
            if (item is null)
            {
                this.Gesprächsnotizen.Remove(itemVm);
                continue;
            }

            itemVm.WriteValues(item);
        }

        await db.SaveChangesAsync();
        // The deleted IDs are cleared only after SaveChangesAsync returns, so a failed
        // save leaves them queued for the next attempt.
        DeletedGesprächeIds.Clear();
    }

    public CallbackRelayCommand<string> ActionCommand { get => GetValue<CallbackRelayCommand<string>>(); set => SetValue(value); }

    private bool ActionCommandCanExecute(string typ)
    {
        // Add is always available; Duplicate and Edit need exactly one selected note; Delete needs
        // at least one. Unknown action names are disabled here and throw in ActionCommandExecuted.
        return typ switch
        {
            "Add" => true,
            "Duplicate" or "Edit" => this.SelectedGesprächsnotizen.Count == 1,
            "Delete" => this.SelectedGesprächsnotizen.Any(),
            _ => false
        };
    }

    private void ActionCommandExecuted(string typ)
    {
        switch (typ)
        {
            case "Add":
                AddGesprächByDialog();
                break;
            case "Duplicate":
                AddGesprächByDialog(duplicate: true);
                break;
            case "Edit":
                EditSelectedItem();
                break;
            case "Delete":
                DeleteSelectedItems();
                break;
            default:
                throw new NotSupportedException($"Die Aktion '{typ}' wird nicht unterstützt");
        }
    }

    private async void AddGesprächByDialog(bool duplicate = false)
    {
        // The new note starts now with no end time. When duplicating, CopyValues from the selected
        // note fills it before the dialog opens.
        KontakteGesprächsnotizen gesp = new() { Zeitraum = new() { Von = DateTime.Now }, FirmaID = ReceivedParameters.KontaktId };
        if (duplicate)
        {
            this.SelectedGesprächsnotiz.CopyValues(gesp);
        }
        GesprächViewModel itemVm = new(gesp, this.Markierungen, this.Themen) { OriginalItem = null! };
        var dialogService = GetDialogService(EditDialogName);
        var caption = duplicate ? "Gesprächsnotiz duplizieren" : "Gesprächsnotiz hinzufügen";
        // Any result other than OK discards the new note; nothing is added to the list.
        if ((DevExpress.Mvvm.MessageResult)dialogService.ShowDialog([.. DialogCommands, itemVm.MarkierungenDialogCommand], caption, itemVm).Id != DevExpress.Mvvm.MessageResult.OK)
            return;

        ApplyNoteEndTime(itemVm);

        // The contact person is loaded by id, skipping soft-deleted persons, so the item holds the
        // entity and not only its id.
        if (itemVm.AnsprechpartnerId is not null)
        {
            await using QlDataContext db = ConnectionManager.NewDataContext(nameof(AddGesprächByDialog));
            var ansprechpartner = await db.PersonenBase.SingleOrDefaultAsync(x => x.ID == itemVm.AnsprechpartnerId && !x.TechDaten.Geloescht);
            itemVm.SetAnsprechpartner(ansprechpartner);
        }

        // The note goes directly after the selection: with the selected note at index 2, the new
        // one lands at index 3; without a selection it is appended. The new note then becomes the
        // selection.
        if (this.SelectedGesprächsnotiz is not null)
            this.Gesprächsnotizen.Insert(this.Gesprächsnotizen.IndexOf(this.SelectedGesprächsnotiz) + 1, itemVm);
        else
            this.Gesprächsnotizen.Add(itemVm);
        this.SelectedGesprächsnotiz = itemVm;
    }

    private void ApplyNoteEndTime(GesprächViewModel item)
    {
        // The time is taken before the prompt, so the stored end time equals the time shown in the
        // message even if the user answers later.
        var now = DateTime.Now;
        // Only notes without an end time are asked about; an end time that is already set is kept.
        if (item.Zeitraum.Bis is not null)
            return;

        if (Msg.Show("Gesprächsnotizen", "Gespräch jetzt beenden?", @$"Es wird {now:HH:mm} Uhr als Gesprächsende hinterlegt.", MsgButtons.YesNo, MsgIcons.Question, MsgResult.Yes) != MsgResult.Yes)
            return;

        item.Zeitraum.Bis = now;
    }

    private void DeleteSelectedItems()
    {
        var caption = SelectedGesprächsnotizen.Count == 1 ? "Gesprächsnotiz löschen" : "Gesprächsnotizen löschen";
        // A single selection names its theme when one is set, for example "zum Thema \"Angebot\"";
        // a multi-selection shows the count instead.
        var text = SelectedGesprächsnotizen.Count == 1
            ? $"Möchten Sie diese Gesprächsnotiz {(!string.IsNullOrEmpty(SelectedGesprächsnotiz.Thema) ? $"zum Thema \"{SelectedGesprächsnotiz.Thema}\" " : string.Empty)}wirklich löschen?"
            : $"Möchten Sie {SelectedGesprächsnotizen.Count} ausgewählte Gesprächsnotizen wirklich löschen?";
        // The default result is None, so only an explicit Yes deletes.
        if (Msg.Show("Gesprächsnotizen", caption, text, MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) != MsgResult.Yes)
            return;
        // Iterates over a copy of the selection so removing items from the list does not disturb
        // the enumeration.
        foreach (var item in SelectedGesprächsnotizen.ToList())
        {
            DeletedGesprächeIds.Add(item.Id);
            this.Gesprächsnotizen.Remove(item);
        }
    }
    private async void EditSelectedItem()
    {
        // The selected item itself is the dialog's view model, so edits apply to it directly while
        // the dialog is open.
        var dialogSettings = GetDialogService(EditDialogName).ShowDialog([.. DialogCommands, this.SelectedGesprächsnotiz.MarkierungenDialogCommand], "Gesprächsnotiz bearbeiten", this.SelectedGesprächsnotiz);
        // Only Cancel rolls back; any other result keeps the edits.
        if ((DevExpress.Mvvm.MessageResult)dialogSettings.Id == DevExpress.Mvvm.MessageResult.Cancel)
            this.SelectedGesprächsnotiz.RestoreOriginalValues();

        // Continues only when AllPropertiesChanged, given the AnsprechpartnerId property name,
        // returns true; otherwise the loaded contact person stays as it is.
        if (!this.SelectedGesprächsnotiz.AllPropertiesChanged(nameof(this.SelectedGesprächsnotiz.AnsprechpartnerId)))
            return;

        // A null id leaves ap null, so SetAnsprechpartner clears the person. A missing or
        // soft-deleted person also yields null.
        PersonenBase? ap = null;
        if (this.SelectedGesprächsnotiz.AnsprechpartnerId is not null)
        {
            await using QlDataContext db = ConnectionManager.NewDataContext(nameof(EditSelectedItem));
            ap = await db.PersonenBase.SingleOrDefaultAsync(x => x.ID == this.SelectedGesprächsnotiz.AnsprechpartnerId && !x.TechDaten.Geloescht);
        }
        this.SelectedGesprächsnotiz.SetAnsprechpartner(ap);
    }

    private static async System.Threading.Tasks.Task SaveEntryBaseCollectionAsync<ItemVm, DbEntity>(ICollection<ItemVm> vmCollection, QlDataContext db, Func<ItemVm, bool> isNewItemFunc, Func<ItemVm[], System.Threading.Tasks.Task<DbEntity[]>> getDbItems, Func<DbEntity[], ItemVm, DbEntity?> getVmItem, Action<DbEntity>? setDefaults = null)
        where ItemVm : SingleDbDataItemViewModel<DbEntity>
        where DbEntity : EntryBase, new()
    {

        // Hinzufügen neuer Items
        var createNewItems = vmCollection.Where(x => x.HasChanges && isNewItemFunc.Invoke(x)).ToArray();
        foreach (var item in createNewItems)
        {
            var dbItem = new DbEntity();
            setDefaults?.Invoke(dbItem);
            item.WriteValues(dbItem);
            db.EntryBase.Add(dbItem);
        }
        var changedExistingItems = vmCollection.Where(x => x.HasChanges && !isNewItemFunc.Invoke(x)).ToArray();

        // Lade später veränderten Items
        var dbItems = await getDbItems(changedExistingItems);
        foreach (var itemVm in changedExistingItems)
        {
            var item = getVmItem(dbItems, itemVm);
            if (item is null)
            {
                _ = vmCollection.Remove(itemVm);
                continue;
            }
            itemVm.WriteValues(item);
        }
    }

    /// <summary>
    /// Requires write access level L02 for this view's permission id before continueExecution is
    /// passed on.
    /// </summary>
    private void CheckPermission(Action continueExecution) => PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, this.ReceivedParameters.PageViewModel, continueExecution);


    // Actionmenu
    public ActionItemBase[] ActionMenuItems =>
    [
        new ActionItem("Gesprächsnotiz hinzufügen...", "symbol-add-small", ActionCommand, "Add"),
        new ActionItem("Gesprächsnotiz bearbeiten...", "button-edit-small", ActionCommand, "Edit"),
        new ActionItem("Gesprächsnotiz duplizieren...", "clipboard-copy-add-filled-small", ActionCommand, "Duplicate"),
        new ActionItem("Gesprächsnotiz(en) löschen...", "trash-small", ActionCommand, "Delete"),
    ];
    public ActionItemBase[]? ContextMenuItems => null;
    /// <summary>
    /// Forwards to the page view model from the navigation parameters; assigning throws.
    /// </summary>
    public Action<ISupportsActionMenu> UpdateActionMenuItems { get => this.ReceivedParameters.PageViewModel.UpdateActionMenuItems; set => throw new NotSupportedException("Setter isn't supported!"); }

    // Tags
    public CategoryDisplayViewModel[] AvailableTags { get => Markierungen?.Select(x => new CategoryDisplayViewModel(x)).ToArray(); set => throw new NotSupportedException("Setter isn't supported!"); }
}
