/*
 * Distinguishes general services from rehabilitation services, each with a Display2 name and
 * description and the same task icon; values start at 1, so 0 matches neither.
 */
using Raldero.Types.Attributes;

namespace Priletra.life.Pages.Daten_und_Listen.KurseUnterrichte.ViewModels;

public enum Leistungsart
{
    /// <summary>
    /// Eine allgemeine Leistung
    /// </summary>
    [Display2("allgemeine Leistung", "Eine Leistung, die keine Reha-Leistung und keine Leistungsgruppe ist.")]
    [EnumIcon("task-filled-small")]
    Leistung = 1,

    /// <summary>
    /// Eine Reha-Leistung (nach LBR)
    /// </summary>
    [Display2("Reha-Leistung (nach LBR)", "Eine Leistung, wie sie von der Deutschen Rentenversicherung vorgegeben ist.")]
    [EnumIcon("task-filled-small")]
    RehaLeistung = 2,
}
