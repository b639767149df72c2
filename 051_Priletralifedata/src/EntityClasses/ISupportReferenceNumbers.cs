using System.Collections.Generic;

namespace Priletra.life.data.EntityClasses;

/// <summary>
/// Entities with reference numbers; Numbers hands out the entity's own Referenznummern list.
/// </summary>
public interface ISupportReferenceNumbers
{
    List<Referenznummern> Numbers { get; }
}
