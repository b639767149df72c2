/*
 * Distinguishes full-time study, 1, from part-time study, 2; no member has code 0.
 */
using System.ComponentModel;

namespace Priletra.openQcat.Enumerations
{
    public enum Unterrichtszeit
    {
        [Description("Vollzeit")]
        Vollzeit = 1,

        [Description("Teilzeit")]
        Teilzeit = 2
    }
}
