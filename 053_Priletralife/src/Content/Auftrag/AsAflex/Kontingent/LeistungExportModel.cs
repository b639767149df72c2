/*
 * Holds one row of the Leistungen table on the AsA_nicht-teilnehmendenbezogene sheet, whose
 * properties the ExcelCell attributes place in columns B, C and H starting at row 10, together
 * with a LeistungParameters subclass with two constructors.
 */
using Microsoft.Extensions.Logging;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Resources;
using Priletra.life.Services.ElimSync;

using Raldero.Components.Attributes;
using Raldero.Components.Helpers;
using Raldero.Components.UI;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class LeistungExportModel
{
    [ExcelCell("B10", "Zeitlicher Aufwand in Minuten", "AsA_nicht-teilnehmendenbezogene")]
    public int Dauer { get; set; }

    [ExcelCell("C10", "nicht-teilnehmendenbezogene Leistungen", "AsA_nicht-teilnehmendenbezogene")]
    public string? Thema { get; set; }

    [ExcelCell("H10", "Kurzbeschreibung der durchgeführten Leistung", "AsA_nicht-teilnehmendenbezogene")]
    public string? Bezeichnung { get; set; }
}


internal class LeistungParameter : LeistungParameters
{
    public LeistungParameter(bool IsLbrActive, int UeMinutes, Produkte Product, PersonenBase Leistungserbringer) : base(IsLbrActive, UeMinutes, Leistungserbringer, null, null)
    {
        // Product is not passed to the base constructor, so it is assigned here after the base has
        // run.
        base.Product = Product;
    }

    /// <summary>
    /// Only the minutes are supplied; IsLbrActive is fixed to false.
    /// </summary>
    public LeistungParameter(int UeMinutes) : base(false, UeMinutes)
    {
    }
}
