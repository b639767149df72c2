/*
 * Base for SuF contingent view models inside a monthly hours contingent: it holds contingent
 * limits, quota percentages and a monthly balance chain in which participant hours plus the
 * previous month's carry-over are billed in whole quarter hours and the rest is carried to the
 * next month. Derived classes provide storage for the abstract hour, balance and Tn properties.
 * ReadValues loads the stored balances and wraps each participant model, CalculateValues rebuilds
 * the chain using the rounding option of the parent's Order, and WriteValues copies back only
 * changed values before each participant writes its own item.
 */
using Raldero.Components.BaseClasses;
using Priletra.life.Managers.Kontingente;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public abstract class SufContingentViewModelBase(SufModelBase OriginalItem, MonthlyTotalHoursContingentViewModel parent)
    : SingleDataItemViewModel<SufModelBase>(OriginalItem)
{
    #region Members
    /// <summary>
    /// Used here only to read Order.RoundTransferBalance.
    /// </summary>
    private readonly MonthlyTotalHoursContingentViewModel Parent = parent;
    /// <summary>
    /// Both percentages are set from the overall details in CalculateContingents and are not read
    /// in this class.
    /// </summary>
    internal decimal AsaMinQuotaPercent;
    internal decimal AsaMaxQuotaPercent;
    #endregion

    #region Swo

    public decimal TotalContingent
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal MinContingent
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal MaxContingent
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public abstract decimal ContingentPerYear { get; set; }

    public decimal MinContingentPerYear
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal MaxContingentPerYear
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public abstract decimal TotalTnHours { get; set; }

    public abstract decimal PreviousMonthTransferBalance { get; set; }

    public abstract decimal PreviousMonthTransferBalanceDisplayValue { get; set; }

    public abstract decimal TotalHours { get; set; }

    public abstract decimal ChargableHours { get; set; }

    public abstract decimal NextMonthTransferBalance { get; set; }

    public abstract decimal NextMonthTransferBalanceDisplayValue { get; set; }


    #endregion


    #region Tn

    public abstract IEnumerable<SufTnViewModel> Tn { get; set; }
    #endregion

    #region Calculation

    /// <summary>
    /// Each step reads the value written by the one before, so the order must stay. Example:
    /// participant hours 10.4 and previous balance 1.3 give TotalHours 11.7, chargeable floor(46.8)
    /// = 46 quarters = 11.5, next balance 0.2.
    /// </summary>
    internal virtual void CalculateValues()
    {
        SetValue(CalculateTotalTnHours(Tn), nameof(TotalTnHours));
        SetValue(CalculateTotalHours(TotalTnHours), nameof(TotalHours));

        // Rounding happens before billing, so chargeable hours and the carry-over come from the
        // rounded total, e.g. 11.7049 becomes 11.70. The stored previous balance itself stays
        // unrounded; only its display value is rounded.
        if (Parent.Order.RoundTransferBalance)
            SetValue(Math.Round(TotalHours, 2), nameof(TotalHours));
        
        PreviousMonthTransferBalanceDisplayValue = Parent.Order.RoundTransferBalance ? Math.Round(PreviousMonthTransferBalance, 2) : PreviousMonthTransferBalance;
        SetValue(CalculateChargeableHours(TotalHours), nameof(ChargableHours));
        SetValue(TotalHours - ChargableHours, nameof(NextMonthTransferBalance));
        NextMonthTransferBalanceDisplayValue = Parent.Order.RoundTransferBalance ? Math.Round(NextMonthTransferBalance, 2) : NextMonthTransferBalance;
    }

    /// <summary>
    /// Virtual, so derived classes may sum participant hours differently.
    /// </summary>
    internal virtual decimal CalculateTotalTnHours(IEnumerable<SufTnViewModel> tn) => tn.Sum(x => x.TotalHours);
    internal decimal CalculateTotalHours(decimal totalTnHours) => totalTnHours + PreviousMonthTransferBalance;
    /// <summary>
    /// Rounds down to a multiple of 0.25. Negative totals round away from zero: -0.1 gives
    /// floor(-0.4) = -1, so -0.25 is charged and 0.15 is carried.
    /// </summary>
    internal decimal CalculateChargeableHours(decimal totalHours) => Math.Floor(totalHours / 0.25M) * 0.25M;
    #endregion

    #region Calculations
    internal void CalculateContingents(ContingentDetailViewModel contingentDetails, ContingentDetailViewModel contingentPerYearDetails)
    {
        AsaMinQuotaPercent = contingentDetails.MinQuotaPercent;
        AsaMaxQuotaPercent = contingentDetails.MaxQuotaPercent;
        TotalContingent = contingentDetails.ContingentSuf;
        MinContingent = contingentDetails.MinContingentSuf;
        MaxContingent = contingentDetails.MaxContingentSuf;
        ContingentPerYear = contingentPerYearDetails.ContingentSuf;
        MinContingentPerYear = contingentPerYearDetails.MinContingentSuf;
        MaxContingentPerYear = contingentPerYearDetails.MaxContingentSuf;
    }
    #endregion

    #region HelperMethods
    /// <summary>
    /// TotalTnHours and TotalHours are not loaded; they exist only after CalculateValues. A null
    /// item changes nothing, and a null participant list becomes empty.
    /// </summary>
    public override void ReadValues(SufModelBase Item)
    {
        if (Item == null) return;

        SetValue(Item.PreviousMonthTransferBalance, nameof(PreviousMonthTransferBalance));
        SetValue(Item.PreviousMonthTransferBalanceDisplayValue, nameof(PreviousMonthTransferBalanceDisplayValue));
        SetValue(Item.ChargableHours, nameof(ChargableHours));
        SetValue(Item.NextMonthTransferBalance, nameof(NextMonthTransferBalance));
        SetValue(Item.NextMonthTransferBalanceDisplayValue, nameof(NextMonthTransferBalanceDisplayValue));

        if (Item.Tn == null)
            Tn = new List<SufTnViewModel>();
        else
            Tn = new List<SufTnViewModel>(Item.Tn.Select(x => new SufTnViewModel(x)));
    }

    /// <summary>
    /// Item must not be null. Each balance is assigned only when its value differs; total hours are
    /// not written back.
    /// </summary>
    public override void WriteValues(SufModelBase Item)
    {
        if (!Equals(PreviousMonthTransferBalance, Item.PreviousMonthTransferBalance))
        {
            Item.PreviousMonthTransferBalance = PreviousMonthTransferBalance;
        }
        if (!Equals(PreviousMonthTransferBalanceDisplayValue, Item.PreviousMonthTransferBalanceDisplayValue))
        {
            Item.PreviousMonthTransferBalanceDisplayValue = PreviousMonthTransferBalanceDisplayValue;
        }
        if (!Equals(ChargableHours, Item.ChargableHours))
        {
            Item.ChargableHours = ChargableHours;
        }
        if (!Equals(NextMonthTransferBalance, Item.NextMonthTransferBalance))
        {
            Item.NextMonthTransferBalance = NextMonthTransferBalance;
        }
        if (!Equals(NextMonthTransferBalanceDisplayValue, Item.NextMonthTransferBalanceDisplayValue))
        {
            Item.NextMonthTransferBalanceDisplayValue = NextMonthTransferBalanceDisplayValue;
        }

        foreach (var tn in Tn)
            tn.WriteValues(tn.OriginalItem);
    }
    #endregion
}
