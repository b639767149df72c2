/*
 * Cash export targets, each with an icon. No member is 0, so a default value names no target.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

public enum CashExportarten
{
    [EnumIcon("Datev", IconBrushRessourceKey = "QlGreenDark")]
    DATEV = 1,

    [EnumIcon("HS", IconBrushRessourceKey = "QlGrayMedium")]
    HS = 2
}
