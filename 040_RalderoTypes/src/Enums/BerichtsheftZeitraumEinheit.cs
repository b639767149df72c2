/*
 * Unit for report-book periods; going by the labels, 4 UE are 180 minutes, which is 3 hours.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;

public enum BerichtsheftZeitraumEinheit
{
    [Description("Minuten")]
    Minuten = 0,

    [Description("Zeit-Stunden (60 Minuten)")]
    Stunden = 1,

    [Description("Unterrichtseinheiten (45 Minuten)")]
    UE = 2
}
