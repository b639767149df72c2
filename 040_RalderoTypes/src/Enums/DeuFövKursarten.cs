/*
 * Enumerates course types with their Display2 display names; the numeric values follow explicit
 * assignments, not declaration order.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum DeuFövKursarten
    {
        [Display2(Name = "Berufssprachkurs Ziel A2")]
        BerufssprachkursZielA2,

        [Display2(Name = "Berufssprachkurs Ziel B1")]
        BerufssprachkursZielB1,

        [Display2(Name = "Berufssprachkurs Ziel B2")]
        BerufssprachkursZielB2,

        [Display2(Name = "Berufssprachkurs Ziel C1")]
        BerufssprachkursZielC1,

        /// <summary>
        /// The explicit 8 puts this member numerically after GewerbeTechnik (7), so Enum.GetValues
        /// lists it last.
        /// </summary>
        [Display2(Name = "Berufssprachkurs Ziel C2")]
        BerufssprachkursZielC2 = 8,

        /// <summary>
        /// Counting restarts at 4, right after C1 (3); without this, the member would be 9 and
        /// Gesundheitsfachberufe 10.
        /// </summary>
        [Display2(Name = "Akademische Heilberufe (Anerkennungsverfahren)")]
        AkademischeHeilberufe = 4,

        [Display2(Name = "Gesundheitsfachberufe (Anerkennungsverfahren)")]
        Gesundheitsfachberufe,

        [Display2(Name = "Einzelhandel (fachspezifischer Unterricht)")]
        Einzelhandel,

        [Display2(Name = "Gewerbe / Technik (fachspezifischer Unterricht)")]
        GewerbeTechnik,
    }
}
