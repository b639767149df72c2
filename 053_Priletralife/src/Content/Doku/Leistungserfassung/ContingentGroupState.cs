/*
 * Gives the state of a contingent group, with short codes, names and icon resources for display.
 */
using Raldero.Types.Attributes;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// ActionRequired and Canceled share the short code NOK and the QlRedDark brush. Their names and
/// icons tell them apart.
/// </summary>
public enum ContingentGroupState
{
    [Display2(ShortName = "N", Name = "Nicht erfasst")]
    [EnumIcon("button-remove-gray-small", IconBrushRessourceKey = "QlGrayDark")]
    Free = 0,
    [Display2(ShortName = "OK", Name = "Akzeptiert")]
    [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlGreenDark")]
    Ok = 1,
    [Display2(ShortName = "NOK", Name = "Handlungsbedarf")]
    [EnumIcon("warning-small", IconBrushRessourceKey = "QlRedDark")]
    ActionRequired = 2,
    [Display2(ShortName = "NOK", Name = "Abgelehnt oder gelöscht")]
    [EnumIcon("button-cancel-small", IconBrushRessourceKey = "QlRedDark")]
    Canceled = 3,
}
