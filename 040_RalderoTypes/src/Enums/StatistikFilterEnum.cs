/*
 * Time range filters for statistics; All (0) means no range limit, and 1 to 8 pick fixed ranges
 * such as the current or last calendar year, month or quarter, or an exact range.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum StatistikFilterEnum
    {
        [Description("Keine Zeitraumeinschränkung")]
        All = 0,
        [Description("Maßnahmezeitraum")]
        Maßnahmezeitraum = 1,
        [Description("Aktuelles Kalenderjahr")]
        AktuellesKalenderjahr = 2,
        [Description("Letztes Kalenderjahr")]
        LetztesKalenderjahr = 3,
        [Description("Aktueller Monat")]
        AktuellerMonat = 4,
        [Description("Letzter Monat")]
        LetzterMonat = 5,
        [Description("Aktuelles Quartal")]
        AktuellesQuartal = 6,
        [Description("Letztes Quartal")]
        LetztesQuartal = 7,
        [Description("Genauer Zeitraum")]
        GenauerZeitraum = 8,
        /// <summary>
        /// Day and Keines have no Description.
        /// </summary>
        Day = 9,
        Keines = 10
    }
}
