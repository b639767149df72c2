/*
 * Entity extension properties holding optional free-text notes for leave records.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EnhancedProperties;

public class UrlaubEnhancedProperties : EnhancedPropertiesBase
{
    public string? Notes { get; set; }
}
