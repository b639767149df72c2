/*
 * Display2 is filled through named properties here rather than constructor arguments. Values 0 to
 * 2 are consecutive, and BAMF at 99 is the only member marked EnumExclude.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum Lehrmittelarten
    {
        [Display2(Name = "Allgemeines Lehrmittel für den Präsenzunterricht", ShortName = "A")]
        Allgemein = 0,

        [Display2(Name = "IT-Anwendung für das virtuelle Klassenzimmer", ShortName = "VK")]
        AppVirtuellesKlassenzimmer = 1,

        [Display2(Name = "IT-Anwendung für die Lernplattform", ShortName = "VL")]
        AppLernplattform = 2,

        [Display2(Name = "BAMF-zugelassenes Lehrwerk", ShortName = "BAMF")]
        [EnumExclude]
        BAMF = 99,
    }
}
