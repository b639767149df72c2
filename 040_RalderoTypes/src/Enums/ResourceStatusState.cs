/*
 * States of a resource status change request, numbered 0 to 6; only Requested, Accepted and
 * Declined carry DataAnnotations Display short names and names.
 */
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    public enum ResourceStatusState
    {
        [Display(ShortName = "A", Name = "Statusänderung angefragt")]
        Requested = 0,
        [Display(ShortName = "Ok", Name = "Statusänderung akzeptiert")]
        Accepted = 1,
        [Display(ShortName = "NOk", Name = "Statusänderung abgelehnt")]
        Declined = 2,
        Locked = 3,
        None = 4,
        ReadOnly = 5,
        Unknown = 6
    }
}
