/*
 * Three status change states whose numbers and Display texts match the first three members of
 * ResourceStatusState, so an int cast maps them directly.
 */
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    public enum ResourcesStatusStates
    {
        [Display(ShortName = "A", Name= "Statusänderung angefragt")]      
        Requested = 0,
        [Display(ShortName = "Ok", Name = "Statusänderung akzeptiert")]
        Accepted = 1,
        [Display(ShortName = "NOk", Name = "Statusänderung abgelehnt")]
        Declined = 2
    }
}
