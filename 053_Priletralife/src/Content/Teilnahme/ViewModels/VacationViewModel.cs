/*
 * Shows the vacation bookings of one participation and lets the user add entitlements or taken
 * vacation, edit entries and delete them, all through one command whose string parameter picks the
 * action. LoadData reads the participation id from the navigation parameter, clears Items and
 * shows a busy message. LoadDataAsync then queries the database, builds a list sorted by start
 * date and hands it to LoadDataEnded, which fills Items and clears the busy state. Besides the
 * stored Urlaub rows, it derives read-only virtual entries from attendance days booked with the
 * vacation attendance key that no stored vacation period covers, joining neighbouring days into
 * ranges. The order id, the Emaw flag and the vacation key are set during loading and reused when
 * dialogs create and save entries.
 */
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Priletra.life.Content.EmawConnect;
using Priletra.life.Content.Personen.Teilnahme.Models;
using Priletra.life.Content.Personen.Teilnahme.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using Priletra.life.Aw;

namespace Priletra.life.Content.Teilnahme.ViewModels;

using Raldero.Components.ActionMenu;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Aw;
using data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using Microsoft.EntityFrameworkCore;

public class VacationViewModel : ListDataItemsViewModel<IVacationEntry>, ISupportsActionMenu, ISupportPrinting
{
    public ObservableCollection<VacationEntryViewModel> Entries = [];
    /// <summary>
    /// Permission ids handed to PermissionManager; ViewPermissionId guards write access to the view
    /// and is paired with the edit or delete id for the per-command checks.
    /// </summary>
    public const string ViewPermissionId       = "119F172A-6FF5-407F-9560-64A936D0560A";
    public const string EditViewPermissionId   = "4ED88FD0-E712-4374-AABE-9421330EA7C4";
    public const string DeleteViewPermissionId = "FFA0A511-E4FE-4104-AB8D-62C74F0C7D88";
    /// <summary>
    /// Set from the navigation parameter in LoadData; the following three fields are filled by
    /// LoadDataAsync and used when entries are created, validated and saved.
    /// </summary>
    private int          CurrentTnId;
    private int?         CurrentAuftragId;
    private bool         CurrentEmawAktiv;
    /// <summary>
    /// An order-specific vacation key wins over the client-wide one; null when neither exists, and
    /// then no virtual entries are built.
    /// </summary>
    private Anwesenheitsschluessel? CurrentAwVacationKey;

    public PrintDocument PrintDocument { get; set; } = PrintDocument.Urlaub;
    public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

    public VacationViewModel()
    {
        // One command serves all four action menu items; the string parameter selects the action.
        this.EditEntryCommand = new RelayCommand<string>(this.EditEntryCommandExecuted, this.EditEntryCommandCanExecute);
    }

    /// <summary>
    /// Add and remove are always enabled; edit and delete need a selected VacationEntryViewModel;
    /// null disables; any other string throws.
    /// </summary>
    private bool EditEntryCommandCanExecute(string arg)
    {
        switch (arg)
        {
            case "AddVacation":
            case "RemoveVacation":
                return true;
            case "EditVacation":
                return this.SelectedItem is VacationEntryViewModel;
            case "DeleteEntry":
                return this.SelectedItem is VacationEntryViewModel;
            case null:
                return false;
            default:
                throw new ArgumentOutOfRangeException(nameof(arg), arg, null);
        }
    }

    private void EditEntryCommandExecuted(string? obj)
    {
        // A missing page save right throws, while a failed write-access check on the view returns
        // silently.
        if (PermissionManager.AllowSavePage<Views.TnPage>()==false)
            throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung um diese Aktion auszuführen.");

        if(PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId) == false)
            return;

