/*
 * Holds one SbB contingent block: it wraps an SbbModel, builds one SbbTnViewModel per participant
 * entry and exposes contingent limits and hour totals for the report sheet. CalculateContingents
 * copies the overall and per-year limits from two detail view models, CalculateValues lets every
 * participant recalculate and then sums their hours, and UpdateVisibleTn decides which rows reach
 * the exported table. The constructor sets Version and RoundSufHours before calling ReadValues,
 * because every participant view model is built from both. WriteValues sends only participant
 * changes back, each into its own original item.
 */
using DevExpress.Mvvm.Native;
using Raldero.Components.Attributes;
using Raldero.Components.BaseClasses;
using Raldero.Types.Enums;
using Priletra.life.Types.Enums;
using Priletra.life.Managers.Kontingente;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class SbbViewModel : SingleDataItemViewModel<SbbModel>
{
    private TemplateVersion Version;
    private bool RoundSufHours;

    public SbbViewModel(SbbModel item, TemplateVersion version, bool roundSufHours)
    {
        Version = version;
        RoundSufHours = roundSufHours;
        OriginalItem = item;
        ReadValues(item);
    }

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

    /// <summary>
    /// The cell moves with the template version: N7 up to version 1, L7 from version 2 on; the
    /// value is filled by CalculateContingents from the per-year details.
    /// </summary>
    [ExcelCell("N7", "Stundenkontingent Stabilisierung der betrieblichen Berufsausbildung pro Maßnahmejahr", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]
    [ExcelCell("L7", "Stundenkontingent Stabilisierung der betrieblichen Berufsausbildung pro Maßnahmejahr", "TN-bezogene Stunden_und_SbB", VersionFrom = 2)]
    public decimal ContingentPerYear
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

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

    /// <summary>
    /// Written only by CalculateValues. In the sheet it is a sum over the participant table, column
    /// H rows 27 to 526 up to version 1 and column F rows 27 to 725 in version 2; both attributes
    /// end at version 2, so later versions map it to no cell.
    /// </summary>
    [ExcelCell("N8", "∑ Stabilisierung der betrieblichen Berufsausbildung nach Tabelle (Spalte H)", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]
    [ExcelCell("L8", "∑ Stabilisierung der betrieblichen Berufsausbildung nach Tabelle (Spalte F)", "TN-bezogene Stunden_und_SbB", VersionFrom = 2, VersionTo = 2)]
    [ExcelCellFormula("SUMME(H27:H526)", "Tn", VersionTo = 1)]
    [ExcelCellFormula("SUMME(F27:F725)", "Tn", VersionFrom = 2, VersionTo = 2)]
    public decimal TotalTnHours
    {
        get => GetValue<decimal>();
        private set => SetValue(value);
    }

    /// <summary>
    /// Mapped only up to version 1 and always equal to TotalAusbTnHours plus TotalSozpädTnHours,
    /// matching the N10+N11 formula.
    /// </summary>
    [ExcelCell("N9", "∑ Stabilisierung der betrieblichen Berufsausbildung nach Stunden der Ausbildungsbegleiter und Sozialpädagoge/in", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]
    [ExcelCellFormula("N10+N11", "TotalAusbTnHours", "TotalSozpädTnHours", VersionTo = 1)]
    public decimal TotalSozAusbTnHours
    {
        get => GetValue<decimal>();
        private set => SetValue(value);
    }

    [ExcelCell("N10", "∑ Ausbildungsbegleitung (Tabelle - Spalte I)", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]
    [ExcelCellFormula("SUMME(I27:I526)", "Tn", VersionTo = 1)]
    public decimal TotalAusbTnHours
    {
        get => GetValue<decimal>();
        private set => SetValue(value);
    }

    [ExcelCell("N11", "∑ Sozialpädagoge/in (Tabelle - Spalte K)", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]
    [ExcelCellFormula("SUMME(K27:K526)", "Tn", VersionTo = 1)]
    public decimal TotalSozpädTnHours
    {
        get => GetValue<decimal>();
        private set => SetValue(value);
    }

    /// <summary>
    /// Participants must calculate first, since the sums read their freshly computed hours; both
    /// flags are passed to each one unchanged. Example: education support hours 3 and 4.5 and
    /// social education hours 2 and 0 give TotalAusbTnHours 7.5, TotalSozpädTnHours 2 and
    /// TotalSozAusbTnHours 9.5.
    /// </summary>
    internal void CalculateValues(bool settleLastTransferBalance, bool isLastMonthOfYear)
    {
        Tn.ForEach(x => x.Calculate(settleLastTransferBalance, isLastMonthOfYear));
        TotalTnHours = Tn.Sum(x => x.SbbHours);
        TotalAusbTnHours = Tn.Sum(x => x.EducationSupportHours);
        TotalSozpädTnHours = Tn.Sum(x => x.SocialEducationHours);
        TotalSozAusbTnHours = TotalAusbTnHours + TotalSozpädTnHours;
    }

    #region Tn

    /// <summary>
    /// All participant rows, including hidden ones; VisibleTn is the filtered, sorted subset that
    /// is exported.
    /// </summary>
    public IEnumerable<SbbTnViewModel> Tn
    {
        get => GetValue<IEnumerable<SbbTnViewModel>>();
        private set => SetValue(value);
    }

    /// <summary>
    /// The table spans rows 27 to 526 (500 rows) up to version 1 and rows 27 to 725 (699 rows) from
    /// version 2.
    /// </summary>
    [ExcelCellRange("B27:M526", "Tn-Tabelle", "TN-bezogene Stunden_und_SbB", VersionTo = 1)]
    [ExcelCellRange("B27:K725", "Tn-Tabelle", "TN-bezogene Stunden_und_SbB", VersionFrom = 2)]
    public IEnumerable<SbbTnViewModel> VisibleTn
    {
        get => GetValue<IEnumerable<SbbTnViewModel>>();
        private set => SetValue(value);
    }

    /// <summary>
    /// Each row first sets its own ShowInReport from the export mode and the external flag. Then,
    /// for a TeilnahmeverlaufId with more than one row that is not an additional SozPäd entry,
    /// every row after the first in Tn order is hidden, additional entries included. Example: three
    /// rows with id 5, one of them additional, count 2, so rows two and three are hidden; with two
    /// rows, one additional, the count is 1 and nothing is hidden. Rows with a null id are never
    /// hidden here.
    /// </summary>
    internal void UpdateVisibleTn(AsaTnExportMode TnExportMode, bool ShowExternalTn)
    {
        foreach (var tn in Tn)
        {
            tn.UpdateShowInReport(TnExportMode, ShowExternalTn);
        }            
        foreach (var groupedTeilnahmeverlaufs in Tn.GroupBy(x => x.TeilnahmeverlaufId).Where(x => x.Key != null && x.Count(y => !y.IsAdditionalSozPädEntry) > 1))
        {
            foreach (var tn in groupedTeilnahmeverlaufs.Skip(1))
            {
                tn.ShowInReport = false;
            }
        }
        // The result is sorted by display name and copied to an array, so it only changes when
        // this method runs again.
        VisibleTn = Tn.Where(x => x.ShowInReport).OrderBy(x => x.NameDisplayText).ToArray();
    }
    #endregion

    #region Calculations
    internal void CalculateContingents(ContingentDetailViewModel contingentDetails, ContingentDetailViewModel contingentPerYearDetails)
    {
        TotalContingent = contingentDetails.ContingentSbb;
        MinContingent = contingentDetails.MinContingentSbb;
        MaxContingent = contingentDetails.MaxContingentSbb;
        ContingentPerYear = contingentPerYearDetails.ContingentSbb;
        MinContingentPerYear = contingentPerYearDetails.MinContingentSbb;
        MaxContingentPerYear = contingentPerYearDetails.MaxContingentSbb;
    }
    #endregion

    #region HelperMethods
    /// <summary>
    /// A null item leaves Tn as it is; a null participant list gives an empty list, so the sums in
    /// CalculateValues become 0.
    /// </summary>
    public override void ReadValues(SbbModel Item)
    {
        if (Item == null) return;

        if (Item.Tn == null)
            Tn = new List<SbbTnViewModel>();
        else
            Tn = new List<SbbTnViewModel>(Item.Tn.Select(x => new SbbTnViewModel(x, Version, RoundSufHours)));
    }

    /// <summary>
    /// The Item argument is not used; each participant writes into the model it was built from.
    /// </summary>
    public override void WriteValues(SbbModel Item)
    {
        foreach (var tn in Tn)
            tn.WriteValues(tn.OriginalItem);
    }
    #endregion
}
