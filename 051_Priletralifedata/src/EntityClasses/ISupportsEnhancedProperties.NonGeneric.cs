namespace Priletra.life.data.EntityClasses;

/// <summary>
/// Entities with an Eigenschaften column holding JSON that PropertyManager reads and writes.
/// </summary>
public interface ISupportsEnhancedProperties
{
    string? Eigenschaften { get; set; }
}
