/*
 * Units 0 to 3 carry Description labels. Values 4 to 10 are bare, including singular forms of the
 * labelled units.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum LehrpläneZeitraumEinheit
    {
        [Description("Minuten")]
        Minuten = 0,

        [Description("Stunden")]
        Stunden = 1,

        [Description("Tage")]
        Tage = 2,

        [Description("Monate")]
        Monate = 3,
        Minute = 4,
        Monat = 5,
        Stunde = 6,
        Tag = 7,
        Unterrichtsmonate = 8,
        Unterrichtsstunden = 9,
        Unterrichtstage = 10
    }
}
