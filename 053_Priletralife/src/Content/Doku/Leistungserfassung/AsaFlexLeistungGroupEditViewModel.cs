using DevExpress.Mvvm;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Priletra.life.Content.Auftrag.AsA;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.Infrastructure.PermissionChecker;
using Priletra.life.Managers;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using System.Windows;
using System.Windows.Controls;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class AsaFlexLeistungGroupEditViewModel : AsaFlexLeistungEditViewModel
{
    private readonly UICommand OkDialogCommand;
    private readonly UICommand CancelDialogCommand;

    private List<AsaFlexTnKontingentGroupViewModel> AdditionalItems { get; }

    public AsaFlexLeistungGroupEditViewModel(AsaFlexProductBaseViewModel parent, AsaFlexTnKontingentGroupViewModel item, List<AsaFlexTnKontingentGroupViewModel>? additionalItems) : base(parent, item)
    {
        AdditionalItems = additionalItems;
        // Multi-edit only with more than one additional item; null counts as single edit.
        IsMultiEdit = AdditionalItems?.Count > 1;

        OkDialogCommand = new()
        {
            Id = MessageResult.OK,
            Caption = Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true
        };

        CancelDialogCommand = new()
        {
            Id = MessageResult.Cancel,
            Caption = Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false
        };

        PrepareData(item);
    }

    /// <summary>
    /// Haupt.-Delta, enthählt die Leistung
    /// </summary>
    public AsaFlexTnKontingentGroupViewModel Leistung
    {
        get => GetValue<AsaFlexTnKontingentGroupViewModel>();
        set => SetValue(value);
    }

    private void PrepareData(AsaFlexTnKontingentGroupViewModel item)
    {
        // Unsaved items get a generated display name before tracking starts.
        if (item.Id == 0)
        {
            item.GenerateDisplayName();
        }

        // Tracking is reset so only edits made in this dialog count as changes.
        item.ResetChangeTracker();

        // Preselects the incoming request, which the accept and decline actions work on; null if
        // there is none.
        SelectedItem = item.Deltas.FirstOrDefault(x => x.State == ContingentState.EmawAnfrageEingegangen);

        InitDauerWert();

    }

    public decimal? DauerWertAuto
    {
        get => GetValue<decimal?>();
        set => SetDauerWert(value);
    }

    /// <summary>
    /// Converts the stored duration into the value shown in the selected unit.
    /// </summary>
    private void InitDauerWert()
    {
        var minutesPerUE = 60;
        var minutesPerDay = 45;
        decimal? value = Leistung.DauerWert == null ? null : (decimal)Leistung.DauerWert;

        decimal? targetValue = null;

        if (value != null)
        {
            switch (Leistung.DauerEinheit)
            {
                case AufwandEinheiten.ZE: targetValue = value.Value; break;
                case AufwandEinheiten.Min:
                    if (Unit.Resolved == AsaTimeUnit.UE)
                    {
                        // Minutes shown as UE: 45 minutes / 0.75 = 60.
                        targetValue = value / 0.75m;
                    }
                    else if (Leistung.DauerEinheit == AufwandEinheiten.ZE)
                    {
                        targetValue = value * minutesPerUE;
                    }
                    else
                    {
                        targetValue = value;
                    }
                    break;
                case AufwandEinheiten.Std:
                    if (Unit.Resolved == AsaTimeUnit.Std)
                    {
                        // Hours shown in Std: 4 hours * 0.75 = 3.
                        targetValue = value * 0.75m;
                    }
                    else if (Leistung.DauerEinheit == AufwandEinheiten.ZE)
                    {
                        targetValue = value * 0.75m * minutesPerDay;
                    }
                    else
                    {
                        targetValue = value;
                    }
                    break;
                default: throw new NotSupportedException();
            }
        }

        SetValue(targetValue, nameof(DauerWertAuto));
    }

    /// <summary>
    /// Reverse of InitDauerWert: converts the entered value back into the stored unit and then
    /// stores the entered value for display.
    /// </summary>
    private void SetDauerWert(decimal? value)
    {
        var zeIntervall = value;

        switch (Unit.Resolved)
        {
            case AsaTimeUnit.Auto: zeIntervall = value; break;
            case AsaTimeUnit.UE:
                if (Leistung.DauerEinheit == AufwandEinheiten.Min)
                {
                    zeIntervall = value * Unit.Factor;
                }
                else if (Leistung.DauerEinheit == AufwandEinheiten.ZE)
                {
                    zeIntervall = value * Unit.Minutes;
                }
                else
                {
                    zeIntervall = value;
                }
                break;

            case AsaTimeUnit.Std:
                if (Leistung.DauerEinheit == AufwandEinheiten.Std)
                {
                    // Std entered for an hour-based contingent: 3 / 0.75 = 4 stored.
                    zeIntervall = value / 0.75m;
                }
                else if (Leistung.DauerEinheit == AufwandEinheiten.ZE)
                {
                    zeIntervall = value * Unit.Minutes;
                }
                else
                {
                    zeIntervall = value;
                }
                break;
            default: throw new NotSupportedException();
        }

        Leistung.DauerWert = (double?)zeIntervall;

        SetValue(value, nameof(DauerWertAuto));
    }

    public bool IsAsaFlex2024 => Parent.SpecificParent.IsAsaFlex2024;

    public AsaTimeUnitViewModel Unit => Parent.Unit;

    public string EinheitLabelText => $"{Unit.Acronym} {(IsAsaFlex2024 ? "gesamt" : "pro Monat")}:";

    public AsaFlexTnKontingentDeltaViewModel SelectedItem
    {
        get => GetValue<AsaFlexTnKontingentDeltaViewModel>();
        set => SetValue(value);
    }

    public bool IsMultiEdit
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public Visibility IsNotMultiEditVisibility => (!IsMultiEdit).ToVisibility();

    public Visibility HasIncompleteRequestsVisibility => Leistung.HasIncompleteRequestsVisibility;

    public Visibility ChangelogVisibility => IsEdit.ToVisibility();

    internal override bool ActionCommandCanExecute(object? Parameter)
    {
        if (Parameter is string mode)
        {
            switch (mode)
            {
                case "EMAWACCEPT":
                case "EMAWDECLINE":
                case "EMAWDECLINEPROP":
                    // Accept and decline are allowed only for an incoming request that has an
                    // initial event and no reaction yet.
                    return SelectedItem is {EreignisIdInitial: not null, EreignisIdReaktion: null, State : ContingentState.EmawAnfrageEingegangen };
            }
        }

        return base.ActionCommandCanExecute(Parameter);
    }

    internal override void ActionCommandExecuted(object? Parameter)
    {
        if (Parameter is string mode)
        {
            switch (mode)
            {
                case "EMAWACCEPT": SendAcceptContingent(SelectedItem); return;
                case "EMAWDECLINE":
                case "EMAWDECLINEPROP":
                    StartDeclineContingentByDialog(SelectedItem, Parameter.ToString() == "EMAWDECLINEPROP");
                    return;
            }
        }

        base.ActionCommandExecuted(Parameter);
    }

    private void StartAdd(AsaFlexTnKontingentDeltaViewModel template, bool suppressUpdate, Func<AsaFlexTnKontingentDeltaViewModel, Task> successAction)
    {
        var newItem = Parent.DuplicateDelta(template);
        EditByDialog("Änderung erfassen", newItem, suppressUpdate, successAction);
    }

    private async void EditByDialog(string Title, AsaFlexTnKontingentDeltaViewModel item, bool suppressUpdate, Func<AsaFlexTnKontingentDeltaViewModel, Task> successAction)
    {
        var Dialog = GetDialogService("EditDialog");

        // The dialog reopens after a validation error or a failed save so the user can correct the
        // data; Cancel restores the item's original values.
        while (true)
        {
            var result = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, Title,
                new AsaFlexLeistungEditViewModel(item));
            switch (result.Id)
            {
                case MessageResult.OK:
                    var validationResult = ValidateUpdatePrerequisites(item);

                    if (!validationResult.IsValid)
                    {
                        Msg.Show("Leistungen", "Validierungsfehler", $"Die gewünschte Änderung kann nicht vorgenommen werden. Grund:<br/><br/>{validationResult.ErrorContent}<br/><br/>Sie können Korrekturen vornehmen oder den Vorgang abbrechen.", MsgButtons.OK, MsgIcons.Warning);
                        break;
                    }

                    if (suppressUpdate || await UpdateItemAsync(item))
                    {
                        await successAction(item);
                        return;
                    }
                    break;
                case MessageResult.Cancel:
                    // Wenn die Erfassung als Dialog gestartet wurde muss die Anfrage wieder zurückgenommen werden
                    // Bei der normalen Bearbeitung werden alle Änderungen verworfen
                    item.RestoreOriginalValues();
                    return;
                default:
                    return;
            }
        }
    }

    private ValidationResult ValidateUpdatePrerequisites(AsaFlexTnKontingentDeltaViewModel item)
    {
        // A period with no bounds is rejected, since a contingent needs a period.
        if (item.Zeitraum.IsInfinityTimespan)
        {
            return new ValidationResult(false, "Der Zeitraum für das Kontingent wurde nicht angegeben. Diese Angabe ist allerdings erforderlich.");
        }

        return ValidationResult.ValidResult;
    }

    private Task<bool> UpdateItemAsync(AsaFlexTnKontingentViewModel item, Action<LeistungBaseViewModel, bool>? successfulUpdateCallback = null, Func<QlDataContext, Task>? additionalUpdateProcess = null)
    {
        return Parent.UpdateItemAsync(item, successfulUpdateCallback, additionalUpdateProcess);
    }

    #region EMAW

    internal async void StartSendContingent(bool isAdding)
    {

        var updateChangeRequestId = Leistung.ChangeRequestId;
        var jn = MsgResult.No;

        // EMAW is only offered when the contingent is new, still has unsent changes, or one of the
        // transmitted values (duration, count, period start or end) changed; other edits are saved
        // without a message.
        var useEmaw = isAdding || Leistung.HasPendingKontingentChanges || Leistung.AnyPropertyChanged(nameof(AsaFlexTnKontingentViewModel.DauerWert), nameof(AsaFlexTnKontingentViewModel.LbrAnzahl), "ZeitraumType.Von", "ZeitraumType.Bis");

        // Only the Send save action asks the user; if the question is not shown, jn
        // stays No and nothing is transmitted.
        if (useEmaw && Leistung.InitialSaveAction is InitialSaveAction.Send)
        {
            var anfrage = Parent.EmawKontingente.SingleOrDefault(x => x.Id == updateChangeRequestId);

            // The period shown in the question comes from the pending change request if there is
            // one, otherwise from the smallest start and end dates across a multi-edit, otherwise
            // from the contingent itself.
            var zeitraum = anfrage != null
                ? anfrage.Zeitraum
                : AdditionalItems is { Count: > 1 }
                    ? new ZeitraumType(AdditionalItems.Min(x => x.StartDate), AdditionalItems.Min(x => x.EndDate))
                    : Leistung.Zeitraum;

            jn = Msg.Show("Leistungen", "Kontingentänderung",
                $"Das geänderte {(Leistung.IsUb ? "" : (Leistung.IsSbb ? "SbB-" : "SuF-"))}Kontingent<br/>{(Leistung.IsSbb || Leistung.IsUb ? (anfrage ?? Leistung).GesamtDauerStundenSoll : Leistung.GesamtDauerUESoll)} {(Leistung.IsSbb || Leistung.IsUb ? "Std." : "UE")} {(!Leistung.IsUb ? "pro Monat" : "")} im Zeitraum {zeitraum}<br/>sollte jetzt an den Bedarfsträger übermittelt werden.<br/><br/>Sollten Sie dies jetzt nicht tun, wird bei der nächsten Bearbeitung wieder gefragt.<br/><br/>Möchten Sie jetzt die EMAW-Nachricht vorbereiten?",
                MsgButtons.YesNo, MsgIcons.Question);
        }

        if (jn == MsgResult.Yes)
        {
            List<AsaFlexTnKontingentViewModel> updatedRelatedEntities = [];

            // A saved EMAW contingent without its own initial event may itself be the change
            // request other contingents point to; if any overlapping contingent refers to it, the
            // send is treated as an update of that request.
            if (Leistung.Id != 0 && Leistung.IsEmawKontingent && Leistung.EreignisIdInitial == null)
            {
                await using var db = ConnectionManager.NewDataContext(nameof(StartSendContingent));

                // Overlap test on open-ended periods: a missing Von or Bis counts as unbounded,
                // and the bounds are strict, so a period ending exactly where the other starts
                // does not overlap. Art 102 is excluded.
                var leistungen = await LeistungenManager.Instance.LoadTnLeistungsgruppenAsync(db, Leistung.Teilnahme.ID, x => (Leistung.IsUb || x.ProduktId == Leistung.ProduktId)
                                                                         && (!x.Zeitraum.Von.HasValue || x.Zeitraum.Von.Value < Leistung.Zeitraum.Bis)
                                                                         && (!x.Zeitraum.Bis.HasValue || x.Zeitraum.Bis.Value > Leistung.Zeitraum.Von)
                                                                         && x.Art != 102, true);

                if (leistungen.Select(x => Parent.CreateTnKontingentViewModel(x)).ToArray().Any(x => x.ChangeRequestId == Leistung.Id))
                {
                    updateChangeRequestId = Leistung.Id;
                }
            }

            // Three paths: update of an existing change request with its related groups, a first
            // send of an EMAW contingent, or a new request for one already sent.
            if (!Leistung.IsEmawKontingent || updateChangeRequestId != null)
            {
                AsaFlexTnKontingentGroupViewModel anforderungVm;
                AsaFlexTnKontingentGroupViewModel[] relatedGroups;

                if (updateChangeRequestId != null)
                {
                    // The request is either the edited contingent itself or the matching entry in
                    // the parent's EMAW list; Single throws if that entry is not loaded.
                    anforderungVm = Leistung.Id == updateChangeRequestId.Value ? Leistung : Parent.EmawKontingente.Single(x => x.Id == updateChangeRequestId.Value);

                    await using var db = ConnectionManager.NewDataContext(nameof(StartSendContingent));

                    var leistungen = await LeistungenManager.Instance.LoadTnLeistungsgruppenAsync(db, Leistung.Teilnahme.ID, x => (Leistung.IsUb || x.ProduktId == Leistung.ProduktId)
                                                                             && (!x.Zeitraum.Von.HasValue || x.Zeitraum.Von.Value < anforderungVm.Zeitraum.Bis)
                                                                             && (!x.Zeitraum.Bis.HasValue || x.Zeitraum.Bis.Value > anforderungVm.Zeitraum.Von)
                                                                             && x.Art != 102, true);

                    var kontingente = leistungen.Select(x => Parent.CreateTnKontingentViewModel(x)).ToArray();
                    var groups = new List<AsaFlexTnKontingentGroupViewModel>();

                    // Groups are built only from masters (no OriginalLeistungId); deltas are
                    // attached to them by CreateKontingentGroupViewModel.
                    foreach (var master in kontingente.Where(x => x.OriginalLeistungId == null))
                    {
                        var group = Parent.CreateKontingentGroupViewModel(kontingente, master);
                        groups.Add(group);
                    }

                    relatedGroups = groups.Where(x => x.ChangeRequestId == updateChangeRequestId.Value).ToArray();
                }
                else
                {
                    // In a multi-edit exactly one item must be the EMAW contingent, otherwise
                    // Single throws; all other items are treated as related.
                    anforderungVm = AdditionalItems.Single(x => x.IsEmawKontingent);
                    relatedGroups = AdditionalItems.Where(x => !x.IsEmawKontingent).ToArray();
                }

                // The first delta of the request group is the one transmitted.
                var anfrage = anforderungVm.Deltas.First();

                if (SendChangeContingent(anfrage))
                {
                    foreach (var relatedGroup in relatedGroups)
                    {
                        // Newest first, so index 0 is the latest delta, which takes the new
                        // initial event, and index 1, if present, is its predecessor, which refers
                        // to that event.
                        var deltas = relatedGroup.Deltas.OrderByDescending(x => x.TechDaten.ErstelltDatum).ToArray();

                        var latestDelta = deltas[0];
                        latestDelta.EreignisIdInitial = anfrage.EreignisIdInitial;
                        latestDelta.HasPendingKontingentChanges = false;

                        // Each related delta is saved on its own before its group rereads the
                        // stored values.
                        await UpdateItemAsync(latestDelta);
                        updatedRelatedEntities.Add(latestDelta);

                        if (deltas.Length > 1)
                        {
                            var previousDelta = deltas[1];
                            previousDelta.EreignisIdBezug = anfrage.EreignisIdInitial;
                            previousDelta.HasPendingKontingentChanges = false;

                            await UpdateItemAsync(previousDelta);
                            updatedRelatedEntities.Add(previousDelta);
                        }

                        relatedGroup.ReadValues(latestDelta.OriginalItem);
                    }

                    // Pending flag is cleared and values accepted before the group rereads them,
                    // so the saved state matches what was sent.
                    anfrage.HasPendingKontingentChanges = false;
                    anfrage.AcceptValues();

                    anforderungVm.ReadValues(anfrage.OriginalItem);
                    await UpdateItemAsync(anforderungVm);
                }
            }
            else
            {
                // Taken before AcceptValues so the delta still reflects its own original values
                // when restored below.
                var sourceDelta = Leistung.Deltas.First();

                Leistung.AcceptValues();

                // A new contingent, or one never transmitted, is sent from its restored first
                // delta; the other branch handles a contingent that already carries an initial
                // event.
                if (isAdding || Leistung.EreignisIdInitial == null)
                {
                    sourceDelta.RestoreOriginalValues();

                    if (SendChangeContingent(sourceDelta))
                    {
                        Leistung.State = sourceDelta.State;
                        Leistung.EreignisIdInitial = sourceDelta.EreignisIdInitial;
                        Leistung.HasPendingKontingentChanges = false;

                        // The extra work runs inside the same save: every overlapping master gets
                        // a new EMAW delta and its older deltas are linked to it.
                        await UpdateItemAsync(Leistung, additionalUpdateProcess: async db =>
                        {
                            var leistungen = await LeistungenManager.Instance.LoadTnLeistungsgruppenAsync(db, Leistung.Teilnahme.ID, x => (Leistung.IsUb || x.ProduktId == Leistung.ProduktId)
                                                                                     && (!x.Zeitraum.Von.HasValue || x.Zeitraum.Von.Value < Leistung.Zeitraum.Bis)
                                                                                     && (!x.Zeitraum.Bis.HasValue || x.Zeitraum.Bis.Value > Leistung.Zeitraum.Von)
                                                                                     && x.Art != 102, true);

                            var kontingente = leistungen.Select(x => Parent.CreateTnKontingentViewModel(x)).ToArray();
                            var groups = kontingente.GroupBy(x => x.OriginalLeistungId).ToArray();

                            // Single throws unless at least one master (key null) exists in the
                            // overlapping set.
                            foreach (var master in groups.Single(x => x.Key == null))
                            {
                                // Master and its deltas ordered newest first, so the new delta
                                // duplicates the most recent state.
                                var deltas = (groups.SingleOrDefault(x => x.Key == master.Id)?.ToArray() ?? Array.Empty<AsaFlexTnKontingentViewModel>())
                                    .Append(master)
                                    .OrderByDescending(x => x.TechDaten.ErstelltDatum)
                                    .ToArray();

                                var newDelta = Parent.DuplicateDelta(deltas.First());
                                newDelta.OriginalLeistungId = null;
                                newDelta.State = ContingentState.EmawAnfrage;
                                newDelta.EreignisIdInitial = sourceDelta.EreignisIdInitial;

                                await UpdateItemAsync(newDelta);
                                updatedRelatedEntities.Add(newDelta);

                                foreach (var delta in deltas)
                                {
                                    // Deltas without a state or in a non-acceptable state are
                                    // marked as conflicting with the request and pointed at its
                                    // event; all deltas are re-parented to the new delta.
                                    if (delta.State == null || AsaHelper.NotAcceptableStatus.Contains(delta.State.Value))
                                    {
                                        delta.State = ContingentState.Konflikt_mit_EMAW_Anfrage;
                                        delta.EreignisIdBezug = Leistung.EreignisIdInitial;
                                        delta.HasPendingKontingentChanges = false;
                                    }

                                    delta.OriginalLeistungId = newDelta.Id;

                                    await UpdateItemAsync(delta);
                                    updatedRelatedEntities.Add(delta);
                                }
                            }

                            // Virtual contingents for the same participant, product and period are
                            // stored as part of the request too.
                            var virtualKontingente = LeistungenManager.Instance.GenerateVirtualKontingents(Leistung.Teilnahme.ID, Leistung.ProduktId, Leistung.Zeitraum, leistungen)
                                .Select(x => Parent.CreateTnKontingentViewModel(x))
                                .ToArray();

                            foreach (var virtualKontingent in virtualKontingente)
                            {
                                virtualKontingent.State = ContingentState.EmawAnfrage;
                                virtualKontingent.EreignisIdInitial = sourceDelta.EreignisIdInitial;

                                await UpdateItemAsync(virtualKontingent);
                                updatedRelatedEntities.Add(virtualKontingent);
                            }
                        });
                    }
                }
                else
                {
                    // A contingent already transmitted is not changed in place; a duplicate
                    // carries the new request and the old delta is marked as conflicting with it.
                    var newItem = Parent.DuplicateDelta(Leistung);

                    if (SendChangeContingent(newItem))
                    {
                        Leistung.ResetChangeTracker();

                        sourceDelta.State = ContingentState.Konflikt_mit_EMAW_Anfrage;
                        sourceDelta.EreignisIdBezug = newItem.EreignisIdInitial;
                        sourceDelta.HasPendingKontingentChanges = false;

                        var newRelatedDeltas = new List<AsaFlexTnKontingentViewModel>();

                        // Kontingente aktualisieren, die mit der ursprünglichen Anfrage verknüpft sind
                        await UpdateItemAsync(sourceDelta, additionalUpdateProcess: async db =>
                        {
                            var relatedDeltas = await LeistungenManager.Instance.GetTnKontingenteByEreignisIdAsync(db,
                                Leistung.Teilnahme.ID, Leistung.EreignisIdInitial!.Value, true);

                            foreach (var relatedDelta in relatedDeltas.Where(x => !x.IsEmawKontingent).ToArray())
                            {
                                relatedDelta.State = sourceDelta.State;
                                relatedDelta.EreignisIdBezug = sourceDelta.EreignisIdBezug;
                                relatedDelta.HasPendingKontingentChanges = false;
                                relatedDelta.AcceptValues();

                                updatedRelatedEntities.Add(relatedDelta);
                                // One duplicate of the new request is prepared per related
                                // non-EMAW delta; they are only added to the context in the
                                // following save.
                                newRelatedDeltas.Add(Parent.DuplicateDelta(newItem));
                            }
                        });

                        // After saving, the new delta is placed first in the list, so it becomes
                        // the first delta seen by later reads.
                        await UpdateItemAsync(newItem, (x, _) => Leistung.Deltas.Insert(0, newItem), db =>
                        {
                            foreach (var newRelatedDelta in newRelatedDeltas)
                            {
                                newRelatedDelta.State = newItem.State;
                                newRelatedDelta.EreignisIdInitial = newItem.EreignisIdInitial;
                                newRelatedDelta.AcceptValues();

                                db.Leistungen.Add(newRelatedDelta.OriginalItem);
                                updatedRelatedEntities.Add(newRelatedDelta);
                            }

                            return Task.CompletedTask;
                        });

                        UpdateRootItem(newItem);
                    }
                }
            }

            // All entities touched on any path are refreshed together in the visible list.
            Parent.UpdateVisibleContingents(updatedRelatedEntities.ToArray());
        }
        else if (useEmaw && Leistung.InitialSaveAction is InitialSaveAction.Send or InitialSaveAction.SendLater)
        {
            // Änderung wird bei der nächsten Bearbeitung erneut zur Übermittlung angeboten
            Leistung.HasPendingKontingentChanges = true;
            await UpdateItemAsync(Leistung);
        }
    }

    internal bool SendChangeContingent(AsaFlexTnKontingentDeltaViewModel item)
    {
        // A wizard closed without success leaves state and event untouched and reports false.
        if (!StartEmawWizard(EmawSendTypes.AsAAenderungStundenFoerderdauer, item.EreignisIdInitial, item))
        {
            return false;
        }

        item.State           = ContingentState.EmawAnfrage;
        // The event id is read from the last event created by the wizard, so it must be taken
        // right after the wizard closed.
        item.EreignisIdInitial = EmawWizardWindow.LastEreignis.EreignisID;

        return true;
    }

    /// <summary>
    /// Accepting keeps the initial event and records the wizard's event as the reaction; related
    /// non-EMAW contingents with the same initial event get the same reaction.
    /// </summary>
    internal async void SendAcceptContingent(AsaFlexTnKontingentDeltaViewModel item)
    {
        if (!StartEmawWizard(EmawSendTypes.AsAZustimmungMeldungBegleitungsstunden, item.EreignisIdInitial))
        {
            return;
        }

        item.State            = ContingentState.EmawAnfrage;
        item.EreignisIdReaktion= EmawWizardWindow.LastEreignis.EreignisID;

        List<AsaFlexTnKontingentViewModel> updatedRelatedEntities = [];
        await UpdateItemAsync(item, additionalUpdateProcess: async db =>
        {
            // EreignisIdInitial is required here; the accept action is only enabled when it is
            // set.
            foreach (var relatedDelta in (await LeistungenManager.Instance.GetTnKontingenteByEreignisIdAsync(db, item.Teilnahme.ID, item.EreignisIdInitial!.Value, true)).Where(x => !x.IsEmawKontingent).ToArray())
            {
                relatedDelta.State              = ContingentState.EmawAnfrage;
                relatedDelta.EreignisIdReaktion = EmawWizardWindow.LastEreignis.EreignisID;
                relatedDelta.AcceptValues();
                updatedRelatedEntities.Add(relatedDelta);
            }
        });

        Parent.UpdateVisibleContingents([.. updatedRelatedEntities]);

        UpdateRootItem(item);
    }

    private bool SendDeclineContingent(Guid bezugId, AsaFlexTnKontingentDeltaViewModel item)
    {
        return StartEmawWizard(EmawSendTypes.AsAAblehnungMeldungBegleitungsstunden, bezugId, item);
    }

    internal async void StartDeclineContingentByDialog(AsaFlexTnKontingentDeltaViewModel item, bool SendProposal)
    {
        if (SendProposal)
        {
            Msg.Show("Leistungen", "Ablehnung senden", $"Die Kontingentänderung wird im Folgenden für den Gegenvorschlag dupliziert." +
                                                  $"<br/><br/>Korrigieren Sie die Daten und bestätigen Sie den Dialog. Im Anschluss wird eine EMAW-Nachricht erzeugt.");

            // With a counter proposal the user edits a copy first; the decline is sent only after
            // that dialog is confirmed, and suppressUpdate skips the normal save.
            StartAdd(item, true, async newItem =>
            {
                await DeclineContingentAsync(item, newItem);
            });
        }
        else
        {
            Msg.Show("Leistungen", "Ablehnung senden", $"Die Kontingentänderung wird ohne einen Gegenvorschlag abgelehnt." +
                                                  $"<br/><br/>Es wird im folgenden Dialog eine EMAW-Nachricht erzeugt.");

            // Without a proposal the copy is sent with duration 0.
            var newItem = Parent.DuplicateDelta(item);
            newItem.DauerWert = 0;
            await DeclineContingentAsync(item, newItem);
        }
    }

    private async Task DeclineContingentAsync(AsaFlexTnKontingentDeltaViewModel item, AsaFlexTnKontingentDeltaViewModel newItem)
    {
        // A missing initial event is passed as an empty Guid.
        if (SendDeclineContingent(item.EreignisIdInitial.GetValueOrDefault(), newItem))
        {
            item.State            = ContingentState.EmawAbgelehnt;
            item.EreignisIdReaktion= newItem.EreignisIdInitial;

            List<AsaFlexTnKontingentViewModel> updatedRelatedEntities = [];

            // The declined request and every related non-EMAW contingent are marked as declined
            // and point to the decline event.
            await UpdateItemAsync(item, additionalUpdateProcess: async db =>
            {
                var relatedKontingente = (await LeistungenManager.Instance.GetTnKontingenteByEreignisIdAsync(db, item.Teilnahme.ID, item.EreignisIdInitial!.Value, true));

                relatedKontingente = relatedKontingente.Where(x => !x.IsEmawKontingent).ToArray();

                foreach (var relatedKontingent in relatedKontingente)
                {
                    relatedKontingent.State            = ContingentState.EmawAbgelehnt;
                    relatedKontingent.EreignisIdReaktion= newItem.EreignisIdInitial;

                    await UpdateItemAsync(relatedKontingent);
                    updatedRelatedEntities.Add(relatedKontingent);
                }
            });

            newItem.State = ContingentState.EmawAnfrage;
            await UpdateItemAsync(newItem, (x, isAdding) => Leistung.Deltas.Insert(0, newItem), async db =>
            {
                // For Ub the total duration is spread over the months of the period, e.g. 12 hours
                // over 4 months gives 3 per related delta.
                var monate = AsaHelper.GetMonths(newItem.Zeitraum);
                var relatedDeltas = (await LeistungenManager.Instance.GetTnKontingenteByEreignisIdAsync(db, item.Teilnahme.ID, item.EreignisIdInitial!.Value, true))
                          .Where(x => !x.IsEmawKontingent).ToArray().Select(Parent.DuplicateDelta).ToArray();

                foreach (var newRelatedDelta in relatedDeltas)
                {
                    var dauer = new RelativerZeitraumType(newItem.Dauer);

                    if (newItem.IsUb)
                    {
                        dauer.Wert /= monate;
                    }

                    newRelatedDelta.Dauer              = dauer;
                    newRelatedDelta.State              = newItem.State;
                    newRelatedDelta.EreignisIdInitial = newItem.EreignisIdInitial;

                    await UpdateItemAsync(newRelatedDelta);
                    updatedRelatedEntities.Add(newRelatedDelta);
                }
            });

            Parent.UpdateVisibleContingents([.. updatedRelatedEntities]);

            UpdateRootItem(newItem);
        }
    }

    /// <summary>
    /// Reloads the root contingent from the given delta's stored item, dropping pending edits, and
    /// refreshes the read-only display.
    /// </summary>
    private void UpdateRootItem(AsaFlexTnKontingentDeltaViewModel newItem)
    {
        // Root-Item, das initiale Anfrage-Kontingent / bzw. das akzeptierte Kontingent
        Leistung.OriginalItem = newItem.OriginalItem;
        Leistung.RestoreOriginalValues();

        RaisePropertiesChanged(nameof(HasIncompleteRequestsVisibility), nameof(ReadOnlyReason), nameof(ReadOnlyReasonVisibility));
    }

    private bool StartEmawWizard(EmawSendTypes sendType, Guid? ereignisId, AsaFlexTnKontingentDeltaViewModel? item = null)
    {
        var sendEmawWindow = new EmawWizardWindow(Parent.SpecificParent.Tnv, sendType, ereignisId, item);

        // Only an explicit true counts as success; false and null both cancel.
        if (sendEmawWindow.ShowDialog(false) != true)
        {
            return false;
        }

        if (!sendEmawWindow.SupressSuccessMessage)
        {
            Msg.Show(Strings.EmawSchnittstelle, Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.OK, MsgIcons.Information);
        }

        return true;
    }
    #endregion
}
