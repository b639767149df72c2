using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Units are ordered from the smallest to the largest, minutes 0 through months 3.
    /// </summary>
    public enum LehrpläneZeitraumEinheit
    {
        [Description("Minuten")]
        Minuten = 0,

        [Description("Stunden")]
        Stunden = 1,

        [Description("Tage")]
        Tage = 2,

        [Description("Monate")]
        Monate = 3
    }
}
