/*
 * Units for an activity amount in euros per hour, day, week or month, numbered 0 to 3, each with a
 * one-letter short name.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum TätigkeitBetragEinheit
    {
        [Display2(ShortName = "S", Name = "€ pro Stunde")]
        EuroProStunde = 0,
        [Display2(ShortName = "T", Name = "€ pro Tag")]
        EuroProTag = 1,
        [Display2(ShortName = "W", Name = "€ pro Woche")]
        EuroProWoche = 2,
        [Display2(ShortName = "M", Name = "€ pro Monat")]
        EuroProMonat = 3
    }
}
