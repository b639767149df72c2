/*
 * Statuses 0 to 6 each carry a Description, a Display with ShortName and Name, and an EnumIcon;
 * offen at 7 carries none of these. The ShortName "W" is shared by Ausstehend, AbgeschlossenErfolg
 * and AbgeschlossenGuterErfolg.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    public enum LehrplanAbschnittStatus
    {
        [Description("Ausstehend")]
        [Display(ShortName = "W", Name = "Ausstehend")]
        [EnumIcon("button-help-small", IconBrushRessourceKey = "QlBlueDark")]
        Ausstehend = 0,

        /// <summary>
        /// An EnumIcon without a brush argument falls back to the constructor default "QlBlueDark".
        /// So Prozess, Abgebrochen and NichtErforderlich all get that brush.
        /// </summary>
        [Description("In Bearbeitung")]
        [Display(ShortName = "B", Name = "In Bearbeitung")]
        [EnumIcon("button-on-off-orange-small")]
        Prozess = 1,

        [Description("Abgeschlossen")]
        [Display(ShortName = "A", Name = "Abgeschlossen")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlRedDark")]
        Abgeschlossen = 2,

        [Description("Abgebrochen")]
        [Display(ShortName = "C", Name = "Abgebrochen")]
        [EnumIcon("button-cancel-small")]
        Abgebrochen = 3,

        [Description("Nicht erforderlich")]
        [Display(ShortName = "NE", Name = "Nicht erforderlich")]
        [EnumIcon("button-remove-gray-small")]
        NichtErforderlich = 4,

        [Description("mit Erfolg abgeschlossen")]
        [Display(ShortName = "W", Name = "Mit Erfolg abgeschlossen")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlYellowDark")]
        AbgeschlossenErfolg = 5,

        [Description("mit gutem Erfolg abgeschlossen")]
        [Display(ShortName = "W", Name = "Mit gutem Erfolg abgeschlossen")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        AbgeschlossenGuterErfolg = 6,
        /// <summary>
        /// offen has no label or icon.
        /// </summary>
        offen = 7
    }
}
