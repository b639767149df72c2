/*
 * Builds the choices offered when an edited attendance record meets stored data, and sets the
 * tracking state of the entity that is applied. FillOptions lists the new record and the existing
 * one. When a conflicting record exists, it also lists up to two merged records produced by MixAW
 * in each direction. SetState follows the same steps as the deletion check, except that an entity
 * with no counterpart is Added rather than Deleted.
 */
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data;

namespace Priletra.life.Aw;

public class EditCheck : AwCheck
{
    public AnwesenheitTn? currentAw { get; set; } = null;

    protected override void FillOptions()
    {
        Options.Add(new(this, ownAw, "Neu:"));
        // With no conflicting record but a current one, the current record is offered unchanged
        // and no merge is tried.
        if (otherAw == null && currentAw != null)
        {
            Options.Add(new AwCheckOptionWithoutChange(this, currentAw, "Vorhanden:"));
        }
        else
        {
            Options.Add(new(this, otherAw, "Vorhanden:"));
            // Merges both ways, own into other and other into own. Either result may be null.
            AnwesenheitTn? Asec1 = MixAW(ownAw, otherAw);
            AnwesenheitTn? Asec2 = MixAW(otherAw, ownAw);
            if (Asec1 != null)
            {
                // If only the first merge succeeds, or both merges are equal, a single preselected
                // combined option is added. The second merge's four key references are cleared.
                if (Asec2 == null || AnwesenheitsGrid.EqualsNow(Asec1, Asec2))
                {
                    if (Asec2 != null)
                    {
                        Asec2.Anwesenheitsschluessel = null;
                        Asec2.AnwesenheitsschluesselSekundär = null;
                        Asec2.Planungsschluessel = null;
                        Asec2.PlanungsschluesselSekundär = null;
                    }
                    Options.Add(new(this, Asec1, "Kombiniert:") { IsChecked = true });
                }
                else
                {
                    // When the two merges differ, both are offered and neither is preselected.
                    Options.Add(new(this, Asec1, "Kombiniert:"));
                    Options.Add(new(this, Asec2, "Alternativ:"));
                }
            }
            else if (Asec2 != null)
            {
                Options.Add(new(this, Asec2, "Kombiniert:"));
            }
        }
    }

    protected override void SetState(EntityEntry? Entity)
    {
        if (Entity != null)
        {
            if (Entity.State == EntityState.Detached)
            {
                EntityEntry? ActualEntity = null;
                if (((QlDataContext)Entity.Context).ObjectStateManager.TryGetObjectStateEntry(Entity.Entity, out ActualEntity))
                    if (ActualEntity != Entity)
                    {
                        ActualEntity.ChangeState(EntityState.Detached);
                    }
            }
            if (otherAw != null || Entity.State == EntityState.Added || Entity.State == EntityState.Modified)
            {
                Entity.ChangeState(EntityState.Modified);
            }
            else
            {
                // An entity with no counterpart that is neither new nor modified is added.
                Entity.ChangeState(EntityState.Added);
            }
        }
    }
}
