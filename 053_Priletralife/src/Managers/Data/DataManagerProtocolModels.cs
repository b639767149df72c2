/*
 * Enums for protocol target types and data-manager view modes, both numbered from 1 with a
 * Description on each member.
 */
using System.ComponentModel;

namespace Priletra.life.Managers.Data;

public enum ProtocolTargetType
{
    [Description("Stammdaten")]
    Stammdaten = 1,
    [Description("Dokumentationsdaten")]
    Dokumentationsdaten = 2
}

public enum ViewMode
{
    [Description("Personen")]
    Personen = 1,
    [Description("Dokumentationsdaten")]
    Teilnahme = 2,
    [Description("Abschnitte")]
    Abschnitt = 3,
}
