/*
 * Shows and edits the Vorgangsfilter records of the current client, together with those whose
 * MandantID is null. LoadDataAsync reads every record that is not deleted into vorgangsFilter.
 * Items holds only the records whose archive state matches ShowArchived. Menu entries all call
 * ActionCommand with a string parameter, and ActionCommandExecuted sends each one to the add,
 * edit, delete, archive or show-archived routine. Each change is saved for one item at a time
 * through UpdateItemAsync, which can be retried. After a successful save, the code updates both
 * vorgangsFilter and Items so the two stay consistent.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Mvvm;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Raldero.Components.ActionMenu;
using Raldero.Components.Media;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.Extensions.ValueTypes;
using Raldero.Infrastructure.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Options;

public class VorgangsfilterConfigsViewModel : ListDataItemsViewModel<VorgangsfilterViewModel>, ISupportsActionMenu
{
    public const string ViewPermissionId = "08750AD4-975B-4AEA-980B-050D5597C578";

    /// <summary>
    /// ARGB hex colors that StartAdd gives every new entry before the edit dialog opens.
    /// </summary>
    private const string DefaultFontColor = "#FF000000";
    private const string DefaultBackgroundColor = "#FF9ACCFF";

    /// <summary>
    /// Holds every loaded entry, archived or not, and Items is rebuilt from it by FilterItems. Add
    /// and delete must update this array as well as Items, or a later FilterItems call would bring
    /// back deleted entries or drop added ones.
    /// </summary>
    private VorgangsfilterViewModel[] vorgangsFilter;
    /// <summary>
    /// Built once by GetContextMenu and then reused, so every call returns the same ActionItem
    /// instances.
    /// </summary>
    private ActionItemBase[] contextMenu;

    public VorgangsfilterConfigsViewModel()
    {
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        // Starts with archived entries hidden, so the first load shows only entries that are not
        // archived.
        ShowArchived = false;
    }

    public bool ShowArchived
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public RelayCommand<string> ActionCommand { get; set; }

    /// <summary>
    /// Unknown parameters return false. DELETE looks at SelectedItems, so it works with several
    /// selected entries, while EDIT and the archive actions look only at SelectedItem. ARCHIVE and
    /// DEARCHIVE also require the current archive state to be the opposite of the one being set.
    /// </summary>
    private bool ActionCommandCanExecute(string parameter)
    {
        return parameter switch
        {
            "ADD" => true,
            "EDIT" => SelectedItem != null,
            "DELETE" => SelectedItems.Any(),
            "ARCHIVE" => SelectedItem is { IsArchived: false },
            "DEARCHIVE" => SelectedItem is { IsArchived: true },
            "TOGGLEARCHIVED" => true,
            _ => false
        };
    }

    /// <summary>
    /// An unknown parameter throws here, while ActionCommandCanExecute simply returns false for it.
    /// </summary>
    private void ActionCommandExecuted(string parameter)
    {
        switch (parameter)
        {
            case "ADD":
                StartAdd();
                break;
            case "EDIT":
                StartEdit(SelectedItem);
                break;
            case "DELETE":
                // Passes a copy of the current selection, so later changes to the selection do not
                // change the array being deleted.
                StartDeleteAsync(SelectedItems.ToArray());
                break;
            case "ARCHIVE":
                StartToggleArchiveState(SelectedItem, true);
                break;
            case "DEARCHIVE":
                StartToggleArchiveState(SelectedItem, false);
                break;
            case "TOGGLEARCHIVED":
                StartToggleShowArchived();
                break;
            default:
                throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The new entity has Id 0, so UpdateItemAsync inserts it instead of looking it up. It gets the
    /// next sort position before the dialog opens.
    /// </summary>
    private async void StartAdd()
    {
        var reihenfolge = await GetReihenfolgeAsync();

        var item = new VorgangsfilterViewModel(new()
        {
            MandantID = IdentityManager.ClientId,
            IstStandard = false,
            Farbe = DefaultBackgroundColor,
            Schriftfarbe = DefaultFontColor,
            Reihenfolge = reihenfolge,
        });

        EditByDialogAsync(item, true);
    }

    /// <summary>
    /// Returns the highest Reihenfolge among this client's entries that are not deleted, plus one.
    /// With orders 1, 2 and 5 this gives 6. With no matching rows the nullable maximum is null,
    /// which gives 1. Entries with a null MandantID are left out here, even though LoadDataAsync
    /// shows them.
    /// </summary>
    private async Task<int> GetReihenfolgeAsync()
    {
        await using var db = ConnectionManager.NewDataContext();
        var reihenfolge = await db.Vorgangsfilter
            .AsNoTracking()
            .Where(f => !f.TechDaten.Geloescht && f.MandantID == IdentityManager.ClientId)
            .MaxAsync(f => f.Reihenfolge);

        return (reihenfolge ?? 0) + 1;
    }

    private void StartEdit(VorgangsfilterViewModel filter)
    {
        EditByDialogAsync(filter);
    }

    /// <summary>
    /// The edit view model changes the given filter directly. The loop shows the dialog again
    /// whenever saving fails, so the user keeps their input after declining a retry. Cancel on an
    /// existing entry restores its original values, which undoes the edits made in the dialog.
    /// </summary>
    private async void EditByDialogAsync(VorgangsfilterViewModel filter, bool isAdd = false)
    {
        var dialog = GetDialogService("EditConfigDialog");
        // Collects each distinct background and foreground color of the visible entries and passes
        // them to the edit view model.
        var colors = Items.Select(x => ColorHelper.ColorFromHex(x.Background))
            .Concat(Items.Select(y => ColorHelper.ColorFromHex(y.Foreground)))
            .Distinct().ToArray();
        var editVm = new VorgangsfilterEditViewModel(filter, this, colors);
        var editTitle = isAdd ? "Vorgangskategorie hinzufügen" : "Vorgangskategorie bearbeiten";

        while (true)
        {
            var result = dialog.ShowDialog(MessageButton.OKCancel, editTitle, editVm);
            switch (result)
            {
                case MessageResult.OK:
                    if (await UpdateItemAsync(filter))
                    {
                        if (isAdd)
                        {
                            // A new entry goes into Items and vorgangsFilter only after the save
                            // has succeeded, so a cancelled or failed add leaves both lists
                            // unchanged.
                            Items.Add(filter);
                            vorgangsFilter = vorgangsFilter.Append(filter).ToArray();
                        }
                        return;
                    }
                    break;
                case MessageResult.Cancel:
                    if (!isAdd)
                    {
                        filter.RestoreOriginalValues();
                    }
                    return;
                default:
                    return;
            }
        }
    }

    /// <summary>
    /// A single entry goes to StartDelete, which shows a message that depends on the count. For
    /// several entries, one count query runs per entry. If any entry still has Vorgänge that are
    /// not deleted, nothing is deleted and the blocking names are listed.
    /// </summary>
    private async void StartDeleteAsync(VorgangsfilterViewModel[] filter)
    {
        if (filter.Length == 1)
        {
            StartDelete(filter.FirstOrDefault());
            return;
        }
        var undeleteable = new List<VorgangsfilterViewModel>();

        await using var db = ConnectionManager.NewDataContext();
        foreach (var item in filter)
        {
            // Only registrations whose linked Vorgänge are not deleted count. Links to deleted
            // Vorgänge do not block deletion.
            var count = await db.VorgangsfilterReg.AsNoTracking().Where(r => r.VorgangsfilterID == item.Id && !r.Vorgänge.TechDaten.Geloescht).CountAsync();
            if (count > 0)
            {
                undeleteable.Add(item);
            }
        }

        var undeletableNames = string.Join(", ", undeleteable.Select(u => u.Name));
        if (undeleteable.Any())
        {
            Msg.Show("Vorgangskategorien konfigurieren", "Löschen nicht möglich", $"Löschen nicht möglich, da die Auswahl Vorgangskategorien enthält, die nicht gelöscht werden können. Folgende Vorgangskategorien enthalten Vorgänge, und können deshalb nicht gelöscht werden: {undeletableNames}.\nÄndern Sie Ihre Auswahl, und wiederholen Sie den Vorgang.", MsgButtons.OK, MsgIcons.Error);
            return;
        }
        var filterNames = string.Join(", ", filter.Select(f => f.Name));
        if (Msg.Show("Vorgangskategorien konfigurieren", "Vorgangskategorien löschen", $"Sind Sie sicher, dass die Vorgangskategorien: {filterNames} gelöscht werden sollen?", MsgButtons.OKCancel, MsgIcons.Question) != MsgResult.Cancel)
        {
            DeleteAsync(filter);
        }
    }

    private void StartDelete(VorgangsfilterViewModel selectedItem)
    {
        using var ctx = ConnectionManager.NewDataContext();

        // The message changes with the count. A count of 3 gives "sind noch 3 Vorgänge … die
        // Vorgänge", and a count of 1 gives "ist noch ein Vorgang … den Vorgang".
        var count = ctx.VorgangsfilterReg.AsNoTracking().Count(r => r.VorgangsfilterID == selectedItem.Id && !r.Vorgänge.TechDaten.Geloescht);
        if (count > 0)
        {
            string message = "In der Vorgangskategorie " + (count > 1 ? $"sind noch {count} Vorgänge" : "ist noch ein Vorgang") + " hinterlegt. Es können nur leere Vorgangskategorien gelöscht werden. Entfernen Sie " + (count > 1 ? "die Vorgänge" : "den Vorgang") + " und versuchen Sie es anschließend erneut.";
            Msg.Show("Vorgangskategorien konfigurieren", "Löschen nicht möglich", message, MsgButtons.OK, MsgIcons.Error);
            return;
        }

        if (Msg.Show("Vorgangskategorien konfigurieren", "Vorgangskategorie löschen", $"Sind Sie sicher, dass die Vorgangskategorie {selectedItem.Name} gelöscht werden soll?", MsgButtons.OKCancel, MsgIcons.Question) == MsgResult.Cancel)
        {
            return;
        }

        DeleteAsync(selectedItem);
    }

    /// <summary>
    /// Deletes by marking the entry in Techdaten and saving it through UpdateItemAsync. Entries are
    /// handled one after another. If one fails, only that entry gets its original values back and
    /// the loop moves on to the next.
    /// </summary>
    private async void DeleteAsync(VorgangsfilterViewModel[] items)
    {
        foreach (var item in items)
        {
            item.Techdaten.DeletedNow();
            if (await UpdateItemAsync(item))
            {
                Items.Remove(item);
                vorgangsFilter = vorgangsFilter.Where(f => f != item).ToArray();
            }
            else
            {
                item.RestoreOriginalValues();
            }
        }
    }

    /// <summary>
    /// Same soft delete as the array overload, for one entry.
    /// </summary>
    private async void DeleteAsync(VorgangsfilterViewModel item)
    {
        item.Techdaten.DeletedNow();
        if (await UpdateItemAsync(item))
        {
            Items.Remove(item);
            vorgangsFilter = vorgangsFilter.Where(f => f != item).ToArray();
        }
        else
        {
            item.RestoreOriginalValues();
        }
    }

    private async void StartToggleArchiveState(VorgangsfilterViewModel item, bool archive)
    {
        var archiveMsg = archive
            ? "Wenn Sie die Vorgangskategorie archivieren wird diese im Programmbereich Vorgänge nicht mehr angezeigt.<br><br>Sind Sie sicher, dass die Vorgangskategorie archiviert werden soll?"
            : "Die Vorgangskategorie ist bereits archiviert, wollen Sie die Archivierung aufheben?";

        var result = Msg.Show("Vorgangskategorien konfigurieren", "Vorgangskategorie archivieren", archiveMsg, MsgButtons.YesNo, MsgIcons.Warning);
        // The dialog uses Yes and No buttons, so any answer other than No goes ahead with the
        // change.
        if (result == MsgResult.No) return;
        if (archive)
        {
            item.Techdaten.Archiviert = true;
            item.Techdaten.ArchiviertDatum = DateTime.Now;
            // Records which user archived the entry. Dearchiving clears this field and the archive
            // date.
            item.Techdaten.ArchiviertUser = MainModule.ActUser.Acronym;
        }
        else
        {
            item.Techdaten.Archiviert = false;
            item.Techdaten.ArchiviertDatum = null;
            item.Techdaten.ArchiviertUser = null;
        }

        // If the save fails or the user declines to retry, the changed archive fields are reset,
        // so the entry stays as it was in the database.
        if (!await UpdateItemAsync(item))
        {
            item.RestoreOriginalValues();
            return;
        }

        archiveMsg = archive
            ? "Die Vorgangskategorie wurde erfolgreich archiviert. Laden Sie den Programmbereich \"Vorgänge\" neu, damit die Kategorie dort nicht mehr angezeigt wird."
            : "Die Archivierung der Vorgangskategorie wurde erfolgreich aufgehoben. Laden Sie den Programmbereich \"Vorgänge\" neu, damit die Kategorie dort wieder angezeigt wird.";
        Msg.Show("Vorgangskategorien konfigurieren", "Vorgangskategorie archivieren", archiveMsg);

        // Rebuilds the visible list, so the entry disappears when its new archive state no longer
        // matches ShowArchived.
        FilterItems();
    }

    private void StartToggleShowArchived()
    {
        ShowArchived = !ShowArchived;
        FilterItems();
    }

    /// <summary>
    /// Clears and refills the existing collection, whereas LoadDataAsync assigns a new collection
    /// to Items.
    /// </summary>
    private void FilterItems()
    {
        Items.Clear();
        foreach (var filter in vorgangsFilter)
        {
            if (filter.IsArchived == ShowArchived)
            {
                Items.Add(filter);
            }
        }
    }

    #region ListDataItemsViewModel overrides

    /// <summary>
    /// The async void override cannot be awaited by its caller, so loading finishes after LoadData
    /// has already returned.
    /// </summary>
    public override async void LoadData(LoadEventMessage data)
    {
        await LoadDataAsync();
    }

    private async Task LoadDataAsync()
    {
        await using var ctx = ConnectionManager.NewDataContext();

        // Loads entries that are not deleted, for this client or with no client, sorted by
        // Reihenfolge. No tracking is needed because every save opens a new context and loads the
        // entity again by ID.
        var vorgangsfilter = await ctx.Vorgangsfilter
            .AsNoTracking()
            .Where(v => !v.TechDaten.Geloescht && (v.MandantID == null || v.MandantID == IdentityManager.ClientId))
            .OrderBy(v => v.Reihenfolge)
            .ToArrayAsync();

        vorgangsFilter = vorgangsfilter.Select(v => new VorgangsfilterViewModel(v)).ToArray();

        var items = new ObservableCollection<VorgangsfilterViewModel>();

        foreach (var filter in vorgangsFilter.Where(f => f.IsArchived == ShowArchived))
        {
            items.Add(filter);
        }

        // The filtered collection is built completely first and then assigned to Items.
        Items = items;
    }

    /// <summary>
    /// Returns true for every load request.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    /// <summary>
    /// Only the entries in Items are checked, so changes on entries hidden by the archive filter do
    /// not count here.
    /// </summary>
    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return Items.Any(i => i.HasChanges);
    }

    /// <summary>
    /// Stops at the first entry that fails to save and returns false. Entries saved before it stay
    /// saved.
    /// </summary>
    public override bool SaveData(SaveEventMessage data)
    {
        foreach (var item in Items)
        {
            if (item.HasChanges && !SaveItem(item))
            {
                return false;
            }
        }

        return true;
    }
    #endregion

    #region Implementation

    /// <summary>
    /// The synchronous version of UpdateItemAsync. Id 0 inserts a new entity, and any other Id is
    /// loaded with Single, which throws when the row is missing; that error is caught and offered
    /// for retry. Each attempt opens a new context. The loop repeats only when the user chooses
    /// Retry in the error dialog, and otherwise returns false.
    /// </summary>
    private bool SaveItem(VorgangsfilterViewModel item)
    {
        bool retry = false;
        do
        {
            try
            {
                using (QlDataContext Ctx = ConnectionManager.NewDataContext())
                {
                    Vorgangsfilter Vorgangsfilter;
                    if (item.Id == 0)
                    {
                        Vorgangsfilter = new();
                        Ctx.Vorgangsfilter.Add(Vorgangsfilter);
                    }
                    else
                    {
                        Vorgangsfilter = Ctx.Vorgangsfilter
                            .Single(x => x.ID == item.Id);
                    }

                    item.WriteValues(Vorgangsfilter);
                    Ctx.SaveChanges();

                    // The VorgängeKategorien cache is cleared only after SaveChanges has
                    // succeeded.
                    Listings.ClearCache(CachedListToClear.VorgängeKategorien);

                    // The saved entity becomes the item's new original, and RestoreOriginalValues
                    // then lines the item up with what was stored.
                    item.OriginalItem = Vorgangsfilter;
                    item.RestoreOriginalValues();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Info("VorgangsfilterConfigsViewModel::SaveItem - Exception: " + ex.Message);
                retry = Msg.Show("Vorgangskategorien konfigurieren", "Fehler beim Speichern", $"Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.Debug_RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;

            }
        }
        while (retry);
        return false;
    }

    /// <summary>
    /// Works the same way as SaveItem but asynchronously. Every change made from the menu, whether
    /// add, edit, delete or archive, goes through here. A new context is opened for each attempt,
    /// so a retry does not reuse a context left over from a failed save.
    /// </summary>
    private async Task<bool> UpdateItemAsync(VorgangsfilterViewModel item)
    {
        var retry = false;
        do
        {
            try
            {
                await using var ctx = ConnectionManager.NewDataContext();

                Vorgangsfilter vorgangsfilter;
                if (item.Id == 0)
                {
                    vorgangsfilter = new();
                    await ctx.Vorgangsfilter.AddAsync(vorgangsfilter);
                }
                else
                {
                    vorgangsfilter = await ctx.Vorgangsfilter
                        .SingleAsync(x => x.ID == item.Id);
                }

                item.WriteValues(vorgangsfilter);

                await ctx.SaveChangesAsync();

                Listings.ClearCache(CachedListToClear.VorgängeKategorien);
                item.OriginalItem = vorgangsfilter;
                item.RestoreOriginalValues();
                return true;
            }
            catch (Exception ex)
            {
                Log.Info("VorgangsfilterConfigsViewModel::UpdateItemAsync - Exception: " + ex.Message);
                retry = Msg.Show("Vorgangskategorien konfigurieren", "Fehler beim Speichern", $"Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.Debug_RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;
            }
        } while (retry);
        return false;
    }

    #endregion

    #region ISupportsActionMenu

    public ActionItemBase[] ActionMenuItems => GetActionMenu();

    /// <summary>
    /// Adds a separator and the show-archived toggle after the context menu entries. The array size
    /// is 2 plus the context menu length: the 7 context entries give 9 slots, with the separator at
    /// index 7 and the toggle at index 8.
    /// </summary>
    private ActionItemBase[] GetActionMenu()
    {
        var contextMenu = GetContextMenu();
        var index = 0;
        var actionMenu = new ActionItemBase[2 + contextMenu.Length];
        var contextSpan = new ReadOnlySpan<ActionItemBase>(contextMenu);
        contextSpan.CopyTo(actionMenu.AsSpan(index, contextSpan.Length));
        index += contextSpan.Length;
        actionMenu[index] = new ActionSeparatorItem();
        index++;
        actionMenu[index] = new ActionItem("Archivierte Vorgangskategorien ein/ausblenden", "eye", ActionCommand, "TOGGLEARCHIVED");
        return actionMenu;
    }

    public ActionItemBase[] ContextMenuItems => GetContextMenu();

    /// <summary>
    /// Every entry uses the same ActionCommand with a different parameter, so whether an entry is
    /// enabled comes from ActionCommandCanExecute.
    /// </summary>
    private ActionItemBase[] GetContextMenu()
    {
        if (contextMenu != null)
        {
            return contextMenu;
        }
        contextMenu =
        [
            new ActionItem("Vorgangskategorie hinzufügen...", "symbol-add-small", ActionCommand, "ADD"),
            new ActionItem("Vorgangskategorie bearbeiten...",
                "tool-pencil-small",
                ActionCommand,
                "EDIT"),
            new ActionSeparatorItem(),
            new ActionItem("Vorgangskategorie(n) löschen...", "trash-small", ActionCommand, "DELETE"),
            new ActionHeaderItem("Archivierung"),
            new ActionItem("Vorgangskategorie archivieren", "archive-box-secure-small", ActionCommand, "ARCHIVE"),
            new ActionItem("Vorgangskategorie Archivierung aufheben", "archive-box-remove-small", ActionCommand, "DEARCHIVE")
        ];
        return contextMenu;
    }

    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

    #endregion
}
