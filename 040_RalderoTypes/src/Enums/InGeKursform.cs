/*
 * Lists course formats as the values 1510 to 1514. Each of the four active formats carries a
 * Display2 and a Display attribute with identical Name and ShortName, so either attribute yields
 * the same labels.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

public enum InGeKursform
{
    [Display2(Name = "Präsenzunterricht", ShortName = "Präsenz")]
    [Display(Name ="Präsenzunterricht", ShortName = "Präsenz")]
    Präsenzunterricht = 1510,
    [Display2(Name = "Wechsel zwischen Präsenzunterricht und virtuellem Klassenzimmer", ShortName = "Wechsel Präsenz und virtuell")]
    [Display(Name = "Wechsel zwischen Präsenzunterricht und virtuellem Klassenzimmer", ShortName = "Wechsel Präsenz und virtuell")]
    WechselPräsenzVirtuell = 1511,
    [Display2(Name = "Präsenzunterricht mit virtueller Zuschaltmöglichkeit", ShortName = "Präsenz und virtuell")]
    [Display(Name = "Präsenzunterricht mit virtueller Zuschaltmöglichkeit", ShortName = "Präsenz und virtuell")]
    PräsenzPlusVirtuell = 1512,
    [Display2(Name ="Virtuelles Klassenzimmer", ShortName = "Virtuell")]
    [Display(Name = "Virtuelles Klassenzimmer", ShortName = "Virtuell")]
    Virtuell = 1513,
    /// <summary>
    /// Deaktiviert has neither attribute, so attribute-based label lookups return nothing for it.
    /// </summary>
    Deaktiviert = 1514
}
