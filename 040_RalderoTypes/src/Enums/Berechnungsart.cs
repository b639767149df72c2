/*
 * Calculation basis, per participant or per order; the default 0 is Tn.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;

public enum Berechnungsart
{
    [Description("Teilnehmerbezogen")]
    Tn = 0,
    [Description("Auftragsbezogen")]
    Auftrag = 1
}
