/*
 * Contingent view model for ASA Flex person services. The product lists set IsSbb or IsSuf and the
 * Unit when they create it. EMAW status follows from whether an initial event id exists. The Kalk
 * variants drop to null for checked, rejected and canceled states, so those contingents contribute
 * nothing to calculated amounts. Auto values follow the Unit, hours or UE. StartDate and EndDate
 * write into Zeitraum and regenerate the display name. GesamtDauerAutoIst and GesamtDauerAutoDiff
 * are stored values that the group fills in CalculateSollIst.
 */
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.Content.Auftrag.AsA;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class AsaFlexTnKontingentViewModel
    : AsaFlexLeistungPersonViewModel
{
    /// <summary>
    /// Passes null item and settings to the base; while OriginalItem is null, the StartDate and
    /// EndDate setters ignore writes.
    /// </summary>
    public AsaFlexTnKontingentViewModel()
        : this(null!, null!)
    {
    }

    public AsaFlexTnKontingentViewModel(Leistungen OrignialItem, LeistungParameters Settings)
        : base(OrignialItem, Settings)
    {
    }

    public override bool IsSbb { get; set; }

    public override bool IsSuf { get; set; }

    /// <summary>
    /// True for items created without a product flag, as the UB list does.
    /// </summary>
    public bool IsUb => !IsSbb && !IsSuf;

    #region EMAW (verhindern, dass manuell angelegte kontingente verändert werden können)
    /// <summary>
    /// An item counts as EMAW exactly when it carries an initial event id.
    /// </summary>
    public override bool IsEmaw => EreignisIdInitial is not null;

    public override bool IsNotEmaw => !IsEmaw;
    #endregion

    public override AsaTimeUnitViewModel Unit
    {
        get => GetValue<AsaTimeUnitViewModel>();
        internal set => SetValue(value);
    }

    #region Kontingent Properties (Stundensatz, Produktunabhänige Kontingentzeiten)
    internal InitialSaveAction InitialSaveAction { get; set; }

    public decimal KontingentStunden
        => (decimal)GesamtDauerStundenSoll.GetValueOrDefault();

    /// <summary>
    /// Null for Checked, Rejection, PartlyRejection and all three cancellation states; any other
    /// state, including null, gives the plain value. Example: State New with 12.5 target hours
    /// gives 12.5, and Rejection gives null.
    /// </summary>
    public decimal? KontingentStundenKalk
        => State switch
        {
            ContingentState.Checked or
            ContingentState.Rejection or
            ContingentState.PartlyRejection or
            ContingentState.Cancellation or
            ContingentState.CancellationByDefault or
            ContingentState.CancellationByContractor
                => null,
            _ => KontingentStunden,
        };

    public decimal KontingentUe
        => (decimal)GesamtDauerUESoll.GetValueOrDefault();

    public decimal? KontingentUeKalk
        => State switch
        {
            ContingentState.Checked or
            ContingentState.Rejection or
            ContingentState.PartlyRejection or
            ContingentState.Cancellation or
            ContingentState.CancellationByDefault or
            ContingentState.CancellationByContractor
                => null,
            _ => KontingentUe,
        };

    /// <summary>
    /// Uses target hours when the unit resolves to Std and target UE otherwise; a missing value
    /// counts as 0.
    /// </summary>
    public decimal KontingentAuto
     => (decimal)(Unit.Resolved is AsaTimeUnit.Std ? GesamtDauerStundenSoll : GesamtDauerUESoll).GetValueOrDefault();

    public decimal? KontingentAutoKalk
=> State switch
{
    ContingentState.Checked or
    ContingentState.Rejection or
    ContingentState.PartlyRejection or
    ContingentState.Cancellation or
    ContingentState.CancellationByDefault or
    ContingentState.CancellationByContractor
        => null,
    _ => KontingentAuto,
};
    #endregion

    /// <summary>
    /// Die nach Stunden kalkulierte Menge, als Dauer in der Auto-Mengeneinheit.
    /// </summary>
    public double? GesamtDauerAuto
        => GesamtDauerMinutenSoll / Unit.Minutes;

    /// <summary>
    /// Exposes the actual value computed by the group, converted to double; it stays null until
    /// that calculation has run.
    /// </summary>
    public override double? DauerAuto => GesamtDauerAutoIst is not null ? (double)GesamtDauerAutoIst : null;

    /// <summary>
    /// Follows KontingentAutoKalk, so closed states yield null here as well.
    /// </summary>
    internal override double? GetGesamtDauerAutoKalk()
        => KontingentAutoKalk is not null ? (double)KontingentAutoKalk : null;

    public decimal? GesamtDauerAutoIst
    {
        get => GetValue<decimal?>();
        set => SetValue(value);
    }

    public decimal? GesamtDauerAutoDiff
    {
        get => GetValue<decimal?>();
        set => SetValue(value);
    }

    #region Kontingent Start/Endzeit
    /// <summary>
    /// After writing Zeitraum it raises the change and then rebuilds Bezeichnung from the new
    /// period.
    /// </summary>
    public DateTime? StartDate
    {
        get => Zeitraum.Von;
        set
        {
            if (OriginalItem is null)
            {
                return;
            }

            Zeitraum.Von = value;
            RaisePropertyChanged();

            OnTimeSpanChanged();
        }
    }

    public DateTime? EndDate
    {
        get => Zeitraum.Bis;
        set
        {
            if (OriginalItem is null)
            {
                return;
            }

            Zeitraum.Bis = value;
            RaisePropertyChanged();

            OnTimeSpanChanged();
        }
    }

    private void OnTimeSpanChanged()
    {
        GenerateDisplayName();
    }

    /// <summary>
    /// Read-only items keep their existing name. An unbounded period gets the fixed name
    /// "Kontingent", and any other period is named by AsaHelper.
    /// </summary>
    internal void GenerateDisplayName()
    {
        if (IsReadOnly)
        {
            return;
        }

        var zr = Zeitraum;
        if (!zr.IsInfinityTimespan)
        {
            Bezeichnung = AsaHelper.GenerateTnContingentName(zr);
        }
        else
        {
            Bezeichnung = "Kontingent";
        }
    }
    #endregion
}
