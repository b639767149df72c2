/*
 * Booking state. In the two-letter codes, A or M marks automatic or manual, and S, K or G marks a
 * cancellation, correction or reversal. The default 0 is A, not Unknown.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;

public enum Buchungsstatus
{
    [Description("Automatische Buchung")]
    A = 0,

    [Description("Manuelle Buchung")]
    M = 1,

    [Description("Storniert (automatisch)")]
    AS = 2,

    [Description("Storniert (manuell)")]
    MS = 3,

    [Description("Korrigiert (automatisch)")]
    AK = 4,

    [Description("Korrigiert (manuell)")]
    MK = 5,

    [Description("Generalumkehr (automatisch)")]
    AG = 6,

    [Description("Generalumkehr (manuell)")]
    MG = 7,
    Frei = 8,
    Korrekturfest = 9,
    Korrigiert = 10,
    Neu = 11,
    Storniert = 12,
    Storno = 13,
    Unknown = 14
}
