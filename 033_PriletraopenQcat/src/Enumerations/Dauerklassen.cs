/*
 * Groups course durations into ten classes, each labelled in German by a Description attribute.
 * Code 0 means no information, and codes 1 to 9 cover ranges from up to 3 days to more than 3
 * years. Each range starts just above the previous one's upper bound, so the classes do not
 * overlap.
 */
using System.ComponentModel;

namespace Priletra.openQcat.Enumerations
{
    public enum Dauerklassen
    {
        [Description("Keine Angabe")]
        KeineAngabe = 0,

        [Description("bis 3 Tage")]
        bis3Tage = 1,

        [Description("mehr als 3 Tage bis 1 Woche")]
        MehrAls3TageBis1Woche = 2,

        [Description("mehr als 1 Woche bis 1 Monat")]
        MehrAls1WocheBis1Monat = 3,

        [Description("mehr als 1 Monat bis 3 Monate")]
        MehrAls1MonatBis3Monate = 4,

        [Description("mehr als 3 Monate bis 6 Monate")]
        MehrAls3MonateBis6Monate = 5,

        [Description("mehr als 6 Monate bis 1 Jahr")]
        MehrAls6MonateBis1Jahr = 6,

        [Description("mehr als 1 Jahr bis 2 Jahre")]
        MehrAls1JahrBbis2Jahre = 7,

        [Description("mehr als 2 Jahre bis 3 Jahre")]
        MehrAls2JahreBis3Jahre = 8,

        [Description("mehr als 3 Jahre")]
        MehrAls3Jahre = 9
    }
}
