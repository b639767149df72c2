/*
 * Lists the possible registration states as integer-backed enum values, from 0 to 6. The first
 * four members carry a short code, display name, description and an icon with a brush resource
 * key. Code that reads these attributes can show each state as a letter, text or coloured icon.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum BamfDtzAnmeldungStatus
    {
        [Display(ShortName = "X", Name = "Nicht angemeldet")]
        [Description("Nicht angemeldet")]
        [EnumIcon("button-help-small", IconBrushRessourceKey = "QlBlueDark")]
        NichtAngemeldet = 0,

        [Display(ShortName = "A", Name = "Online angemeldet")]
        [Description("Online angemeldet")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        AngemeldetInGe = 1,

        /// <summary>
        /// This icon sets no IconBrushRessourceKey, unlike the other three attributed members.
        /// </summary>
        [Display(ShortName = "F", Name = "Anmeldung wegen Fehler abgelehnt")]
        [Description("Anmeldung wegen Fehler abgelehnt")]
        [EnumIcon("button-cancel-small")]
        AngemeldetInGeError = 2,

        [Display(ShortName = "M", Name = "Manuell angemeldet")]
        [Description("Manuell angemeldet")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlYellowDark")]
        AngemeldetManuell = 3,
        /// <summary>
        /// Values 4 to 6 carry no Display, Description or EnumIcon attributes.
        /// </summary>
        Abgebrochen = 4,
        Abgeschlossen = 5,
        MeldungserstellungAbgeschlossen = 6
    }
}
