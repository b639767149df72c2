/*
 * Review state of a report-book entry, with Neu as the default. The labels describe a loop between
 * KorrekturErforderlich and KorrekturErfolgt before acceptance, but this type does not enforce
 * that order.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;

public enum BerichtshefteintragStatus
{
    [Description("Durch Berichtenden erfasst")]
    Neu = 0,

    [Description("Durch Betreuer zur Korrektur freigegeben")]
    KorrekturErforderlich = 1,

    [Description("Durch Berichtenden korrigiert")]
    KorrekturErfolgt = 2,

    [Description("Durch Betreuer akzeptiert - Änderungen möglich")]
    Akzeptiert = 3,

    [Description("Durch Betreuer akzeptiert und abgeschlossen")]
    AkzeptiertAbgeschlossen = 4
}
