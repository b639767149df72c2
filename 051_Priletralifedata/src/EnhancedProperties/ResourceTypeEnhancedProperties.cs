/*
 * Naming and defaults for a resource type: Singular and Plural labels with an optional Genus, a
 * TimeUnit starting at Minute, and a default source type and availability mode left at their enum
 * zero values.
 */
using Raldero.Enums;
using Raldero.Types.Enums;

namespace Priletra.life.data.EnhancedProperties;

public class ResourceTypeEnhancedProperties : EnhancedPropertiesBase
{
    public string? Singular { get; set; }
    public string? Plural { get; set; }
    public Genus? Genus { get; set; }

    public Raldero.Enums.ResourceTimeUnit TimeUnit { get; set; } = Raldero.Enums.ResourceTimeUnit.Minute;

    public ResourceAssignmentSourceType DefaultSourceType { get; set; }

    public ResourceAvailabilityMode DefaultAvailabilityMode { get; set; }
}
