/*
 * Wraps one month of a contingent model for an order and evaluation year. It copies header data
 * from the order's project and builds SbB and SuF child view models from the stored item.
 * CalculateTransferBalance carries the previous month's balances and remainders forward and then
 * recalculates both children. ApplyAbrechnungValues pushes the per-participant hours and the
 * chargeable SuF hours into the linked Abrechnung.
 */
using Raldero.Components.Attributes;
using Raldero.Components.Attributes.Aspects;
using Raldero.Components.BaseClasses;
using Priletra.life.Managers;
using Priletra.life.Resources;
using System.Windows;
using System.Windows.Forms;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class MonthlyTotalHoursContingentViewModel : SingleDataItemViewModel<MonthlyTotalHoursContingentModel>, ISupportsMonthlyContingent
{
    public MonthlyTotalHoursContingentViewModel(MonthlyTotalHoursContingentModel originalItem, OrderViewModel order, EvaluationYearModel evaluationYear, AsaAbrechnungViewModel? abrechnung = null)
    {
        // These are assigned before ReadValues because it reads Order.Project, MRF and Debitor,
        // and ApplyContingents indexes Order.ContingentDetailYears with EvaluationYear.
        Order = order;
        EvaluationYear = evaluationYear;
        Abrechnung = abrechnung;
        base.OriginalItem = originalItem;

        ReadValues(originalItem);
    }

    public int Month { get => GetValue<int>(nameof(Month)); set => SetValue(value); }

    /// <summary>
    /// The target cell depends on the export version: F5 up to version 1, E6 for version 2, E8 from
    /// version 3; Year moves the same way to I5, H6 and F8.
    /// </summary>
    [ExcelCell("F5", "Monat", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]

    [ExcelCell("E6", "Monat", "TN-bezogene Stunden_und_SbB", VersionFrom = 2, VersionTo = 2)]

    [ExcelCell("E8", "Monat", "TN-bezogene Stunden_und_SbB", VersionFrom = 3)]
    public string MonthName { get => new DateTime(Year, Month, 1).ToString("MMMM"); }

    [ExcelCell("I5", "Jahr", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]

    [ExcelCell("H6", "Jahr", "TN-bezogene Stunden_und_SbB", VersionFrom = 2, VersionTo = 2)]

    [ExcelCell("F8", "Jahr", "TN-bezogene Stunden_und_SbB", VersionFrom = 3)]
    public int Year { get => GetValue<int>(nameof(Year)); set => SetValue(value); }

    [ExcelCell("B7", "Vergabe-Nr.", "TN-bezogene Stunden_und_SbB")]
    public string? VergabeNr { get => GetValue<string?>(nameof(VergabeNr)); set => SetValue(value); }

    [ExcelCell("B8", "Los-Nr.", "TN-bezogene Stunden_und_SbB")]
    public string? LosNr { get => GetValue<string?>(nameof(LosNr)); set => SetValue(value); }

    [ExcelCell("B9", "lfd. Nr.", "TN-bezogene Stunden_und_SbB")]
    public string? LaufendeNr { get => GetValue<string?>(nameof(LaufendeNr)); set => SetValue(value); }

    [ExcelCell("B10", "Maßnahme-Nr. COSACH", "TN-bezogene Stunden_und_SbB")]
    public string? Mrf { get => GetValue<string?>(nameof(Mrf)); set => SetValue(value); }

    [ExcelCell("B11", "Bedarfsträger", "TN-bezogene Stunden_und_SbB")]
    public string? Debitor { get => GetValue<string?>(nameof(Debitor)); set => SetValue(value); }

    /// <summary>
    /// Gets the Order containing the contingent rules.
    /// </summary>
    public OrderViewModel Order { get => GetValue<OrderViewModel>(nameof(Order)); set => SetValue(value); }

    /// <summary>
    /// Gets the Evaluation year of the monthly contingent.
    /// </summary>
    public EvaluationYearModel EvaluationYear { get => GetValue<EvaluationYearModel>(nameof(EvaluationYear)); private set => SetValue(value); }

    public AsaAbrechnungViewModel? Abrechnung { get => GetValue<AsaAbrechnungViewModel?>(nameof(Abrechnung)); set => SetValue(value); }

    /// <summary>
    /// These three are order-wide totals from ContingentDetails and carry no cell; only the
    /// per-year values below are exported.
    /// </summary>
    public decimal TotalContingent { get => GetValue<decimal>(nameof(TotalContingent)); set => SetValue(value); }
    public decimal MinContingent { get => GetValue<decimal>(nameof(MinContingent)); set => SetValue(value); }
    public decimal MaxContingent { get => GetValue<decimal>(nameof(MaxContingent)); set => SetValue(value); }

    /// <summary>
    /// Version 1 puts the per-year row in row 18, later versions in row 17, and the min and max
    /// formulas point at A18 or A17 to match.
    /// </summary>
    [ExcelCell("A18", "Gesamtstundenkontingent pro Maßnahmejahr für diesen Bedarfsträger (Anzahl laut Losblatt dividiert durch Anzahl Maßnahmejahre)", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]

    [ExcelCell("A17", "Gesamtstundenkontingent pro Maßnahmejahr für diesen Bedarfsträger (Anzahl laut Losblatt dividiert durch Anzahl Maßnahmejahre)", "TN-bezogene Stunden_und_SbB", VersionFrom = 2)]
    public decimal TotalContingentPerYear { get => GetValue<decimal>(nameof(TotalContingentPerYear)); set => SetValue(value); }

    /// <summary>
    /// AUFRUNDEN is the German-locale Excel ROUNDUP with comma decimals: a per-year total of 143
    /// gives 100.1, written as 101.
    /// </summary>
    [ExcelCell("C18", "Mindeststundenkontingent pro Maßnahmejahr für diesen Bedarfsträger (auf volle Dezimalstelle aufgerundet)", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]

    [ExcelCell("C17", "Mindeststundenkontingent pro Maßnahmejahr für diesen Bedarfsträger (auf volle Dezimalstelle aufgerundet)", "TN-bezogene Stunden_und_SbB", VersionFrom = 2)]

    [ExcelCellFormula("AUFRUNDEN(A18*0,7;0)", true, nameof(TotalContingentPerYear), VersionTo = 1)]

    [ExcelCellFormula("AUFRUNDEN(A17*0,7;0)", true, nameof(TotalContingentPerYear), VersionFrom = 2)]
    public decimal MinContingentPerYear { get => GetValue<decimal>(nameof(MinContingentPerYear)); private set => SetValue(value); }

    [ExcelCell("D18", "Mindeststundenkontingent pro Maßnahmejahr für diesen Bedarfsträger in Prozent.", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]

    [ExcelCell("D17", "Mindeststundenkontingent pro Maßnahmejahr für diesen Bedarfsträger in Prozent.", "TN-bezogene Stunden_und_SbB", VersionFrom = 2)]
    public decimal AsaMinQuotaPercent { get => GetValue<decimal>(nameof(AsaMinQuotaPercent)); set => SetValue(value); }

    /// <summary>
    /// Same as the minimum with factor 1.2: a total of 143 gives 171.6, written as 172.
    /// </summary>
    [ExcelCell("E18", "Maximales Gesamtstundenkontingent pro Maßnahmejahr für diesen Bedarfsträger (auf volle Dezimalstelle aufgerundet)", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]

    [ExcelCell("E17", "Maximales Gesamtstundenkontingent pro Maßnahmejahr für diesen Bedarfsträger (auf volle Dezimalstelle aufgerundet)", "TN-bezogene Stunden_und_SbB", VersionFrom = 2)]

    [ExcelCellFormula("AUFRUNDEN(A18*1,2;0)", true, nameof(TotalContingentPerYear), VersionTo = 1)]

    [ExcelCellFormula("AUFRUNDEN(A17*1,2;0)", true, nameof(TotalContingentPerYear), VersionFrom = 2)]
    public decimal MaxContingentPerYear { get => GetValue<decimal>(nameof(MaxContingentPerYear)); private set => SetValue(value); }

    [ExcelCell("F18", "Maximale Gesamtstundenkontingent pro Maßnahmejahr für diesen Bedarfsträger in Prozent.", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]

    [ExcelCell("F17", "Maximale Gesamtstundenkontingent pro Maßnahmejahr für diesen Bedarfsträger in Prozent.", "TN-bezogene Stunden_und_SbB", VersionFrom = 2)]
    public decimal AsaMaxQuotaPercent { get => GetValue<decimal>(nameof(AsaMaxQuotaPercent)); set => SetValue(value); }

    /// <summary>
    /// SbB and SuF must already exist, since both receive the order-wide details and this year's
    /// row; ReadValues therefore calls this last.
    /// </summary>
    void ApplyContingents()
    {
        AsaMinQuotaPercent = Order.AsaMinQuotaPercent;
        AsaMaxQuotaPercent = Order.AsaMaxQuotaPercent;
        TotalContingent = Order.ContingentDetails.Contingent;
        MinContingent = Order.ContingentDetails.MinContingent;
        MaxContingent = Order.ContingentDetails.MaxContingent;
        var perYearContingent = Order.ContingentDetailYears[EvaluationYear];

        TotalContingentPerYear = perYearContingent.Contingent;
        MinContingentPerYear = perYearContingent.MinContingent;
        MaxContingentPerYear = perYearContingent.MaxContingent;

        SbB.CalculateContingents(Order.ContingentDetails, perYearContingent);
        SuF.CalculateContingents(Order.ContingentDetails, perYearContingent);
    }

    /// <summary>
    /// Null skips the carry-over, so only the recalculation runs; any other argument must be a
    /// MonthlyTotalHoursContingentViewModel or the cast throws InvalidCastException.
    /// </summary>
    public void CalculateTransferBalance(ISupportsMonthlyContingent? PreviousContingent = null)
    {
        if (PreviousContingent != null)
        {
            var prevContingent = (MonthlyTotalHoursContingentViewModel)PreviousContingent;

            foreach (var Tn in SbB.Tn)
            {
                // Matching needs the same non-null TeilnahmeverlaufId and the same
                // IsAdditionalSozPädEntry flag, so regular and additional SozPäd entries carry
                // separate balances, and entries with a null id never receive carry-over.
                var prevTn = prevContingent.SbB.Tn.Where(x => x.TeilnahmeverlaufId != null && x.TeilnahmeverlaufId == Tn.TeilnahmeverlaufId && x.IsAdditionalSozPädEntry == Tn.IsAdditionalSozPädEntry).ToArray();
                if (prevTn.Any())
                {
                    // With several matches each pass overwrites the last, so the final match's
                    // values remain.
                    foreach (var item in prevTn)
                    {
                        Tn.PreviousSufHoursTransferBalance = item.NextSufHoursTransferBalance;
                        Tn.PreviousSbbHoursTransferBalance = item.NextSbbHoursTransferBalance;
                        Tn.PrevIntersectedHoursRemainder = item.IntersectedHoursRemainder;
                        Tn.PrevIntersectedAgContactHoursRemainder = item.IntersectedAgContactHoursRemainder;
                        Tn.PrevEducationSupportHoursRemainder = item.EducationSupportHoursRemainder;
                        Tn.PrevEducationSupportAgContactHoursRemainder = item.EducationSupportAgContactHoursRemainder;
                        Tn.PrevSocialEducationHoursRemainder = item.SocialEducationHoursRemainder;
                        Tn.PrevSocialEducationAgContactHoursRemainder = item.SocialEducationAgContactHoursRemainder;
                    }
                }
            }

            SuF.PreviousMonthTransferBalance = prevContingent.SuF.NextMonthTransferBalance;
        }

        // This runs after the carry-over so both calculations see last month's balances; SbB also
        // gets the order's settle setting and whether this is the last month of the year.
        SbB.CalculateValues(Order.SettleLastTransferBalance, base.OriginalItem.IsLastMonthThisYear);
        SuF.CalculateValues();
    }

    public SbbViewModel SbB { get => GetValue<SbbViewModel>(nameof(SbB)); set => SetValue(value); }
    public SufViewModel SuF { get => GetValue<SufViewModel>(nameof(SuF)); set => SetValue(value); }

    public void UpdateVisibleTn()
    {
        // SuF mirrors SbB.VisibleTn, so SbB must be updated first.
        SbB.UpdateVisibleTn(Order.TnExportMode, Order.ShowExternalTn);
        SuF.UpdateVisibleTn(SbB.VisibleTn);
    }

    public override void ReadValues(MonthlyTotalHoursContingentModel Item)
    {
        // A null item leaves every property unset, including SbB and SuF.
        if (Item == null)
            return;

        Month = Item.Month;
        Year = Item.Year;
        VergabeNr = Order.Project.VergabeNr;
        LosNr = Order.Project.LosNr;
        LaufendeNr = Order.Project.LfdNr;
        Mrf = Order.MRF;
        Debitor = Order.Debitor;
        // SbB gets the item's Version and the order's rounding setting for SuF hours; SuF gets
        // this view model itself.
        SbB = new SbbViewModel(Item.SbB, Item.Version, Order.AsaSbbTnRoundSufHours);
        SuF = new SufViewModel(Item.SuF, this);

        ApplyContingents();
    }

    public override void WriteValues(MonthlyTotalHoursContingentModel Item)
    {
        // Only SbB and SuF are saved; header fields and contingents are read from Order again on
        // each ReadValues.
        SbB.WriteValues(Item.SbB);
        SuF.WriteValues(Item.SuF);
    }

    /// <summary>
    /// Applies the SbB and SuF hours of the matching Teilnehmende to the Abrechnung.
    /// </summary>
    /// <returns>True if the Abrechnung has changes, otherwise false.</returns>
    public bool ApplyAbrechnungValues()
    {
        // Without Abrechnung participants nothing is applied and false is returned.
        if (Abrechnung.Tn == null)
            return false;

        bool hasChanges = false;
        List<SufTnViewModel> sufTns = new List<SufTnViewModel>(Abrechnung.Tn.Length);

        foreach (var tn in Abrechnung.Tn)
        {
            // An entry matches when its TeilnahmeverlaufId equals TnvId and its AbrechnungTnIds
            // contain the participant's Id; SingleOrDefault throws InvalidOperationException if
            // two entries match.
            var sufTn = SuF.Tn.SingleOrDefault(x => x.TeilnahmeverlaufId != null && x.AbrechnungTnIds != null && x.AbrechnungTnIds.Contains(tn.Id) && x.TeilnahmeverlaufId == tn.TnvId);
            if (sufTn != null)
                sufTns.Add(sufTn);

            var sbbTns = SbB.Tn.Where(x => x.TeilnahmeverlaufId != null && x.AbrechnungTnIds != null && x.AbrechnungTnIds.Contains(tn.Id) && x.TeilnahmeverlaufId == tn.TnvId).ToArray();
            // One participant may have one regular and one additional SozPäd SbB entry; each
            // lookup allows at most one.
            var sbbTn = sbbTns.SingleOrDefault(x => x.IsAdditionalSozPädEntry == false);
            var sbbAddTn = sbbTns.SingleOrDefault(x => x.IsAdditionalSozPädEntry == true);

            // Hours are applied only when a regular entry exists; an additional entry alone is
            // ignored.
            if (sbbTn != null)
            {
                tn.Bemerkung = sbbTn.Comment;
                tn.SbbHours = sbbTn.SbbHours;
                tn.SbbAbHours = sbbTn.EducationSupportHours;
                tn.SbbAbAgHours = sbbTn.EducationSupportAgContactHours;
                tn.SbbSozPädHours = sbbTn.SocialEducationHours;
                tn.SbbSozPädAgHours = sbbTn.SocialEducationAgContactHours;
                tn.SufHours = sbbTn.SufHours;

                if (sbbAddTn != null)
                {
                    // Additional SozPäd hours add to the regular ones: 4 regular plus 1.5
                    // additional gives 5.5.
                    tn.SbbSozPädHours += sbbAddTn.SocialEducationHours;
                    tn.SbbSozPädAgHours += sbbAddTn.SocialEducationAgContactHours;
                }

                if (tn.HasChanges)
                    hasChanges = true;
            }
        }

        // Chargeable SuF hours come from the matched SuF entries in three steps, and the
        // Abrechnung changes only when the result differs.
        var totalTnHours = SuF.CalculateTotalTnHours(sufTns);
        var totalHours = SuF.CalculateTotalHours(totalTnHours);
        var sufHours = SuF.CalculateChargeableHours(totalHours);
        if (Abrechnung.SufHours != sufHours)
        {
            Abrechnung.SufHours = sufHours;
            hasChanges = true;
        }

        return hasChanges;
    }
}
