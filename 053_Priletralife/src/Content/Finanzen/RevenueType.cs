/*
 * Gives a booking's Soll/Haben side; None (0) is the default and shows as "-" in short form.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Finanzen
{
    public enum RevenueType
    {
        [Display(Name = "Nicht festgelegt", ShortName = "-")]
        None = 0,

        [Display(Name = "Soll", ShortName = "S")]
        Soll = 1,

        [Display(Name = "Haben", ShortName = "H")]
        Haben = 2
    }
}
