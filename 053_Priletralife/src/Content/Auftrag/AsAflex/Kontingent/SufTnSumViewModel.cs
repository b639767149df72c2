/*
 * Holds the summary row 17 of the SuF_II sheet as a participant view model: eight pairs give the
 * number of SuF sessions for group sizes 8 down to 1 and the minutes each participant's share is
 * worth in that size. The share formulas use the sheet's German notation, where 0,75 is 0.75; 0.75
 * × 60 = 45 minutes divided by the group size, e.g. 5.625 minutes for 8, 9 for 5 and 45 for 1.
 * TotalHours in S17 adds count × share over all pairs and divides by 60. Every property here is
 * plain storage; no code in this class computes the values.
 */
using Raldero.Components.Attributes;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class SufTnSumViewModel(SufTnModel OriginalItem)
    : SufTnViewModel(OriginalItem)
{
    /// <summary>
    /// Pairs with GroupCount8Ratio in D17; S17 multiplies the two.
    /// </summary>
    [ExcelCell("C17", "Anzahl SuF (Gruppengröße 8)", "SuF_II")]
    public decimal GroupCount8
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("D17", "maßnahmebezogener Anteil an SuF in Gruppen mit 8 TN in Minuten", "SuF_II")]
    [ExcelCellFormula("(0,75*60)/8")]
    public decimal GroupCount8Ratio
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("E17", "Anzahl SuF (Gruppengröße 7)", "SuF_II")]
    public decimal GroupCount7
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// 45 / 7 is about 6.43 minutes per session.
    /// </summary>
    [ExcelCell("F17", "maßnahmebezogener Anteil an SuF in Gruppen mit 7 TN in Minuten", "SuF_II")]
    [ExcelCellFormula("(0,75*60)/7")]
    public decimal GroupCount7Ratio
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("G17", "Anzahl SuF (Gruppengröße 6)", "SuF_II")]
    public decimal GroupCount6
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("H17", "maßnahmebezogener Anteil an SuF in Gruppen mit 6 TN in Minuten", "SuF_II")]
    [ExcelCellFormula("(0,75*60)/6")]
    public decimal GroupCount6Ratio
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("I17", "Anzahl SuF (Gruppengröße 5)", "SuF_II")]
    public decimal GroupCount5
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("J17", "maßnahmebezogener Anteil an SuF in Gruppen mit 5 TN in Minuten", "SuF_II")]
    [ExcelCellFormula("(0,75*60)/5")]
    public decimal GroupCount5Ratio
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("K17", "Anzahl SuF (Gruppengröße 4)", "SuF_II")]
    public decimal GroupCount4
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("L17", "maßnahmebezogener Anteil an SuF in Gruppen mit 4 TN in Minuten", "SuF_II")]
    [ExcelCellFormula("(0,75*60)/4")]
    public decimal GroupCount4Ratio
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("M17", "Anzahl SuF (Gruppengröße 3)", "SuF_II")]
    public decimal GroupCount3
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// 45 / 3 = 15 minutes per session.
    /// </summary>
    [ExcelCell("N17", "maßnahmebezogener Anteil an SuF in Gruppen mit 3 TN in Minuten", "SuF_II")]
    [ExcelCellFormula("(0,75*60)/3")]
    public decimal GroupCount3Ratio
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("O17", "Anzahl SuF (Gruppengröße 2)", "SuF_II")]
    public decimal GroupCount2
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("P17", "maßnahmebezogener Anteil an SuF in Gruppen mit 2 TN in Minuten", "SuF_II")]
    [ExcelCellFormula("(0,75*60)/2")]
    public decimal GroupCount2Ratio
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell("Q17", "Anzahl SuF (Gruppengröße 1)", "SuF_II")]
    public decimal GroupCount1
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// No division, because a group of one carries the full 45 minutes.
    /// </summary>
    [ExcelCell("R17", "maßnahmebezogener Anteil an SuF in Gruppen mit 1 TN in Minuten", "SuF_II")]
    [ExcelCellFormula("(0,75*60)")]
    public decimal GroupCount1Ratio
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// Example: two sessions of 8 and one of 1 give 2 × 5.625 + 45 = 56.25 minutes, so 0.9375
    /// hours. Declared without override, so it hides the inherited TotalHours, and which property
    /// is read depends on the static type of the reference.
    /// </summary>
    [ExcelCell("S17", "∑ des vom Lehrenden realisierten SuF bezogen auf TN", "SuF_II")]
    [ExcelCellFormula("((C17*D17)+(E17*F17)+(G17*H17)+(I17*J17)+(K17*L17)+(M17*N17)+(O17*P17)+(Q17*R17))/60")]
    public decimal TotalHours
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }
}
