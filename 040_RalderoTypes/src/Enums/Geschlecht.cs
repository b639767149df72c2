/*
 * Gender values. Only the first four members carry Display2 and Description texts. KeineAngabe is
 * -1, so the default value 0 is Männlich, not an unset marker.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

public enum Geschlecht
{
    [Display2("keine Angabe", ShortName = "X")]
    [Description("keine Angabe (X)")]
    KeineAngabe = -1,

    [Display2("männlich", ShortName = "M")]
    [Description("männlich (M)")]
    Männlich = 0,

    [Display2("weiblich", ShortName = "F")]
    [Description("weiblich (F)")]
    Weiblich = 1,

    [Display2("divers", ShortName = "D")]
    [Description("divers (D)")]
    Divers = 2,
    /// <summary>
    /// Members from 3 onward carry no texts, and several differ from others only by letter case
    /// (m/M, w/W, divers/Divers), so a case-insensitive parse of such a name can match more than
    /// one member.
    /// </summary>
    andere = 3,
    D = 4,
    divers = 5,
    Diverse = 6,
    EinTeil = 7,
    F = 8,
    Firma = 9,
    Frau = 10,
    Keine = 11,
    m = 12,
    M = 13,
    Man = 14,
    Mann = 15,
    männlich = 16,
    NA = 17,
    NochNichtEingetragen = 18,
    Ohne = 19,
    Sonstige = 20,
    Sonstiges = 21,
    unbekannt = 22,
    Unbekannt = 23,
    undefiniert = 24,
    Ungeprüft = 25,
    Unknown = 26,
    w = 27,
    W = 28,
    weiblich = 29,
    Woman = 30
}
