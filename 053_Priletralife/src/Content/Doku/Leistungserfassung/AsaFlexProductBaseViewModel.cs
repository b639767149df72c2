/*
 * Shows and edits one participant's services and contingents for a single product. LoadDataAsync
 * takes the participant history from the navigation parameter, and LoadLeistungenAsync reads rows,
 * persons, frozen entries and events. UpdateLeistungenView then sorts the rows into plain entries,
 * stored contingents and generated monthly contingents. A contingent group is built from a root
 * row plus the delta rows that point to it, and plain entries are attached to groups whose span
 * holds their start date. Commands, update callbacks and the deletion path keep Items,
 * Kontingente, EmawKontingente and the private TnLeistungen list consistent after each save, while
 * subclasses supply the product id and the concrete view models.
 */
#nullable disable

using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using DevExpress.Xpf.Core.ConditionalFormatting;
using NLog;
using Priletra.life.Components.Translation;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.Content.Auftrag.AsA;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Priletra.life.Types.Asa;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.GridControl;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Types.ContextMenu;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.Resources;
using Priletra.common;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Derived views supply ProductId, the display name and the two factories; SbbLeistungenViewModel
/// and SufLeistungenViewModel are tested by type throughout this class to switch flags and default
/// units.
/// </summary>
public abstract class AsaFlexProductBaseViewModel :
    AsaLeistungenPersonViewModel
{

    /// <summary>
    /// Stamped on every entity made by CreateNewLeistungViewModel and passed to
    /// GenerateVirtualKontingents; LoadLeistungenAsync keeps rows of other products only under
    /// narrower conditions than rows of this one.
    /// </summary>
    public abstract int? ProductId { get; }
    public abstract string KontingentDisplayName { get; }

    /// <summary>
    /// Plain rows go through the first factory, contingent and UeZeitraumbezogen rows through the
    /// second; the one-argument overload further down calls the second with order-level parameters
    /// only.
    /// </summary>
    internal abstract AsaFlexLeistungPersonViewModel CreateTnLeistungViewModel(Leistungen Item, LeistungParameters Parameters);
    internal abstract AsaFlexTnKontingentViewModel CreateTnKontingentViewModel(Leistungen Item, LeistungParameters Parameters);

    /// <summary>
    /// Every plain entry loaded or added, grouped or not. Group matching in UpdateView,
    /// UpdateKontingenteView and UpdateGroupRelations starts from this list, so an entry missing
    /// here is never assigned to a contingent.
    /// </summary>
    private List<AsaFlexLeistungPersonViewModel> TnLeistungen = new();

    /// <summary>
    /// Filled by LoadLeistungenAsync from the whole product table, not just from this view's
    /// product.
    /// </summary>
    public ProduktViewModel[] Produkte { get; set; }

    /// <summary>
    /// Decided by the runtime type of the subclass; IsSufView also picks the default unit for new
    /// entries and is handed to the time-unit model.
    /// </summary>
    public bool IsSbbView => this is SbbLeistungenViewModel;
    public bool IsSufView => this is SufLeistungenViewModel;

    public AsaFlexProductBaseViewModel(LeistungenPageViewModel parent) : base(parent)
    {
        // The first callback tells the unit model whether this is the SUF view; the second lets it
        // trigger a reload through LoadData(null).
        Unit = new AsaTimeUnitViewModel(() => IsSufView, () => LoadData(null));
        // EmawKontingente gets no start value here; HasIncompleteEmawRequests copes with that
        // through its null checks.
        Kontingente = [];
    }

    /// <summary>
    /// Reads the quota limits of SpecificParent.Order, so it can only run once SpecificParent is
    /// set, as LoadDataAsync does; each call replaces FormatConditions.
    /// </summary>
    private void InitializeFormatConditions()
    {
        var defaultFormat = new Format { Foreground = App.GetBrush("QlRedDark") };
        var warnFormat = new Format { Foreground = App.GetBrush("QlYellowDark") };
        // Below the minimum quota the Soll/Ist rate turns yellow and above the maximum red; the
        // overbooked rate turns red one point earlier, so with a maximum of 110 a value of 109.5
        // is already marked.
        FormatConditions =
        [
            new FormatConditionModel(nameof(LeistungBaseViewModel.Bezeichnung))
            {
                // Colours the whole row when a standard entry belongs to no contingent group.
                Expression = $"[{nameof(AsaFlexLeistungPersonViewModel.HasKontGroup)}] = False And [{nameof(AsaFlexLeistungPersonViewModel.IsStandardLeistung)}] = True",
                PredefinedFormatName = "LightRedFillWithDarkRedText",
                ApplyToRow = true,
            },
            new FormatConditionModel(nameof(AsaFlexLeistungPersonViewModel.SollIstRate))
            {
                ValueRule = ConditionRule.Less,
                Value1 = SpecificParent.Order.Properties.AsaTnMinQuotaPercent,
                Format = warnFormat,
            },
            new FormatConditionModel(nameof(AsaFlexLeistungPersonViewModel.SollIstRate))
            {
                ValueRule = ConditionRule.Greater,
                Value1 = SpecificParent.Order.Properties.AsaTnMaxQuotaPercent,
                Format = defaultFormat,
            },
            new FormatConditionModel(nameof(AsaFlexLeistungPersonViewModel.SollIstÜberbuchtRate))
            {
                ValueRule = ConditionRule.Greater,
                Value1 = SpecificParent.Order.Properties.AsaTnMaxQuotaPercent - 1,
                Format = defaultFormat,
            },
        ];
    }

    /// <summary>
    /// Compares the exact type, so contingent groups in Items, which derive from the plain entry
    /// class, never count as ungrouped entries.
    /// </summary>
    public bool HasUngroupedLeistungen => Items.Any(x => x.GetType() == typeof(AsaFlexLeistungPersonViewModel));
    public Visibility HasUngroupedLeistungenVisibility => HasUngroupedLeistungen.ToVisibility();
    
    public AsaTimeUnitViewModel Unit { get; }
    /// <summary>
    /// Collapsed when there is no parent yet or the order is not marked as EMAW.
    /// </summary>
    public Visibility IsEmawVisibility => SpecificParent?.IsEmaw ?? false
        ? Visibility.Visible
        : Visibility.Collapsed;

    /// <summary>
    /// True only for an EMAW order with at least one EMAW contingent in ActionRequired state; a
    /// missing parent or list gives false.
    /// </summary>
    public bool HasIncompleteEmawRequests => SpecificParent?.IsEmaw == true && EmawKontingente?.Any(x => x.ActionState == ContingentGroupState.ActionRequired) == true;

    public Visibility HasIncompleteEmawRequestsVisibility => HasIncompleteEmawRequests.ToVisibility();

    /// <summary>
    /// Root contingents that carry an initial or reaction event id, built in UpdateEmawView; new
    /// request contingents from the EDIT command and new EMAW groups from SuccessfulUpdateCallback
    /// are added later.
    /// </summary>
    public ObservableCollection<AsaFlexTnKontingentGroupViewModel> EmawKontingente
    {
        get => GetValue<ObservableCollection<AsaFlexTnKontingentGroupViewModel>>();
        private set => SetValue(value);
    }

    public AsaFlexTnKontingentGroupViewModel SelectedEmawItem
    {
        get => GetValue<AsaFlexTnKontingentGroupViewModel>();
        set => SetValue(value);
    }

    /// <summary>
    /// One group per CoSachId, built in UpdateKontingenteView; these are shown apart from Items but
    /// take part in group matching and Soll/Ist recalculation.
    /// </summary>
    public ObservableCollection<AsaFlexTnKontingentGroupViewModel> Kontingente
    {
        get => GetValue<ObservableCollection<AsaFlexTnKontingentGroupViewModel>>();
        private set => SetValue(value);
    }

    /// <summary>
    /// Typed as the plain entry base class, so either a group or a plain entry can be selected
    /// here; EDITKONT, DELKONT and DELGROUP act on it.
    /// </summary>
    public AsaFlexLeistungPersonViewModel SelectedKontingent
    {
        get => GetValue<AsaFlexLeistungPersonViewModel>();
        set => SetValue(value);
    }

    /// <summary>
    /// LoadDataAsync sets it from the navigation parameter; the commands, filters and factories
    /// below read the order, participant history and period from it.
    /// </summary>
    public AsaFlexLeistungenPersonViewModel SpecificParent
    {
        get => GetValue<AsaFlexLeistungenPersonViewModel>();
        set => SetValue(value);
    }

    public override string GroupDisplayName => KontingentDisplayName;

    /// <summary>
    /// Enables the contingent commands; every other parameter falls through to the base class.
    /// </summary>
    internal override bool ActionCommandCanExecute(string Parameter)
    {
        switch (Parameter)
        {
            case "EDITEMAW":
                return SelectedEmawItem != null;
            case "EDITKONT":
                // An EMAW contingent can be edited here only when IsNotEmaw is also set.
                return SelectedKontingent != null && (SelectedKontingent.IsEmawKontingent == false || SelectedKontingent.IsNotEmaw);
            case "ADDGROUP":
                return true;
            case "DELGROUP":
                return SelectedKontingent != null;
            case "DELKONT":
                // Deleting with DELKONT needs a standard entry, while DELGROUP only needs a
                // selection.
                return SelectedKontingent != null && SelectedKontingent.IsStandardLeistung;
            default:
                return base.ActionCommandCanExecute(Parameter);
        }
    }

    /// <summary>
    /// Runs the contingent commands. EDIT contains the multi-month edit, which rewrites the delta
    /// history of every selected contingent after the dialog saves.
    /// </summary>
    internal override void ActionCommandExecuted(string Parameter)
    {

        switch (Parameter)
        {
            case "ADDGROUP":
                // On EMAW orders the user must confirm with Ok before a contingent is added by
                // hand; any other answer leaves the switch without opening the add flow.
                if (SpecificParent?.IsEmaw == true)
                {
                    var result = Msg.Show("Leistungen", "Neues Kontingent",
                        $"Das Anlegen eines Kontingents ist bei Maßnahmen, die die Elektronische Maßnahmeabwicklung (EMAW) unterstützen, nicht vorgesehen. " +
                        $"Die Kontingente sollten durch die BA an den Träger übermittelt werden (Meldung Begleitungsstunden).<br><br>" +
                        $"In Ausnahmefällen kann eine manuelle Anlage des Kontingents sinnvoll sein. Prüfen Sie, ob dies in diesem Fall so ist.",
                        new MsgCustomButtons() { Button1Content = "Fortfahren", Button2Content = "Abbrechen", MsgButtons = MsgButtons.MessageBoxOkCancel }
                        , MsgIcons.MessageWarning);
                    if (result != MsgResult.Ok)
                    {
                        break;
                    }
                }
                
                StartAdd(null, Leistungsart.TeilnahmebezogenesKontingent, null, hasDefaultZeitraum: true);
                break;
            case "EDITEMAW":
                StartEdit(SelectedEmawItem);
                break;
            case "EDITKONT":
                var kontingentToEdit = SelectedKontingent;
                // The save action is reset to None before editing, so a choice made in an earlier
                // BeforeUpdate dialog is not read again by a later edit.
                if (kontingentToEdit is AsaFlexTnKontingentViewModel kontViewModel)
                    kontViewModel.InitialSaveAction = InitialSaveAction.None;
                // The callback given to StartEdit sets LbrAnzahlAbs to the number of months in the
                // span unless IsAsaFlex2024 is set, the same rule UpdateKontingenteView applies on
                // load.
                StartEdit(kontingentToEdit,
                    db =>
                    {
                        if (!SpecificParent.IsAsaFlex2024)
                            kontingentToEdit.LbrAnzahlAbs = (double)kontingentToEdit.Zeitraum.GetTotalMonths();
                        return Task.CompletedTask;
                    }
                );
                break;
            case "EDIT":
                // Multi-edit needs more than one selection, every selection a group, and a view
                // other than OtherLeistungenViewModel; multiEditItems is filled in every case and
                // handed to StartEdit.
                var isMultiEdit = SelectedItems.Count > 1 && SelectedItems.All(x => x.IsGruppe) && this is not OtherLeistungenViewModel;
                var multiEditItems = SelectedItems.OfType<AsaFlexTnKontingentGroupViewModel>().ToList();

                if (isMultiEdit)
                {

                    // Sorted by start, the first span gives the overall start and the last span's
                    // end gives the overall end; both must have values, since Value on a null
                    // throws.
                    var timespans = multiEditItems.Select(x => x.Zeitraum).OrderBy(x => x.Von).ToArray();

                    var startDate = timespans.First().Von!.Value;
                    var endDate = timespans.Last().Bis!.Value;

                    // A gap between the selected months or a read-only group aborts before the
                    // edit dialog opens.
                    if (CheckMultiEditPrerequisites(multiEditItems.ToArray(), timespans, startDate, endDate) == false)
                        break;
                }

                // The dialog opens on the single SelectedItem; the other selected months only
                // receive its new duration and note in the callback.
                var itemToEdit = SelectedItem;
                if (itemToEdit is AsaFlexTnKontingentViewModel editKontViewModel)
                    editKontViewModel.InitialSaveAction = InitialSaveAction.None;

                StartEdit(itemToEdit, async db =>
                {
                    // Save is the "Speichern" answer from BeforeUpdate: with it the pending-change
                    // flags and the EMAW request further down are skipped.
                    var isInitialSaveOnly = itemToEdit is AsaFlexTnKontingentViewModel kontingentViewModel
                        && kontingentViewModel.InitialSaveAction == InitialSaveAction.Save;

                    var additionalItems = multiEditItems.ToArray();
                    // Nothing more happens for a single edit, an empty selection or an edit that
                    // left DauerWert unchanged.
                    if (isMultiEdit == false || additionalItems.Any() == false)
                        return;

                    if (itemToEdit.AnyPropertyChanged(nameof(LeistungBaseViewModel.DauerWert)) == false)
                        return;

                    // Groups with a non-zero Id get a new delta each; groups with Id 0 only have
                    // their newest delta changed in place.
                    var virtualKontigentItems = additionalItems.Where(x => x.Id != 0).ToArray();
                    var virtualItems = additionalItems.Except(virtualKontigentItems).ToArray();

                    var updatedRelatedEntities = new List<AsaFlexTnKontingentViewModel>();
                    var newDauer = itemToEdit.DauerWert;
                    var newDauerStd = itemToEdit.DauerStunden;
                    var newNote = itemToEdit.Bemerkungen;

                    // For each such group the newest delta is copied, given the new duration and
                    // note, and saved. Then every older delta is re-pointed at the copy through
                    // OriginalLeistungId and saved.
                    foreach (var item in virtualKontigentItems)
                    {
                        var changelog = item.Deltas.OrderByDescending(x => x.TechDaten.ErstelltDatum).ToArray();
                        var newDelta = DuplicateDelta(changelog.First());
                        newDelta.State = ContingentState.Changes;
                        newDelta.DauerWert = newDauer;
                        newDelta.Bemerkungen = newNote;
                        // Cleared because the copy becomes the head that the older deltas point
                        // to, not a delta of something else.
                        newDelta.OriginalLeistungId = null;
                        if (isInitialSaveOnly == false)
                            newDelta.HasPendingKontingentChanges = true;
                        await UpdateItemAsync(newDelta);
                        updatedRelatedEntities.Add(newDelta);
                        foreach (var itemToReplace in changelog)
                        {
                            // A null state counts as replaceable; deltas whose state is in
                            // NotAcceptableStatus keep their state but are still re-pointed and
                            // saved.
                            if (itemToReplace.State == null || AsaHelper.NotAcceptableStatus.Contains(itemToReplace.State.Value) == false)
                            {
                                itemToReplace.State = ContingentState.ReplacedByNew;                                
                                itemToReplace.HasPendingKontingentChanges = false;
                            }
                            itemToReplace.OriginalLeistungId = newDelta.Id;
                            await UpdateItemAsync(itemToReplace);
                            updatedRelatedEntities.Add(itemToReplace);
                        }
                        // The group takes the new delta's entity and reloads its values from it,
                        // and the copy goes to the front of Deltas so the newest delta stays
                        // first.
                        item.OriginalItem = newDelta.OriginalItem;
                        item.RestoreOriginalValues();
                        item.Deltas.Insert(0, newDelta);
                    }

                    // No copy is made here: the newest delta itself takes the new values, and the
                    // group rather than the delta is collected for the view update.
                    foreach (var item in virtualItems)
                    {
                        var changelog = item.Deltas.OrderByDescending(x => x.TechDaten.ErstelltDatum).ToArray();
                        var newDelta = changelog.First();
                        newDelta.State = ContingentState.Changes;
                        newDelta.DauerWert = newDauer;
                        newDelta.Bemerkungen = newNote;
                        if (isInitialSaveOnly == false)
                            newDelta.HasPendingKontingentChanges = true;
                        await UpdateItemAsync(newDelta);
                        updatedRelatedEntities.Add(item);
                        item.OriginalItem = newDelta.OriginalItem;
                        item.RestoreOriginalValues();
                    }

                    // On EMAW orders, unless only saving, a single new request contingent covering
                    // the whole selected range is created, saved and linked to every selected
                    // month.
                    if (SpecificParent.IsEmaw && isInitialSaveOnly == false)
                    {
                        itemToEdit.HasPendingKontingentChanges = true;
                        var startDate = additionalItems.Min(x => x.Zeitraum.Von);
                        var endDate = additionalItems.Max(x => x.Zeitraum.Bis);
                        var kontingentLeistung = LeistungenManager.Instance.CreateTnKontingent(itemToEdit.Teilnahme.ID, itemToEdit.ProduktId, x =>
                        {
                            x.Art = (int)Leistungsart.TeilnahmebezogenesKontingent;
                            x.Zeitraum = new ZeitraumType(startDate, endDate);
                            x.Bezeichnung = AsaHelper.GenerateTnContingentName(x.Zeitraum) + " (von Träger)";
                        });
                        var kontItem = (AsaFlexTnKontingentGroupViewModel)CreateNewLeistungViewModel(null, Leistungsart.TeilnahmebezogenesKontingent, null, kontingentLeistung.OriginalItem);
                        kontItem.DauerEinheit = AufwandEinheiten.Stunden;
                        // Without a product the edited hours are multiplied by the number of
                        // selected months, so three months at 10 hours give 30; with a product the
                        // value is taken once.
                        kontItem.DauerWert = itemToEdit.ProduktId == null ? newDauerStd * additionalItems.Length : newDauerStd;
                        kontItem.State = ContingentState.Changes;
                        kontItem.HasPendingKontingentChanges = true;

                        // The callback passed to UpdateItemAsync reloads the new contingent's
                        // first delta. It writes that delta's Id as ChangeRequestId on each
                        // selected month's highest-Id delta and adds the contingent to
                        // EmawKontingente.
                        await UpdateItemAsync(kontItem, (x, isAdd) =>
                        {
                            var newKontingent = (AsaFlexTnKontingentGroupViewModel)x;
                            var firstDelta = newKontingent.Deltas.First();
                            firstDelta.RestoreOriginalValues();
                            foreach (var relatedItem in additionalItems)
                            {
                                relatedItem.Deltas.OrderByDescending(y => y.Id).First().ChangeRequestId = firstDelta.Id;
                            }
                            EmawKontingente.Add(newKontingent);
                        });

                        // Saves the re-linked month deltas, then reloads each month group from its
                        // newest delta and collects it for the view update.
                        foreach (var addItem in additionalItems)
                        {
                            var newRelatedKontDelta = addItem.Deltas.OrderByDescending(x => x.Id).First();
                            await UpdateItemAsync(newRelatedKontDelta);
                            addItem.OriginalItem = newRelatedKontDelta.OriginalItem;
                            addItem.RestoreOriginalValues();
                            updatedRelatedEntities.Add(addItem);
                        }

                        // Adds the new request contingent to the list that was handed to
                        // StartEdit.
                        multiEditItems.Add(kontItem);
                    }

                    // Pushes all saved deltas and groups into the matching groups shown in Items.
                    UpdateVisibleContingents(updatedRelatedEntities.ToArray());

                }, multiEditItems);
                break;
            case "DELKONT":
                // DELKONT and DELGROUP both hand SelectedKontingent to StartDelete, which chooses
                // its wording by whether the item is a group.
                StartDelete([SelectedKontingent]);
                break;
            case "DELGROUP":
                StartDelete([SelectedKontingent]);
                break;
            default:
                base.ActionCommandExecuted(Parameter);
                break;
        }
    }

    /// <summary>
    /// Builds a fresh delta entity from a contingent's current state. SBB and UB contingents carry
    /// their target in hours, the others in UE; a missing target becomes 0 and a missing LbrAnzahl
    /// is passed as -1.
    /// </summary>
    internal AsaFlexTnKontingentDeltaViewModel DuplicateDelta(AsaFlexTnKontingentViewModel template)
    {
        var dauerWert = template.IsSbb || template.IsUb
            ? template.GesamtDauerStundenSoll ?? 0
            : template.GesamtDauerUESoll ?? 0;

        var delta = LeistungenManager.Instance.CreateTnKontingentDelta(template.OriginalItem,
                dauerWert,
                template.LbrAnzahl ?? -1);
        delta.Art = template.Art;
        delta.IsSbb = template.IsSbb;
        delta.IsSuf = template.IsSuf;
        delta.Bezeichnung = template.Bezeichnung;
        delta.Gruppengröße = template.Gruppengröße;
        delta.Unit = template.Unit;
        return delta;
    }

    /// <summary>
    /// Checks that the selected spans cover every month from startDate to endDate and that none is
    /// read-only; it shows a message and returns false on the first failure.
    /// </summary>
    private static bool CheckMultiEditPrerequisites(AsaFlexTnKontingentGroupViewModel[] items, ZeitraumType[] timespans, DateTime startDate, DateTime endDate)
    {
        // Walks month by month: a date on the 1st moves one month on, any other date first goes to
        // FirstDayInMonth. With spans for the first two months the walk checks the 1st of each and
        // stops before the third; if the second month is missing, its 1st is uncovered and
        // dateError ends false.
        var currentDate = startDate;
        bool dateError;
        do
        {
            dateError = timespans.Any(x => x.Contains(currentDate));
            if (dateError == false)
                break;
            currentDate = (currentDate.Day == 1 ? currentDate : currentDate.FirstDayInMonth()).AddMonths(1);
        } while (currentDate < endDate);

        if (dateError == false)
        {
            Msg.Show("Leistungen", "Voraussetzungen nicht erfüllt",
                $"Die ausgewählten Kontingente sind nicht zusammenhängend.<br/><br/>" +
                $"Die Zeiträume dürfen keine Unterbrechung aufweisen. Ändern Sie ihre Auswahl entsprechend ab und wiederholen Sie den Vorgang.<br/><br/>" +
                $"Der Vorgang wird nun abgebrochen."
            );
            return false;
        }

        // Any read-only group stops the edit; SelectCase picks the message wording from roLength,
        // and the first group's name is passed in.
        var roItems = items.Where(x => x.IsReadOnly).ToArray();
        var roLength = roItems.Length;
        if (roLength != 0)
        {
            Msg.Show("Leistungen", "Voraussetzungen nicht erfüllt",
                $"{roLength.SelectCase(string.Empty, $"Das Kontingent '{roItems[0].Bezeichnung}' ist", "{} Kontingente der Auswahl sind")} schreibgeschützt.<br/><br/>" +
                $"Die Auswahl darf keine Kontingente mit Schreibschutz beinhalten. Ändern Sie ihre Auswahl entsprechend ab und wiederholen Sie den Vorgang.<br/><br/>" +
                $"Der Vorgang wird nun abgebrochen."
            );
            return false;
        }

        return true;
    }

    /// <summary>
    /// Steps run in order. SpecificParent and Parent are set before anything reads them, and format
    /// conditions need the order's quota limits. The view update works on rows loaded through a
    /// data context that is disposed when the method ends.
    /// </summary>
    public override async Task LoadDataAsync(LoadEventMessage data)
    {
        SpecificParent = (AsaFlexLeistungenPersonViewModel)NavigationParameter;
        Parent = SpecificParent.Parent;
        // The view creates this model without its parent, so its parameters (the participant the
        // hand-over to invoicing checks) are taken here, as the base constructor takes them.
        LoadParameters = Parent.LoadParameters;
        OrderUeMinutes = SpecificParent.OrderUeMinutes;

        // Open period ends become null so the query skips the date test, and the end is widened to
        // 23:59:59 of its day so entries on that day stay in.
        var filterFrom = SpecificParent.Period.Start == DateTime.MinValue 
            ? (DateTime?)null 
            : SpecificParent.Period.Start;

        var filterTo = SpecificParent.Period.End == DateTime.MaxValue 
            ? (DateTime?)null 
            : SpecificParent.Period.End.Date.AddDays(1).AddSeconds(-1);

        InitializeFormatConditions();
        await using var db = ConnectionManager.NewDataContext();

        var (loadedLeistungen, persons, frozenEntries, ereignisse) = await LoadLeistungenAsync(db, filterFrom, filterTo);

        UpdateLeistungenView(loadedLeistungen, persons, frozenEntries, ereignisse, filterFrom, filterTo);

        // Refreshes the EMAW bindings, which depend on the EmawKontingente collection set during
        // the view update.
        UpdateViewState();
    }

    private void UpdateViewState()
    {
        RaisePropertiesChanged(nameof(IsEmawVisibility), nameof(HasIncompleteEmawRequests), nameof(HasIncompleteEmawRequestsVisibility));
    }

    /// <summary>
    /// Reads rows, frozen entries, events and persons without change tracking and returns them as
    /// one tuple; it also fills Produkte as a side effect.
    /// </summary>
    internal async Task<(Leistungen[], PersonenBase[], Leistungen[], Ereignisse[])> LoadLeistungenAsync(QlDataContext db, DateTime? filterFrom, DateTime? filterTo)
    {
        
        // The whole product table is read, and every id except this view's product goes into
        // filteredIds.
        var list = await db.Produkte.AsNoTracking().ToArrayAsync().ConfigureAwait(false);
        Produkte = list.Select(x => new ProduktViewModel(x)).ToArray();

        var filteredIds = list.Where(x => x.ID != ProductId).Select(x => (int?)x.ID).ToArray();

        // On the server, only rows of this participant history and order are read, with no product
        // or a product in the table. Their span must be missing or overlap the filter, which
        // applies only when filterFrom is set. On the client, rows of another product survive only
        // as contingents or when their span is not a single month.
        var loadedLeistungen = (await db.Leistungen.AsNoTracking()
                .Where(x => x.Teilnahmeverlauf.AuftragID == SpecificParent.Tnv.AuftragID
                            && x.Teilnahmeverlauf.AuftragID != null
                            && x.Teilnahmeverlauf.ID == SpecificParent.Tnv.ID
                            && (x.ProduktId == null || x.ProduktId == ProductId || filteredIds.Contains(x.ProduktId))
                            && (x.Zeitraum == null || filterFrom == null || (x.Zeitraum.Bis >= filterFrom && (filterTo == null || x.Zeitraum.Von <= filterTo))))
                .Include(x => x.Teilnahmeverlauf)
                .ToArrayAsync().ConfigureAwait(false))
            .Where(x => x.Art == (int)Leistungsart.TeilnahmebezogenesKontingent
                        || (x.ProduktId == null || x.ProduktId == ProductId || x.Zeitraum.IsOneMonth() == false))
            .ToArray();

        // Only rows from the BaStunden source are checked for being frozen; UpdateLeistungenView
        // clears their source fields afterwards.
        var frozenEntries = await LeistungenManager.Instance.GetFrozenTnItemsAsync(
            loadedLeistungen.Where(x => x.Quelle == (int)LeistungQuelle.BaStunden).ToArray());

        // The initial event id wins over the reaction id. The id list only decides whether events
        // are loaded at all, because the query reads every event of the two
        // MeldungLeistungsstunden kinds.
        var ereignisIds = loadedLeistungen.Where(x =>
                x.Art == (int)Leistungsart.TeilnahmebezogenesKontingent && (x.EreignisIdIntial.HasValue || x.EreignisIdReaktion.HasValue))
            .Select(x => x.EreignisIdIntial ?? x.EreignisIdReaktion!.Value).ToArray();

        var ereignisse = ereignisIds.Any()
            ? await db.Ereignisse.AsNoTracking().Where(x => x.EreignisArt == AsaHelper.MeldungLeistungsstundenType
                                                 || x.EreignisArt == AsaHelper.ReaktionAufMeldungLeistungsstundenType)
                .ToArrayAsync().ConfigureAwait(false)
            : [];

        // Staff ids come from PersonID on Fremdzeit rows, contingents and single-month rows;
        // participant ids come from the history's TeilnehmerID on all other rows. One query then
        // loads both sets.
        var mitarbeiterIds = loadedLeistungen.Where(x => x.Art == (int)Leistungsart.Fremdzeit || x.Art == (int)Leistungsart.TeilnahmebezogenesKontingent || x.Zeitraum.IsOneMonth()).Where(x => x.PersonID.HasValue).Select(x => x.PersonID!.Value).Distinct().ToArray();
        var teilnehmerIds = loadedLeistungen.Where(x => x.Art != (int)Leistungsart.Fremdzeit && x.Art != (int)Leistungsart.TeilnahmebezogenesKontingent && x.Zeitraum.IsOneMonth() == false && x.Teilnahmeverlauf.TeilnehmerID.HasValue).Select(x => x.Teilnahmeverlauf.TeilnehmerID!.Value).Distinct().ToArray();
        
        var persons = await db.PersonenBase.AsNoTracking().Where(x => (mitarbeiterIds.Contains(x.ID) || teilnehmerIds.Contains(x.ID))).ToArrayAsync().ConfigureAwait(false);

        return (loadedLeistungen, persons, frozenEntries, ereignisse);

    }

    /// <summary>
    /// Turns loaded rows into view models and fills Items, EmawKontingente and Kontingente;
    /// LoadDataAsync is its caller in this class.
    /// </summary>
    internal virtual void UpdateLeistungenView(IEnumerable<Leistungen> loadedLeistungen, IEnumerable<PersonenBase> persons, Leistungen[] frozenEntries, Ereignisse[] ereignisse, DateTime? filterFrom, DateTime? filterTo)
    {
        var tempLeuistungen = new List<AsaFlexLeistungPersonViewModel>();
        var groups = new List<AsaFlexTnKontingentViewModel>();
        var virtualKontingentItems = new List<AsaFlexTnKontingentViewModel>();

        // Cleared first so a reload does not keep entries from the previous load.
        TnLeistungen.Clear();

        foreach (var x in loadedLeistungen)
        {
            var param = GetViewModelParameters(persons, x.Teilnahmeverlauf.AuftragID, x.PersonID, x.Teilnahmeverlauf.TeilnehmerID);
            // BaStunden source fields are cleared on the entity before any view model is built;
            // the frozen lookup already ran on the unchanged rows in LoadLeistungenAsync.
            if (x.Quelle == (int)LeistungQuelle.BaStunden)
            {
                x.Quelle = null;
                x.QuelleID = null;
            }

            // Contingent rows become groups and UeZeitraumbezogen rows join the generated-month
            // list. Every other row becomes a plain entry with product type and frozen flag
            // applied.
            switch ((Leistungsart)x.Art)
            {
                case Leistungsart.TeilnahmebezogenesKontingent:
                    groups.Add(CreateTnKontingentViewModel(x, param));
                    break;
                case Leistungsart.UeZeitraumbezogen:
                    virtualKontingentItems.Add(CreateTnKontingentViewModel(x, param));
                    break;
                default:
                    var item1 = CreateTnLeistungViewModel(x, param);
                    item1.ApplyProductType(SpecificParent.Order.Properties);
                    item1.IsFrozen = frozenEntries.Contains(x);
                    TnLeistungen.Add(item1);
                    break;
            }
        }

        foreach (var item in groups.Concat(virtualKontingentItems))
        {
            // SingleOrDefault throws if two loaded events share an id; no matching event leaves
            // the property null.
            item.EreignisInitial = ereignisse.SingleOrDefault(x => x.EreignisID == item.EreignisIdInitial);
            item.EreignisReaktion = ereignisse.SingleOrDefault(x => x.EreignisID == item.EreignisIdReaktion);
        }

        // Generated months span the participant history, or the order when the history's span is
        // IsInfinityTimespan, clipped to the filter. A comparison with a null filter bound is
        // false in C#, so that side is not clipped.
        var frameTimespan = new ZeitraumType(SpecificParent.Tnv.Zeitraum.IsInfinityTimespan
                ? SpecificParent.Order.Zeitraum
                : SpecificParent.Tnv.Zeitraum);

        if (frameTimespan.Von < filterFrom)
            frameTimespan.Von = filterFrom;
        if (frameTimespan.Bis > filterTo)
            frameTimespan.Bis = filterTo;

        // The stored UeZeitraumbezogen rows are passed to GenerateVirtualKontingents with the
        // frame, and every returned row is wrapped and added to the same list.
        if (frameTimespan.IsValidTimespan)
        {
            var synthItems = LeistungenManager.Instance.GenerateVirtualKontingents(SpecificParent.Tnv.ID, ProductId, frameTimespan, virtualKontingentItems.ToArray());
            foreach (var virtualKontingent1 in synthItems)
            {
                virtualKontingentItems.Add(CreateTnKontingentViewModel(virtualKontingent1));
            }
        }

        // tempLeuistungen starts empty and receives groups and leftover entries in UpdateView;
        // EMAW and CoSach groups are built from the contingent rows only.
        UpdateView(virtualKontingentItems, tempLeuistungen);
        UpdateEmawView(groups.ToArray());
        UpdateKontingenteView(groups.ToArray(), ereignisse);
    }

    /// <summary>
    /// Builds one group per CoSachId, so contingent rows without a CoSachId join no group here.
    /// Entries are matched from a fresh copy of TnLeistungen, independent of the assignment made in
    /// UpdateView.
    /// </summary>
    void UpdateKontingenteView(AsaFlexTnKontingentViewModel[] groups, Ereignisse[] ereignisse)
    {
        var items = new List<AsaFlexTnKontingentGroupViewModel>();

        var tempLeistungen = TnLeistungen.ToList();

        foreach (var coSachGroup in groups.Where(x => x.CoSachId != null).GroupBy(x => x.CoSachId!.Value).ToArray())
        {
            var group = coSachGroup.ToArray();
            // The highest Id supplies the group's current values; the history lists every row of
            // that CoSachId newest first, as delta view models sharing this view's Unit.
            var rootKont = group.OrderByDescending(x => x.Id).FirstOrDefault();
            if (rootKont == null)
                continue;
            var history = group.OrderByDescending(x => x.Id).Select(x => new AsaFlexTnKontingentDeltaViewModel(x.OriginalItem, x.Parameters)
            {
                IsSbb = x.IsSbb,
                IsSuf = x.IsSuf,
                EreignisInitial = x.EreignisInitial,
                EreignisReaktion = x.EreignisReaktion,
                Unit = Unit,
            }).ToArray();
            var kontVm = CreateNewKontingentGroup(rootKont, history);

            // Except for UB contingents, LbrAnzahlAbs becomes the number of months in the group's
            // span.
            if (kontVm.IsUb == false)
                kontVm.LbrAnzahlAbs = (double)kontVm.Zeitraum.GetTotalMonths();

            AssignLeistungenToGroup(tempLeistungen, kontVm);

            items.Add(kontVm);

        }

        // Replaces the whole collection rather than changing the existing one.
        Kontingente = new(items);

    }

    /// <summary>
    /// Shared by every group builder here: SBB and SUF flags follow this view's type, quota limits
    /// come from the order, and events come from the row the group is built on.
    /// </summary>
    private AsaFlexTnKontingentGroupViewModel CreateNewKontingentGroup(AsaFlexTnKontingentViewModel rootKont, AsaFlexTnKontingentDeltaViewModel[] history)
    {
        return new AsaFlexTnKontingentGroupViewModel(rootKont.OriginalItem, rootKont.Parameters, history)
        {
            IsSbb = this is SbbLeistungenViewModel,
            IsSuf = this is SufLeistungenViewModel,
            MinQuotaPercent = SpecificParent.Order.Properties.AsaTnMinQuotaPercent,
            MaxQuotaPercent = SpecificParent.Order.Properties.AsaTnMaxQuotaPercent,
            EreignisInitial = rootKont.EreignisInitial,
            EreignisReaktion = rootKont.EreignisReaktion,
            Unit = Unit,
        };
    }

    /// <summary>
    /// Moves each entry whose start lies in the group's span from the working list into the group.
    /// Taken entries leave the list, so an entry whose start falls in two spans goes only to the
    /// first group processed; entries without a start never match.
    /// </summary>
    private static void AssignLeistungenToGroup(List<AsaFlexLeistungPersonViewModel> tempLeistungen, AsaFlexTnKontingentGroupViewModel kontingent)
    {
        var items = tempLeistungen.Where(x => x.Zeitraum.Von.HasValue && kontingent.Zeitraum.Contains(x.Zeitraum.Von!.Value)).ToArray();
        kontingent.SetLeistungen(items);
        foreach (var item in items)
        {
            tempLeistungen.Remove(item);
        }
    }

    /// <summary>
    /// Only root rows with an initial or reaction event id qualify; each becomes a group with the
    /// contingents pointing to it as history.
    /// </summary>
    private void UpdateEmawView(AsaFlexTnKontingentViewModel[] groups)
    {
        var items = new List<AsaFlexTnKontingentGroupViewModel>();

        foreach (var x in groups.Where(x => x.OriginalLeistungId == null && (x.EreignisIdInitial != null || x.EreignisIdReaktion != null)).ToArray())
        {
            var kontingente = groups.ToArray();
            var kontVm = CreateKontingentGroupViewModel(kontingente, x);
            items.Add(kontVm);
        }

        EmawKontingente = new(items.ToArray());
    }

    /// <summary>
    /// Each root row, meaning one without OriginalLeistungId, becomes a group. Entries left over
    /// after all groups took theirs are appended ungrouped after the groups.
    /// </summary>
    private void UpdateView(List<AsaFlexTnKontingentViewModel> groups, List<AsaFlexLeistungPersonViewModel> items)
    {
        var tempKontViewModels = groups.Where(x => x.OriginalLeistungId == null).ToArray();
        var tempLeistungen = TnLeistungen.ToList();

        foreach (var x in tempKontViewModels)
        {
            var kontVm = CreateKontingentGroupViewModel(groups.ToArray(), x);

            AssignLeistungenToGroup(tempLeistungen, kontVm);

            items.Add(kontVm);

        }

        items.AddRange(tempLeistungen);

        // Items is replaced as a whole, and the ungrouped flags that depend on it are raised
        // afterwards.
        Items = new(items);

        RaisePropertiesChanged(nameof(HasUngroupedLeistungen), nameof(HasUngroupedLeistungenVisibility));
    }

    /// <summary>
    /// The group takes its values from the highest Id among the root and the rows pointing to it:
    /// root 10 with deltas 12 and 15 gives a group built on 15 with history 15, 12, 10. Only direct
    /// references to the root are collected.
    /// </summary>
    internal AsaFlexTnKontingentGroupViewModel CreateKontingentGroupViewModel(AsaFlexTnKontingentViewModel[] kontingente, AsaFlexTnKontingentViewModel rootGroup)
    {
        var deltaGroup = kontingente.Where(x => x.OriginalLeistungId == rootGroup.Id)
            .Append(rootGroup);

        var rootKont = deltaGroup.OrderByDescending(x => x.Id).First();
        var history = deltaGroup.OrderByDescending(x => x.Id).Select(x => new AsaFlexTnKontingentDeltaViewModel(x.OriginalItem, x.Parameters)
        {
            IsSbb = x.IsSbb,
            IsSuf = x.IsSuf,
            EreignisInitial = x.EreignisInitial,
            EreignisReaktion = x.EreignisReaktion,
            Unit = Unit
        }).ToArray();

        var kontVm = CreateNewKontingentGroup(rootKont, history);

        return kontVm;

    }

    /// <summary>
    /// Rebuilds group membership after a change. Every group in Items and Kontingente is matched
    /// against all of TnLeistungen, so unlike at load time an entry can sit in several groups.
    /// Entries now in a group leave Items, and those in none are added back with their group parent
    /// cleared.
    /// </summary>
    private void UpdateGroupRelations()
    {
        var kontingentGroups = Items.OfType<AsaFlexTnKontingentGroupViewModel>()
            .Concat(Kontingente)
            .ToArray();

        var ungroupedItems = TnLeistungen.ToList();

        foreach (var group in kontingentGroups)
        {
            var items = TnLeistungen
                .Where(x => x.Zeitraum.Von.HasValue && group.Zeitraum.Contains(x.Zeitraum.Von!.Value))
                .ToArray();

            group.SetLeistungen(items);

            foreach (var item in items)
            {
                if (ungroupedItems.Contains(item))
                    ungroupedItems.Remove(item);
            }
        }

        // Removes only exact plain entries that found a group, leaving group rows in Items
        // untouched.
        foreach (var groupableItem in Items.OfType<AsaFlexLeistungPersonViewModel>().Where(x => x.GetType() == typeof(AsaFlexLeistungPersonViewModel)).ToArray().Except(ungroupedItems.ToArray()))
        {
            Items.Remove(groupableItem);
        }

        foreach (var item in ungroupedItems)
        {
            if (Items.Contains(item) == false)
            {
                Items.Add(item);
                item.SetGroupParent(null);
            }
        }

        RaisePropertiesChanged(nameof(HasUngroupedLeistungen), nameof(HasUngroupedLeistungenVisibility));

    }

    internal AsaFlexTnKontingentViewModel CreateTnKontingentViewModel(Leistungen item)
    {
        // Builds parameters from the order's OrderUeMinutes entry only, with no persons attached.
        return CreateTnKontingentViewModel(item, new LeistungParameters(OrderUeMinutes[SpecificParent.Order.ID]));
    }

    /// <summary>
    /// Looks up the rate for the order and the two persons; the cast of OrderId throws when it is
    /// null. A null Persons list or person id leaves that person null, and duplicate ids in Persons
    /// make SingleOrDefault throw.
    /// </summary>
    private LeistungParameters GetViewModelParameters(IEnumerable<PersonenBase> Persons, int? OrderId, int? LeistungserbringerId, int? TeilnehmerId)
    {
        var stundensatz = OrderUeMinutes[(int)OrderId];
        var isReadOnlyTimespan = false;

        var leistungserbringer = LeistungserbringerId.HasValue ? Persons?.SingleOrDefault(x => x.ID == (int)LeistungserbringerId) : null;
        var teilnehmer = TeilnehmerId.HasValue ? Persons?.SingleOrDefault(x => x.ID == (int)TeilnehmerId) : null;

        var param = new LeistungParameters(isReadOnlyTimespan, stundensatz, leistungserbringer, teilnehmer, TeilnehmerId);

        return param;
    }

    /// <summary>
    /// Non-EMAW contingents are validated by LeistungenManager against the groups in Items and skip
    /// the checks below. Everything else needs a valid span and a duration before the base checks
    /// run.
    /// </summary>
    internal override async Task<ValidationResult> ValidateUpdatePrerequisitesAsync(LeistungBaseViewModel item)
    {
        if (item is AsaFlexTnKontingentViewModel kontingent && item.IsEmawKontingent == false)
            return await LeistungenManager.Instance.ValidateTnKontingentAsync(kontingent, Items.OfType<AsaFlexTnKontingentGroupViewModel>().ToArray());

        if (item.Zeitraum.IsValidTimespan == false)
            return new ValidationResult(false, "Der Zeitraum ist ungültig.");

        if (item.DauerWert is null)
            return new ValidationResult(false, "Die Stundenzahl fehlt.");

        return await base.ValidateUpdatePrerequisitesAsync(item);
    }

    /// <summary>
    /// Returns false to cancel the save. An entry outside the selected period only asks for
    /// confirmation and returns at once, so the EMAW question below is not asked in that case.
    /// </summary>
    internal override async Task<bool> BeforeUpdate(AsaFlexLeistungEditViewModel item, bool isAdding)
    {
        var filterFrom = SpecificParent.PeriodStart;
        var filterTo = SpecificParent.PeriodEnd;

        // Both comparisons are strict, so an entry ending exactly at PeriodStart counts as
        // outside.
        if (!(filterFrom < item.Leistung.Zeitraum.Bis && filterTo > item.Leistung.Zeitraum.Von))
        {
            return Msg.Show("Leistungen", "Vorgehensweise bestätigen", "Der Leistungszeitraum liegt außerhalb des aktuell ausgewählten Filters.<br/><br/>Die Leistung wird nach der Bestätigung nicht in der aktuellen Ansicht zu sehen sein.<br/><br/>Wollen Sie fortfahren?", MsgButtons.MessageBoxYesNo, MsgIcons.MessageWarning) == MsgResult.Yes;
        }

        // Asked for group edits on an active EMAW history when no delta has an initial event of
        // kind AsAMeldungBegleitungsstunden. The answer becomes InitialSaveAction, which the EDIT
        // callback reads as Save.
        if (SpecificParent.Tnv.EmawAktiv && item is AsaFlexLeistungGroupEditViewModel groupEdit && groupEdit.Leistung.Deltas.Any(x => x.EreignisInitial is { EreignisArt: "AsAMeldungBegleitungsstunden" }) == false)
        {
            var result = Msg.Show("Leistungen", "Vorgehensweise festlegen", 
                $"Für dieses Kontingent liegt aktuell keine Meldung von der BA vor. Wählen Sie die Vorgehensweise:<br/><br/>" +
                    "<u>Änderung Stunden/Förderdauer („Senden“)</u><br/><br/>Sie initiieren damit die Änderung der Stundenzahl. Dies wird an die BA übermittelt.<br/>Dies ist nach dem fachlichen Infopaket (Stand 3/2022) nicht vorgesehen. Die Beratungsfachkraft bei der BA wird der Nachricht zustimmen oder diese ablehnen.<br/><br/>" +
                    "<u>Später entscheiden („Später“)</u><br/><br/>Ihre Änderung am Kontingent wird gespeichert, es wird keine Nachricht an die BA übermittelt. Das Kontingent wird mit einem Handlungsbedarf gekennzeichnet.<br/><br/>" +
                    "<u>Keine Nachricht senden („Speichern“)</u><br/><br/>Ihre Kontingentänderung wird gespeichert und akzeptiert. Damit wird das Kontingent gültig, die BA wird hierüber nicht informiert. Dieses Vorgehen dient insbesondere der Korrektur der Stundenzahl, wenn dies nicht auf elektronischem Wege möglich ist.<br/><br/>" +
                    $"Wie möchten Sie fortfahren?",
                new MsgCustomButtons() { Button1Content = "Senden", Button2Content = "Später", Button3Content = "Speichern", MsgButtons = MsgButtons.YesNoCancel },
                MsgIcons.MessageQuestion);
            switch (result)
            {
                case MsgResult.Button1:
                    groupEdit.Leistung.InitialSaveAction = InitialSaveAction.Send;
                    break;
                case MsgResult.Button2:
                    groupEdit.Leistung.InitialSaveAction = InitialSaveAction.SendLater;
                    break;
                case MsgResult.Button3:
                    groupEdit.Leistung.InitialSaveAction = InitialSaveAction.Save;
                    break;
            }

            // Cancel aborts the save; any other result continues, leaving InitialSaveAction as it
            // was if none of the three buttons matched.
            return result != MsgResult.Cancel;
        }
        return true;
    }

    internal override Task AfterSuccessfulUpdate(AsaFlexLeistungEditViewModel item, bool isAdding)
    {
        // Sending starts through the group edit model after every successful group save on an
        // active EMAW history, for adds and edits alike.
        if (SpecificParent.Tnv.EmawAktiv && item is AsaFlexLeistungGroupEditViewModel groupEdit)
        {
            groupEdit.StartSendContingent(isAdding);
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Keeps the collections in line with a saved item. kontingents collects the groups whose
    /// Soll/Ist is recalculated at the end, and flagHasChanged decides whether group membership is
    /// rebuilt.
    /// </summary>
    internal override void SuccessfulUpdateCallback(AsaFlexLeistungPersonViewModel item, bool isAdding)
    {
        AsaFlexTnKontingentGroupViewModel[] kontingents = null;
        var flagHasChanged = false;

        if (isAdding)
        {
            if (item.GetType() == typeof(AsaFlexLeistungPersonViewModel))
            {

                var kontGroups = Items.OfType<AsaFlexTnKontingentGroupViewModel>()
                    .Concat(Kontingente)
                    .ToArray();

                // A new plain entry without a start joins no group; otherwise every group in Items
                // or Kontingente whose span holds its start takes it.
                kontingents = item.Zeitraum.Von switch
                {
                    null => [],
                    _ => kontGroups
                        .Where(x => x.Zeitraum.Contains(item.Zeitraum.Von.Value)).ToArray() ?? [],
                };

                if (kontingents != null && kontingents.Any())
                {
                    foreach (var kontingent in kontingents)
                    {
                        item.SetGroupParent(kontingent);
                        kontingent.Leistungen.Add(item);
                    }
                }
                else
                {
                    // Without a group, the entry appears in Items only if it overlaps the selected
                    // period; it is added to TnLeistungen in every case, so later rebuilds can
                    // still group it.
                    if (SpecificParent.PeriodStart < item.Zeitraum.Bis && SpecificParent.PeriodEnd > item.Zeitraum.Von)
                    {
                        Items.Add(item);
                    }
                }


                TnLeistungen.Add(item);

                SelectedItem = item;
            }
            else if (item is AsaFlexTnKontingentGroupViewModel newKontingent)
            {
                if (newKontingent.IsEmawKontingent)
                {
                    EmawKontingente.Add(newKontingent);
                    SelectedEmawItem = newKontingent;
                }
                else
                {
                    // Deltas.First() is the delta the new group was created with; it takes the
                    // saved entity and reloads its values from it.
                    var history = newKontingent.Deltas.First();
                    history.OriginalItem = item.OriginalItem;
                    history.RestoreOriginalValues();
                    if (Items.Contains(newKontingent) == false)
                    {
                        Items.Add(newKontingent);
                    }
                    SelectedItem = item;
                }
                flagHasChanged = true;
                UpdateViewState();
            }
        }
        else
        {
            if (item.GetType() == typeof(AsaFlexLeistungPersonViewModel))
            {
                // For an edited plain entry, the groups it belonged to before the rebuild are the
                // ones recalculated at the end.
                kontingents = item.KontingentGroups.ToArray();
                flagHasChanged = true;
            }
            else if (item is AsaFlexTnKontingentGroupViewModel kontGroup)
            {
                kontGroup.UpdateState();
                UpdateViewState();
            }

            // For a group, a rebuild happens only when the span, duration or action state changed.
            if (flagHasChanged == false)
                flagHasChanged = item.AnyPropertyChanged("ZeitraumType.Von", 
                    "ZeitraumType.Bis", nameof(AsaFlexLeistungPersonViewModel.DauerWert), nameof(AsaFlexLeistungPersonViewModel.ActionState));
        }

        if (item.GetType() == typeof(AsaFlexLeistungPersonViewModel))
        {
            item.ApplyProductType(SpecificParent.Order.Properties);
        }

        // OtherLeistungenViewModel never rebuilds relations here.
        if (this is not OtherLeistungenViewModel && flagHasChanged)
        {
            UpdateGroupRelations();
        }

        if (kontingents != null && kontingents.Any())
        {
            foreach (var item1 in kontingents)
                item1.CalculateSollIst();
        }
    }

    /// <summary>
    /// Being async void, it returns to the caller at the first await, before the deletion finishes.
    /// It expects at least one item, since First() throws on an empty array, and the first item
    /// decides the wording.
    /// </summary>
    internal override async void StartDelete(AsaFlexLeistungPersonViewModel[] ItemsToDelete)
    {

        var isKontingent = ItemsToDelete.First() is AsaFlexTnKontingentGroupViewModel;
        var isSingle = ItemsToDelete.Length == 1;

        var name = isKontingent
            ? isSingle ? "Kontingent" : "Kontingente"
            : isSingle ? "Leistung" : "Leistungen";

        // Checks run before the confirmation, so a blocked selection never shows the question.
        if (BeforeDeletionCallback(ItemsToDelete) == false)
            return;

        if (Msg.Show("Leistungen", "Vorgehensweise bestätigen",
                $"Wollen Sie {(isSingle ? $"die gewählte {name}" : $"die {ItemsToDelete.Length} gewählten {name}")} wirklich löschen?",
                MsgButtons.MessageBoxYesNo, MsgIcons.MessageQuestion) == MsgResult.Yes)
        {
            SetBusy("Daten werden gelöscht...");
            await DeleteItemAsync(ItemsToDelete);
            ClearBusy();
        }

    }

    /// <summary>
    /// Deletion is written as an update: items are marked through TechDaten.DeletedNow and saved
    /// with UpdateItemAsync. For a group, all its deltas and every SBB or SUF contingent with the
    /// same CoSachId are marked too, but saved only after the group itself saved.
    /// </summary>
    internal override async Task DeleteItemAsync(IEnumerable<AsaFlexLeistungPersonViewModel> ItemsToDelete)
    {
        var tmpLeistungen = ItemsToDelete.ToArray();
        foreach (var item in tmpLeistungen)
        {
            var leistung = item;
            IEnumerable<AsaFlexTnKontingentDeltaViewModel> changelog = null;
            IEnumerable<AsaFlexTnKontingentViewModel> relatedGroupKonts = null;

            if (item is AsaFlexTnKontingentGroupViewModel kontingent)
            {
                changelog = kontingent.Deltas.ToArray();

                foreach (var delta in changelog)
                {
                    delta.TechDaten.DeletedNow();
                }

                if (IsSbbView)
                {
                    // Without a CoSachId nothing is related, because the filter then matches no
                    // row.
                    relatedGroupKonts = (await LeistungenManager.Instance.GetTnSbbKontingenteAsync(item.Teilnahme.ID)).Where(x => kontingent.CoSachId != null && x.CoSachId == kontingent.CoSachId).ToArray();
                }
                else
                {
                    relatedGroupKonts = (await LeistungenManager.Instance.GetTnSufKontingenteAsync(item.Teilnahme.ID)).Where(x => kontingent.CoSachId != null && x.CoSachId == kontingent.CoSachId).ToArray();
                }

                foreach (var subKont in relatedGroupKonts)
                {
                    subKont.TechDaten.DeletedNow();
                }
            }
            
            item.TechDaten.DeletedNow();

            // The group or entry is saved with SuccessfulUpdateCallback passed along; its deltas
            // and related rows are saved without a callback.
            if (await UpdateItemAsync(item, SuccessfulUpdateCallback))
            {
                Log.Info($"Leistung gelöscht: Id {leistung.Id}");

                if (changelog != null && changelog.Any())
                {
                    foreach (var delta in changelog)
                    {
                        if (await UpdateItemAsync(delta))
                        {
                            Log.Info($"Leistungsdelta gelöscht: Id {delta.Id}");
                        }
                    }
                }

                if (relatedGroupKonts != null && relatedGroupKonts.Any())
                {
                    foreach (var child in relatedGroupKonts)
                    {
                        if (await UpdateItemAsync(child))
                        {
                            Log.Info($"Leistung gelöscht: Id {child.Id}");
                        }
                    }
                }
            }

        }
        // Called once for the whole list after all saves.
        SuccessfulDeletionCallback(tmpLeistungen);
    }

    /// <summary>
    /// Blocks deleting EMAW contingents that are not canceled and carry an event id, unless Ctrl is
    /// held at the moment of the check. A bypass is logged as a warning before the confirmation,
    /// and read-only plain entries block in every case.
    /// </summary>
    internal override bool BeforeDeletionCallback(AsaFlexLeistungPersonViewModel[] itemsToDelete)
    {
        var itemKont = itemsToDelete.OfType<AsaFlexTnKontingentGroupViewModel>().ToArray();
        var itemLstg = itemsToDelete.Except(itemKont).ToArray();

        var forcedEmawDeletion = Keyboard.Modifiers.HasFlag(ModifierKeys.Control);

        var emawKontItems = itemKont.Where(x => x.ActionState != ContingentGroupState.Canceled
                                                    && (x.EreignisIdInitial != null || x.EreignisIdReaktion != null))
            .ToArray();

        if (!forcedEmawDeletion && emawKontItems.Length != 0)
        {
            Msg.Show("Leistungen", "Vorgang nicht möglich",
                $"Sie können {itemKont.Length.SelectCase(string.Empty, "das gewählte Kontingent", "die gewählten Kontingente")} nicht löschen, da {itemKont.Length.SelectCase(string.Empty, "dieses", "diese")} per EMAW übermittelt {itemKont.Length.SelectCase(string.Empty, "wurde", "wurden")}.<br/><br/>" +
                $"Eine Löschung ist nur über eine Mitteilung zur Löschung des Kontingents möglich." +
                $"<br/><br/>" +
                "<b>Hinweis:</b> Wenn Sie dennoch zu Korrekturzwecken löschen möchten, halten Sie beim erneuten Auslösen des Löschens die STRG-Taste gedrückt. " +
                "Diese Funktion sollte nur in Absprache mit dem Support benutzt werden."
            );
            return false;
        }

        if (forcedEmawDeletion && emawKontItems.Length != 0)
        {
            Log.Warn($"EMAW-Löschsperre mit STRG umgangen. Benutzer: {MainModule.ActUser.Acronym}; Kontingent-IDs: {string.Join(", ", emawKontItems.Select(x => x.Id))}. Löschung noch nicht bestätigt.");
        }

        if (itemLstg.Any(x => x.IsReadOnly))
        {
            Msg.Show("Leistungen", "Vorgang nicht möglich",
                $"Sie können {itemLstg.Length.SelectCase(string.Empty, "die gewählte Leistung", "die gewählten Leistungen")} nicht löschen, da {itemLstg.Length.SelectCase(string.Empty, "dieses", "diese")} schreibgeschützt {itemLstg.Length.SelectCase(string.Empty, "ist", "sind")}.<br/><br/>" +
                $"Zur genaueren Prüfung des Schreibschutzes, öffnen Sie die entsprechende Leistung zur Bearbeitung."
            );

            return false;

        }

        return base.BeforeDeletionCallback(itemsToDelete);
    }

    /// <summary>
    /// A plain entry is detached from each group, dropped from Items and TnLeistungen, and its
    /// former groups are recalculated. A deleted group leaves Kontingente and Items, and
    /// UpdateGroupRelations returns its entries to the ungrouped list.
    /// </summary>
    internal override void SuccessfulDeletionCallback(AsaFlexLeistungPersonViewModel[] items)
    {
        
        foreach (var item in items)
        {
            if (item is AsaFlexLeistungPersonViewModel leistung && item is not AsaFlexTnKontingentGroupViewModel)
            {
                var groups = leistung.KontingentGroups.ToArray();
                foreach (var group in groups)
                {
                    leistung.RemoveGroupParent(group);
                    group.Leistungen.Remove(leistung);
                }
                Items.Remove(leistung);
                TnLeistungen.Remove(leistung);

                foreach (var group in groups)
                    group.CalculateSollIst();
            }
            else if (item is AsaFlexTnKontingentGroupViewModel kontingent)
            {
                if (Kontingente.Contains(kontingent))
                {
                    Kontingente.Remove(kontingent);
                }
                Items.Remove(kontingent);
                UpdateGroupRelations();
            }
        }

    }

    /// <summary>
    /// Creates the entity for this participant history and product; only a new entity without a
    /// template gets a default unit, rate units in the SUF view and hours otherwise. The current
    /// user's id is passed as service provider with no persons list, so both persons stay null.
    /// </summary>
    public override AsaFlexLeistungPersonViewModel CreateNewLeistungViewModel(Teilnahmeverlauf Tn, Leistungsart type, LeistungParameters Parameter, Leistungen template = null)
    {
        var leistung = LeistungenManager.Instance.CreateLeistung(type, template: template, x =>
        {
            x.TeilnahmeverlaufID = SpecificParent.Tnv.ID;
            x.ProduktId = ProductId;

            if (template == null)
            {
                x.Dauer.Einheit = (int)(this is SufLeistungenViewModel ? AufwandEinheiten.Stundensaetze : AufwandEinheiten.Stunden);
            }
        });

        var param = GetViewModelParameters(null, SpecificParent.Tnv.AuftragID, MainModule.ActUser.UserId,
            SpecificParent.Tnv.TeilnehmerID);

        switch (type)
        {
            case Leistungsart.Fremdzeit:
            case Leistungsart.UeAbrechnungsrelevant:
                return CreateTnLeistungViewModel(leistung, param);
            // Contingent types are wrapped in a group whose only delta starts in state Unknown
            // with the entity's span; AcceptValues is called on that delta before the group is
            // built.
            case Leistungsart.UeZeitraumbezogen:
            case Leistungsart.TeilnahmebezogenesKontingent:
                var uhVm = CreateTnKontingentViewModel(leistung, param);
                var deltaVm = new AsaFlexTnKontingentDeltaViewModel(uhVm.OriginalItem, param)
                {
                    IsSbb = uhVm.IsSbb,
                    IsSuf = uhVm.IsSuf,
                    Unit = uhVm.Unit
                };
                deltaVm.Zeitraum = leistung.Zeitraum;
                deltaVm.State = ContingentState.Unknown;
                deltaVm.AcceptValues();
                return new AsaFlexTnKontingentGroupViewModel(leistung, param, [deltaVm], [])
                {
                    IsSbb = this is SbbLeistungenViewModel,
                    IsSuf = this is SufLeistungenViewModel,
                    MinQuotaPercent = SpecificParent.Order.Properties.AsaTnMinQuotaPercent,
                    MaxQuotaPercent = SpecificParent.Order.Properties.AsaTnMaxQuotaPercent,
                    Unit = Unit,
                };
            // Any other type throws NotSupportedException.
            default:
                throw new NotSupportedException($"AsaFlexProductBaseViewModel::NewEntryViewModel - type {type} is not supported!");
        }
    }

    /// <summary>
    /// Groups get the group edit model with the multi-edit list when the parameter is one; the as
    /// cast yields null for anything else.
    /// </summary>
    public override AsaFlexLeistungEditViewModel CreateNewEditViewModel(AsaFlexLeistungPersonViewModel item, object parameter)
    {
        if (item is AsaFlexTnKontingentGroupViewModel group)
        {
            var multiEditItems = parameter as List<AsaFlexTnKontingentGroupViewModel>;
            return new AsaFlexLeistungGroupEditViewModel(this, group, multiEditItems);
        }

        return new AsaFlexLeistungEditViewModel(this, item);
    }

    /// <summary>
    /// Applies saved contingents to the groups in Items, matching by Id or OriginalLeistungId first
    /// and then by a span that contains the saved one. Items with no match are skipped, and two
    /// matching groups make SingleOrDefault throw.
    /// </summary>
    public void UpdateVisibleContingents(AsaFlexTnKontingentViewModel[] kontingente)
    {
        var ungroupedKontingente = Items.OfType<AsaFlexTnKontingentGroupViewModel>().ToArray();

        foreach (var item in kontingente)
        {
            var match = ungroupedKontingente.SingleOrDefault(x => x.Id == item.Id || x.Id == item.OriginalLeistungId);
            if (match == null)
            {
                match = ungroupedKontingente.SingleOrDefault(x => x.Zeitraum.Contains(item.Zeitraum, false));
                if (match == null)
                    continue;
            }
            match.Update(item);
        }
        UpdateViewState();
    }
}
