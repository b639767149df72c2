/*
 * Ties a data item to a CommonEntityBase entity type and gives it a primary Id of any type. The
 * non-generic base lets callers handle such items without knowing either type.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Classes.BaseClasses;

public interface ISingleDataItem
{
}

public interface ISingleDataItem<TPrimaryIdType, TEntity> : ISingleDataItem
        where TEntity : CommonEntityBase
{
    // Define a primary id property.
    TPrimaryIdType Id { get; set; }
}
