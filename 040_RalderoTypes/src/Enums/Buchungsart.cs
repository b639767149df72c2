/*
 * Booking kind. Unknown is -1, so the default value 0 means Ausgangsrechnung.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;

public enum Buchungsart
{
    [Description("AR")]
    Ausgangsrechnung = 0,

    [Description("BL")]
    Buchungsliste = 1,
    Unknown = -1
}
