/*
 * Enumerates course forms, each with a full Name and a ShortName label; the values are implicit, 0
 * to 2.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum DeuFövKursformen
    {
        [Display2(Name = "Präsenzunterricht", ShortName = "Präsenz")]
        Präsenzunterricht,
        [Display2(Name = "Präsenzunterricht und virtuelles Klassenzimmer", ShortName = "Präsenz und Virtuell")]
        [EnumExclude]
        PräsenzunterrichtUndVirtuellesKlassenzimmer,

        /// <summary>
        /// Its value of 2 depends on the EnumExclude member above staying in place.
        /// </summary>
        [Display2(Name = "Virtuelles Klassenzimmer", ShortName = "Virtuell")]
        VirtuellesKlassenzimmer
    }
}
