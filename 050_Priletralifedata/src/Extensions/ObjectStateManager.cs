/*
 * Gives lookups over the change tracker of the context passed to the constructor, either for one
 * entity or for all entries in a given EntityState.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.data.Extensions;

public class ObjectStateManager
{
    private readonly DbContext ctx;

    public ObjectStateManager(QlDataContext context)
    {
        ctx = context;
    }

    public EntityEntry<CommonEntityBase> GetObjectStateEntry(CommonEntityBase entity)
    {
        return ctx.Entry(entity);
    }

    public EntityEntry GetObjectStateEntry(object entity)
    {
        return ctx.Entry(entity);
    }

    public IEnumerable<EntityEntry> GetObjectStateEntries(EntityState state)
    {
        return ctx.ChangeTracker.Entries().Where(x => x.State == state);
    }

    public IEnumerable<TEntity> GetObjectStateEntries<TEntity>(EntityState state) where TEntity : CommonEntityBase
    {
        // Every tracked entry in the requested state is cast to TEntity. If any of them is of
        // another type, enumerating the result throws InvalidCastException.
        return ctx.ChangeTracker.Entries().Where(x => x.State == state).Select(x => (TEntity)x.Entity);
    }

    public bool TryGetObjectStateEntry(object entity, out EntityEntry entityEntry)
    {
        // Entry does not attach an untracked entity; its entry reports Detached. In that case the
        // method returns false, but entityEntry is still set.
        entityEntry = ctx.Entry(entity);
        return entityEntry.State != EntityState.Detached;
    }
}
