/*
 * Values 0 to 2 each carry a Description, a Display with the same Name and ShortName "W", and an
 * EnumIcon naming an icon and a brush key.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    public enum KursteilnehmerStatus
    {
        [Description("Teilnahme geplant")]
        [Display(ShortName = "W", Name = "Teilnahme geplant")]
        [EnumIcon("symbol-question-mark", IconBrushRessourceKey = "QlYellowDark")]
        geplant = 0,

        [Description("Nimmt teil")]
        [Display(ShortName = "W", Name = "Nimmt teil")]
        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        nimmtTeil = 1,

        [Description("Nimmt nicht teil")]
        [Display(ShortName = "W", Name = "Nimmt nicht teil")]
        [EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        nimmtNichtTeil = 2,
        /// <summary>
        /// These two members have no label, short name or icon.
        /// </summary>
        EingeladenWartendBestätigt = 3,
        EntschuldigtBeurlaubt = 4
    }
}
