/*
 * Two kinds, 0 and 1, each labelled with a Description that matches its name.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum Kompetenzart
    {
        [Description("Basiskompetenz")]
        Basiskompetenz = 0,

        [Description("Qualifizierungssequenz")]
        Qualifizierungssequenz = 1
    }
}
