/*
 * Records the app name and Version that created an event. The parameterless constructor leaves
 * both null, for deserialization to fill; the other constructor sets both.
 */
using System;

namespace Priletra.life.data.EnhancedProperties;

public class EreignisseEnhancedProperties : EnhancedPropertiesBase
{
    public EreignisseEnhancedProperties()
    {
        
    }
    
    public EreignisseEnhancedProperties(string AppProduktName, Version AppInfoVersion)
    {
        CreatedWithApp = AppProduktName;
        CreatedWithAppVersion = AppInfoVersion;
    }
    
    public string? CreatedWithApp { get; set; }
    
    public Version? CreatedWithAppVersion { get; set; }
}
