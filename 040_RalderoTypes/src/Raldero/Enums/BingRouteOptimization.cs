/*
 * Route optimization choices MinimizeTime 0 and MinimizeDistance 1, each with Display, Description
 * and an EnumIcon name for presentation.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Enums
{
    public enum BingRouteOptimization
    {
        [Display(Name = "Schnellste Route", ShortName = "Schnellste Route")]
        [Description("Schnellste Route")]
        [EnumIcon("time")]
        MinimizeTime,

        [Display(Name = "Kürzeste Route", ShortName = "Kürzeste Route")]
        [Description("Kürzeste Route")]
        [EnumIcon("gasoline-filled-small")]
        MinimizeDistance
    }
}
