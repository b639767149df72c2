/*
 * Interruption kinds 0 to 4, each with a Display2 short name and name; Unterbrechung is the
 * default 0, and Exkursion alone uses a two-letter short name.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum UnterbrechungType
    {
        [Display2(ShortName = "U", Name = "Unterbrechung")]
        Unterbrechung = 0,
        [Display2(ShortName = "EX", Name = "Exkursion")]
        Exkursion = 1,
        [Display2(ShortName = "T", Name = "Termin")]
        Termin = 2,
        [Display2(ShortName = "E", Name = "Ereignis")]
        Ereignis = 3,
        [Display2(ShortName = "M", Name = "Meilenstein")]
        Meilenstein = 4
    }
}