        // Null when nothing is selected or the selection is not a VacationEntryViewModel; the edit
        // and delete branches rely on CanExecute to prevent that.
        var context = this.SelectedItem as VacationEntryViewModel;

        
        switch (obj)
        {
            case "AddVacation":
                // "AddVacation" opens an entitlement (Anspruch) dialog and "RemoveVacation" a
                // taken-vacation (Urlaub) dialog, matching the menu labels.
                this.StartVacationDialog(Urlaubsanspruch.Anspruch);
                break;
            case "RemoveVacation":
                this.StartVacationDialog(Urlaubsanspruch.Urlaub);
                break;
            case "EditVacation":
                // Only editing checks the edit right here; adding checks it in the Urlaubsanspruch
                // overload and deleting checks the delete right in StartDeleteVacation.
                if(PermissionManager.ProtectCommand(ViewPermissionId, EditViewPermissionId)==false)
                    return;
                this.StartVacationDialog(context);
                break;
            case "DeleteEntry":
                this.StartDeleteVacation(context);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(obj), obj, null);
        }
    }

    /// <summary>
    /// async void, so an exception from UpdateItem is raised on the UI synchronization context
    /// instead of reaching the caller.
    /// </summary>
    private async void StartVacationDialog(VacationEntryViewModel entry)
    {
        if (entry is null)
            throw new ArgumentNullException(nameof(entry));

        // An entry with Id 0 counts as new, which changes the title and whether it is added to
        // Items.
        var isAdd = entry.Id == 0;

        var dlg = this.GetDialogService("EditDialog");

        if (dlg == null)
            throw new ArgumentNullException(nameof(dlg));

        // The title is built from direction and mode, e.g. Anspruch plus new gives "Anspruch
        // hinzufügen"; the edit view model wraps the same entry object, so edits land on it
        // directly.
        var result = dlg.ShowDialog(MessageBoxButton.OKCancel, (entry.Richtung == Urlaubsanspruch.Anspruch ? "Anspruch" : "Urlaub") + " " + (isAdd ? "hinzufügen" : "ändern"), new VacationEntryEditViewModel(entry));
        switch (result)
        {
            case MessageBoxResult.OK:

                // Validation runs against existing attendances with the current vacation key; only
                // a valid entry is saved.
                if (entry.ValidateAnwesenheiten(entry, isAdd, this.CurrentAwVacationKey))
                {
                    await entry.UpdateItem(this.CurrentAwVacationKey);

                    // New entries are inserted sorted by start date; an edited entry keeps its
                    // list position even if its dates moved.
                    if(isAdd)
                        this.AddVacancyEntry(this.Items, entry);
                }
                else
                {
                    // Undoes the in-place edits made in the dialog, because the entry is not
                    // saved.
                    entry.RestoreOriginalValues();
                }

                break;
            case MessageBoxResult.Cancel:
                // Cancel likewise reverts the shared entry object.
                entry.RestoreOriginalValues();
                break;
        }
    }
    
    private void StartDeleteVacation(VacationEntryViewModel entry)
    {
        if(PermissionManager.ProtectCommand(ViewPermissionId, DeleteViewPermissionId) == false)
            return;

        // Asks for confirmation with an HTML-formatted text warning that attendances created by
        // this entry are deleted as well.
        var result = Msg.Show("Tn-Manager"
                            , "Urlaubseintrag löschen"
                            , $"Sind Sie sicher, dass Sie den Eintrag für den Zeitraum<br/><br/><b>{entry.Zeitraum}</b><br/><br/>löschen möchten?<br/><br/>Die Anwesenheiten, die durch diesen Urlaubseintrag erzeugt wurden, werden ebenfalls gelöscht."
                            , MsgButtons.YesNo
                            , MsgIcons.Question);

        if (result == MsgResult.Yes)
        {
            this.DeleteVacation(entry);
        }
    }

    /// <summary>
    /// Soft delete: marks TechDaten as deleted and saves through the same UpdateItem path as edits,
    /// then flags the attendance pages for reload and drops the entry from Items.
    /// </summary>
    private async void DeleteVacation(VacationEntryViewModel entry)
    {
            entry.TechDaten.DeletedNow();
        try
        {
            await entry.UpdateItem(this.CurrentAwVacationKey);
            BasePage.MustReload(typeof(TeilnehmerAnwesenheit));
            BasePage.MustReload(typeof(AnwesenheitListPage));
            this.Items.Remove(entry);
        }
        catch (OperationCanceledException)
        {
            // A cancelled save rebuilds the whole list from the database, so the locally marked
            // entry is discarded.
            this.LoadData(new LoadEventMessage(this, LoadReasons.FullReload));
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Builds an unsaved entry for the current participation, order and Emaw flag with the chosen
    /// direction and opens the shared dialog.
    /// </summary>
    private void StartVacationDialog(Urlaubsanspruch type)
    {
        if(PermissionManager.ProtectCommand(ViewPermissionId, EditViewPermissionId)==false)
            return;

        StartVacationDialog(new VacationEntryViewModel(this.CurrentTnId, this.CurrentAuftragId, this.CurrentEmawAktiv)
        {
            Richtung = type
        });
    }

    public RelayCommand<string> EditEntryCommand { get; private set; }

    [DevExpress.Mvvm.DataAnnotations.Command]
    public void CustomGroupDisplayText(GroupDisplayTextArgs args)
    {
        // Groups by year of the start date, e.g. Von 2023-05-02 gives "Jahr 2023"; a null start is
        // labeled as faulty bookings.
        if (args.FieldName == "Zeitraum.Von") args.DisplayText = args.Value is null ? "Fehlerhafte Buchungen" : $"Jahr {args.Value:yyyy}";
    }

    public override void LoadData(LoadEventMessage data)
    {
        // Requires the participation page's view model as navigation parameter; DeleteVacation
        // also calls this method for a full reload.
        if (this.NavigationParameter is not TnPageViewModel tnPageViewModel)
            throw new ArgumentException("TnId must be set as NavigationParameter.");

        this.CurrentTnId = tnPageViewModel.TnId;

        base.SetBusy("Urlaubseinträge werden abgerufen...");
        // Items stays empty until the async load calls LoadDataEnded.
        this.Items.Clear();
        this.LoadDataAsync(this.LoadDataEnded);
    }

    private async void LoadDataAsync(Action<IVacationEntry[]>? callback)
    {
        // A fresh context per load, disposed in the finally block even when an exception is
        // thrown.
        var db = ConnectionManager.NewDataContext("LoadDataAsync");

        try
        {


            // Reads only the order id, deleted flag and Emaw flag of the participation, without
            // tracking.
            var currentTN = await db.Teilnahmeverlauf
                                    .AsNoTracking()
                                    .Where(x => x.ID == this.CurrentTnId)
                                    .Select(x => new
                                    {
                                        x.AuftragID,
                                        x.TechDaten.Geloescht,
                                        x.EmawAktiv
                                    })
                                    .SingleOrDefaultAsync();

            // A missing or soft-deleted participation aborts the load with an exception.
            if (currentTN == null)
                throw new EntityNotFoundException(this.CurrentTnId);

            if (currentTN.Geloescht)
                throw new EntityDeletedException();

            this.CurrentAuftragId = currentTN.AuftragID;
            this.CurrentEmawAktiv = currentTN.EmawAktiv;

            var entries = new List<IVacationEntry>();
            var zList   = new List<ZeitraumType>();

            // Non-deleted vacation rows of this participation, ordered by start date.
            var query       = db.Urlaub.AsNoTracking().Where(u => u.TeilnahmeverlaufID == this.CurrentTnId && u.TechDaten.Geloescht == false).OrderBy(u => u.Zeitraum.Von);
            var urlaubArray = await query.ToArrayAsync();

            foreach (var urlaub in urlaubArray)
            {
                var u    = urlaub;
                // Fills Tage2 from Tage when it is null.
                u.Tage2 ??= u.Tage;

                // Only taken-vacation periods go into zList; attendance days inside them get no
                // virtual entry, while entitlement rows block nothing.
                if (u.Richtung == (int)Urlaubsanspruch.Urlaub)
                {
                    zList.Add(urlaub.Zeitraum);
                }

                // Because rows arrive sorted, each is appended at the end; a row with an equal
                // start goes after the existing ones.
                this.AddVacancyEntry(entries, u);
            }

            // Looks for the order's vacation key first and falls back to the client's key only
            // when none is found.
            if (this.CurrentAuftragId.HasValue)
            {
                this.CurrentAwVacationKey = await db.AnwesenheitsschluesselMassnahmen.AsNoTracking().FirstOrDefaultAsync(A => A.IstUrlaubSchlüssel && A.AuftragID == this.CurrentAuftragId);
            }

            if (this.CurrentAwVacationKey == null)
            {
                this.CurrentAwVacationKey = await db.AnwesenheitsschluesselMandanten.AsNoTracking().FirstOrDefaultAsync(A => A.IstUrlaubSchlüssel && A.MandantID == IdentityManager.ClientId);
            }

            if (this.CurrentAwVacationKey != null)
            {
                var tempList = new List<WritableTuple<ZeitraumType, double>>();
                // Attendance days recorded with the vacation key; each carries its Day and whether
                // it was a full day.
                var awDays   = Anwesenheiten.GetBothAnwesenheitenDates(db, this.CurrentTnId, this.CurrentAwVacationKey, 0);

                if (awDays.Any())
                {
                    // The first and last attendance day bound the free-day query; the free days
                    // are sorted so the second pass walks them in date order.
                    var firstDate = awDays.OrderBy(x => x.Day).First().Day;
                    var lastDate  = awDays.OrderBy(x => x.Day).Last().Day;
                    var freeDays  = Anwesenheiten.GetFreeDays(db, this.CurrentTnId, this.CurrentAuftragId, new ZeitraumType(firstDate, lastDate)).OrderBy(x => x).ToArray();

                    // First pass: every attendance day outside zList and not a free day counts 1.0
                    // if full and 0.5 if half, and is joined to a range ending the day before or
                    // starting the day after, within the same year only; e.g. full days 3 and 4
                    // plus half day 5 give range 3–5 with 2.5.
                    foreach (var awDay in awDays)
                    {
                        var day        = awDay.Day;
                        var tempDouble = awDay.FullDay ? 1.0 : 0.5;

                        // Prüfe ob Tag in bereits verarbeitetem Zeitraum liegt
                        if (!zList.Any(z => z.Von <= day && z.Bis >= day) && freeDays.Contains(day) == false)
                        {
                            // Prüfe ob Tag an existierenden Zeitraum anschließt
                            var before = tempList.FirstOrDefault(z => z.Item1.Bis == day.AddDays(-1) && z.Item1.Bis.Value.Year == day.Year);
                            // The year check keeps any derived range from crossing a year
                            // boundary.
                            var after  = tempList.FirstOrDefault(z => z.Item1.Von == day.AddDays(1) && z.Item1.Von.Value.Year == day.Year);

                            if (before == null)
                            {
                                if (after == null)
                                {
                                    // Keine Verbindungen gefunden, erstelle einen neuen Eintrag
                                    var newRange = new ZeitraumType(day, day);

                                    // The new range is shared by reference with zList, so when it
                                    // later grows zList sees the wider range and a repeated
                                    // attendance date is skipped.
                                    zList.Add(newRange);
                                    tempList.Add(new WritableTuple<ZeitraumType, double>(newRange, tempDouble));
                                }
                                else
                                {
                                    // Es gibt einen Folgeeintrag
                                    after.Item1.Von = day;
                                    // Extends the following range backwards by one day.
                                    after.Item2 += tempDouble;
                                }
                            }
                            else
                            {
                                if (after == null)
                                {
                                    // Es gibt einen vorherigen Eintrag
                                    before.Item1.Bis = day;
                                    before.Item2 += tempDouble;
                                }
                                else
                                {
                                    // Es gibt einen Vorherigen und einen Nachfolgeeintrag
                                    before.Item1.Bis = after.Item1.Bis;
                                    // Bridges two ranges, e.g. 1–2 (2.0) and 4–5 (2.0) with full
                                    // day 3 become 1–5 (5.0); the later range is dropped from both
                                    // lists.
                                    before.Item2 += tempDouble + after.Item2;

                                    zList.Remove(after.Item1);
                                    tempList.Remove(after);
                                }
                            }
                        }
                    }

                    // Second pass: runs of free days between two ranges join them without adding
                    // days; tempZeitraum holds the current run of free days not yet followed by a
                    // range.
                    ZeitraumType? tempZeitraum = null;
                    foreach (var day in freeDays)
                    {
                        // Arbeitsfrei-Tag (innerhalb eines bestehenden Urlaubszeitraums)
                        var existingZeitraum = zList.Any(z => z.Von <= day && z.Bis >= day);
                        if (existingZeitraum)
                        {
                            continue;
                        }

                        // Same-day adjacency and same-year rule as in the first pass.
                        var before = tempList.FirstOrDefault(z => z.Item1.Bis == day.AddDays(-1) && z.Item1.Bis.Value.Year == day.Year);
                        var after  = tempList.FirstOrDefault(z => z.Item1.Von == day.AddDays(1) && z.Item1.Von.Value.Year == day.Year);

                        if (after is null)
                        {
                            // Kein Folgeeintrag, temporären Bereich anlegen oder erweitern
                            if (tempZeitraum is null || tempZeitraum.Bis < day.AddDays(-1) || tempZeitraum.Bis.Value.Year != day.Year)
                            {
                                // Neuer temporärer Bereich
                                tempZeitraum = new ZeitraumType(day, day);
                                continue;
                            }

                            // Erweitere den temporären Bereich
                            tempZeitraum.Bis = day;
                        }
                        else if (before is null)
                        {
                            // Über den temporären Bereich den Eintrag davor mit "after" verbinden
                            if (tempZeitraum is not null && tempZeitraum.Bis == day.AddDays(-1))
                            {
                                // Looks for a range ending the day before the free run began; e.g.
                                // range 1–5 (5.0), free 6 and 7, range 8–9 (2.0): day 6 starts the
                                // run, day 7 finds range 8–9 and merges into 1–9 with 7.0.
                                before = tempList.FirstOrDefault(z => z.Item1.Bis == tempZeitraum.Von.GetValueOrDefault().AddDays(-1) && z.Item1.Bis.Value.Year == tempZeitraum.Von.GetValueOrDefault().Year);

                                if (before != null)
                                {
                                    before.Item1.Bis = after.Item1.Bis;
                                    before.Item2 += after.Item2;

                                    tempList.Remove(after);
                                }
                            }

                            // Temporären Bereich löschen
                            tempZeitraum = null;
                        }
                        else
                        {
                            // Es gibt einen Vorherigen und einen Nachfolgeeintrag
                            before.Item1.Bis = after.Item1.Bis;
                            // A single free day between two ranges merges them directly.
                            before.Item2 += after.Item2;

                            tempList.Remove(after);

                            tempZeitraum = null;
                        }
                    }
                }

                // Each remaining range becomes a virtual entry with its summed day count, inserted
                // before the first entry that starts later.
                foreach (var item in tempList)
                {
                    var vacancyEntry = new VacationVirtualEntryViewModel(item.Item1, item.Item2);
                    var insertBefore = entries.Where(u => u.Zeitraum.Von > item.Item1.Von).MinBy(u => u.Zeitraum.Von);

                    if (insertBefore == null)
                    {
                        entries.Add(vacancyEntry);
                    }
                    else
                    {
                        entries.Insert(entries.IndexOf(insertBefore), vacancyEntry);
                    }
                }
            }

            // Passes the finished sorted list to LoadDataEnded.
            callback?.Invoke(entries.ToArray());
        }
        finally
        {
            await db.DisposeAsync();
        }
    }

    /// <summary>
    /// Wraps a database row in a view model carrying the current order id and Emaw flag.
    /// </summary>
    private void AddVacancyEntry(List<IVacationEntry> vacancyList, Urlaub newDbItem)
    {
        var newEntry = new VacationEntryViewModel(newDbItem, this.CurrentAuftragId, this.CurrentEmawAktiv);
        this.AddVacancyEntry(vacancyList, newEntry);
    }

    /// <summary>
    /// Keeps the list sorted by start: with starts Jan 5 and Mar 1, a Feb 10 entry is inserted
    /// before Mar 1 at index 1; an equal start goes after existing entries.
    /// </summary>
    private void AddVacancyEntry(IList<IVacationEntry> vacancyList, IVacationEntry newEntry)
    {
        var insertBefore = vacancyList.Where(u => u.Zeitraum.Von > newEntry.Zeitraum.Von).MinBy(u => u.Zeitraum.Von);

        if (insertBefore == null)
        {
            vacancyList.Add(newEntry);
        }
        else
        {
            vacancyList.Insert(vacancyList.IndexOf(insertBefore), newEntry);
        }
    }

    /// <summary>
    /// Fills Items only after the whole list is built, then ends the busy state.
    /// </summary>
    private void LoadDataEnded(IVacationEntry[] entries)
    {
        foreach (var entry in entries)
        {
            this.Items.Add(entry);
        }

        base.ClearBusy();
    }

    /// <summary>
    /// Load and save requests are always accepted; SaveData does nothing because each entry is
    /// saved on its own through UpdateItem.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        return true;
    }

    public ActionItemBase[] ActionMenuItems
    {
        get
        {
            // The command parameter of each item selects the branch in EditEntryCommandExecuted.
            return [new ActionItem("Urlaub hinzufügen...", "action-arrow-down-filled-small", this.EditEntryCommand, "RemoveVacation"), new ActionItem("Urlaubsanspruch hinzufügen...", "action-arrow-up-filled-small", this.EditEntryCommand, "AddVacation"), new ActionItem("Ausgewählten Eintrag bearbeiten...", "tool-pencil-small", this.EditEntryCommand, "EditVacation"), new ActionItem("Ausgewählten Eintrag löschen...", "trash-small", this.EditEntryCommand, "DeleteEntry")];
        }
    }


    /// <summary>
    /// No context menu.
    /// </summary>
    public ActionItemBase[] ContextMenuItems => null;

    public Action<ISupportsActionMenu> UpdateActionMenuItems
    {
        get;
        set;
    }

    public int? PrintSubId { get; set; }
    public bool OneTimeDefinitionRequest { get; set; }
    public bool IsExport { get; set; }

    /// <summary>
    /// Names the Urlaub entity for the report data provider.
    /// </summary>
    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
    {
              return new EntityDataProvider.NavigationProperties("Urlaub", "");
    }

    public Dictionary<string, object> GetPrintVariables()
    {
        return [];
    }

    public async Task<object> GetPrintDataAsync()
    {
        // Prints the current Items as shown, virtual entries included, without querying again.
        return await Task.FromResult(this.Items);
    }

    /// <summary>
    /// Runs before both designing and printing the report.
    /// </summary>
    private void PreparePrinting(evrilix.Reporting.ListLabel LL)
    {
        LL.AutoMasterMode = evrilix.Reporting.LlAutoMasterMode.AsVariables;
    }

    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
    {
        this.PreparePrinting(e.ListLabel);
    }

    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
    {
        this.PreparePrinting(e.ListLabel);
        return Task.CompletedTask;
    }

    public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
    {
    }

    public void PrintFinished(object sender, EventArgs e)
    {
    }
}
