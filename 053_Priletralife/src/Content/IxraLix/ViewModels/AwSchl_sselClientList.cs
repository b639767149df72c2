/*
 * Lists the current client's attendance keys and lets the user add, duplicate, edit, merge and
 * delete them through dialogs, each started from the action menu. Menu entries all send a string
 * parameter to ActionCommand. Its can-execute check gates each action on the current selection,
 * and the execute handler runs the matching method through PermissionManager.ProtectCommand with
 * one of the permission ids and Parent. The edit, delete and merge methods each open their own
 * data context, save their changes right away and then update Items and the selection to match.
 * LoadData rebuilds Items and Summen, and SaveData only removes sum rows left without any keys.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.CustomerAdmin;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Priletra.life.Content.Orga.IxraLix.ViewModels;
using Priletra.life.Content.Orga.IxraLix.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using System.Security.Authentication;
using Priletra.common;

namespace Priletra.life.Content.IxraLix.ViewModels;
public class AwSchlüsselClientListViewModel : ListDataItemsViewModel<AwSchlüsselClientEditViewModel>, ISupportsActionMenu
{
    /// <summary>
    /// Permission ids passed to PermissionManager.ProtectCommand; the edit id guards add, duplicate
    /// and edit alike.
    /// </summary>
    public const string AwKeyViewPermissionId = "FDAB3F24-9D3D-45EC-8749-26CC374F209E";
    public const string AwKeyEditPermissionId = "8DFB5229-614E-41A9-A88F-A9DA579A37C9";
    public const string AwKeyMergePermissionId = "ACE2823C-A4D4-4CA2-A4EA-B216BF559F5D";
    public const string AwKeyDeletePermissionId = "FDB587DF-A31B-40D4-842D-44E7F3D3C2BF";

    public AwSchlüsselClientListViewModel()
    {
        // SelectedItems starts as an empty collection so the Count and Any checks in
        // ActionCommandCanExecute work before anything is selected.
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        SelectedItems = [];
    }

    /// <summary>
    /// Direct cast, so a navigation parameter of another type throws InvalidCastException on first
    /// access, while null passes through as null.
    /// </summary>
    public ISupportViewPermission Parent => (ISupportViewPermission)NavigationParameter;

    /// <summary>
    /// Replaced by a new instance on every LoadData call and loaded there with a null message.
    /// </summary>
    public Auftrag.Stammdaten.AwSummeListViewModel Summen { get => GetValue<Auftrag.Stammdaten.AwSummeListViewModel>(); private set => SetValue(value); }

    private void StartAddByDialog()
    {
        // ID stays 0, which is what makes EditByDialog treat this as an add and append the saved
        // item to Items.
        var NewItem = new AnwesenheitsschluesselMandanten()
        {
            MandantID = IdentityManager.ClientId,
            FarbeHintergrund = "#FFFFFF",
            FarbeVordergrund = "#000000",
            Symbol = string.Empty
        };
        var Wrapper = new AwSchlüsselClientEditViewModel(this, NewItem);
        EditByDialog(Wrapper);
    }


    private void StartDuplicateByDialog()
    {
        var Item = SelectedItem;
        var NewItem = new AnwesenheitsschluesselMandanten();
        var Wrapper = new AwSchlüsselClientEditViewModel(this, NewItem);
        // Copies all values from the selected item's original entity, then resets ID to 0 so the
        // copy is saved as a new key under the current client. SelectedItem must be non-null here,
        // which the Duplicate can-execute rule ensures.
        Wrapper.ReadValues(Item.OriginalItem);
        Wrapper.ID = 0;
        Wrapper.MandantID = IdentityManager.ClientId;

        EditByDialog(Wrapper);
    }

    private async void DeleteSelectedItemsByDialog()
    {
        // Iterates over a snapshot because each successful delete removes the item from Items
        // while the loop is running; the awaits run one item at a time, so their dialogs appear in
        // sequence.
        foreach (var Item in SelectedItems.ToArray())
        {
            await DeleteAwKeyByDialog(Item);
        }
    }


    private async Task DeleteAwKeyByDialog(AwSchlüsselClientEditViewModel item)
    {
        using QlDataContext db = ConnectionManager.NewDataContext();

        // A key is in use when any attendance entry references its ID as either the attendance key
        // or the planning key; one such entry blocks the delete.
        int cnt = await db.AnwesenheitTn.CountAsync(x => x.AnwesenheitsschluesselID == item.ID
        || x.PlanungsschluesselID == item.ID);

        if (cnt > 0)
        {
            Msg.Show("Anwesenheitsschlüssel löschen", $"Anwesenheiten gefunden", $"Der ausgewählte Anwesenheitsschlüssel {item.Bezeichnung} kann nicht gelöscht werden, da dieser in {cnt} Einträgen der Anwesenheitsliste verwendet wird.", MsgIcons.Error);

            return;
        }

        if (Msg.Show("Anwesenheitsschlüssel löschen", "Anwesenheitsschlüssel löschen", "Möchten Sie den ausgewählten Anwesenheitsschlüssel " + item.Bezeichnung + " wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question) != MsgResult.Yes) return;
        // Items is only changed when DeleteAsync reports success, and a declined confirmation
        // leaves the list untouched.
        if (await DeleteAsync(item))
        {
            Items.Remove(item);
        }
    }


    private async Task<bool> DeleteAsync(AwSchlüsselClientEditViewModel Item)
    {
        // Collects the key's own ID first, followed by the IDs of its SymbolArray entries. For
        // example, ID 5 with symbols 7 and 9 gives [5, 7, 9], and every Anwesenheitsschluessel row
        // with one of these IDs is removed in a single save.
        int[] ids = new int[Item.SymbolArray.Length + 1];
        ids[0] = Item.ID;
        for (int i = 0; i < Item.SymbolArray.Length; i++)
        {
            ids[i + 1] = Item.SymbolArray[i].ID;
        }
        using var db = ConnectionManager.NewDataContext();

        var itm = await db.Anwesenheitsschluessel.Where(ass => ids.Contains(ass.ID)).ToArrayAsync();

        if (itm == null) return false;
        db.Anwesenheitsschluessel.RemoveRange(itm);
        await db.SaveChangesAsync();
        return true;
    }

    private void StartEditByDialog()
    {
        EditByDialog(SelectedItem);
    }


    private async void EditByDialog(AwSchlüsselClientEditViewModel Item)
    {
        // Decided once before the loop, so a retry after a failed save is still treated as an add.
        var IsAdd = Item.ID == 0;
        var dlg = GetDialogService("EditDialog");
        while (true)
        {
            // Each pass of the loop reopens the dialog on the same wrapper, so values the user
            // already entered stay in place for the next attempt.
            if (dlg.ShowDialog(MessageButton.OKCancel, IsAdd ? "Neuer Schlüssel" : "Schlüssel " + Item.Symbol + " ändern", Item) == MessageResult.Cancel)
            {
                Item.RestoreOriginalValues();
                return;
            }

            // Clears conflicting flags on Item before the message is shown, so after Cancel the
            // dialog reopens with those flags already switched off.
            var msgs = CheckAndCorrectPurpose<AwSchlüsselClientEditViewModel>(Item);
            if (msgs.Any())
            {
                if (Msg.Show("Mandantmanager", "Nicht-eindeutige Einstellungen", $"Folgende {msgs.Length.SelectCaseNz("Einstellung darf", "Einstellungen dürfen")} nur beim einem Anwesenheitsschlüssel aktiviert werden:<br/><br/>{string.Join("<br/>", msgs)}<br/><br/>Ihre Änderungen werden ohne {msgs.Length.SelectCaseNz("dieses Merkmal", "diese Merkmale")} gespeichert. Entfernen Sie ggfs. das Merkmal aus dem bisherigen Schlüssel und setzen sie es dann erneut.", buttons: MsgButtons.OkCancel, icon: MsgIcons.Exclamation, defaultButton: MsgResult.OK) == MsgResult.Cancel) continue;
            }

            try
            {
                // Änderungen OK? Dann übernehmen
                var I = (AwSchlüsselClientEditViewModel)await Item.SaveAsync();
                // Resets the saved copy's original values to the values just stored, so a later
                // cancel in the dialog reverts only to this point.
                I.RestoreOriginalValues();

                if (IsAdd)
                {
                    Items.Add(I);
                }

            }
            catch (Exception e)
            {
                // Retry reopens the dialog and saves again, while Abort or Ignore leave the loop
                // and keep whatever the wrapper currently holds.
                if (Msg.Show("Auftragsmanager", "Fehler beim Speichern", $"Beim Speichern Ihrer Änderungen trat folgender Fehler auf:<br/><br/>{e.Message}<br/><br/>Wie möchten Sie fortfahren?", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Ignore, e) != MsgResult.Retry) break;
                continue;
            }
            break;


        }
    }

    /// <summary>
    /// Each of the four flags may be set on only one key in Items. The comparison is by reference,
    /// so Item itself never counts as a conflict. Example: if Item and another key both have
    /// IstUrlaubSchlüssel, the flag is cleared on Item and one message is returned. The result is
    /// empty when nothing conflicts.
    /// </summary>
    private string[] CheckAndCorrectPurpose<T>(AwSchlüsselClientEditViewModel Item)
    {
        var slist = new List<string>();
        if (Item.IstAubSchlüssel && Items.Any(x => x != Item && x.IstAubSchlüssel))
        {
            slist.Add("Verwendung als Ausprägung 'Krank-Erstbescheinigung' bei der Synchronisation mit AU-Bescheinigungen");
            Item.IstAubSchlüssel = false;
        }
        if (Item.IstAubFolgeSchlüssel && Items.Any(x => x != Item && x.IstAubFolgeSchlüssel))
        {
            slist.Add("Verwendung als Ausprägung 'Krank-Folgebescheinigung' bei der Synchronisation mit AU-Bescheinigungen");
            Item.IstAubFolgeSchlüssel = false;
        }
        if (Item.IstAubKindkrankSchlüssel && Items.Any(x => x != Item && x.IstAubKindkrankSchlüssel))
        {
            slist.Add("Verwendung als Ausprägung 'Krank-Kind krank' bei der Synchronisation mit AU-Bescheinigungen");
            Item.IstAubKindkrankSchlüssel = false;
        }
        if (Item.IstUrlaubSchlüssel && Items.Any(x => x != Item && x.IstUrlaubSchlüssel))
        {
            slist.Add("Verwendung als Ausprägung bei der Synchronisation mit dem Urlaub");
            Item.IstUrlaubSchlüssel = false;
        }

        return [.. slist];
    }

    #region ActionMenu

    public RelayCommand<string> ActionCommand { get => GetValue<RelayCommand<string>>(); set => SetValue(value); }

    /// <summary>
    /// Duplicate and Edit need exactly one selected key, Merge needs at least two, Delete at least
    /// one, and Add is always allowed; an unknown parameter disables the command.
    /// </summary>
    private bool ActionCommandCanExecute(string typ) => typ switch
    {
        "Add" => true,
        "Duplicate" => SelectedItem != null && SelectedItems.Count == 1,
        "Edit" => SelectedItem != null && SelectedItems.Count == 1,
        "Merge" => SelectedItems.Count > 1,
        "Delete" => SelectedItems.Any(),
        _ => false,
    };
    private void ActionCommandExecuted(string typ)
    {
        switch (typ)
        {
            case "Add":
                PermissionManager.ProtectCommand(AwKeyEditPermissionId, Parent, StartAddByDialog);
                break;
            case "Duplicate":
                PermissionManager.ProtectCommand(AwKeyEditPermissionId, Parent, StartDuplicateByDialog);
                break;

            case "Edit":
                PermissionManager.ProtectCommand(AwKeyEditPermissionId, Parent, StartEditByDialog);
                break;

            case "Merge":
                PermissionManager.ProtectCommand(AwKeyMergePermissionId, Parent, StartMergeAwKeys);
                break;

            case "Delete":
                PermissionManager.ProtectCommand(AwKeyDeletePermissionId, Parent, DeleteSelectedItemsByDialog);
                break;

            default:
                // Reached only by a parameter not produced by GetActionMenü.
                throw new NotSupportedException($"Die Aktion '{typ}' wird nicht unterstützt");
        }
    }
    #endregion        

    private CancellationTokenSource LoadCancellationTokenSource;

    public override async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage ldata)
    {
        SetBusy("Schlüssel werden abgerufen...");
        // A new token source is created on every load, and its token is handed to the query in
        // LoadDataAsync.
        LoadCancellationTokenSource = new CancellationTokenSource();
        Summen = new();
        ((NavigationAwareDataViewModelBase)Summen).LoadData(null);
        // Replaces the whole Items collection rather than merging, so existing wrappers and their
        // unsaved edits are dropped.
        Items = [.. await LoadDataAsync(IdentityManager.ClientId, LoadCancellationTokenSource.Token)];
        ClearBusy();
    }

    private async Task<AwSchlüsselClientEditViewModel[]> LoadDataAsync(int ClientId, CancellationToken CancellationToken)
    {
        using var db = ConnectionManager.NewDataContext();

        // Only rows of the current client, ordered by Reihenfolge, which is the order shown in the
        // list.
        var items = await db.AnwesenheitsschluesselMandanten
                .Where(a => a.MandantID == ClientId)
                .OrderBy(a => a.Reihenfolge)
                .ToArrayAsync(CancellationToken);

        return [.. items.Select(x => new AwSchlüsselClientEditViewModel(this, x))];
    }

    #region Speichern
    public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data) => true;
    public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data) => true;

    public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data)
    {
        using var db = ConnectionManager.NewDataContext();
        // Selects every sum row with no attendance key left, for example one whose keys were all
        // deleted or merged, and deletes them in one SaveChanges call. The method always returns
        // true.
        var summ = db.AnwesenheitsschluesselSummen.Where(a => !a.Anwesenheitsschluessel.Any()).ToArray();
        foreach (var itm in summ)
        {
            db.AnwesenheitsschluesselSummen.Remove(itm);
        }
        db.SaveChanges();

        return true;
    }



    #endregion

    #region Mergen

    private void StartMergeAwKeys()
    {
        StartMergeByDialog();
    }

    private async void StartMergeByDialog()
    {
        if (SelectedItems.Count < 2)
        {
            Msg.Show("Auftragsmanager", "Zusammenführen nicht möglich", @"Wählen Sie alle zusammenzuführenden Schlüssel aus, bevor Sie diese Funktion starten.<br><br>Der Vorgang wird abgebrochen.", defaultButton: MsgResult.OK);
            return;
        }

        var keyA = SelectedItems.First();
        var keyB = SelectedItems.Last();
        // All keys between the first and last selection. With A, B, C selected this is [B], and
        // keyNames becomes "A, B und C"; with only A and B it is empty, giving "A und B".
        AwSchlüsselClientEditViewModel[] remainKeys = SelectedItems.Skip(1).Take(SelectedItems.Count - 2).ToArray();
        string keyNames = keyA.Symbol + (remainKeys.Any() ? ", " + string.Join(", ", remainKeys.Select(x => x.Symbol)) : "") + " und " + keyB.Symbol;


        // The default button is No, so confirming the merge needs an explicit choice.
        if (Msg.Show("Auftragsmanager", "Schlüssel zusammenführen", "Sind Sie sicher, dass Sie folgende Ausprägungen zusammenführen möchten?<br/><br/>" + keyNames + "<br/><br/>Im Folgenden können Sie entscheiden, welcher der gewählten Schlüssel bestehen bleiben soll. Die restlichen Schlüssel werden gelöscht.", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) != MsgResult.Yes) return;

        // The user chooses the surviving key from the selected keys, with the current SelectedItem
        // preselected; a null result means the dialog was closed and nothing changes.
        var Primär = Dialog.ShowSelectDialog<AwSchlüsselClientEditViewModel>(typeof(ChooseListPage), "Ziel-Schlüssel wählen", new DialogSettings
        {
            FixedWidth = 300,
            FixedHeight = 300,
            LoadActionMenu = false
        }, SelectedItems, SelectedItem);

        if (Primär is null) return;

        SetBusy("Schlüssel werden zusammengeführt...");
        // Snapshot taken before Merge, because Merge removes every non-primary entry from the
        // SelectedItems list it receives.
        var mergedKeys = SelectedItems.ToArray();
        SelectedItem = await Merge(SelectedItems, Primär);
        foreach (var item in mergedKeys)
        {
            if (item != Primär) Items.Remove(item);
        }

        ClearBusy();
    }



    /// <summary>
    /// Läßt den Anwender auswählen, welche Selektierung erhalten bleiben soll.
    /// Löscht alle anderen Selektierungen.
    /// </summary>
    /// <returns></returns>
    private async Task<AwSchlüsselClientEditViewModel> Merge(List<AwSchlüsselClientEditViewModel> MergeItems, AwSchlüsselClientEditViewModel PrimaryItem)
    {
        // The context is disposed asynchronously in the finally block, so it is released even when
        // the deletes or the save throw.
        var db = ConnectionManager.NewDataContext();
        try
        {
            var Primär = PrimaryItem.ID;
            // IDs of all merge partners except the chosen primary key; their client rows are
            // removed first.
            var keys = MergeItems.Where(x => x.ID != Primär).Select(x => x.ID).ToArray();

            // Demandanten in DB
            var Del = db.AnwesenheitsschluesselMandanten.Where(a => keys.Contains(a.ID))
                .ToArray();
            db.AnwesenheitsschluesselMandanten.RemoveRange(Del);

            // Primary ID first, then the partner IDs, e.g. primary 4 with partners 6 and 8 gives
            // [4, 6, 8].
            int[] Ids = new int[keys.Length + 1];
            Ids[0] = Primär;
            for (int i = 0; i < keys.Length; i++)
            {
                Ids[i + 1] = keys[i];
            }


            // Löschbare Schlüssel bestimmen: Löschbar sind alle Schlüssel, die nicht mehr von einem Mandanten verwendet werden
            var itm = await db.Anwesenheitsschluessel
                .Where(a => !a.AnwesenheitsschluesselMandanten.Any())
                .Where(a => Ids.Contains(a.ID))
                .ToArrayAsync();

            // The primary key is never deleted, even when it matches the query.
            var del = itm.Where(a => a.ID != Primär).ToArray();
            db.Anwesenheitsschluessel.RemoveRange(del);

            var t = await db.SaveChangesAsync();

            // Leaves only the primary key in the caller's list; the primary is then saved and its
            // saved wrapper is returned.
            MergeItems.RemoveAll(a => a.ID != Primär);
            return (AwSchlüsselClientEditViewModel)await PrimaryItem.SaveAsync();

        }
        finally
        {
            await db.DisposeAsync();
        }
    }
    #endregion mergen


    #region ActionItems
    public ActionItemBase[] ActionMenuItems => GetActionMenü();

    public ActionItemBase[] ContextMenuItems { get; }

    /// <summary>
    /// Each entry passes its action name as the command parameter, and these names must match the
    /// cases in ActionCommandCanExecute and ActionCommandExecuted.
    /// </summary>
    private ActionItemBase[] GetActionMenü() =>
            [
                new ActionItem("Anwesenheitsschlüssel hinzufügen...", "symbol-add-small", ActionCommand, "Add"),
                new ActionItem("Anwesenheitsschlüssel duplizieren..", "clipboard-copy-small", ActionCommand, "Duplicate"),
                new ActionSeparatorItem(),
                new ActionItem("Anwesenheitsschlüssel bearbeiten...", "tool-pencil-small", ActionCommand, "Edit"),
                new ActionItem("Anwesenheitsschlüssel zusammenführen...", "cleanup-small", ActionCommand, "Merge"),
                new ActionSeparatorItem(),
                new ActionItem("Anwesenheitsschlüssel löschen...", "trash-small", ActionCommand, "Delete"),
            ];

    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
    #endregion
}
