/*
 * Re-synchronizes resources and bookings with their linked counterparts through RessMan.amDelegate
 * after an item is created or removed, and lets the caller accept or reject the outcome. Both
 * methods follow one sequence. They load the non-deleted rows into a new data context, begin a
 * transaction on ContextManager.CurrentContext and run the sync steps per row, collecting results
 * and a needsSave flag. They save only if that flag is set, then await the confirmation callback
 * with the results. A true answer commits, false rolls back, and any exception inside the try
 * rolls back and is rethrown.
 */
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using Priletra.emaw.Core;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types.ValueTypeClasses;
using Raldero.Infrastructure.ContextManager;

using RessMan = Priletra.life.Managers.Ressourcen.RessourcenManager;

namespace Priletra.life.Content.Orga.Ressourcen.Managers
{

    public partial class ResourceManager
    {
        /// <summary>
        /// Runs the synchronization for each resource inside a transaction and saves only when
        /// something changed. The confirmation callback decides whether to commit or roll back.
        /// </summary>
        public async Task<bool> ValidateResources(int[] Ids, ResourceTypeViewModel? resourceType, bool newItem, bool isRemove, Func<ResourceValidationResult[], Task<bool>> confirmation)
        {
            // Both loads below run before the transaction begins and outside the try, so a failing
            // query throws without a rollback call.
            await using var db = ConnectionManager.NewDataContext();

            // Ids are resource IDs here. Unknown or deleted IDs are dropped, so an unmatched or
            // empty Ids array means no loop passes, no save, and an empty array passed to the
            // callback.
            var resources = await db.Ressourcen.Where(x => Ids.Contains(x.ResourceId) && !x.TechDaten.Geloescht).ToArrayAsync();
            // All bookings of the given resources are loaded once and split per resource in memory
            // during removal.
            var bookings = await db.RessourcenZuweisung.Where(x => Ids.Contains(x.ResourceId) && !x.TechDaten.Geloescht).ToArrayAsync();
            
            try
            {
                ContextManager.CurrentContext.BeginTransaction();

                List<ResourceValidationResult> result = new List<ResourceValidationResult>();
                bool needsSave = false;
                foreach (var resource in resources)
                {
                    // Without a given type, each resource loads and uses its own Ressourcenart.
                    // With one, every resource in the batch is synchronized against that same
                    // type.
                    if(resourceType == null)
                    {
                        resource.LoadAttribute(nameof(Priletra.life.data.EntityClasses.Ressourcen.Ressourcenart));
                    }

                    var rType = resourceType == null ? resource.Ressourcenart : resourceType.Resource;

                    // New items are synchronized only when the condition on the resource type
                    // holds. Otherwise they are reported as UpToDate.
                    if (newItem)
                    {
                        // newItem and isRemove are checked independently, so a call with both set
                        // runs the creation step and then the removal step for the same resource.
                        var b1 = RessMan.amDelegate.ConditionSatisfied(rType);

                        if (b1)
                        {
                            var res1 = RessMan.amDelegate.SynchronizeLinkedBookings(resource, rType); // 31.01.2022, Funktionsaufruf von Ressource.AfterCreate übernommen, wg Trigger-Reihenfolge bei Filterfelder-Update
                            // Only a return of exactly 1 marks the batch for saving, while the
                            // result says Updated whenever the condition holds. A return of 0
                            // therefore reports Updated without triggering a save.
                            needsSave = needsSave || res1 == 1;
                            result.Add(new ResourceValidationResult(resource, SynchronizeOpResult.Updated));
                        }
                        else
                        {
                            result.Add(new ResourceValidationResult(resource, SynchronizeOpResult.UpToDate));
                        }
                    }

                    // Removal runs without the ConditionSatisfied check and adds no result entry.
                    // With newItem false, the callback gets an empty array even when bookings
                    // changed.
                    if(isRemove)
                    {
                        // Passes the bookings of the same product and barcode, newest first.
                        var prodBookings = bookings.Where(x => x.Ressourcen.ProductId == resource.ProductId && x.Ressourcen.Barcode == resource.Barcode).OrderByDescending(x => x.TechDaten.Anlagezeitpunkt).ToArray();
                        var changesCount = RessMan.amDelegate.SynchronizeProductsBookings(resource, rType, prodBookings);

                        // Any positive change count from the removal step marks the batch for
                        // saving.
                        needsSave = needsSave || changesCount > 0;
                    }
                }

                var changesTrack1 = db.ChangeTracker.Entries().Where(x => x.State != Microsoft.EntityFrameworkCore.EntityState.Unchanged).ToArray();
                // Entities changed by the delegate calls while needsSave stays false are not
                // written here and remain unsaved when the context is disposed.
                var changesCount1 = needsSave ? await db.SaveChangesAsync() : 0;
                var changesTrack2 = db.ChangeTracker.Entries().Where(x => x.State != Microsoft.EntityFrameworkCore.EntityState.Unchanged).ToArray();

                // The changes are already saved inside the open transaction, so rolling back after
                // a refusal discards them.
                var confirmed = await confirmation(result.ToArray());

                // The return value mirrors the callback's answer, so callers can tell a commit
                // from a rollback.
                if(confirmed)
                {
                    ContextManager.CurrentContext.CommitTransaction();
                    return true;
                }
                else
                {
                    ContextManager.CurrentContext.RollbackTransaction();
                    return false;
                }
                
            }
            catch (Exception ex)
            {
                // Any failure rolls back before the exception is rethrown.
                ContextManager.CurrentContext.RollbackTransaction();
                // throw; keeps the original exception and its stack trace after the rollback.
                throw;
            }

        }

