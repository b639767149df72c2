/*
 * Resource availability kinds: Limited 0 and Unlimited 1 carry Display2 texts, and Available 2
 * carries none.
 */
using Raldero.Types.Attributes;

namespace Raldero.Enums
{
    public enum ResourceAvailabilityTypes
    {
        [Display2(Name = "Begrenzt", ShortName = "B", Description = "Die Ressourcen dieser Ressourcenart sind begrenzt und müssen verfügbar gemacht werden.")]
        Limited = 0,

        [Display2(Name = "Unbegrenzt", ShortName = "U", Description = "Die Ressourcen dieser Ressourcenart sind unbegrenzt und sind immer verfügbar.")]
        Unlimited = 1,
        Available = 2
    }
}
