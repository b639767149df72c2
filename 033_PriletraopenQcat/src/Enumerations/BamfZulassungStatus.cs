/*
 * Holds two admission codes, 10 and 11, with the same numbers and labels as the matching
 * ZertStatus members.
 */
using System.ComponentModel;

namespace Priletra.openQcat.Enumerations
{
    public enum BamfZulassungStatus
    {
        [Description("Integrationskurse (BAMF-Förderung)")]
        IntegrationskurseBamfF = 10,

        [Description("berufsbezogene Sprachförderung (ESF-BAMF)")]
        IntegrationskurseEsfBamf = 11,
    }
}
