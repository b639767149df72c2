/*
 * Travel modes Driving 0 and Walking 1, each with a full and a short Display name, a Description
 * and an EnumIcon name.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Enums
{
    public enum BingTravelMode
    {
        [Display(Name = "Kraftfahrzeug", ShortName = "Kfz")]
        [Description("Kraftfahrzeug")]
        [EnumIcon("vehicle-car-small")]
        Driving = 0,

        [Display(Name = "Zu Fuß", ShortName = "Zu Fuß")]
        [Description("Zu Fuß")]
        [EnumIcon("sport-walking")]
        Walking,
    }
}
