/*
 * Three flags (discussed with, signed by and issued to the Tn), each paired with a nullable date.
 * The class itself does not keep a flag and its date in step.
 */
using System;

namespace Priletra.life.data.EnhancedProperties;

public class BeurteilungEnhancedProperties : EnhancedPropertiesBase
{
    public bool IsDiscussedWithTn { get; set; }
    public DateTime? IsDiscussedWithTnDate { get; set; }

    public bool IsSignedFromTn { get; set; }
    public DateTime? IsSignedFromTnDate { get; set; }

    public bool IsIssuedToTn { get; set; }
    public DateTime? IsIssuedToTnDate { get; set; }
}
