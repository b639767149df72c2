/*
 * An AwCheck for deletions. It offers the new and the existing attendance record as options.
 * SetState then marks an applied entity either Modified or Deleted.
 */
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.Extensions;

namespace Priletra.life.Aw;

public class DelCheck : AwCheck
{
    protected override void FillOptions()
    {
        Options.Add(new(this, ownAw, "Neu:"));
        Options.Add(new(this, otherAw, "Vorhanden:"));
    }

    protected override void SetState(EntityEntry? Entity)
    {
        if (Entity != null)
        {
            if (Entity.State == EntityState.Detached)
            {
                EntityEntry? ActualEntity = null;
                // If the context already tracks a different entry for the same entity object, that
                // entry is detached, so only this one stays tracked.
                if (Entity.QlDataContext().ObjectStateManager.TryGetObjectStateEntry(Entity.Entity, out ActualEntity))
                    if (ActualEntity != Entity)
                    {
                        ActualEntity.ChangeState(EntityState.Detached);
                    }
            }
            // An entity with an existing counterpart, or one that is already new or changed, is
            // kept as Modified. Anything else is deleted.
            if (otherAw != null || Entity.State == EntityState.Added || Entity.State == EntityState.Modified)
            {
                Entity.ChangeState(EntityState.Modified);
            }
            else
            {
                Entity.ChangeState(EntityState.Deleted);
            }
        }
    }
}
