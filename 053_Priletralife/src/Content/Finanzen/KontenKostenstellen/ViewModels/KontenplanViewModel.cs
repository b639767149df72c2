/*
 * Manages the accounts of the selected fiscal year for one account kind, and lets the user add,
 * extend, edit and delete them from an action menu. Each menu entry sends a text key through
 * ActionCommand to one handler, which dispatches to a start method; each start method checks a
 * permission first. Add, extend and edit all end in EditByDialogAsync. It builds Konten once from
 * the fiscal year's standard chart of accounts, narrows it to ValidKonten for the account kind,
 * and reopens the dialog until ValidateKonto accepts the input. LoadData fills Items from the
 * database, and the free-number checks compare against Items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Permissions;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Raldero.Infrastructure.ActionMenu;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;

public partial class KontenplanViewModel : ListDataItemsViewModel<KontoViewModel>, ISupportsActionMenu
{
    #region Members

    /// <summary>
    /// Owner view model that supplies the selected fiscal year, with its standard chart of
    /// accounts, its debtor number range and its account length.
    /// </summary>
    private readonly KontenKostenstellenViewModel _kontenKostenstellenViewModel;
    /// <summary>
    /// Account kind shown by this list; it picks the number range in EditByDialogAsync and is set
    /// on accounts created by StartAdd.
    /// </summary>
    private readonly Kontoarten _kontoart;

    #endregion

    #region Constructors / Destructor

    /// <summary>
    /// Leaves the owner, the account kind and ActionCommand unset.
    /// </summary>
    public KontenplanViewModel()
    {
    }

    public KontenplanViewModel(KontenKostenstellenViewModel kontenKostenstellenViewModel, Kontoarten kontoart)
    {
        _kontenKostenstellenViewModel = kontenKostenstellenViewModel;
        _kontoart = kontoart;

        // One command serves every menu entry; the entry's parameter string selects the action.
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted);
    }

    #endregion

    #region Props

    public ICommand ActionCommand { get; }

    /// <summary>
    /// Every account number expanded from the standard chart, sorted by number; null until first
    /// needed, then built once and reused.
    /// </summary>
    public List<KontenrahmenKontoDataViewModel> Konten
    {
        get => GetValue<List<KontenrahmenKontoDataViewModel>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Subset of Konten offered in the edit dialog, recomputed each time the dialog opens.
    /// </summary>
    public List<KontenrahmenKontoDataViewModel> ValidKonten
    {
        get => GetValue<List<KontenrahmenKontoDataViewModel>>();
        set => SetValue(value);
    }

    #endregion

    #region Methods

    #region Data

    /// <summary>
    /// Expands each chart entry's KontoVon to KontoBis range into one entry per number, so a range
    /// 1000 to 1002 yields 1000, 1001 and 1002. A number already produced is skipped, so where
    /// ranges overlap the one with the lower KontoVon wins.
    /// </summary>
    private async Task GetKontenByKontorahmenAsync(Standardkontenrahmen kontenrahmen)
    {
        Log.Info("KontenplanViewModel::GetKontenByKontorahmenAsync() -- Kontorahmen wird abgerufen...");
        
        List<KontenrahmenKontoDataViewModel> data = new();
        HashSet<int> kontonummern = new();
        // First entry seen for each account purpose; later entries with the same purpose get it as
        // their parent.
        Dictionary<string, KontenrahmenKontoDataViewModel> uniqueKonten = new();

        foreach (StandardkontenrahmenKonten kto in kontenrahmen.Konten.OrderBy(x => x.KontoVon))
        {
            int i = kto.KontoVon;

            // The body runs at least once, so an entry whose KontoBis is below KontoVon still
            // yields its KontoVon number.
            do
            {
                // Add returns false for a number already taken; the increment here is required
                // because continue jumps straight to the while test and skips the i++ below.
                if (!kontonummern.Add(i))
                {
                    i++;
                    continue;
                }

                KontenrahmenKontoDataViewModel kontoData = new(i, kto);

                // If 1000 and 1001 share a purpose, 1000 becomes the unique entry and 1001 gets
                // ParentKonto 1000.
                if (!uniqueKonten.TryGetValue(kto.Kontenzweck, out KontenrahmenKontoDataViewModel? kontoUnique))
                    uniqueKonten.Add(kto.Kontenzweck, kontoData);
                else
                    kontoData.SetParent(kontoUnique.Konto);

                data.Add(kontoData);

                i++;
            } while (i <= kto.KontoBis);
        }

        // Sorts by number off the UI thread, and the result is set on Konten in a single
        // assignment.
        List<KontenrahmenKontoDataViewModel> kontenData = await Task.Run(() => data.OrderBy(x => x.Konto).ToList());
        data = kontenData;

        Log.Info("KontenplanViewModel::GetKontenByKontorahmenAsync() -- Kontorahmen wurde abgerufen...");

        Konten = data;
    }

    #endregion

    #region Commands

    /// <summary>
    /// Null or unknown keys match no case and do nothing.
    /// </summary>
    private void ActionCommandExecuted(string? text)
    {
        switch (text)
        {
            case "ADD":
                StartAdd();
                break;

            case "EXTEND":
                StartExtendAsync(SelectedItem);
                break;

            case "EDIT":
                StartEdit(SelectedItem);
                break;

            case "DELETE":
                DeleteByDialogAsync();
                break;
        }
    }

    /// <summary>
    /// Creates a copy of the selected account under a free number that shares its account purpose.
    /// </summary>
    private async void StartExtendAsync(KontoViewModel selectedItem)
    {
        #region Node: Stelle sicher, dass der Command verfügbar ist

        // Uses the same permission key as adding, so the right to add also grants extending.
        if (PermissionManager.ProtectCommand("D971444F-7A47-41DB-BE06-AAC1FC6F6C1F",
                "398516BE-5E6F-4E63-8881-465798E1CB1F", false) == false)
            return;

        if (selectedItem is null)
            return;

        #endregion

        #region Node: Lade Standardkontenrahmen

        if (Konten == null)
            await GetKontenByKontorahmenAsync(
                _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.Standardkontenrahmen);

        #endregion

        #region Node: Ermittle die letzte Unternummer zum gewähltem Konto

        // Takes the first number in chart order with the same purpose that differs from the
        // selected account and is not in Items. With 1000 selected, 1001 already in the list and
        // 1002 in the chart, 1002 is chosen.
        KontenrahmenKontoDataViewModel? value = Konten.Where(kto => kto.Kontozweck == selectedItem.Kontenzweck).FirstOrDefault(kto =>
            kto.Konto != selectedItem.Konto && Items.All(i => i.Konto != kto.Konto));

        #endregion

        #region Node: Wenn es keine freie Nummer gibt, breche den Vorgang ab
        
        if (value is null)
        {
            Msg.Show("Konten und Kostenstellen", "Vorgehensweise nicht möglich", $"Das Konto, das für \"{selectedItem.Kontenzweck}\" genutzt wird, kann nicht erweitert werden.<br /><br />Alle verfügbaren Nummern in diesem Bereich sind bereits vergeben.<br/><br/>Der Vorgang wird jetzt abgebrochen.", MsgButtons.OK, MsgIcons.Information, MsgResult.None);
            return;
        }
        
        #endregion

        Konten konto = new();
        // Copies all values of the selected account into the new entity, then replaces only the
        // number.
        selectedItem.WriteValues(konto);
        konto.Konto = value.Konto;

        KontoViewModel newItem = new(konto) { WirtschaftsJahrID = _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.Id };

        // The copy joins the list only when the dialog was confirmed and saving succeeded.
        if (await EditByDialogAsync(newItem))
        {
            Items.Add(newItem);
        }
    }

    private async void DeleteByDialogAsync()
    {
        #region Node: Stelle sicher, dass der Command verfügbar ist

        if (PermissionManager.ProtectCommand("D971444F-7A47-41DB-BE06-AAC1FC6F6C1F",
                "6892CB13-E450-4D53-BB42-0F70F51E7476", false) == false)
            return;

        #endregion

        #region Node: Ermittle Anzahl an Items

        int cnt = SelectedItems.Count;

        #endregion

        #region Node: Schreibe die Meldung

        // With one item the prompt names the selected account by its label; otherwise it gives the
        // count.
        string msg = cnt == 1
            ? $"Möchten Sie das ausgewählte Konto {SelectedItem.Beschriftung} wirklich löschen?"
            : $"Möchten Sie die ausgewählten {cnt} Konten wirklich löschen?";

        #endregion

        #region Node: Frage Anwender, ob er löschen möchte

        // Only an explicit No cancels.
        if (Msg.Show("Konten und Kostenstellen", cnt == 1 ? "Soll das gewählte Konto gelöscht werden?" : "Sollen die gewählten Konten gelöscht werden?", msg, MsgButtons.Yes_No, MsgIcons.Question) == MsgResult.No)
            return;

        #endregion

        // Each account deletes itself and leaves the list only when its delete reports success;
        // ToList makes a copy of the selection so the loop does not run over the live collection
        // while Items changes.
        SelectedItems.ToList().ForEach(async item =>
        {
            if (await item.DeleteItemAsync())
                Items.Remove(item);
        });
    }

    /// <summary>
    /// Edits the existing view model in place, so nothing is added to the list.
    /// </summary>
    private async void StartEdit(KontoViewModel? selectedItem = null)
    {
        #region Node: Stelle sicher, dass der Command verfügbar ist

        if (PermissionManager.ProtectCommand("D971444F-7A47-41DB-BE06-AAC1FC6F6C1F",
                "994913CE-E9F3-41E0-B950-2EC8DD4B5F62", false) == false)
            return;

        if (selectedItem is null)
            return;

        #endregion

        await EditByDialogAsync(selectedItem);
    }

    private async void StartAdd()
    {
        #region Node: Stelle sicher, dass der Command verfügbar ist

        if (PermissionManager.ProtectCommand("D971444F-7A47-41DB-BE06-AAC1FC6F6C1F",
                "398516BE-5E6F-4E63-8881-465798E1CB1F", false) == false)
            return;

        #endregion

        // Blank account preset with the current fiscal year and this list's account kind.
        Konten konto = new();
        KontoViewModel newItem = new(konto)
            { WirtschaftsJahrID = _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.Id, Kontoart = _kontoart };

        if (await EditByDialogAsync(newItem))
        {
            Items.Add(newItem);
        }
    }

    /// <summary>
    /// Returns true only when the user confirmed input that passed validation and UpdateItemAsync
    /// reported success; on cancel it restores the original values and returns false.
    /// </summary>
    private async Task<bool> EditByDialogAsync(KontoViewModel newItem)
    {
        // Id 0 marks an unsaved account, which sets the title and makes the duplicate check in
        // ValidateKonto reject every number already listed.
        bool isNew = newItem.Id == 0;

        string title = !isNew ? "Konto bearbeiten" : "Konto hinzufügen";

        IDialogService? dlgService = GetDialogService("EditKontoDialog");

        SetBusy($"{title} Dialog wird vorbereitet..");

        if (Konten == null)
            await GetKontenByKontorahmenAsync(
                _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.Standardkontenrahmen);


        #region Node: Lade Kontorahmenkonten

        // Every branch drops numbers already in Items. Debtors take numbers inside the debtor
        // range, bounds included, creditors take numbers above its upper bound, and asset accounts
        // take numbers below its lower bound. With a range of 10000 to 69999, 70000 counts as a
        // creditor and 9999 as an asset account. Any other account kind throws.
        ValidKonten = _kontoart switch
        {
            Kontoarten.Debitoren => Konten.Where(x =>
                Items.All(i => x.Konto != i.Konto)
                && _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.KontobereichDebitoren.From <= x.Konto
                && _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.KontobereichDebitoren.To >= x.Konto).ToList(),
            Kontoarten.Kreditoren => Konten.Where(x =>
                    Items.All(i => x.Konto != i.Konto) && x.Konto > _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.KontobereichDebitoren.To)
                .ToList(),
            Kontoarten.Anlagen => Konten.Where(x =>
                    Items.All(i => x.Konto != i.Konto) && x.Konto < _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.KontobereichDebitoren.From)
                .ToList(),
            _ => throw new ArgumentOutOfRangeException()
        };

        #endregion

        // GenutzteKonten is a deferred LINQ query over Items, so it shows Items as they are when
        // it is enumerated.
        KontoEditViewModel vm = new(newItem)
        {
            SachkontenLaenge = _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.Sachkontenlaenge,
            GenutzteKonten = Items.Select(x => x.Konto),
            ValidKonto = ValidKonten.ToArray()
        };

        // An existing account's own number is filtered out of ValidKonten because it is in Items,
        // so it is added back here to stay selectable; First throws if that number is not in the
        // chart.
        if (newItem.Konto != 0)
            vm.ValidKonto = [..vm.ValidKonto, Konten.First(x => x.Konto == newItem.Konto)];

        ClearBusy();

        // The dialog reopens with the same view model, keeping the input, until validation passes
        // or the user cancels.
        while (true)
        {
            if (dlgService!.ShowDialog(MessageButton.OKCancel, title, vm) == MessageResult.Cancel)
            {
                newItem?.RestoreOriginalValues();
                return false;
            }
            
            // A label equal to the chart's label for the chosen number is marked as not
            // individual; any other label leaves the flag as it is.
            if (!string.IsNullOrEmpty(vm.Data.Beschriftung) && vm.Data.Beschriftung == vm.ValidKonto.FirstOrDefault(x => x.Konto == vm.Data.Konto)?.Beschriftung)
                vm.Data.IndividuelleBeschriftung = false;

            if (ValidateKonto(vm.Data, isNew)) break;
        }

        return await newItem.UpdateItemAsync();
    }

    /// <summary>
    /// Returns true for valid data; otherwise it shows a warning and returns false.
    /// </summary>
    private bool ValidateKonto(KontoViewModel data, bool isNew)
    {
        // A zero number is always rejected; a number already in the list is rejected unless it
        // belongs to the edited account itself.
        if (data.Konto is 0 || Items.Any(k => k.Konto == data.Konto && (isNew || k.Id != data.Id)))
            return ShowWarning("Fehler bei der Kontonummer",
                "Die von Ihnen eingegebene Kontonummer kann nicht verwendet werden.");

        // Every account needs a non-empty label.
        if (string.IsNullOrEmpty(data.Beschriftung))
            return ShowWarning("Beschriftung nicht gesetzt",
                "Das von Ihnen anzulegende Konto benötigt eine Beschriftung.");

        return true;
    }

    /// <summary>
    /// Always returns false, so a validation check can show its warning and fail in one return
    /// statement.
    /// </summary>
    private static bool ShowWarning(string caption, string message)
    {
        Msg.Show("Konten und Kostenstellen", caption, message, MsgButtons.OK, MsgIcons.Warning);
        return false;
    }

    #endregion

    #region Expressions

    private Expression<Func<Konten, bool>> IsKontoNrSachkonto()
    {
        return konto =>
            _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.KontobereichDebitoren.From > konto.Konto;
    }

    private Expression<Func<Konten, bool>> IsKontoNrKreditor()
    {
        return konto => _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.KontobereichDebitoren.To < konto.Konto;
    }

    private Expression<Func<Konten, bool>> IsKontoNrDebitor()
    {
        return konto =>
            _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.KontobereichDebitoren.From <= konto.Konto
            && _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.KontobereichDebitoren.To >= konto.Konto;
    }

    #endregion

    #region Node: ViewModelBase

    #region Node: Lade-/Speichervorgänge

    /// <summary>
    /// Does nothing when no fiscal year is selected; otherwise it shows the busy state while Items
    /// are reloaded.
    /// </summary>
    public override async void LoadData(LoadEventMessage data)
    {
        if (_kontenKostenstellenViewModel.SelectedWirtschaftsjahr is null)
            return;

        SetBusy("Konten werden abgerufen...");

        Log.Info("KontenplanViewModel::LoadData() -- Konten werden abgerufen...");
        
        await LoadItemsAsync();
        Log.Info("KontenplanViewModel::LoadData() -- Done...");

        ClearBusy();
    }

    /// <summary>
    /// Fills the list with the accounts of the selected fiscal year that are not deleted, by number.
    /// </summary>
    private async Task LoadItemsAsync()
    {
        int wirtschaftsjahrId = _kontenKostenstellenViewModel.SelectedWirtschaftsjahr.Id;
        await using var db = ConnectionManager.NewDataContext();
        // Not tracked, because the context is disposed when the method ends.
        var konten = await db.Konten.AsNoTracking().Where(k => k.WirtschaftsjahrID == wirtschaftsjahrId && !k.TechDaten.Geloescht).OrderBy(k => k.Konto).ToArrayAsync();
        // Cleared only after the query has finished, so the old list stays visible while loading.
        Items.Clear();
        foreach (var konto in konten)
            Items.Add(new KontoViewModel(konto) { WirtschaftsJahrID = wirtschaftsjahrId });
    }

    /// <summary>
    /// Load and save requests are always accepted.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    /// <summary>
    /// Nothing is saved here; accounts are saved by UpdateItemAsync after the dialog and removed by
    /// DeleteItemAsync.
    /// </summary>
    public override bool SaveData(SaveEventMessage data)
    {
        return true;
    }

    #endregion

    #endregion

    #endregion Methods

    #region Implementation of ISupportsActionMenu

    public ActionItemBase[] ActionMenuItems => ContextMenuItems;

    /// <summary>
    /// Built anew on each access; the action menu and the context menu show the same entries.
    /// </summary>
    public ActionItemBase[] ContextMenuItems => GetActionItems();
    
    public Action<ISupportsActionMenu>? UpdateActionMenuItems { get; set; }

    /// <summary>
    /// Each parameter string must match a case in ActionCommandExecuted, or the entry does nothing.
    /// </summary>
    private ActionItemBase[] GetActionItems()
    {
        return new ActionItemBase[]
        {
            new ActionHeaderItem("Unterseitenabhängige Aktionen"),
            new ActionItem("Konto hinzufügen", ActionIcons.AddFile, ActionCommand, "ADD"),
            new ActionItem("Konto erweitern", "clipboard-copy-add-filled-small", ActionCommand, "EXTEND"),
            new ActionItem("Konto bearbeiten", ActionIcons.EditFile, ActionCommand, "EDIT"),
            new ActionSeparatorItem(),
            new ActionItem("Konto löschen", ActionIcons.DeleteFile, ActionCommand, "DELETE")
        };
    }

    #endregion Implementation of ISupportsActionMenu
}
