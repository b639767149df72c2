/*
 * Offers the user a choice between a new attendance record, the existing one, and their merges,
 * then sets the Entity Framework state of the chosen entity. FillOptions always lists the new and
 * existing records first, then computes a merge in each direction with MixAW and adds only the
 * non-null results. When both merges exist and EqualsNow reports them equal, only one merged
 * option is shown, and it is pre-checked. SetState runs per entity.
 */
using System.Windows;
using System.Windows.Controls;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.Types.Augmentation;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Aw
{
    public class AddCheck : AwCheck
    {
        protected override void FillOptions()
        {
            Options.Add(new AwCheckOption(this, ownAw, "Neu:"));
            Options.Add(new AwCheckOption(this, otherAw, "Vorhanden:"));

            var combined = MixAW(ownAw, otherAw);
            var altered = MixAW(otherAw, ownAw);

            if (combined != null)
            {
                if (altered == null || AnwesenheitsGrid.EqualsNow(combined, altered))
                {
                    // Before the duplicate merge is dropped, its primary and secondary attendance
                    // and planning keys are cleared.
                    if (altered != null)
                    {
                        altered.Anwesenheitsschluessel = null;
                        altered.AnwesenheitsschluesselSekundär = null;
                        altered.Planungsschluessel = null;
                        altered.PlanungsschluesselSekundär = null;
                    }
                    Options.Add(new AwCheckOption(this, combined, "Kombiniert:") { IsChecked = true });
                }
                else
                {
                    Options.Add(new AwCheckOption(this, combined, "Kombiniert:"));
                    Options.Add(new AwCheckOption(this, altered, "Alternativ:"));
                }
            }
            else if (altered != null)
            {
                Options.Add(new AwCheckOption(this, altered, "Kombiniert:"));
            }
        }
        protected override void SetState(Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry Entity)
        {
            if (Entity != null)
            {
                Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry? Status;
                // If the context already tracks a different entry for the same entity object, that
                // entry is detached first.
                if (Entity.State == EntityState.Detached 
                    && Entity.QlDataContext().ObjectStateManager.TryGetObjectStateEntry(Entity.Entity, out Status) 
                    && Status != Entity
                )
                {
                    Status.ChangeState(EntityState.Detached);
                }

                // An existing record, or an entity that is already tracked as Modified or
                // Unchanged, is updated; otherwise the entity is inserted as new.
                if (otherAw != null || Entity.State == EntityState.Modified || Entity.State == EntityState.Unchanged)
                {
                    Entity.ChangeState(EntityState.Modified);
                }
                else
                {
                    Entity.ChangeState(EntityState.Added);
                }
            }
        }
    }
}
