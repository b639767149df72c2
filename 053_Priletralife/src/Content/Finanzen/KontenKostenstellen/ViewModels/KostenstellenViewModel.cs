/*
 * Lists the cost centres of the parent's selected Wirtschaftsjahr and drives adding, editing and
 * deleting them from an action menu. Each menu item sends a text key through ActionCommand, and
 * each handler first checks a permission. Adding and editing go through a modal dialog loop that
 * validates the input and saves the item before the list is updated. Loading replaces Items with
 * freshly read, non-deleted rows, and printing maps the selected items to print models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Microsoft.EntityFrameworkCore;

using Priletra.life.Printing;
using Priletra.life.Properties;

using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Finanzen.KontenKostenstellen.Models;
using Raldero.Components.UI;
using Raldero.Infrastructure.ActionMenu;


namespace Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;

public class KostenstellenViewModel : ListDataItemsViewModel<KostenstelleViewModel>, ISupportsActionMenu, ISupportPrinting
{
    public PrintDocument PrintDocument { get; set; } = PrintDocument.BKostenstellen;

    public KostenstellenViewModel(KontenKostenstellenViewModel kontenKostenstellenViewModel)
    {
        Parent = kontenKostenstellenViewModel;
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted);
    }

    public KontenKostenstellenViewModel Parent { get; set; }

    public ICommand ActionCommand { get; }

    /// <summary>
    /// The keys match the parameters set in GetActionMenuItems; any other text does nothing.
    /// </summary>
    private void ActionCommandExecuted(string text)
    {
        switch (text)
        {
            case "ADD": StartAddKostenstelle(); break;
            case "EDIT": StartEditKostenstelle(SelectedItem); break;
            case "DELETE": DeleteByDialogAsync(); break;
        }
    }

    /// <summary>
    /// Stops without a message when the permission check fails or nothing is selected. The row
    /// leaves Items only when DeleteDataAsync reports success.
    /// </summary>
    private async void DeleteByDialogAsync()
    {
        if (!Managers.Permissions.PermissionManager.ProtectCommand("5DFA8FB9-D83A-4914-A9DF-818946670DA8", "DFD69704-5104-4766-B5BC-ECF11E165D3A", false)) { return; }

        var item = SelectedItem;
        if (item == null) { return; }

        var result = Msg.Show("Konten und Kostenstellen", "Kostenstelle/-träger löschen", "Die ausgewählte Kostenstelle wird gelöscht.<br />Sind Sie sich sicher?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.None, null);
        // Only an explicit Yes goes on to delete; any other result stops here.
        if (result != MsgResult.Yes) { return; }

        var deleted = await item.DeleteDataAsync();
        if (deleted) { Items.Remove(item); }
    }

    /// <summary>
    /// The new entity has ID 0, which makes EditByDialogAsync treat it as an addition. It is
    /// appended to Items only after a successful save.
    /// </summary>
    private async void StartAddKostenstelle()
    {
        if (!Managers.Permissions.PermissionManager.ProtectCommand("5DFA8FB9-D83A-4914-A9DF-818946670DA8", "D9BA13C9-C1ED-4AB4-A16A-4648C4C22FCA", false)) { return; }

        var kst = new data.EntityClasses.Kostenstellen()
        {
            WirtschaftsjahrID = Parent.SelectedWirtschaftsjahr.Id
        };

        var newItem = new KostenstelleViewModel(kst);
        var result = await EditByDialogAsync(newItem);
        if (result) { Items.Add(newItem); }
    }


    private void StartEditKostenstelle(KostenstelleViewModel selectedItem = null)
    {
        if (!Managers.Permissions.PermissionManager.ProtectCommand("5DFA8FB9-D83A-4914-A9DF-818946670DA8", "85D05AB3-9BB9-4C9D-90BE-C9BBDC8F7AE8", false)) { return; }

        EditByDialogAsync(selectedItem);
    }

    /// <summary>
    /// Loops until a save succeeds or the user cancels. Cancel in the dialog, or Cancel on any
    /// warning, restores the item's original values and returns false. Choosing Retry on a warning
    /// makes that clause false, so the next checks run. ValidateDialog then fails on the same gap
    /// and the dialog reopens with the entered values still in place. A failed save also reopens
    /// the dialog. Uniqueness is checked only when adding, because an edited item is itself in
    /// Items and would match its own number.
    /// </summary>
    private async Task<bool> EditByDialogAsync(KostenstelleViewModel viewModel)
    {
        var isAdding = viewModel.ID == 0;
        var dialog = this.GetDialogService("KostenstellenEditDialog");
        var title = isAdding ? "Kostenstelle/-träger hinzufügen" : "Kostenstelle/-träger bearbeiten";
        var vm = new KostenstelleEditViewModel(viewModel);

        while (true)
        {
            // Open dialog
            var dialogResult = DevExpress.Mvvm.DialogServiceExtensions.ShowDialog(dialog, DevExpress.Mvvm.MessageButton.OKCancel, title, vm);
            // The clauses are evaluated left to right with short-circuiting. Each failing check
            // shows its warning in turn until one is answered with Cancel, so one pass can show
            // several warnings.
            if (dialogResult == DevExpress.Mvvm.MessageResult.Cancel ||

                // check if number is set
                (!vm.IsNumberSet() && ShowWarning("Kostenstellennummer nicht gesetzt", "Es wurde keine Kostenstellennummer eingetragen.") == MsgResult.Cancel) ||

                // check if number is unique
                (isAdding && !vm.IsNumberUnique(Items.Select(x => x.KostenstellenNr)) && ShowWarning("Kostenstellennummer bereits vorhanden", "Die angegebene Kostenstellennummer ist bereits vorhanden.") == MsgResult.Cancel) ||

                // check if beschreibung is set
                (!vm.IsBeschreibungSet() && ShowWarning("Bezeichnung nicht gesetzt", "Es wurde keine Bezeichnung eingetragen.") == MsgResult.Cancel) ||

                // check if kurzbeschreibung is set
                !vm.IsKurzBeschreibungSet() && ShowWarning("Kurzbezeichnung nicht gesetzt", "Es wurde keine Kurzbezeichnung eingetragen.") == MsgResult.Cancel)

            {
                vm.Data.RestoreOriginalValues();
                return false;
            }

            var valid = ValidateDialog(vm, isAdding);
            if (valid)
            {
                var success = await vm.Data.UpdateItemAsync();
                if (success) { break; }
            }
        }

        return true;
    }

    /// <summary>
    /// Runs the same checks as the dialog condition but shows no messages. The first failing check
    /// skips the rest.
    /// </summary>
    private bool ValidateDialog(KostenstelleEditViewModel vm, bool isAdding)
    {
        // Number set
        var valid = vm.IsNumberSet();

        // Add mode: number unique
        if (valid && isAdding)
        {
            valid = vm.IsNumberUnique(Items.Select(x => x.KostenstellenNr));
        }

        // Kurzbeschreibung set
        if (valid) { valid = vm.IsKurzBeschreibungSet(); }

        // Beschreibung set
        if (valid) { valid = vm.IsBeschreibungSet(); }

        return valid;
    }

    #region ISupportsActionMenu

    /// <summary>
    /// Both properties build a new array on every read.
    /// </summary>
    public ActionItemBase[] ActionMenuItems => ContextMenuItems;

    public ActionItemBase[] ContextMenuItems => GetActionMenuItems();

    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; } = null;

    private ActionItemBase[] GetActionMenuItems() => new ActionItemBase[]
   {
        new ActionHeaderItem("Unterseitenabhängige Aktionen"),
        new ActionItem("Kostenstelle hinzufügen", ActionIcons.Plus, ActionCommand, "ADD"),
        new ActionItem("Kostenstelle bearbeiten", ActionIcons.Edit, ActionCommand, "EDIT"),
        new ActionSeparatorItem(),
        new ActionItem("Kostenstelle löschen", ActionIcons.Remove,ActionCommand,"DELETE")
   };

    #endregion

    #region data services (data.EntityClasses.Kostenstellen)

    /// <summary>
    /// The new collection is filled completely before the single assignment to Items, so bound
    /// views receive the whole list at once instead of item by item.
    /// </summary>
    public override async void LoadData(LoadEventMessage data)
    {
        SetBusy("Kostenstellen werden abgerufen...");

        var newItems = new System.Collections.ObjectModel.ObservableCollection<KostenstelleViewModel>();
        var items = await GetKostenstellenAsync();
        foreach (var x in items) { newItems.Add(x); }

        Items = newItems;
        ClearBusy();
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    /// <summary>
    /// Items are saved one by one in EditByDialogAsync, so nothing is left to write here.
    /// </summary>
    public override bool SaveData(SaveEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return false;
    }


    #endregion

    /// <summary>
    /// Retry sends the user back to the edit dialog, and Cancel abandons it, as EditByDialogAsync
    /// evaluates.
    /// </summary>
    private MsgResult ShowWarning(string caption, string text)
    {
        return Msg.Show("Konten und Kostenstellen", caption, text, MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.None, null);
    }



    /// <summary>
    /// Reads only rows of the selected year whose tech data is not flagged deleted, ordered by
    /// KostNr, and materialises them before the context is disposed. The Select is lazy, so each
    /// enumeration of the result builds new view models; LoadData enumerates it once.
    /// </summary>
    private async Task<IEnumerable<KostenstelleViewModel>> GetKostenstellenAsync()
    {
        var WJahrId = Parent.SelectedWirtschaftsjahr.Id;
        await using var db = ConnectionManager.NewDataContext(nameof(GetKostenstellenAsync));
        var stellen0 = await db.Kostenstellen.Where(kst => kst.WirtschaftsjahrID == WJahrId && kst.TechDaten.Geloescht == false).OrderBy(kst => kst.KostNr).ToListAsync();
        return stellen0.Select(stelle => new KostenstelleViewModel(stelle) { WirtschaftsjahrID = WJahrId });
    }


    #region ISupportPrinting

    public PrintDataTypes PrintDataType { get; set; }
    public int? PrintSubId { get; set; }
    public bool OneTimeDefinitionRequest { get; set; } = false;
    public bool IsExport { get; set; } = false;

    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
    {
        return new("Kostenstellen", "", null);
    }

    /// <summary>
    /// No extra variables are passed to the report.
    /// </summary>
    public Dictionary<string, object> GetPrintVariables()
    {
        return [];
    }

    /// <summary>
    /// Prints only the selected items, not the whole list, each reduced to number, Bezeichnung and
    /// Kurzbezeichnung.
    /// </summary>
    public async Task<object> GetPrintDataAsync()
    {
        return await Task.Run(() =>
        {
            return SelectedItems.Select(x => new KostenstellePrintModel(x.KostenstellenNr, x.Bezeichnung, x.Kurzbezeichnung)).ToList();
        });
    }

#pragma warning disable IDE0060 // Nicht verwendete Parameter entfernen
    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
    {
    }
#pragma warning restore IDE0060 // Nicht verwendete Parameter entfernen

#pragma warning disable IDE0060 // Nicht verwendete Parameter entfernen
    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
    {
        return Task.CompletedTask;
    }
#pragma warning restore IDE0060 // Nicht verwendete Parameter entfernen

#pragma warning disable IDE0060 // Nicht verwendete Parameter entfernen
    public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
    {
    }
#pragma warning restore IDE0060 // Nicht verwendete Parameter entfernen

#pragma warning disable IDE0060 // Nicht verwendete Parameter entfernen
    public void PrintFinished(object sender, EventArgs e)
    {
    }
#pragma warning restore IDE0060 // Nicht verwendete Parameter entfernen
    #endregion
}
