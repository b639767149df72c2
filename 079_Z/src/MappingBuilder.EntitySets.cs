/*
 * Orders the entity sets of the secondary schema's default container in repeated passes, moving
 * them from a pending list into an ordered accepted list kept on a shared MappingState. Each pass
 * takes the pending sets that a state predicate accepts. If none qualify, it rebuilds the state's
 * association dictionary with more filters and tries again, and it can force one pick once per
 * run. The loop ends when a pass moves nothing, and leftover sets throw. Four lists on model.mvg
 * are then projected from the accepted or fallback sets.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Z.EntityFramework.Extensions;
using Z.EntityFramework.Extensions.Core.Infrastructure;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

internal partial class MappingBuilder
{
    public static void MapEntitySets(DbModel model, SchemaMapping schemaMapping, Schema primarySchema, Schema secondarySchema)
    {
        bool hasMapped = false;
        bool usedRelationFallback = false;
        // Never reset, so only one forced pick happens per call; a second stall ends the loop.
        bool forcedPick = false;
        MappingState state = new MappingState();
        state.AllowedSets = new List<EntityContainerEntitySet>();
        List<EntityContainerEntitySet> fallbackSets = new List<EntityContainerEntitySet>();
        DelegateCache cache = DelegateCache.Instance;

        // Pending sets; every accepted set is removed from this list, and anything left at the end
        // counts as unmapped.
        state.RemovableSets = secondarySchema.DefaultEntityContainer.EntitySets.Select(cache.SelectEntitySetIdentity).ToList();
        // ToDictionary throws on duplicate keys, so the selected sets must give distinct keys
        // after Distinct.
        state.EntitySetMap = secondarySchema.Associations.Select(cache.SelectDependentEntitySet).Distinct().ToDictionary(cache.SelectEntitySetIdentityAlt);

        do
        {
            hasMapped = false;

            List<EntityContainerEntitySet> list = state.RemovableSets.Where(state.IsNotMapped).ToList();
            // Nothing qualifies, so the dictionary is rebuilt from a filtered subset of
            // associations and the pass is retried.
            if (list.Count == 0)
            {
                usedRelationFallback = true;
                state.EntitySetMap = secondarySchema.Associations
                    .Where(cache.HasDistinctEndTypes)
                    .Where(state.ConnectsAllowedSets)
                    .Select(cache.SelectDependentEntitySetAlt)
                    .Distinct()
                    .ToDictionary(cache.SelectEntitySetIdentityB);
                list = state.RemovableSets.Where(state.IsNotMappedAlt).ToList();

                if (!list.Any())
                {
                    // Second, narrower tier: the previous filters plus one more association
                    // predicate.
                    state.EntitySetMap = secondarySchema.Associations
                        .Where(cache.HasDistinctEndTypesAlt)
                        .Where(state.ConnectsAllowedSetsAlt)
                        .Where(cache.IsZeroOrOneToManyAssociation)
                        .ToList()
                        .Select(cache.SelectDependentEntitySetB)
                        .Distinct()
                        .ToDictionary(cache.SelectEntitySetIdentityC);

                    list = state.RemovableSets.Where(state.IsNotMappedAlt2).ToList();
                }
            }
            if (list.Count == 0 && state.RemovableSets.Count > 0)
            {
                if (!forcedPick)
                {
                    // OrderByDescending is stable, so ties keep their pending-list order.
                    EntityContainerEntitySet first = state.RemovableSets.OrderByDescending(cache.CountAssociationSetEnds).First();
                    list = new List<EntityContainerEntitySet> { first };
                    forcedPick = true;
                }
            }
            if (list.Count > 0)
            {
                hasMapped = true;
                // Records sets that were found only after a fallback rebuild, for the second list
                // built below.
                if (usedRelationFallback)
                {
                    fallbackSets.AddRange(list);
                }
                state.AllowedSets.AddRange(list);
                list.ForEach(state.RemoveFromRemovable);
                usedRelationFallback = false;
                // Rebuilt after AllowedSets grows so the next pass's predicate sees the newly
                // accepted sets.
                state.EntitySetMap = secondarySchema.Associations
                    .Where(cache.HasDistinctEndTypesB)
                    .Where(state.ConnectsAllowedSetsAlt2)
                    .Select(cache.SelectDependentEntitySetC)
                    .Distinct()
                    .ToDictionary(cache.SelectEntitySetIdentityD);
            }
        }
        while (hasMapped);

        if (state.RemovableSets.Count > 0)
        {
            throw new Exception(string.Format("Some EntitySet has not beed mapped: {0}", state.RemovableSets.Count));
        }
        model.mvg.ekf = state.AllowedSets.Where(cache.HasEntitySetMapping).Select(cache.SelectConceptualSet).Distinct().ToList();
        model.mvg.ekk = fallbackSets.Where(cache.HasEntitySetMappingB).Select(cache.SelectConceptualSetB).Distinct().ToList();
        model.mvg.ekj = state.AllowedSets.Where(cache.HasEntitySetMappingC).Select(cache.SelectConceptualSetC).Distinct().ToList();
        model.mvg.ekd = state.AllowedSets.Where(cache.HasEntitySetMappingD).Select(cache.SelectConceptualSetD).Distinct().ToList();
        // Reversed in place, so this list runs opposite to the acceptance order.
        model.mvg.ekd.Reverse();
    }
}
