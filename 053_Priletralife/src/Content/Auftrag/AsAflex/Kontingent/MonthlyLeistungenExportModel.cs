/*
 * Builds the header and table of the AsA_nicht-teilnehmendenbezogene sheet for one month. The
 * constructor copies month, year and identifiers from the order and its project, then turns the
 * data's items into LeistungExportModel rows.
 */
using Raldero.Components.Attributes;
using Raldero.Components.Helpers;
using Raldero.Components.UI;
using Priletra.life.Content.Lb;
using Priletra.life.Managers;
using Priletra.life.Resources;
using System.Collections;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class MonthlyLeistungenExportModel : ViewModelBase
{
    public MonthlyLeistungenExportModel(int month, int year, LeistungenDataViewModel data)
    {
        ReadValues(month, year, data);
    }

    public int Month { get => GetValue<int>(nameof(Month)); set => SetValue(value); }

    /// <summary>
    /// The name is formatted with the current culture, and a Month outside 1 to 12 makes the
    /// DateTime constructor throw.
    /// </summary>
    [ExcelCell("N3", "Monat", "AsA_nicht-teilnehmendenbezogene")]
    public string MonthName { get => new DateTime(Year, Month, 1).ToString("MMMM"); }

    [ExcelCell("O3", "Jahr", "AsA_nicht-teilnehmendenbezogene")]
    public int Year { get => GetValue<int>(nameof(Year)); set => SetValue(value); }

    [ExcelCell("D2", "Vergabe-Nr.", "AsA_nicht-teilnehmendenbezogene")]
    public string? VergabeNr { get => GetValue<string?>(nameof(VergabeNr)); set => SetValue(value); }

    [ExcelCell("D3", "Los-Nr.", "AsA_nicht-teilnehmendenbezogene")]
    public string? LosNr { get => GetValue<string?>(nameof(LosNr)); set => SetValue(value); }

    [ExcelCell("D4", "lfd. Nr.", "AsA_nicht-teilnehmendenbezogene")]
    public string? LaufendeNr { get => GetValue<string?>(nameof(LaufendeNr)); set => SetValue(value); }

    [ExcelCell("D5", "Maßnahme-Nr. COSACH", "AsA_nicht-teilnehmendenbezogene")]
    public string? Mrf { get => GetValue<string?>(nameof(Mrf)); set => SetValue(value); }

    [ExcelCell("D6", "Bedarfsträger", "AsA_nicht-teilnehmendenbezogene")]
    public string? Debitor { get => GetValue<string?>(nameof(Debitor)); set => SetValue(value); }

    [ExcelCell("D7", "Kd.Nr. MN-Tr.", "AsA_nicht-teilnehmendenbezogene")]
    public string? KdNrMnTr { get => GetValue<string?>(nameof(KdNrMnTr)); set => SetValue(value); }

    /// <summary>
    /// B10:H209 spans rows 10 to 209, which is room for 200 rows.
    /// </summary>
    [ExcelCellRange("B10:H209", "Leistungen-Tabelle", "AsA_nicht-teilnehmendenbezogene")]
    public LeistungExportModel[] Leistungen { get => GetValue<LeistungExportModel[]>(nameof(Leistungen)); set => SetValue(value); }

    private void ReadValues(int month, int year, LeistungenDataViewModel data)
    {
        // data.Order and its Project must be non-null, since every header field is read from them.
        var order = data.Order;
        var project = data.Order.Project;

        Month = month;
        Year = year;
        VergabeNr = project.VergabeNr;
        LosNr = project.LosNr;
        LaufendeNr = project.LfdNr;
        Mrf = order.MRF;
        Debitor = order.Debitor;
        KdNrMnTr = order.Betriebsnummer;
        Leistungen = GenerateExportLeistungen(data).ToArray();
    }

    IEnumerable<LeistungExportModel> GenerateExportLeistungen(LeistungenDataViewModel data)
    {
        // Keeps only AuftragLeistungViewModel items with a product id listed in
        // ChargeableProductIds; items without a product id are dropped.
        var leistungenInRange = data.Items.OfType<AuftragLeistungViewModel>().Where(x => x.ProduktId.HasValue && data.ChargeableProductIds.Contains(x.ProduktId.Value)).ToArray();
        // LINQ grouping puts rows of the same product next to each other, with groups in order of
        // first appearance: products A, B, A give A, A, B.
        var lGroups = leistungenInRange.GroupBy(x => x.ProduktId);

        foreach (var group in lGroups)
        {
            foreach (var leistung in group)
            {
                yield return new LeistungExportModel()
                {
                    Thema = leistung.ProductDisplayText,
                    Bezeichnung = leistung.Bezeichnung,
                    Dauer = (int)leistung.GesamtDauerMinuten.GetValueOrDefault(),
                };
            }
        }
    }

    /// <summary>
    /// Change tracking is switched off for this model, whose values are set only in the
    /// constructor.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
