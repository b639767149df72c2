/*
 * Fitness as two values, with NichtTauglich as the default 0.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum Tauglichkeit
    {
        [Display2(Name = "Nicht tauglich")]
        NichtTauglich = 0,
        [Display2(Name = "Tauglich")]
        Tauglich = 1
    }
}
