namespace Priletra.life.data.EnhancedProperties;

public class ReferenznummerartenEnhancedProperties : EnhancedPropertiesBase
{
    /// <summary>Numbers of this type are shown with the person in a custom page's display data.</summary>
    public bool ShowInDisplayDataSet { get; set; }
}
