/*
 * Two availability modes with the same numbers, short names and icons as the first two members of
 * ResourceAvailabilityMode, but with the display names Verfügbar and Nicht verfügbar instead of
 * Freigegeben and Gesperrt.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum RessourcenVerfügbarkeitenModus
    {
        [System.ComponentModel.DataAnnotations.Display(ShortName = "V", Name = "Verfügbar")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlGreenDark)]
        Verfügbar = 0,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "NV", Name = "Nicht verfügbar")]
        [EnumIcon("button-cancel-small", IconBrushRessourceKey = EnumIconAttribute.QlRedDark)]
        NichtVerfügbar = 1
    }
}
