/*
 * Ways to compute a statistic; members 0 to 3 each carry a Description, a Display short name and
 * name, and an icon resource name.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum StatistikBerechnungsarten
    {
        [Description("Stichtag")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Stichtag", Name = "Stichtagberechnung")]
        [EnumIcon("DateIcon")]
        Stichtag = 0,
        [Description("Durchschnittsberechnung")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Durchschnitt", Name = "Durchschnittsberechnung")]
        [EnumIcon("AverageIcon")]
        Durchschnitt = 1,
        [Description("Größter Wert")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Größter Wert", Name = "Größter Wert")]
        [EnumIcon("GreaterIcon")]
        GrößterWert = 2,
        [Description("Kleinster Wert")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Kleinster Wert", Name = "Kleinster Wert")]
        [EnumIcon("SmallerIcon")]
        KleinsterWert = 3,
        /// <summary>
        /// zeitpunkt (4) is lowercase and has no Description, Display or icon attribute to read.
        /// </summary>
        zeitpunkt = 4
    }
}
