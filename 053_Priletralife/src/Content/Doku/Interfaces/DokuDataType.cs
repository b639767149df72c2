/*
 * Lists the kinds of documentation entries, with short codes and names shown in the UI.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Raldero.Components.Dialogs;
using Raldero.Types.Attributes;

namespace Priletra.life.Content.Doku.Interfaces;

/// <summary>
/// Most values step by ten, with the Profiling kinds packed as 80 to 84 and Zielvereinbarung at
/// 300. EntryBase carries EnumExclude and has no display attribute. ProfilingTnErgebnisse1 and
/// ProfilingTnErgebnisse2 share the short code and name SE, so their display text alone cannot tell
/// them apart.
/// </summary>
public enum DokuDataType
{
    [EnumExclude]
    EntryBase = 5,
    [Display2(ShortName = "P", Name = "Planungsschritt (Ablaufplanung / Ziele)")]
    PlanungsschrittTn = 10,
    [Display2(ShortName = "FZ", Name = "Feinziel")]
    Feinziel = 20,
    [Display2(ShortName = "PT", Name = "Praktische Tätigkeit")]
    Praktika = 30,
    [Display2(ShortName = "U", Name = "Unterricht")]
    UnterrichteTn = 40,
    [Display2(ShortName = "GU", Name = "Geplanter Unterricht")]
    UnterrichteTnGeplant = 50,
    [Display2(ShortName = "PE", Name = "Prüfungsergebnis")]
    Prüfungsergebnis = 60,
    [Display2(ShortName = "TE", Name = "Testergebnis")]
    Testergebnis = 70,
    [Display2(ShortName = "SE", Name = "SE")]
    ProfilingTnErgebnisse1 = 80,
    [Display2(ShortName = "SE", Name = "SE")]
    ProfilingTnErgebnisse2 = 81,
    [Display2(ShortName = "SW", Name = "SW")]
    ProfilingTnWerte = 82,
    [Display2(ShortName = "SF", Name = "SF")]
    ProfilingTnFormulare = 83,
    [Display2(ShortName = "S", Name = "S")]
    ProfilingTn = 84,
    [Display2(ShortName = "AU", Name = "AU-Bescheinigung")]
    AuBescheinigung = 90,
    [Display2(ShortName = "ZV", Name = "Zielvereinbarung (Ziele und Kompetenzen)")]
    Zielvereinbarung = 300
}
