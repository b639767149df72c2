/*
 * Links a mapped entity set to its conceptual and store schema objects, then classifies how the
 * set's entity types are spread across store sets. MapEntitySet creates an EntitySetBinding, whose
 * MapEntityType resolves each entity type mapping. It then looks at the mappings that have a
 * fragment and flags the set and its types as TPH, TPC or TPT. DelegateCache keeps lazily created
 * delegates over one shared Instance, plus helpers that attach fragment accessors, association-end
 * keys and generic-set accessors. Those helpers read the EntityType links that MapEntityType sets,
 * so linking has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

internal partial class MappingBuilder
{
    private sealed partial class EntityContainerContext
    {
        /// <summary>
        /// Resolves one mapped entity set in place. It adds no new sets; it only writes links and
        /// flags onto existing schema objects.
        /// </summary>
        internal void MapEntitySet(EntitySetMapping i)
        {
            // The binding carries the owning context and the current set into MapEntityType, which
            // is passed to ForEach as a one-argument delegate.
            var binding = new EntitySetBinding();
            binding.Owner = this;
            binding.CurrentSet = i;

            // The conceptual set is found by the mapping set's name, and the two are linked in
            // both directions.
            EntityContainerEntitySet entitySet = ConceptualSchema.EntityContainer.EntitySetLookup[binding.CurrentSet.Name];
            binding.CurrentSet.ConceptualSet = entitySet;

            // Link conceptual set and mapping set
            entitySet.EntitySetMapping = binding.CurrentSet;

            // Link entity type with mapping
            binding.CurrentSet.EntityTypeMappings.ForEach(binding.MapEntityType);

            // Mapping type for TPC, TPT, TPH detection.
            var list = binding.CurrentSet.EntityTypeMappings
                .Where(DelegateCache.FragmentPresenceFilter ??= new Func<EntityTypeMapping, bool>(DelegateCache.Instance.HasMappingFragment))
                .ToList();

            // Only fragment-bearing mappings count here, because mappings without a fragment never
            // get their EntityType assigned, and the markers below dereference it. With zero or
            // one such mapping no inheritance flag is set. This block relies on the MapEntityType
            // pass above having already run.
            if (list.Count > 1)
            {
                // TPH is tested first. Example: three mappings all pointing at store set "People"
                // give one distinct name, so every type and the set are marked TPH. The IsTypeOf
                // test below is never reached in that case.
                if (list.Select(DelegateCache.StoreSetNameSelector ??= new Func<EntityTypeMapping, string>(DelegateCache.Instance.GetStoreEntitySetName)).Distinct().Count() == 1)
                {
                    // tph
                    list.ForEach(DelegateCache.TphMarker ??= new Action<EntityTypeMapping>(DelegateCache.Instance.MarkEntityTypeAsTph));
                    binding.CurrentSet.ConceptualSet.IsTPH = true;
                    // Returning here keeps a TPH set from also being marked TPC or TPT.
                    return;
                }

                // Reached only when the fragments use two or more store sets. If no mapping is an
                // IsTypeOf(...) mapping, the set is TPC. Example: "Orders" and "OrderArchive" with
                // plain type names give TPC.
                if (!list.Exists(DelegateCache.TypeOfMappingPredicate ??= new Predicate<EntityTypeMapping>(DelegateCache.Instance.IsTypeOfMapping)))
                {
                    // tpc
                    list.ForEach(DelegateCache.TpcMarker ??= new Action<EntityTypeMapping>(DelegateCache.Instance.MarkEntityTypeAsTpc));
                    binding.CurrentSet.ConceptualSet.IsTPC = true;
                    // Unlike the TPH and TPT branches, TPC also flags the conceptual set's own
                    // EntityType, in addition to each mapped type.
                    binding.CurrentSet.ConceptualSet.EntityType.IsTPC = true;
                    return;
                }

                // tpt
                list.ForEach(DelegateCache.TptMarker ??= new Action<EntityTypeMapping>(DelegateCache.Instance.MarkEntityTypeAsTpt));
                // Multiple store sets plus at least one IsTypeOf(...) mapping give TPT.
                binding.CurrentSet.ConceptualSet.IsTPT = true;
            }
        }

        internal void MapComplexProperty(ComplexPropertyMapping i)
        {
            // Delegates to the shared complex-property mapper with this context's conceptual
            // schema. MapEntityType reaches it through a delegate cached on the owner.
            ApplyComplexPropertyMapping(ConceptualSchema, i);
        }
    }

    /// <summary>
    /// Per-set state for MapEntityType. It is created fresh for each MapEntitySet call, so
    /// CurrentSet is not shared between sets.
    /// </summary>
    private sealed class EntitySetBinding
    {
        public EntitySetMapping CurrentSet;
        public EntityContainerContext Owner;

        /// <summary>
        /// Handles two kinds of mapping. With a fragment, it links the conceptual type, the store
        /// set and the complex properties. Without one, it only attaches the modification function
        /// mapping.
        /// </summary>
        internal void MapEntityType(EntityTypeMapping i)
        {
            if (i.MappingFragment != null)
            {
                // The IsTypeOf(...) wrapper affects two things here: the closing parenthesis is
                // removed from the resolved name, and the type is recorded as the generic mapping.
                bool isTypeOf = i.TypeName.StartsWith("IsTypeOf(", StringComparison.InvariantCulture);
                string name = isTypeOf ? TypeResolver.Right(i.TypeName, ".").Replace(")", "") : TypeResolver.Right(i.TypeName, ".");
                SchemaEntityType entityType = Owner.ConceptualSchema.EntityTypes[name];

                // The link is set in both directions. The inheritance markers and
                // ResolveInheritanceMarkers read i.EntityType, and other code can reach the
                // mapping from the type.
                i.EntityType = entityType;
                entityType.EntityTypeMapping = i;

                if (isTypeOf)
                {
                    // GenericEntitySetMapping is only ever set on this path.
                    // ApplyGenericEntitySetMapping dereferences it, so it should only be called
                    // for types mapped here with IsTypeOf.
                    entityType.GenericEntitySetMapping = i;
                }

                // The store set is looked up in the store schema by the fragment's
                // StoreEntitySetName. It points back to the whole mapped entity set, not to this
                // single type mapping. Several types sharing one store set write the same
                // CurrentSet.
                EntityContainerEntitySet storeEntitySet = Owner.StoreSchema.EntityContainer.EntitySetLookup[i.MappingFragment.StoreEntitySetName];
                storeEntitySet.EntitySetMapping = CurrentSet;

                // The resolved store set is stored on the fragment so that later code can use the
                // object instead of looking the name up again.
                i.MappingFragment.StoreEntitySet = storeEntitySet;

                // The complex-property delegate is created once per owner context and then reused
                // for every fragment.
                i.MappingFragment.ComplexProperties.ForEach(Owner.ComplexPropertyAction ??= new Action<ComplexPropertyMapping>(Owner.MapComplexProperty));
                return;
            }

            // Function-only mapping: the type name is resolved the same way as above, but only
            // FunctionMapping is assigned. EntityType and the store-set links are left untouched.
            string typeName = i.TypeName.StartsWith("IsTypeOf(", StringComparison.InvariantCulture) ? TypeResolver.Right(i.TypeName, ".").Replace(")", "") : TypeResolver.Right(i.TypeName, ".");
            Owner.ConceptualSchema.EntityTypes[typeName].FunctionMapping = i.ModificationFunctionMapping;
        }
    }

    [Serializable]
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Each delegate field starts null and is filled with ??= on first use, binding a method on
        /// Instance. Later calls reuse the same delegate object. The fields are static, so one set
        /// is shared by every MappingBuilder.
        /// </summary>
        public static Func<EntityTypeMapping, bool> FragmentPresenceFilter;
        public static Func<EntityTypeMapping, string> StoreSetNameSelector;
        public static Action<EntityTypeMapping> TphMarker;
        public static Predicate<EntityTypeMapping> TypeOfMappingPredicate;
        public static Action<EntityTypeMapping> TpcMarker;
        public static Action<EntityTypeMapping> TptMarker;
        public static Func<EntityTypeMapping, bool> FragmentFilterForSet;
        public static Action<EntityTypeMapping> FragmentApplier;
        public static Func<EntityTypeMapping, bool> FragmentSetFilter;
        public static Action<EntitySetMapping> EntitySetProcessor;
        public static Func<Property, bool> PropertyKeyFilter;
        public static Func<Property, bool> PropertyKeyFilterAlt;
        public static Action<AssociationSetMapping> AssociationSetProcessor;
        public static Func<SchemaEntityType, bool> EntityTypeFilter;
        public static Action<SchemaEntityType> EntityTypeProcessor;
        public static Func<SchemaEntityType, bool> EntityTypeFilterAlt;
        public static Func<EntityContainerEntitySet, EntityContainerEntitySet> EntitySetSelector;
        public static Func<Relationship, EntityContainerEntitySet> RelationshipEntitySetSelector;
        public static Func<EntityContainerEntitySet, EntityContainerEntitySet> EntitySetSelectorAlt;
        public static Func<Relationship, bool> RelationshipFilter;
        public static Func<Relationship, EntityContainerEntitySet> RelationshipSetSelector;
        public static Func<EntityContainerEntitySet, EntityContainerEntitySet> EntitySetPassThrough;
        public static Func<Relationship, bool> RelationshipFilterAlt;
        public static Func<Relationship, bool> RelationshipFilterB;
        public static Func<Relationship, EntityContainerEntitySet> RelationshipSetSelectorB;
        public static Func<EntityContainerEntitySet, EntityContainerEntitySet> EntitySetSelectorB;
        public static Func<EntityContainerEntitySet, int> EntitySetOrdinal;
        public static Func<Relationship, bool> RelationshipFilterC;
        public static Func<Relationship, EntityContainerEntitySet> RelationshipSetSelectorC;
        public static Func<EntityContainerEntitySet, EntityContainerEntitySet> EntitySetSelectorC;
        public static Func<EntityContainerEntitySet, bool> EntitySetFilter;
        public static Func<EntityContainerEntitySet, EntityContainerEntitySet> EntitySetSelectorD;
        public static Func<EntityContainerEntitySet, bool> EntitySetFilterB;
        public static Func<EntityContainerEntitySet, EntityContainerEntitySet> EntitySetSelectorE;
        public static Func<EntityContainerEntitySet, bool> EntitySetFilterC;
        public static Func<EntityContainerEntitySet, EntityContainerEntitySet> EntitySetSelectorF;
        public static Func<EntityContainerEntitySet, bool> EntitySetFilterD;
        public static Func<EntityContainerEntitySet, EntityContainerEntitySet> EntitySetSelectorG;
        public static Func<Relationship, bool> RelationshipFilterD;
        public static Func<Relationship, bool> RelationshipFilterE;
        public static Func<Relationship, bool> RelationshipFilterF;
        public static Func<Relationship, bool> RelationshipFilterG;
        public static Func<Relationship, bool> RelationshipFilterH;
        public static Func<Relationship, bool> RelationshipFilterI;
        public static Func<Property, bool> PropertyFilter;
        public static Action<Property> PropertyProcessor;
        public static Func<Property, bool> PropertyFilterAlt;
        public static Action<Property> PropertyProcessorAlt;
        public static Action<Property> PropertyProcessorB;
        public static Action<PropertyRefElement> PropertyRefProcessor;
        public static Func<Property, bool> PropertyFilterB;
        public static Action<Property> PropertyProcessorC;
        public static Func<Property, bool> PropertyFilterC;
        public static Action<SchemaEnumType> EnumTypeProcessor;
        public static Action<EntityContainerEntitySet> EntitySetProcessorB;
        public static Func<EntityContainer, IEnumerable<EntityContainerEntitySet>> ContainerEntitySets;
        public static Func<EntityContainer, IEnumerable<EntityContainerEntitySet>> ContainerEntitySetsAlt;
        public static Func<EntityContainerMapping, IEnumerable<EntitySetMapping>> ContainerMappingSets;
        public static Func<Relationship, string> RelationshipNameSelector;
        public static Func<SchemaEntityType, string> EntityTypeNameSelector;
        public static Func<SchemaEnumType, string> EnumTypeNameSelector;
        public static Func<SchemaEntityType, string> EntityTypeNameSelectorB;
        public static Func<EntityContainerAssociationSet, string> AssociationSetNameSelector;
        public static Func<EntityContainerAssociationSet, string> AssociationSetNameSelectorB;
        public static Func<EntityContainerEntitySet, string> EntitySetNameSelector;
        public static Func<Property, string> PropertyNameKey;
        public static Func<NavigationProperty, string> NavigationNameKey;
        public static Action<SchemaEntityType> EntityTypeProcessorB;
        public static Func<Property, string> PropertyNameKeyAlt;
        public static Func<NavigationProperty, string> NavigationNameKeyAlt;
        public static Action<SchemaEntityType> EntityTypeProcessorC;
        public static Func<Relationship, string> RelationshipNameSelectorB;
        public static Func<SchemaEntityType, string> EntityTypeNameSelectorC;
        public static Func<SchemaEnumType, string> EnumTypeNameSelectorB;
        public static Func<SchemaEntityType, string> EntityTypeNameSelectorD;
        public static Func<EntityContainerAssociationSet, string> AssociationSetNameSelectorC;
        public static Func<EntityContainerAssociationSet, string> AssociationSetNameSelectorD;
        public static Func<EntityContainerEntitySet, string> EntitySetNameSelectorB;
        public static Func<Property, string> ComplexPropertyNameIndex;
        public static Func<NavigationProperty, string> ComplexNavigationNameIndex;
        public static Action<SchemaEntityType> EntityTypeProcessorD;
        public static Func<Property, string> EntityPropertyNameIndex;
        public static Func<NavigationProperty, string> EntityNavigationNameIndex;
        public static Action<SchemaEntityType> EntityTypeProcessorE;

        /// <summary>
        /// The single instance that all cached delegates are bound to. The helper methods keep no
        /// instance state of their own.
        /// </summary>
        public static readonly DelegateCache Instance = new DelegateCache();

        internal bool HasMappingFragment(EntityTypeMapping i)
        {
            return i.MappingFragment != null;
        }

        internal string GetStoreEntitySetName(EntityTypeMapping i)
        {
            return i.MappingFragment.StoreEntitySetName;
        }

        /// <summary>
        /// Requires i.EntityType to be set already, which MapEntityType does only for mappings that
        /// have a fragment.
        /// </summary>
        internal void MarkEntityTypeAsTph(EntityTypeMapping i)
        {
            i.EntityType.IsTPH = true;
        }

        /// <summary>
        /// The prefix check is case-sensitive and culture-invariant, matching the check in
        /// MapEntityType. A differently cased "istypeof(" is treated as a plain type name.
        /// </summary>
        internal bool IsTypeOfMapping(EntityTypeMapping i)
        {
            return i.TypeName.StartsWith("IsTypeOf(", StringComparison.InvariantCulture);
        }

        internal void MarkEntityTypeAsTpc(EntityTypeMapping i)
        {
            i.EntityType.IsTPC = true;
        }

        internal void MarkEntityTypeAsTpt(EntityTypeMapping i)
        {
            i.EntityType.IsTPT = true;
        }

        /// <summary>
        /// First, every fragment-bearing mapping gets its scalar, complex and condition accessors
        /// built. Then each of those mappings' entity types is added to the set's EntityTypes list,
        /// skipping any type already present.
        /// </summary>
        internal void ResolveInheritanceMarkers(EntitySetMapping i)
        {
            var fragmentMappings = i.EntityTypeMappings
                .Where(FragmentFilterForSet ??= new Func<EntityTypeMapping, bool>(Instance.HasMappingFragmentForSet))
                .ToList();
            fragmentMappings.ForEach(FragmentApplier ??= new Action<EntityTypeMapping>(Instance.ApplyFragmentMappings));

            // Uses the same fragment-presence test as the first pass, so the types collected here
            // are exactly those whose fragments were just processed.
            var mappedTypes = i.EntityTypeMappings
                .Where(FragmentSetFilter ??= new Func<EntityTypeMapping, bool>(Instance.HasFragmentForEntitySet))
                .ToList();

            // With a single mapped type, only that type is added. A set with no fragment mappings
            // leaves EntityTypes unchanged.
            if (mappedTypes.Count == 1)
            {
                if (!i.EntityTypes.Contains(mappedTypes[0].EntityType))
                {
                    i.EntityTypes.Add(mappedTypes[0].EntityType);
                }

                return;
            }

            // Contains keeps the list free of duplicates, so calling this twice for the same set
            // does not add the same type again.
            foreach (var mappedType in mappedTypes)
            {
                if (!i.EntityTypes.Contains(mappedType.EntityType))
                {
                    i.EntityTypes.Add(mappedType.EntityType);
                }
            }
        }

        internal bool HasMappingFragmentForSet(EntityTypeMapping i)
        {
            return i.MappingFragment != null;
        }

        /// <summary>
        /// The builder holds the type mapping and its fragment, so that its per-item callbacks can
        /// reach both. Scalar accessors are added before complex ones, and conditions are added
        /// last.
        /// </summary>
        internal void ApplyFragmentMappings(EntityTypeMapping i)
        {
            var builder = new FragmentAccessorBuilder();
            builder.EntityTypeMapping = i;
            builder.MappingFragment = builder.EntityTypeMapping.MappingFragment;
            builder.MappingFragment.ScalarProperties.ForEach(builder.AddScalarAccessor);
            builder.MappingFragment.ComplexProperties.ForEach(builder.AddComplexAccessor);
            builder.MappingFragment.Conditions.ForEach(builder.AddConditionAccessor);
        }

        internal bool HasFragmentForEntitySet(EntityTypeMapping i)
        {
            return i.MappingFragment != null;
        }

        /// <summary>
        /// Expects at least two end entries, reading EndProperties[0] and [1]. Scalar accessors are
        /// always added for both ends. The foreign key is mapped from the first end, or from the
        /// second end if the first attempt fails.
        /// </summary>
        internal void ApplyAssociationSetMapping(AssociationSetMapping i)
        {
            var filter = new AssociationEndFilter();
            filter.AssociationSet = i;
            filter.AssociationSet.EndProperties[0].ScalarProperties.ForEach(filter.AddFirstEndScalarAccessor);

            // Any exception thrown while mapping the first end's foreign key clears this flag.
            // Properties handled before the throw stay mapped, because ForEach stops at the
            // failing item.
            bool firstEndMapped = true;
            try
            {
                filter.AssociationSet.EndProperties[0].ScalarProperties.ForEach(filter.MapFirstEndForeignKey);
            }
            catch
            {
                firstEndMapped = false;
            }

            // The second end's accessors are added whether or not the first end succeeded. Only
            // the second end's foreign key mapping depends on firstEndMapped.
            filter.AssociationSet.EndProperties[1].ScalarProperties.ForEach(filter.AddSecondEndScalarAccessor);

            if (!firstEndMapped)
            {
                filter.AssociationSet.EndProperties[1].ScalarProperties.ForEach(filter.MapSecondEndForeignKey);
            }
        }

        internal bool IsPrimaryKeyProperty(Property i)
        {
            return i.IsPrimaryKey;
        }

        internal bool IsKeyProperty(Property i)
        {
            return i.IsPrimaryKey;
        }

        /// <summary>
        /// True only for a TPH type with no base type. For example, a TPH root such as Person
        /// qualifies, but Employee deriving from it does not.
        /// </summary>
        internal bool IsRootEntityType(SchemaEntityType i)
        {
            return i.IsTPH && i.BaseType == null;
        }

        /// <summary>
        /// Requires GenericEntitySetMapping and its fragment to be set, which happens only for
        /// IsTypeOf mappings. Only accessors whose path is new to the visitor are added.
        /// </summary>
        internal void ApplyGenericEntitySetMapping(SchemaEntityType i)
        {
            var visitor = new GenericSetVisitor();
            visitor.EntityType = i;
            // ToList runs every IsAccessorPathNew check before any AddAccessor call. Each accessor
            // is therefore judged against the visitor's state before this batch was added.
            visitor.EntityType.GenericEntitySetMapping.MappingFragment.ScalarAccessors
                .Where(visitor.IsAccessorPathNew)
                .ToList()
                .ForEach(visitor.AddAccessor);
        }

        /// <summary>
        /// Unlike IsRootEntityType, this also accepts derived TPH types that have a base type.
        /// </summary>
        internal bool IsTphEntityType(SchemaEntityType i)
        {
            return i.IsTPH;
        }
    }
}
