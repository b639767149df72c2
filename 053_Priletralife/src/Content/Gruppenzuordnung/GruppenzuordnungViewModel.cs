/*
 * Lets a user view and change which participant groups a participant belongs to. LoadData reads
 * the navigation parameters and starts an async load of the groups, the stored assignments and the
 * dynamic groups. From these it builds one sorted list of assigned groups and four sorted lists of
 * still-unassigned groups (global, Mandant, Auftrag, Standort). The add and delete commands write
 * to the database straight away and, only after a successful save, move the affected group between
 * the assigned list and its unassigned list through the shared Assignments and TnGroups caches.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Gruppenzuordnung.Models;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.TeilnehmerData;
using Priletra.life.Resources;
using System.Collections.ObjectModel;
using Priletra.life.Content.Gruppenzuordnung.ViewModels.Items;

namespace Priletra.life.Content.Gruppenzuordnung;

/// <summary>
/// Also serves as the IContainsUnassignedTnGroups source that is handed to the add dialog's view
/// model.
/// </summary>
public class GruppenzuordnungViewModel : NavigationAwareDataViewModelBase, IContainsUnassignedTnGroups<TnGruppeViewModel> {

    /// <summary>
    /// Cached TeilnehmerfilterReg rows for the participant; the add and delete paths keep it in
    /// step with the database after each save.
    /// </summary>
    public List<TeilnehmerfilterReg> Assignments { get; private set; } = [];
    /// <summary>
    /// Every group loaded for the participant's group kind; the assigned and unassigned lists are
    /// filtered from it.
    /// </summary>
    private readonly List<TnGruppeViewModel> TnGroups = [];
    /// <summary>
    /// Set in LoadData from NavigationParameter; the load, add and delete paths read the
    /// participant and registration from it.
    /// </summary>
    private GruppenzuordnungViewParams navParams;

    /// <summary>
    /// Buttons for the add dialog; only the OK result leads to a saved assignment.
    /// </summary>
    private readonly UICommand[] DialogCommands = [
        new() { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true },
        new() { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false },
    ];

    #region UI bindable properties

    /// <summary>
    /// Current selection in the assigned list; the delete command acts on all of it, and the add
    /// command uses its last item.
    /// </summary>
    public ObservableCollection<TnGruppeViewModel> SelectedGroups { get => GetValue<ObservableCollection<TnGruppeViewModel>>(); set => SetValue(value); }

    public ObservableCollection<TnGruppeViewModel> AllAssignedGroups { get => GetValue<ObservableCollection<TnGruppeViewModel>>(); set => SetValue(value); }
    /// <summary>
    /// Unassigned global groups; replaced with a newly sorted collection whenever a group is
    /// returned to it.
    /// </summary>
    public IList<TnGruppeViewModel> GlobalGroupsRest { get => GetValue<IList<TnGruppeViewModel>>(); set => SetValue(value); }
    public IList<TnGruppeViewModel> MandantGroupsRest { get => GetValue<IList<TnGruppeViewModel>>(); set => SetValue(value); }
    public IList<TnGruppeViewModel> AuftragGroupsRest { get => GetValue<IList<TnGruppeViewModel>>(); set => SetValue(value); }
    public IList<TnGruppeViewModel> StandortGroupsRest { get => GetValue<IList<TnGruppeViewModel>>(); set => SetValue(value); }

    /// <summary>
    /// Lets the view expand the group list when it is short.
    /// </summary>
    public bool ExpandGroups { get => GetValue<bool>(); set => SetValue(value); }
    #endregion



    #region Constructors, data loading, save data 
    /// <summary>
    /// Creates the commands with their CanExecute predicates and starts with an empty selection, so
    /// the predicates never read a null collection.
    /// </summary>
    public GruppenzuordnungViewModel() : base() {
        DeleteGruppenzuweisungCommand = new RelayCommand(DeleteGruppenzuweisungExecuted, DeleteGruppenzuweisungCanExecute);
        AddGruppenzuweisungCommand = new RelayCommand(AddGruppenzuweisungExecuted, AddGruppenzuweisungCanExecute);
        SelectedGroups = [];
    }

    public override bool LoadDataRequested(LoadEventMessage data) => true;
    public override void LoadData(LoadEventMessage data) {
        SetBusy("Gruppenzuordnungen werden abgerufen...");

        // NavigationParameter must be a GruppenzuordnungViewParams, or the cast throws.
        navParams = (GruppenzuordnungViewParams) NavigationParameter;
        LoadDataAsync();

        ClearBusy();
    }

    private async void LoadDataAsync() {
        var groupAssignmentsManager = GruppenzuordnungenManager.Instance;
        // The same group kind is passed to both LoadGruppenAsync and LoadDynGroups, so static and
        // dynamic groups come from the same scope.
        var art = groupAssignmentsManager.GetGruppenArt(navParams.TnData);

        // using -> no trycatch -> no backfail to repeatly load data, cause registration may changed on page.
        await using var db = ConnectionManager.NewDataContext();

        // Both loads share one context and are awaited one after the other.
        TnGroups.AddRange(await groupAssignmentsManager.LoadGruppenAsync(db, navParams.ActiveRegistration, navParams.TnData, art));
        Assignments.AddRange(await groupAssignmentsManager.LoadAssignmentsAsync(db, navParams.ActiveRegistration, navParams.TnData.ID));

        var dynGroups = groupAssignmentsManager.LoadDynGroups(navParams.ActiveRegistration, navParams.TnData, art);
        // A group counts as assigned if it is a dynamic group (matched by ID) or has any cached
        // assignment; the list is sorted by Bezeichnung.
        AllAssignedGroups = new ObservableCollection<TnGruppeViewModel>(
            TnGroups
                .Where(x => dynGroups.Any(d => d.ID == x.ID) || Assignments.Any(z => z.KategorieID == x.ID))
                .OrderBy(x => x.Bezeichnung)
        );
        // With exactly 30 assigned groups this is true; with 31 it is false.
        ExpandGroups = AllAssignedGroups.Count <= 30;

        // Unassigned lists leave out dynamic groups and every group that already has an
        // assignment, so they cannot be assigned manually.
        GlobalGroupsRest = new ObservableCollection<TnGruppeViewModel>(TnGroups
            .Where(x => !x.IsDynamic && x.IsGlobal && !Assignments.Any(z => z.KategorieID == x.ID))
            .OrderBy(x => x.Bezeichnung)
        );
        MandantGroupsRest = new ObservableCollection<TnGruppeViewModel>(TnGroups
            .Where(x => !x.IsDynamic && x.IsMandant && !Assignments.Any(z => z.KategorieID == x.ID))
            .OrderBy(x => x.Bezeichnung)
        );
        AuftragGroupsRest = new ObservableCollection<TnGruppeViewModel>(TnGroups
            .Where(x => !x.IsDynamic && x.IsAuftrag && !Assignments.Any(z => z.KategorieID == x.ID))
            .OrderBy(x => x.Bezeichnung)
        );
        StandortGroupsRest = new ObservableCollection<TnGruppeViewModel>(TnGroups
            .Where(x => !x.IsDynamic && x.IsStandort && !Assignments.Any(z => z.KategorieID == x.ID))
            .OrderBy(x => x.Bezeichnung)
        );

        // add assignments
        foreach (var filter in TnGroups.Where(x => !x.IsDynamic)) {
            // Only assignments for the active registration are attached to each static group, even
            // though the assigned list above matches assignments from any registration.
            filter.AddAssignment(Assignments.Where(x => x.TeilnahmeverlaufID == navParams.ActiveRegistration.ID && x.KategorieID == filter.ID).ToArray());
        }
    }

    /// <summary>
    /// Changes are saved directly by the add and delete commands, so the page-level save has
    /// nothing left to do and reports success.
    /// </summary>
    public override bool SaveDataRequested(SaveEventMessage data) => true;
    public override bool SaveData(SaveEventMessage data) => true;
    #endregion

    #region delete assignment
    public RelayCommand DeleteGruppenzuweisungCommand { get; }
    /// <summary>
    /// Needs the delete permission, and no dynamic group may be selected; an empty selection passes
    /// the second check.
    /// </summary>
    private bool DeleteGruppenzuweisungCanExecute(object a) => !PermissionManager.AllowCommand<TnGruppenzuordnungPage>(TnGruppenzuordnungPage.DeleteAssignmentCommand) ? false : !SelectedGroups.Any(x => x.IsDynamic);

    private async void DeleteGruppenzuweisungExecuted(object a) {
        var selectedGroups = SelectedGroups.ToArray();
        // If even one selected group is global and the user is not a global admin, the whole
        // deletion is cancelled and nothing is removed.
        if (selectedGroups.Any(x => x.IsGlobal) && !IdentityManager.User.IsGlobalAdmin) {
            var msgSuffix = "";
            if (selectedGroups.Count() > 1) {
                msgSuffix = "Diese Gruppenzuweisungen können nicht entfernt werden, da die Zuweisung von mandantenübergreifende Gruppen nur von globalen Administratoren entfernt werden können.";
            } else {
                msgSuffix = "Diese Gruppenzuweisung kann nicht entfernt werden, da die Zuweisung von mandantenübergreifende Gruppen nur von globalen Administratoren entfernt werden können.";
            }
            msgSuffix += "<br/><br/>Der Vorgang wird abgebrochen.";
            Msg.Show("Gruppenzuordnungen", "Entfernen nicht möglich", msgSuffix, MsgIcons.Information);
            return;
        }
        var items = string.Join(", ", selectedGroups.Select(x => x.Bezeichnung));
        var name = selectedGroups.Length > 1 ? "Gruppenzuordnungen" : "Gruppenzuordnung";
        // For two selected groups A and B, the question uses the plural noun and lists "A, B"; any
        // answer other than Yes stops the deletion.
        if (Msg.Show("Gruppenzuordnungen", $"{name} entfernen", $"Möchten Sie diese {name} ({items}) " + "wirklich entfernen?", MsgButtons.YesNo, MsgIcons.Information, MsgResult.None) != MsgResult.Yes) { return; };
        await using var db = ConnectionManager.NewDataContext();

        try {
            foreach (var filter in selectedGroups) {
                // Takes the first cached assignment for this group; if none is cached, the ID is
                // null, no row matches, and nothing is removed for it.
                var filterRegId = Assignments.FirstOrDefault(x => x.KategorieID == filter.ID)?.ID;
                var registryEntry = await db.TeilnehmerfilterReg
                    .FirstOrDefaultAsync(x => x.ID == filterRegId);
                var deletedidassignment = registryEntry;
                var filterEntry = await db.Teilnehmerfilter.FirstOrDefaultAsync(x => x.ID == filter.ID);
                if (filterEntry != null) {
                    // The group record's TechDaten is updated through ChangedNow, so the change
                    // goes out in the same SaveChangesAsync as the removal.
                    filterEntry.TechDaten.ChangedNow();
                }
                if (deletedidassignment != null) {
                    db.TeilnehmerfilterReg.Remove(deletedidassignment);
                }
            }
            await db.SaveChangesAsync();
            // The lists are updated only after the save succeeds; if it throws, the UI keeps its
            // current state.
            selectedGroups.ForEach(RemoveAssignment);
        } catch (RetryLimitExceededException rex) {
            if (rex.InnerException != null) {
                throw rex.InnerException;
            }
            throw;
        } catch { throw; }
    }
    #endregion

    #region add custome assignment
    public RelayCommand AddGruppenzuweisungCommand { get; }
    private bool AddGruppenzuweisungCanExecute(object a) => PermissionManager.AllowCommand<TnGruppenzuordnungPage>(TnGruppenzuordnungPage.AddAssignmentCommand);
    private void AddGruppenzuweisungExecuted(object a) => AddGruppenzuweisung();

    public async void AddGruppenzuweisung() {
        var dialogService = GetDialogService("AddGruppenzuweisungDialog");
        var vm = new AddGruppenzuweisungEditViewModel(this);

        // The last selected group sets both the kind preselected in the dialog and the position
        // where the new group is inserted. Auftrag is checked first here, and Mandant is the
        // default when nothing is selected.
        var group = SelectedGroups.LastOrDefault();
        if (group != null) {
            if (group.IsAuftrag) vm.SelectedGruppenArt = TnGruppenArt.Auftrag;
            else if (group.IsGlobal) vm.SelectedGruppenArt = TnGruppenArt.Global;
            else if (group.IsMandant) vm.SelectedGruppenArt = TnGruppenArt.Mandant;
            else if (group.IsStandort) vm.SelectedGruppenArt = TnGruppenArt.Standort;
        } else {
            vm.SelectedGruppenArt = TnGruppenArt.Mandant;
        }
        // Cancel or any other non-OK result leaves the database and the lists unchanged.
        if (dialogService.ShowDialog(DialogCommands, "Einer Gruppe zuweisen", vm).Id is not MessageResult.OK) return;

        // TeilnahmeverlaufID stays null when there is no active registration; KategorieID becomes
        // 0 if the dialog returned no group.
        var newAssignment = new TeilnehmerfilterReg() {
            TeilnahmeverlaufID = navParams.ActiveRegistration?.ID,
            PersonID = navParams.TnData.ID,
            KategorieID = vm.SelectedGruppe.GetValueOrDefault(),
        };
        await using var db = ConnectionManager.NewDataContext();

        try {
            var filterEntry = await db.Teilnehmerfilter.FirstOrDefaultAsync(x => x.ID == vm.SelectedGruppe);
            if (filterEntry != null) {
                filterEntry.TechDaten.ChangedNow();
            }
            db.TeilnehmerfilterReg.Add(newAssignment);
            await db.SaveChangesAsync();

            var assignment = db.TeilnehmerfilterReg.FirstOrDefault(x => x.KategorieID == vm.SelectedGruppe.Value && x.PersonID == navParams.TnData.ID);

            Assignments.Add(newAssignment);
            // Single throws unless the chosen group appears exactly once in TnGroups.
            var f = TnGroups.Single(x => newAssignment.KategorieID == x.ID);
            // With a selected group at index 2, the new group goes to index 3. With no selection
            // and 5 entries it goes to index 4, and into an empty list at 0.
            var index = group != null
                ? (AllAssignedGroups.IndexOf(group) + 1)
                : AllAssignedGroups.Count > 0 ? AllAssignedGroups.Count - 1 : 0;
            AllAssignedGroups.Insert(index, f);

            // The group is taken out of its kind's unassigned list, so it is no longer offered for
            // assignment.
            GetUnassignedGroupsListForItem(f).Remove(f);
        } catch (RetryLimitExceededException rex) {
            if (rex.InnerException != null) {
                throw rex.InnerException;
            }
            throw;
        } catch { throw; }
    }


    /// <summary>
    /// Reverses an assignment in memory only. It drops the cached row, removes the group from the
    /// assigned list and returns it to its unassigned list. That list is then replaced with a newly
    /// sorted collection through the property, so the view receives the new value in Bezeichnung
    /// order.
    /// </summary>
    public void RemoveAssignment(TnGruppeViewModel group) {
        Assignments.Remove(Assignments.FirstOrDefault(x => x.KategorieID == group.ID));
        AllAssignedGroups.Remove(group);
        var unAssignedGroups = GetUnassignedGroupsListForItem(group);
        unAssignedGroups.Add(group);
        SetUnassignedGroupsListForItem(group, new ObservableCollection<TnGruppeViewModel>(unAssignedGroups.OrderBy(x => x.Bezeichnung)));
    }

    /// <summary>
    /// Order of checks: global, then Mandant, then Auftrag, then Standort; a group with none of
    /// these flags yields null.
    /// </summary>
    private IList<TnGruppeViewModel> GetUnassignedGroupsListForItem(TnGruppeViewModel group) {
        if (group.IsGlobal) return GlobalGroupsRest;
        if (group.IsMandant) return MandantGroupsRest;
        if (group.IsAuftrag) return AuftragGroupsRest;
        if (group.IsStandort) return StandortGroupsRest;
        return null;
    }

    /// <summary>
    /// Uses the same order of checks as GetUnassignedGroupsListForItem, so the list read and the
    /// list written are always the same; a group with none of these flags changes nothing.
    /// </summary>
    private void SetUnassignedGroupsListForItem(TnGruppeViewModel group, IList<TnGruppeViewModel> groupsList) {
        if (group.IsGlobal) {
            GlobalGroupsRest = groupsList; return;
        }
        if (group.IsMandant) {
            MandantGroupsRest = groupsList; return;
        }
        if (group.IsAuftrag) {
            AuftragGroupsRest = groupsList; return;
        }
        if (group.IsStandort) {
            StandortGroupsRest = groupsList;
        }
    }
    #endregion

}
