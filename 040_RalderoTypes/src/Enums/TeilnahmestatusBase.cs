/*
 * Base participation states; 0 to 4 match Teilnahmestatus by name and number, while Heute,
 * Interessent and Nachhinein (5 to 7) do not.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum TeilnahmestatusBase
    {
        [Description("Aktiv")]
        Aktiv = 0,
        [Description("Inaktiv")]
        Inaktiv = 1,
        [Description("Abgebrochen")]
        Abgebrochen = 2,
        [Description("Beendet")]
        Beendet = 3,
        [Description("Wartet")]
        Wartet = 4,
        Heute = 5,
        Interessent = 6,
        Nachhinein = 7
    }
}
