/*
 * Booking time units in which Minutes 1 and Days 3 carry Display2 text. No member has the value 2,
 * and members 4 to 8 have no attribute.
 */
using Raldero.Types.Attributes;

namespace Raldero.Enums
{
    public enum ResourceTimeUnit
    {
        [Display2(Name = "Genaue Uhrzeit", ShortName = "Uhrzeiten", Description = "Die Buchung erfolgt mit Angabe der Uhrzeit.")]
        Minutes = 1,

        [Display2(Name = "Auf den Tag genau", ShortName = "Tage", Description = "Die Buchung erfolgt in ganzen Tagen.")]
        Days = 3,
        Date = 4,
        DateAndTime = 5,
        Day = 6,
        Hours = 7,
        Minute = 8
    }
}
