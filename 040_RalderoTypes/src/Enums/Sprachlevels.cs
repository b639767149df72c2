/*
 * Language levels A1 to C2 are numbered 1 to 6 so they compare in order; the value 0 has no
 * member.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum Sprachlevels
    {
        [Description("Level A1")]
        A1 = 1,
        [Description("Level A2")]
        A2 = 2,
        [Description("Level B1")]
        B1 = 3,
        [Description("Level B2")]
        B2 = 4,
        [Description("Level C1")]
        C1 = 5,
        [Description("Level C2")]
        C2 = 6
    }
}
