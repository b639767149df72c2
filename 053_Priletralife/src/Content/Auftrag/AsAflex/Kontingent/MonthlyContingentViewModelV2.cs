/*
 * Holds one month of an hours contingent for an order and computes how many of those hours can be
 * billed. The constructor stores the order and evaluation year before ReadValues runs, because
 * reading relies on both. ReadValues wraps the month's participants in three view-model arrays and
 * copies contingent figures from the order. CalculateTransferBalance is chained month to month:
 * each month's NextMonthTransferBalance becomes the next month's PreviousMonthTransferBalance
 * before the totals are computed. ApplyAbrechnungValues pushes participant hours and the billable
 * total into a settlement view model. ExcelCell attributes tie properties to cells on the export
 * sheets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DevExpress.Mvvm.Native;
using Raldero.Components.Attributes;
using Raldero.Components.BaseClasses;
using Raldero.Components.Descriptors;
using Raldero.Components.UI;
using Priletra.life.Managers.Kontingente;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class MonthlyContingentViewModelV2 : SingleDataItemViewModel<MonthlyTotalHoursContingentModelV2>,
  ISupportsMonthlyContingent
{
  public MonthlyContingentViewModelV2(
    MonthlyTotalHoursContingentModelV2 originalItem,
    OrderViewModel order,
    EvaluationYearModel evaluationYear,
    AsaAbrechnungViewModel abrechnung = null)
  {
    // Order and EvaluationYear must be assigned before ReadValues, since it reads header data from
    // Order and looks up the per-year contingent by EvaluationYear.
    this.Order = order;
    this.EvaluationYear = evaluationYear;
    this.Abrechnung = abrechnung;
    this.OriginalItem = originalItem;
    // On a null item, ReadValues returns at once, so Month, Year, the participant arrays and all
    // contingent values keep their defaults.
    this.ReadValues(originalItem);
  }

  public int Month
  {
    get => this.GetValue<int>();
    set => this.SetValue<int>(value);
  }

  [ExcelCell("E8", "Monat", "TN-Abrechnungsbogen")]
  public string MonthName => new DateTime(this.Year, this.Month, 1).ToString("MMMM");

  [ExcelCell("F8", "Jahr", "TN-Abrechnungsbogen")]
  public int Year
  {
    get => this.GetValue<int>();
    set => this.SetValue<int>(value);
  }

  [ExcelCell("B7", "Vergabe-Nr.", "TN-Abrechnungsbogen")]
  public string VergabeNr
  {
    get => this.GetValue<string>();
    set => this.SetValue<string>(value);
  }

  [ExcelCell("B8", "Los-Nr.", "TN-Abrechnungsbogen")]
  public string LosNr
  {
    get => this.GetValue<string>();
    set => this.SetValue<string>(value);
  }

  [ExcelCell("B9", "lfd. Nr.", "TN-Abrechnungsbogen")]
  public string LaufendeNr
  {
    get => this.GetValue<string>();
    set => this.SetValue<string>(value);
  }

  [ExcelCell("B10", "Maßnahme-Nr. COSACH", "TN-Abrechnungsbogen")]
  public string Mrf
  {
    get => this.GetValue<string>();
    set => this.SetValue<string>(value);
  }

  [ExcelCell("B11", "Bedarfsträger", "TN-Abrechnungsbogen")]
  public string Debitor
  {
    get => this.GetValue<string>();
    set => this.SetValue<string>(value);
  }

  [ExcelCell("B12", "Kd.Nr. MN-Tr.", "TN-Abrechnungsbogen")]
  public string KdNrMnTr
  {
    get => this.GetValue<string>();
    set => this.SetValue<string>(value);
  }

  public OrderViewModel Order
  {
    get => this.GetValue<OrderViewModel>();
    set => this.SetValue<OrderViewModel>(value);
  }

  public EvaluationYearModel EvaluationYear
  {
    get => this.GetValue<EvaluationYearModel>();
    private set => this.SetValue<EvaluationYearModel>(value);
  }

  public AsaAbrechnungViewModel Abrechnung
  {
    get => this.GetValue<AsaAbrechnungViewModel>();
    set => this.SetValue<AsaAbrechnungViewModel>(value);
  }

  public decimal TotalContingent
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  public decimal MinContingent
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  public decimal MaxContingent
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  /// <summary>
  /// One value feeds two cells on two different sheets.
  /// </summary>
  [ExcelCell("A17",
    "Gesamtstundenkontingent pro Maßnahmejahr für diesen Bedarfsträger (Anzahl laut Losblatt dividiert durch Anzahl Maßnahmejahre)",
    "TN-Abrechnungsbogen")]
  [ExcelCell("M3", "Eingekaufte Stunden im Maßnahmejahr (Jahresstundenkontingent)", "Stundennachweis")]
  public decimal TotalContingentPerYear
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  public decimal MinContingentPerYear
  {
    get => this.GetValue<decimal>();
    private set => this.SetValue<decimal>(value);
  }

  public decimal AsaMinQuotaPercent
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  public decimal MaxContingentPerYear
  {
    get => this.GetValue<decimal>();
    private set => this.SetValue<decimal>(value);
  }

  public decimal AsaMaxQuotaPercent
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  /// <summary>
  /// The order-wide min, max and total come from ContingentDetails, and the per-year figures come
  /// from the entry the order keeps for this EvaluationYear.
  /// </summary>
  private void ApplyContingents()
  {
    this.AsaMinQuotaPercent = this.Order.AsaMinQuotaPercent;
    this.AsaMaxQuotaPercent = this.Order.AsaMaxQuotaPercent;
    this.TotalContingent = this.Order.ContingentDetails.Contingent;
    this.MinContingent = this.Order.ContingentDetails.MinContingent;
    this.MaxContingent = this.Order.ContingentDetails.MaxContingent;
    ContingentDetailViewModel detailViewModel = this.Order.ContingentDetailYears[this.EvaluationYear];
    this.TotalContingentPerYear = detailViewModel.Contingent;
    this.MinContingentPerYear = detailViewModel.MinContingent;
    this.MaxContingentPerYear = detailViewModel.MaxContingent;
  }

  public decimal TotalTnHours
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  public decimal PreviousMonthTransferBalance
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  [ExcelCell("M5",
    "∑ Übertrag nicht abrechenbare Zeiteinheit Vormonat (Im ersten Nachweismonat des zweiten und dritten Maßnahmejahres sind keine Zeiteinheiten als Übertrag einzutragen)",
    "Stundennachweis")]
  public decimal PreviousMonthTransferBalanceDisplayValue
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  public decimal TotalHours
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  [ExcelCell("M7", "davon abrechenbar", "Stundennachweis")]
  public decimal ChargableHours
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  public decimal SufHours
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  public decimal SbbHours
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  public decimal NextMonthTransferBalance
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  public decimal NextMonthTransferBalanceDisplayValue
  {
    get => this.GetValue<decimal>();
    set => this.SetValue<decimal>(value);
  }

  /// <summary>
  /// The previous contingent is cast to this class, so another ISupportsMonthlyContingent
  /// implementation throws InvalidCastException. With no argument, PreviousMonthTransferBalance
  /// keeps its current value, which is 0 on a fresh instance. Each participant in all three groups
  /// is recalculated before CalculateValues sums them.
  /// </summary>
  public void CalculateTransferBalance(ISupportsMonthlyContingent PreviousContingent = null)
  {
    if (PreviousContingent != null)
      this.PreviousMonthTransferBalance = ((MonthlyContingentViewModelV2) PreviousContingent).NextMonthTransferBalance;
    this.Tn.ForEach<TnViewModel>(x => x.Calculate(this.Order.SettleLastTransferBalance, this.OriginalItem.IsLastMonthThisYear));
    this.SbbTn.ForEach<TnViewModel>(x => x.Calculate(this.Order.SettleLastTransferBalance, this.OriginalItem.IsLastMonthThisYear));
    this.SufTn.ForEach<TnViewModel>(x => x.Calculate(this.Order.SettleLastTransferBalance, this.OriginalItem.IsLastMonthThisYear));
    this.CalculateValues();
  }

  /// <summary>
  /// TotalHours is only the Tn group plus the carried balance; Sbb and Suf sums are kept
  /// separately. Example: Tn hours 10.3 and a carried 0.1 give 10.4 total, 10.25 billable and 0.15
  /// carried forward.
  /// </summary>
  internal virtual void CalculateValues()
  {
    this.SetValue<decimal>(this.CalculateTotalTnHours(this.Tn), "TotalTnHours");
    this.SetValue<decimal>(this.CalculateTotalTnHours(this.SbbTn), "SbbHours");
    this.SetValue<decimal>(this.CalculateTotalTnHours(this.SufTn), "SufHours");
    this.SetValue<decimal>(this.CalculateTotalHours(this.TotalTnHours), "TotalHours");
    if (this.Order.RoundTransferBalance)
      this.SetValue<decimal>(Math.Round(this.TotalHours, 2), "TotalHours");
    this.PreviousMonthTransferBalanceDisplayValue = this.Order.RoundTransferBalance
      ? Math.Round(this.PreviousMonthTransferBalance, 2)
      : this.PreviousMonthTransferBalance;
    this.SetValue<decimal>(this.CalculateChargeableHours(this.TotalHours), "ChargableHours");
    // Because billable hours are the total floored to a quarter, this remainder is always at least
    // 0 and below 0.25, even for a negative total. For example, -0.1 floors to -0.25, which leaves
    // 0.15.
    this.SetValue<decimal>(this.TotalHours - this.ChargableHours, "NextMonthTransferBalance");
    this.NextMonthTransferBalanceDisplayValue = this.Order.RoundTransferBalance
      ? Math.Round(this.NextMonthTransferBalance, 2)
      : this.NextMonthTransferBalance;
  }

  /// <summary>
  /// An empty array sums to 0. The method is virtual so derived classes can change how a group is
  /// summed.
  /// </summary>
  internal virtual decimal CalculateTotalTnHours(TnViewModel[] tn)
  {
    return tn.Sum<TnViewModel>(x => x.TotalGroupHours);
  }

  internal decimal CalculateTotalHours(decimal totalTnHours)
  {
    return totalTnHours + this.PreviousMonthTransferBalance;
  }

  internal decimal CalculateChargeableHours(decimal totalHours)
  {
    // Divides into quarter-hour units and drops the fraction. For example, 7.6 / 0.25 = 30.4,
    // which floors to 30, giving 7.5.
    return Math.Floor(totalHours / 0.25M) * 0.25M;
  }

  public TnViewModel[] SbbTn
  {
    get => this.GetValue<TnViewModel[]>();
    set => this.SetValue<TnViewModel[]>(value);
  }

  public TnViewModel[] SufTn
  {
    get => this.GetValue<TnViewModel[]>();
    set => this.SetValue<TnViewModel[]>(value);
  }

  public TnViewModel[] Tn
  {
    get => this.GetValue<TnViewModel[]>();
    set => this.SetValue<TnViewModel[]>(value);
  }

  [ExcelCellRange("B27:H1076", "Tn-Tabelle", "TN-Abrechnungsbogen")]
  [ExcelCellRange("G19:L1068", "Tn-Stundennachweis", "Stundennachweis")]
  public TnViewModel[] VisibleTn
  {
    get => this.GetValue<TnViewModel[]>();
    private set => this.SetValue<TnViewModel[]>(value);
  }

  /// <summary>
  /// Each participant first decides its own visibility from the order's export mode and external
  /// flag. Duplicates are removed afterwards, and the list is sorted by display name.
  /// </summary>
  public void UpdateVisibleTn()
  {
    foreach (TnViewModel tnViewModel in this.Tn)
      tnViewModel.UpdateShowInReport(this.Order.TnExportMode, this.Order.ShowExternalTn);
    // Only groups with a non-null TeilnahmeverlaufId and more than one regular, non-additional
    // entry are thinned. Within such a group, the first entry in Tn order stays visible and every
    // later one is hidden, additional entries included.
    foreach (IEnumerable<TnViewModel> enumerable in 
    this.Tn.GroupBy<TnViewModel, int?>(x => x.TeilnahmeverlaufId).Where<IGrouping<int?, TnViewModel>>(x =>
    {
      int? key = x.Key;
      return key.HasValue && x.Count<TnViewModel>(y => !y.IsAdditionalSozPädEntry) > 1;
    }))
    {
      foreach (TnViewModel tnViewModel in enumerable.Skip<TnViewModel>(1))
        tnViewModel.ShowInReport = false;
    }
    this.VisibleTn = this.Tn.Where<TnViewModel>(x => x.ShowInReport).OrderBy<TnViewModel, string>(x => x.NameDisplayText).ToArray<TnViewModel>();
  }

  /// <summary>
  /// Each call builds new participant arrays from the model, discarding any earlier view models and
  /// their unsaved edits. Every participant gets the item's Version and the order's
  /// AddSbHoursToComments flag.
  /// </summary>
  public override void ReadValues(MonthlyTotalHoursContingentModelV2 Item)
  {
    if (Item == null)
      return;
    this.Month = Item.Month;
    this.Year = Item.Year;
    this.VergabeNr = this.Order.Project.VergabeNr;
    this.LosNr = this.Order.Project.LosNr;
    this.LaufendeNr = this.Order.Project.LfdNr;
    this.Mrf = this.Order.MRF;
    this.Debitor = this.Order.Debitor;
    this.KdNrMnTr = this.Order.Betriebsnummer;
    this.Tn = Item.Tn.Select<TnModel, TnViewModel>(x => new TnViewModel(x, Item.Version, this.Order.AddSbHoursToComments)).ToArray<TnViewModel>();
    this.SbbTn = Item.SbbTn.Select<TnModel, TnViewModel>(x => new TnViewModel(x, Item.Version, this.Order.AddSbHoursToComments)).ToArray<TnViewModel>();
    this.SufTn = Item.SufTn.Select<TnModel, TnViewModel>(x => new TnViewModel(x, Item.Version, this.Order.AddSbHoursToComments)).ToArray<TnViewModel>();
    this.ApplyContingents();
  }

  /// <summary>
  /// Each Tn view model writes back into the model it was built from.
  /// </summary>
  public override void WriteValues(MonthlyTotalHoursContingentModelV2 Item)
  {
    foreach (TnViewModel tnViewModel in this.Tn)
      tnViewModel.WriteValues(tnViewModel.OriginalItem);
  }

  /// <summary>
  /// Abrechnung must be set, since the constructor defaults it to null. The method returns true
  /// when any settlement participant reports changes or when SufHours had to be updated.
  /// </summary>
  public bool ApplyAbrechnungValues()
  {
    if (this.Abrechnung.Tn == null)
      return false;
    bool flag = false;
    foreach (AsaAbrechnungTnViewModel tn in this.Abrechnung.Tn)
    {
      // A participant matches when it has a TeilnahmeverlaufId, its AbrechnungTnIds contain the
      // settlement entry's Id, and its TeilnahmeverlaufId equals the entry's TnvId.
      TnViewModel[] array = this.Tn.Where<TnViewModel>(x =>
      {
        int? teilnahmeverlaufId = x.TeilnahmeverlaufId;
        if (teilnahmeverlaufId.HasValue && x.AbrechnungTnIds != null && ((IEnumerable<Guid>) x.AbrechnungTnIds).Contains<Guid>(tn.Id))
        {
          teilnahmeverlaufId = x.TeilnahmeverlaufId;
          int? tnvId = tn.TnvId;
          int valueOrDefault1 = teilnahmeverlaufId.GetValueOrDefault();
          int valueOrDefault2 = tnvId.GetValueOrDefault();
          return valueOrDefault1 == valueOrDefault2 && teilnahmeverlaufId.HasValue == tnvId.HasValue;
        }
        return false;
      }).ToArray<TnViewModel>();
      // SingleOrDefault throws InvalidOperationException if more than one regular or more than one
      // additional entry matches the same settlement participant.
      TnViewModel tnViewModel1 = array.SingleOrDefault<TnViewModel>(x => !x.IsAdditionalSozPädEntry);
      TnViewModel tnViewModel2 = array.SingleOrDefault<TnViewModel>(x => x.IsAdditionalSozPädEntry);
      if (tnViewModel1 != null)
      {
        tn.Bemerkung = tnViewModel1.Comment;
        decimal hours = tnViewModel1.Hours;
        // Hours is passed by ref through a local copy, so the adjusted value lands in the local
        // variable and is stored in SbbHours without reassigning tnViewModel1.Hours.
        tnViewModel1.QuarterRoundDown(ref hours);
        tn.SbbHours = new decimal?(hours);
        tn.SbbAbHours = new decimal?(tnViewModel1.AusbildungsbegleitungHours);
        tn.SbbAbAgHours = new decimal?(tnViewModel1.AusbildungsbegleitungAgKontaktHours);
        tn.SbbSozPädHours = new decimal?(tnViewModel1.SozPädHours);
        tn.SbbSozPädAgHours = new decimal?(tnViewModel1.SozPädAgKontaktHours);
        // Per-participant SUF hours are zeroed here, because the month's billable total is placed
        // on the settlement as a whole further below.
        tn.SufHours = new decimal?(0M);
        if (tnViewModel2 != null)
        {
          // The additional SozPäd entry's hours are added to the regular entry's values. Both
          // nullables were just set, so the sums are never null.
          tn.SbbSozPädHours += tnViewModel2.SozPädHours;
          tn.SbbSozPädAgHours += tnViewModel2.SozPädAgKontaktHours;
        }
        // Settlement participants with no regular match stay untouched and do not affect the
        // result.
        if (tn.HasChanges)
          flag = true;
      }
    }
    decimal? sufHours = this.Abrechnung.SufHours;
    decimal chargableHours = this.ChargableHours;
    // A null SufHours counts as different, so it is replaced with the current billable hours.
    if (!(sufHours.GetValueOrDefault() == chargableHours && sufHours.HasValue))
    {
      this.Abrechnung.SufHours = new decimal?(this.ChargableHours);
      flag = true;
    }
    return flag;
  }
}