        /// <summary>
        /// Booking counterpart of ValidateResources, with the same save, confirm, commit or
        /// rollback sequence.
        /// </summary>
        public async Task<bool> ValidateBookings(int[] Ids, ResourceTypeViewModel? resourceType, bool newItem, bool isRemove, Func<BookingValidationResult[], Task<bool>> confirmation)
        {
            await using var db = ConnectionManager.NewDataContext();

            // Ids here are booking IDs (RessourceZuweisungID), not resource IDs. Unknown or
            // deleted bookings are skipped.
            var bookings = await db.RessourcenZuweisung.Where(x => Ids.Contains(x.RessourceZuweisungID) && !x.TechDaten.Geloescht).ToArrayAsync();

            try
            {
                ContextManager.CurrentContext.BeginTransaction();

                List<BookingValidationResult> result = new List<BookingValidationResult>();
                bool needsSave = false;
                foreach (var booking in bookings)
                {
                    if(resourceType == null)
                    {
                        // Loads the type on the booked resource, so booking.Ressourcen must be
                        // available for every loaded booking.
                        booking.Ressourcen.LoadAttribute(nameof(Priletra.life.data.EntityClasses.Ressourcen.Ressourcenart));
                    }

                    var rType = resourceType == null ? booking.Ressourcen.Ressourcenart : resourceType.Resource;

                    if (newItem)
                    {
                        var b1 = RessMan.amDelegate.ConditionSatisfied(rType);

                        if (b1)
                        {
                            // As in the resource path, only a return of 1 sets needsSave, yet
                            // Updated is reported whenever the condition holds.
                            var res1 = RessMan.amDelegate.SynchronizeLinkedResource(rType, booking); // 31.01.2022, Funktionsaufruf von RessourcenZuweisung.AfterCreate übernommen, wg Trigger-Reihenfolge bei Filterfelder-Update
                            needsSave = needsSave || res1 == 1;
                            result.Add(new BookingValidationResult(booking, SynchronizeOpResult.Updated));
                        }
                        else
                        {
                            result.Add(new BookingValidationResult(booking, SynchronizeOpResult.UpToDate));
                        }
                    }

                    if (isRemove)
                    {
                        // Unlike ValidateResources, removal here is gated by the type condition.
                        // When the condition fails, the booking gets no result entry and nothing
                        // is synchronized.
                        var b1 = RessMan.amDelegate.ConditionSatisfied(rType);

                        if(b1)
                        {
                            // Looks up the non-deleted resources with the same product and barcode
                            // as the booked resource.
                            var prodResources = await db.Ressourcen.Where(x => x.ProductId == booking.Ressourcen.ProductId && !x.TechDaten.Geloescht && x.Barcode == booking.Ressourcen.Barcode)
                                .Include(x => x.Ressourcenart)
                                .ToArrayAsync();

                            // bookingRes is null when the booked resource itself is not among the
                            // non-deleted candidates, for example after it was marked deleted.
                            var bookingRes = prodResources.FirstOrDefault(x => x.ResourceId == booking.ResourceId);

                            HandleSynchronizeResult res;

                            // Prefers the booking's own resource. If it is not among them, a
                            // compatible resource is used. A booking whose resource has no type
                            // throws.
                            if (bookingRes != null)
                            {
                                res = RessMan.amDelegate.SynchronizeResource(bookingRes, booking);
                            }
                            else if (booking.Ressourcen.RessourcenArtId.HasValue)
                            {
                                // The fallback passes the booked resource's own type, not rType,
                                // together with all candidates.
                                res = RessMan.amDelegate.SynchronizeResourceToCompatibleResource(booking.Ressourcen.Ressourcenart, booking, prodResources);
                            }
                            else
                            {
                                throw new InvalidOperationException();
                            }

                            // Only Changed counts as an update. Every other
                            // HandleSynchronizeResult is reported as UpToDate and does not mark
                            // the batch for saving.
                            if (res == HandleSynchronizeResult.Changed)
                            {
                                result.Add(new BookingValidationResult(booking, SynchronizeOpResult.Updated));
                            }
                            else
                            {
                                result.Add(new BookingValidationResult(booking, SynchronizeOpResult.UpToDate));
                            }

                            needsSave = needsSave || res == HandleSynchronizeResult.Changed;
                        }
                    }
                }

                var changesTrack1 = db.ChangeTracker.Entries().Where(x => x.State != Microsoft.EntityFrameworkCore.EntityState.Unchanged).ToArray();
                // As in ValidateResources, tracked changes are written only when a step reported
                // one.
                var changesCount1 = needsSave ? await db.SaveChangesAsync() : 0;
                var changesTrack2 = db.ChangeTracker.Entries().Where(x => x.State != Microsoft.EntityFrameworkCore.EntityState.Unchanged).ToArray();

                var confirmed = await confirmation(result.ToArray());

                if (confirmed)
                {
                    ContextManager.CurrentContext.CommitTransaction();
                    return true;
                }
                else
                {
                    ContextManager.CurrentContext.RollbackTransaction();
                    return false;
                }

            }
            catch (Exception ex)
            {
                ContextManager.CurrentContext.RollbackTransaction();
                throw;
            }
        }
    }
}
