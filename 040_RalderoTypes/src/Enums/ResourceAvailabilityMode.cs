/*
 * Availability modes for resources; only Verfügbar (0) and NichtVerfügbar (1) carry short names,
 * display names and green or red icons, while the rest are bare codes.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum ResourceAvailabilityMode
    {
        [Display2(ShortName = "V", Name = "Freigegeben")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlGreenDark)]
        Verfügbar = 0,
        [Display2(ShortName = "NV", Name = "Gesperrt")]
        [EnumIcon("button-cancel-small", IconBrushRessourceKey = EnumIconAttribute.QlRedDark)]
        NichtVerfügbar = 1,
        Allowed = 2,
        Default = 3,
        Lock = 4,
        Time = 5
    }
}
