/*
 * Typed access to an entity's extension-properties model.
 */
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.data.EntityClasses;

/// <summary>
/// The out modifier lets a more derived model type be used where a base-typed one is expected.
/// </summary>
public interface ISupportsEnhancedProperties<out TModel> : ISupportsEnhancedProperties where TModel : EnhancedPropertiesBase
{
    /// <summary>
    /// NotMapped keeps the model out of database mapping.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    TModel EnhancedProps { get; }
}
