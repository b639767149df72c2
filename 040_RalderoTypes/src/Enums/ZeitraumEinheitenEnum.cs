/*
 * Two enums for time-span units. ZeitraumEinheiten has plain values 0 to 12 and no attributes.
 * ZeitraumEinheiten2 gives most members Display2 labels with short names and adds aliases that
 * reuse existing values.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Liste aller Einheiten
    /// </summary>
    public enum ZeitraumEinheiten
    {
        Minuten = 0,

        Stunden = 1,
        Tage = 2,
        Wochen = 3,
        Monate = 4,
        Quartale = 5,
        Halbjahre = 6,
        Jahre = 7,
        /// <summary>
        /// In this enum Halbjahr (8) and Jahr (9) are values apart from Halbjahre (6) and Jahre
        /// (7).
        /// </summary>
        Halbjahr = 8,
        Jahr = 9,
        Quartal = 10,
        Undefined = 11,
        Woche = 12
    }

    public enum ZeitraumEinheiten2
    {
        [Display2("Minuten", ShortName = "Min.")]
        Minuten = 0,

        [Display2("Stunden", ShortName = "Std.")]
        Stunden = 1,
        [Display2("Tage", ShortName = "Tage")]
        Tage = 2,
        [Display2("Wochen", ShortName = "Wochen")]
        Wochen = 3,
        [Display2("Monate", ShortName = "Monate")]
        Monate = 4,
        [Display2("Quartale", ShortName = "Quartale")]
        Quartale = 5,
        [Display2("Halbjahre", ShortName = "Halbjahre")]
        Halbjahre = 6,
        [Display2("Jahre", ShortName = "Jahre")]
        Jahre = 7,

        [Display2("Unterrichtseinheiten", ShortName = "UE")]
        UE = 8,
        /// <summary>
        /// Jahr = Jahre makes Jahr an alias with value 7. Since both names hold one value, ToString
        /// of 7 may return either name.
        /// </summary>
        [Display2("Jahre", ShortName = "Jahre")]
        Jahr = Jahre,
        [Display2("Monate", ShortName = "Monate")]
        Monat = Monate,
        /// <summary>
        /// Sitzungstage takes 11 without a Display2. Values 9, 10 and 12 have no member, because
        /// the aliases reuse 7, 4 and 2.
        /// </summary>
        Sitzungstage = 11,
        [Display2("Tage", ShortName = "Tage")]
        Tag = Tage,
        UE45 = 13,
        unknown = 14
    }
}
