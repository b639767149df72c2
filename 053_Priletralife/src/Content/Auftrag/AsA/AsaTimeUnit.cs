/*
 * Selects the hour unit: Std counts 60-minute hours and UE counts 45-minute units. Auto, by its
 * description, picks Std for SbB and UE for SuF. The values -10, 1 and -1 are not sequential.
 */
using Raldero.Types.Attributes;

namespace Priletra.life.Content.Auftrag.Asa;

public enum AsaTimeUnit
{
    [Display2("Automatisch", ShortName = "Auto", Description = "Wählt bei SbB automatisch Zeitstunden (à 60 Minuten) und bei SuF Unterrichtseinheiten (à 45 Minuten) aus.")]
    Auto = -10,
    [Display2("Stunden", ShortName = "Std.", Description = "Die Stunden sind immer Zeitstunden (à 60 Minuten).")]
    Std = 1,
    [Display2("Unterrichtseinheiten", ShortName = "UE", Description = "Die Stunden sind immer Unterrichtseinheiten (à 45 Minuten).")]
    UE = -1,
}
