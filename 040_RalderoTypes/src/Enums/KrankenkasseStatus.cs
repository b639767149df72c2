/*
 * From 1 on, each value equals the digit that opens its Description, and 0 is the unknown case.
 * Values 2 and 4 have no member.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum KrankenkasseStatus
    {
        [Description("unbekannt")]
        Status0 = 0,

        [Description("1 - Versicherungspflichtige und -berechtigte")]
        Status1 = 1,

        [Description("3 - Familienversicherte")]
        Status3 = 3,

        [Description("5 - Rentner in der Krankenversicherung der Rentner und deren familienversicherte Angehörige")]
        Status5 = 5
    }
}
