/*
 * Groups a contingent with its delta entries (Deltas) and the person services booked against it
 * (Leistungen), and derives the group's enabled state, read-only text, action state and
 * target/actual figures from them. SetLeistungen syncs the member list, recomputes the figures in
 * CalculateSollIst and links each member back to the group. Update merges a changed contingent
 * into Deltas and adopts the newest delta as the group's own original item. Derived properties are
 * computed on read and are not stored, so callers rely on UpdateState and the notifications raised
 * in CalculateSollIst to refresh bindings. MinQuotaPercent and MaxQuotaPercent scale the
 * thresholds and must be set before the figures are calculated.
 */
using Raldero.Components.Extensions;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class AsaFlexTnKontingentGroupViewModel
    : AsaFlexTnKontingentViewModel, ILeistungsgruppe
{
    public AsaFlexTnKontingentGroupViewModel(Leistungen orignialItem, LeistungParameters settings, AsaFlexTnKontingentDeltaViewModel[] deltas, AsaFlexLeistungPersonViewModel[] leistungen = null)
        : base(orignialItem, settings)
    {
        // A null deltas array makes the collection constructor throw, and every later Deltas query
        // assumes a non-null collection.
        Deltas = new ObservableCollection<AsaFlexTnKontingentDeltaViewModel>(deltas);
        if (leistungen is not null)
        {
            // Without members Leistungen stays null; CalculateSollIst tolerates that through its
            // null-conditional access.
            SetLeistungen(leistungen);
        }
    }

    #region fixups
    /// <summary>
    /// Runs after each member sync, so items added by SetLeistungen also get this group as their
    /// parent.
    /// </summary>
    private void FixUpLeistungenParent()
    {
        foreach (var item in Leistungen)
        {
            item.SetGroupParent(this);
        }
    }

    public override void RestoreOriginalValues()
    {
        base.RestoreOriginalValues();
    }

    /// <summary>
    /// Both accessors throw NotSupportedException; the group exposes its parts through Deltas and
    /// Leistungen instead.
    /// </summary>
    LeistungBaseViewModel[] ILeistungsgruppe.Children
    {
        get => throw new NotSupportedException();
        set => throw new NotSupportedException();
    }

    public void RefreshCalculatedProperties()
    {
    }
    #endregion

    #region IsEnabled (kontingent gruppe, specialization + fixup)
    public bool HasIncompleteRequests
    {
        // An empty Deltas collection yields false.
        get => Deltas.Any(x => x.State is ContingentState.ÄnderungInBearbeitung);
    }

    public Visibility HasIncompleteRequestsVisibility
    {
        // Visible only when IsEmawKontingent and HasIncompleteRequests both hold.
        get => (IsEmawKontingent && HasIncompleteRequests).ToVisibility();
    }

    public bool IsCanceled
    {
        // All returns true on an empty collection, so a group without deltas counts as canceled.
        get => Deltas.All(x => x.State is
                ContingentState.Cancellation or
                ContingentState.CancellationByContractor or
                ContingentState.CancellationByDefault);
    }

    public override bool IsEnabled
    {
        get => GetIsEnabled();
    }

    /// <summary>
    /// Checks run in order: an unsaved group (Id 0) is enabled without consulting the base, and a
    /// canceled EMAW group of type Kontingent is enabled. Otherwise an EMAW group is disabled while
    /// a change request has pending changes. With State null it defers to the base. With State New
    /// it needs EreignisIdReaktion set and either a type other than Teilnahme or no CoSachId. Any
    /// other state enables it only when it is Other. Example: EMAW with State New and no
    /// EreignisIdReaktion gives false whatever the base says.
    /// </summary>
    private bool GetIsEnabled()
    {
        if (Id == 0)
        {
            return true;
        }

        if (IsEmaw && Art == Leistungsart.Kontingent && IsCanceled)
        {
            return true;
        }

        return (IsEmaw ? ((!(ChangeRequestId is not null && HasPendingKontingentChanges)) &&
            (State is null || (State.Value == ContingentState.New ?
                  (EreignisIdReaktion is not null && (
                        Art != Leistungsart.Teilnahme || CoSachId is null)) :
                  State.Value == ContingentState.Other
                  ))) : true) &&
            base.IsEnabled;
    }

    public override string ReadOnlyReason
    {
        get => GetReadOnlyReasonText();
    }

    /// <summary>
    /// Only EMAW groups get their own text, and a pending change request takes priority. Otherwise
    /// the wording depends on whether an initial event exists without a reaction and on that
    /// event's EreignisArt. Example: an unanswered initial event of art
    /// AsAMeldungBegleitungsstunden on an EMAW contingent asks the user to send an approval or a
    /// rejection.
    /// </summary>
    private string GetReadOnlyReasonText()
    {
        if (IsEmaw)
        {
            const string message = "Dieses Kontingent ist bis auf die Bemerkungen schreibgeschützt, da dieses Kontingent ";
            if (ChangeRequestId is not null && HasPendingKontingentChanges)
            {
                return $"{message}ausstehende Änderungen aufweist, die noch nicht per EMAW übermittelt wurden. Beim Bestätigen des Dialogs wird nach einer Übermittlung gefragt.";
            }

            var init0 = EreignisInitial is not null;
            var reaction0 = EreignisReaktion is null;            
            var initBegl0 = EreignisInitial?.EreignisArt == "AsAMeldungBegleitungsstunden";
            var initDur0 = EreignisInitial?.EreignisArt == "AsAAenderungStundenFoerderdauer" && init0 && reaction0;
            var subject = (init0 && reaction0) switch
            {
                true when initBegl0 && IsEmawKontingent => $"{message}per EMAW übermittelt wurde. Senden Sie eine Zustimmung oder eine Ablehnung.",
                true when initBegl0 => $"{message}per EMAW übermittelt wurde. Prüfen Sie die Anforderungen auf etwaigen Handlungsbedarf.",
                _ => $"{message}per EMAW übermittelt wurde.",
                };

            // An unanswered initial event of art AsAAenderungStundenFoerderdauer appends the
            // sentence saying that an answer from the BA is awaited.
            return initDur0 switch
            {
                true when IsEmawKontingent => $"{subject} Es wird auf eine Antwort von der BA gewartet.",
                true => $"{subject} Es wird auf eine Antwort von der BA gewartet.",
                _ => subject,
                };

        }
        return base.ReadOnlyReason;
    }
    #endregion

    /// <summary>
    /// Precedence: unsaved gives Free; otherwise incomplete or pending changes give ActionRequired
    /// before canceled is checked, and everything else is Ok. Because of IsCanceled, an empty
    /// Deltas without pending changes reports Canceled.
    /// </summary>
    public override ContingentGroupState? ActionState
    {
        get => Id != 0
            ? HasIncompleteRequests || HasPendingKontingentChanges
                ? ContingentGroupState.ActionRequired
                : IsCanceled
                    ? ContingentGroupState.Canceled
                    : ContingentGroupState.Ok
            : ContingentGroupState.Free;
    }

    public ObservableCollection<AsaFlexTnKontingentDeltaViewModel> Deltas
    {
        get => GetValue<ObservableCollection<AsaFlexTnKontingentDeltaViewModel>>();
        set => SetValue(value);
    }

    public ObservableCollection<AsaFlexLeistungPersonViewModel> Leistungen
    {
        get => GetValue<ObservableCollection<AsaFlexLeistungPersonViewModel>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Plain properties without change notification; changing them has no effect until
    /// CalculateSollIst runs again.
    /// </summary>
    public decimal MinQuotaPercent { get; set; }
    public decimal MaxQuotaPercent { get; set; }


    /// <summary>
    /// Syncs by reference equality while keeping the same collection instance, so bindings stay
    /// attached. Members no longer given are removed, new ones are appended, and existing ones keep
    /// their position. An item listed twice in the input is added only once.
    /// </summary>
    internal void SetLeistungen(AsaFlexLeistungPersonViewModel[] leistungen)
    {
        if (Leistungen is null)
        {
            Leistungen = new ObservableCollection<AsaFlexLeistungPersonViewModel>(leistungen);
        }
        else
        {
            // A snapshot is taken first because removing items while enumerating the live
            // collection would throw.
            var existing = Leistungen.ToArray();
            foreach (var item in existing)
            {
                if (!leistungen.Any(x => x == item))
                {
                    Leistungen.Remove(item);
                }
            }

            foreach (var item in leistungen)
            {
                if (!Leistungen.Any(x => x == item))
                {
                    Leistungen.Add(item);
                }
            }
        }

        CalculateSollIst();

        FixUpLeistungenParent();
    }

    /// <summary>
    /// These properties are computed from Deltas and state, so they must be re-announced after
    /// Deltas or the original item change.
    /// </summary>
    internal void UpdateState()
    {
        RaisePropertiesChanged(nameof(ActionState), nameof(HasIncompleteRequests), nameof(HasIncompleteRequestsVisibility), nameof(IsCanceled));
    }

    /// <summary>
    /// Rates are always cleared. Thresholds and rates are recomputed only when the target hours
    /// exceed 0.0001; otherwise the earlier threshold values stay. Example: a target of 10 hours
    /// with member actuals 8 and 4 gives a sum of 12, a rate of 1.2 and an overbooked rate of 0.2.
    /// Actuals totaling 8 give an underbooked rate of 0.2. A total of exactly 10 sets neither, and
    /// a total of 0 leaves SollIstRate null.
    /// </summary>
    internal void CalculateSollIst()
    {
        const int requiredResult = 1;
        ClearRateValues();

        if (GesamtDauerStundenSoll is not null)
        {
            var ist = Leistungen?
                .Where(x => x.GesamtDauerStundenIst is not null)
                .Select(x => x.GesamtDauerStundenIst!.Value)
                .ToArray();
            var sumIst = (decimal)(ist?.Sum() ?? 0);
            var sumSoll = (decimal)GesamtDauerStundenSoll;

            if (sumSoll > 0.0001m)
            {
                SollIstUnterbuchtStdMinValue = sumSoll * MinQuotaPercent;
                SollIstÜberbuchtStdMaxValue = sumSoll * MaxQuotaPercent;

                // With positive target hours, GesamtDauerUESoll and GesamtDauerAuto must have
                // values, or Value throws.
                SollIstUnterbuchtUeMinValue = (decimal)GesamtDauerUESoll!.Value * MinQuotaPercent;
                SollIstÜberbuchtUeMaxValue = (decimal)GesamtDauerUESoll!.Value * MaxQuotaPercent;

                SollIstÜberbuchtAutoMaxValue = (decimal)GesamtDauerAuto!.Value * MaxQuotaPercent;
                GesamtDauerAutoIst = sumIst / Unit.Factor;
                GesamtDauerAutoDiff = SollIstÜberbuchtAutoMaxValue - GesamtDauerAutoIst;
                // A difference of zero or less, meaning the maximum is reached or exceeded, is
                // stored as null rather than as a negative remainder.
                if (GesamtDauerAutoDiff <= 0)
                {
                    GesamtDauerAutoDiff = null;
                }

                SollIstRate = sumIst / sumSoll;
                switch (SollIstRate)
                {
                    case 0:
                        SollIstRate = null;
                        break;
                    case > 1:
                        SollIstÜberbuchtRate = SollIstRate - requiredResult;
                        break;
                    case < 1:
                        SollIstUnterbuchtRate = requiredResult - SollIstRate;
                        break;
                }
            }
        }

        // DauerAuto reads GesamtDauerAutoIst, which may have just changed, so its binding is
        // refreshed here.
        RaisePropertiesChanged(nameof(DauerAuto), nameof(GesamtDauerAuto));
    }

    private void ClearRateValues()
    {
        SollIstRate = null;
        SollIstÜberbuchtRate = null;
        SollIstUnterbuchtRate = null;
    }

    /// <summary>
    /// Deltas are matched by Id, and SingleOrDefault throws if two share one. An unknown item is
    /// inserted at the front only if it is a delta view model; otherwise it is ignored. A known
    /// delta takes the new original item and reloads its values.
    /// </summary>
    public void Update(AsaFlexTnKontingentViewModel item)
    {
        var current = Deltas.SingleOrDefault(x => x.Id == item.Id);
        if (current is null)
        {
            if (item is AsaFlexTnKontingentDeltaViewModel o)
            {
                Deltas.Insert(0, o);
            }
        }
        else
        {
            current.OriginalItem = item.OriginalItem;
            current.RestoreOriginalValues();
        }

        // The most recently created delta becomes the group's source. First throws if Deltas is
        // still empty, which happens when an unknown non-delta item reaches an empty group.
        var newest = Deltas.OrderByDescending(x => x.TechDaten.ErstelltDatum).First();
        // The reference comparison skips the reload when the newest delta already supplies the
        // group's item.
        if (newest.OriginalItem != base.OriginalItem)
        {
            base.OriginalItem = newest.OriginalItem;
            RestoreOriginalValues();
        }

        UpdateState();
    }
}
