/*
 * Supplies the small selector, predicate and mutator methods used while the mapping is built from
 * conceptual and store schema objects, plus small context classes whose fields hold state for
 * callbacks passed as method groups. The DelegateCache methods classify relationships by the
 * multiplicity of their ends, resolve CLR types for properties and enums, default table names, and
 * build name-keyed dictionaries of properties and navigation properties, caching the key delegates
 * on first use. AssociationSetContext links an association set mapping to its conceptual set and
 * then hands each end property to AssociationEndMappingContext. That class uses RoleMatchContext
 * to find the single end whose role matches. FragmentAccessorBuilder appends accessor mappings to
 * a fragment for scalar, complex and condition property mappings. Callers must set each context's
 * fields before passing its methods as delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

/// <summary>
/// Class containing all method to facilitate the mapping building.
/// </summary>
internal partial class MappingBuilder
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Returns its argument unchanged, so it can be passed where a projection from an entity
        /// set to an entity set is required.
        /// </summary>
        internal EntityContainerEntitySet SelectEntitySetIdentity(EntityContainerEntitySet i)
        {
            return i;
        }

        /// <summary>
        /// Follows the relationship's referential constraint to the dependent end's entity type and
        /// returns that type's entity set; if ReferentialConstraint is null, the member access
        /// throws NullReferenceException.
        /// </summary>
        internal EntityContainerEntitySet SelectDependentEntitySet(Relationship i)
        {
            return i.ReferentialConstraint.Dependent.EntityType.EntitySet;
        }

        internal EntityContainerEntitySet SelectEntitySetIdentityAlt(EntityContainerEntitySet i)
        {
            return i;
        }

        /// <summary>
        /// True when the two ends name different types, so relationships whose ends share one type
        /// are excluded; only Ends[0] and Ends[1] are read, so every relationship passed here needs
        /// at least two ends.
        /// </summary>
        internal bool HasDistinctEndTypes(Relationship i)
        {
            return i.Ends[0].Type != i.Ends[1].Type;
        }

        internal EntityContainerEntitySet SelectDependentEntitySetAlt(Relationship i)
        {
            return i.ReferentialConstraint.Dependent.EntityType.EntitySet;
        }

        internal EntityContainerEntitySet SelectEntitySetIdentityB(EntityContainerEntitySet i)
        {
            return i;
        }

        internal bool HasDistinctEndTypesAlt(Relationship i)
        {
            return i.Ends[0].Type != i.Ends[1].Type;
        }

        /// <summary>
        /// Checks for one "0..1" end and one "*" end in either order: ends ("*", "0..1") and
        /// ("0..1", "*") both return true, while ("1", "*") returns false.
        /// </summary>
        internal bool IsZeroOrOneToManyAssociation(Relationship i)
        {
            return (i.Ends[0].Multiplicity == "0..1" && i.Ends[1].Multiplicity == "*")
                || (i.Ends[0].Multiplicity == "*" && i.Ends[1].Multiplicity == "0..1");
        }

        internal EntityContainerEntitySet SelectDependentEntitySetB(Relationship i)
        {
            return i.ReferentialConstraint.Dependent.EntityType.EntitySet;
        }

        internal EntityContainerEntitySet SelectEntitySetIdentityC(EntityContainerEntitySet i)
        {
            return i;
        }

        internal int CountAssociationSetEnds(EntityContainerEntitySet i)
        {
            return i.AssociationSetEnds.Count;
        }

        internal bool HasDistinctEndTypesB(Relationship i)
        {
            return i.Ends[0].Type != i.Ends[1].Type;
        }

        internal EntityContainerEntitySet SelectDependentEntitySetC(Relationship i)
        {
            return i.ReferentialConstraint.Dependent.EntityType.EntitySet;
        }

        internal EntityContainerEntitySet SelectEntitySetIdentityD(EntityContainerEntitySet i)
        {
            return i;
        }

        /// <summary>
        /// A null check to apply before SelectConceptualSet, which dereferences EntitySetMapping
        /// without checking it.
        /// </summary>
        internal bool HasEntitySetMapping(EntityContainerEntitySet i)
        {
            return i.EntitySetMapping != null;
        }

        internal EntityContainerEntitySet SelectConceptualSet(EntityContainerEntitySet i)
        {
            return i.EntitySetMapping.ConceptualSet;
        }

        internal bool HasEntitySetMappingB(EntityContainerEntitySet i)
        {
            return i.EntitySetMapping != null;
        }

        internal EntityContainerEntitySet SelectConceptualSetB(EntityContainerEntitySet i)
        {
            return i.EntitySetMapping.ConceptualSet;
        }

        internal bool HasEntitySetMappingC(EntityContainerEntitySet i)
        {
            return i.EntitySetMapping != null;
        }

        internal EntityContainerEntitySet SelectConceptualSetC(EntityContainerEntitySet i)
        {
            return i.EntitySetMapping.ConceptualSet;
        }

        internal bool HasEntitySetMappingD(EntityContainerEntitySet i)
        {
            return i.EntitySetMapping != null;
        }

        internal EntityContainerEntitySet SelectConceptualSetD(EntityContainerEntitySet i)
        {
            return i.EntitySetMapping.ConceptualSet;
        }

        /// <summary>
        /// These multiplicity predicates compare the literal strings "1", "0..1" and "*" with exact
        /// equality, so any other spelling matches none of them.
        /// </summary>
        internal bool IsManyToMany(Relationship i)
        {
            return i.Ends[0].Multiplicity == "*" && i.Ends[1].Multiplicity == "*";
        }

        internal bool IsManyToZeroOrOne(Relationship i)
        {
            return (i.Ends[0].Multiplicity == "0..1" && i.Ends[1].Multiplicity == "*")
                || (i.Ends[0].Multiplicity == "*" && i.Ends[1].Multiplicity == "0..1");
        }

        /// <summary>
        /// Matches a "1" end paired with a "0..1" end in either order; two "1" ends are matched by
        /// IsOneToOne and two "0..1" ends by IsZeroOrOneToZeroOrOne instead.
        /// </summary>
        internal bool IsOneToZeroOrOne(Relationship i)
        {
            return (i.Ends[0].Multiplicity == "0..1" && i.Ends[1].Multiplicity == "1")
                || (i.Ends[0].Multiplicity == "1" && i.Ends[1].Multiplicity == "0..1");
        }

        internal bool IsOneToOne(Relationship i)
        {
            return i.Ends[0].Multiplicity == "1" && i.Ends[1].Multiplicity == "1";
        }

        internal bool IsOneToMany(Relationship i)
        {
            return (i.Ends[0].Multiplicity == "1" && i.Ends[1].Multiplicity == "*")
                || (i.Ends[0].Multiplicity == "*" && i.Ends[1].Multiplicity == "1");
        }

        internal bool IsZeroOrOneToZeroOrOne(Relationship i)
        {
            return i.Ends[0].Multiplicity == "0..1" && i.Ends[1].Multiplicity == "0..1";
        }

        /// <summary>
        /// A TypeName without a dot counts as unqualified and goes to ResolveScalarType, which
        /// resolves a CLR type through TypeResolver.ResolveClrType with a null second argument;
        /// dotted names are selected separately by IsQualifiedTypeName.
        /// </summary>
        internal bool IsNonQualifiedTypeName(Property i)
        {
            return !i.TypeName.Contains(".");
        }

        internal void ResolveScalarType(Property i)
        {
            i.Type = TypeResolver.ResolveClrType(i.TypeName, null);
        }

        internal bool IsQualifiedTypeName(Property i)
        {
            return i.TypeName.Contains(".");
        }

        /// <summary>
        /// Uses exact, case-sensitive comparisons: only "Computed" sets IsComputed, and only a
        /// ConcurrencyMode of "Fixed" sets IsConcurrency; any other value, including null, yields
        /// false.
        /// </summary>
        internal void ComputeIsComputed(Property i)
        {
            i.IsComputed = i.StoreGeneratedPattern == "Computed";
        }

        internal void ComputeIsConcurrency(Property i)
        {
            i.IsConcurrency = i.ConcurrencyMode == "Fixed";
        }

        /// <summary>
        /// Flags the property referenced by a key PropertyRef as a primary key; this method only
        /// sets the flag and never clears it.
        /// </summary>
        internal void MarkPrimaryKey(PropertyRefElement i)
        {
            i.Property.IsPrimaryKey = true;
        }

        internal bool IsNonQualifiedTypeNameAlt(Property i)
        {
            return !i.TypeName.Contains(".");
        }

        internal void ResolveScalarTypeAlt(Property i)
        {
            i.Type = TypeResolver.ResolveClrType(i.TypeName, null);
        }

        internal bool IsQualifiedTypeNameAlt(Property i)
        {
            return i.TypeName.Contains(".");
        }

        /// <summary>
        /// An enum with a null or empty UnderlyingTypeName defaults to int; otherwise the name is
        /// resolved the same way scalar property types are.
        /// </summary>
        internal void ResolveEnumUnderlyingType(SchemaEnumType i)
        {
            if (!string.IsNullOrEmpty(i.UnderlyingTypeName))
            {
                i.Type = TypeResolver.ResolveClrType(i.UnderlyingTypeName, null);
                return;
            }
            i.Type = typeof(int);
        }

        /// <summary>
        /// Falls back to the entity set name when no table is given: Name "Orders" with Table null
        /// or "" becomes Table "Orders", while a non-empty Table is kept.
        /// </summary>
        internal void DefaultTableName(EntityContainerEntitySet i)
        {
            i.Table = string.IsNullOrEmpty(i.Table) ? i.Name : i.Table;
        }

        internal IEnumerable<EntityContainerEntitySet> GetEntitySets(EntityContainer i)
        {
            return i.EntitySets;
        }

        internal IEnumerable<EntityContainerEntitySet> GetEntitySetsAlt(EntityContainer i)
        {
            return i.EntitySets;
        }

        internal IEnumerable<EntitySetMapping> GetEntitySetMappings(EntityContainerMapping i)
        {
            return i.EntitySetMappings;
        }

        internal string GetRelationshipName(Relationship i)
        {
            return i.Name;
        }

        internal string GetEntityTypeName(SchemaEntityType i)
        {
            return i.Name;
        }

        internal string GetEnumTypeName(SchemaEnumType i)
        {
            return i.Name;
        }

        internal string GetEntityTypeNameAlt(SchemaEntityType i)
        {
            return i.Name;
        }

        internal string GetAssociationSetName(EntityContainerAssociationSet i)
        {
            return i.Name;
        }

        internal string GetAssociationName(EntityContainerAssociationSet i)
        {
            return i.AssociationName;
        }

        internal string GetEntitySetName(EntityContainerEntitySet i)
        {
            return i.Name;
        }

        /// <summary>
        /// Builds name-keyed lookups of the entity type's properties into mva and its navigation
        /// properties into muz. Each key selector delegate is created once and cached in its field,
        /// so later calls reuse it. ToDictionary throws ArgumentException if two properties, or two
        /// navigation properties, share a name.
        /// </summary>
        internal void AssignPropertyAndNavigationKeys(SchemaEntityType i)
        {
            if (PropertyNameKey == null)
                PropertyNameKey = Instance.GetPropertyName;
            i.mva = i.Properties.ToDictionary(PropertyNameKey);

            if (NavigationNameKey == null)
                NavigationNameKey = Instance.GetNavigationPropertyName;
            i.muz = i.NavigationProperties.ToDictionary(NavigationNameKey);
        }

        internal string GetPropertyName(Property i)
        {
            return i.Name;
        }

        internal string GetNavigationPropertyName(NavigationProperty i)
        {
            return i.Name;
        }

        internal void AssignPropertyAndNavigationKeysAlt(SchemaEntityType i)
        {
            if (PropertyNameKeyAlt == null)
                PropertyNameKeyAlt = Instance.GetPropertyNameAlt;
            i.mva = i.Properties.ToDictionary(PropertyNameKeyAlt);

            if (NavigationNameKeyAlt == null)
                NavigationNameKeyAlt = Instance.GetNavigationPropertyNameAlt;
            i.muz = i.NavigationProperties.ToDictionary(NavigationNameKeyAlt);
        }

        internal string GetPropertyNameAlt(Property i)
        {
            return i.Name;
        }

        internal string GetNavigationPropertyNameAlt(NavigationProperty i)
        {
            return i.Name;
        }

        internal string GetRelationshipNameAlt(Relationship i)
        {
            return i.Name;
        }

        internal string GetEntityTypeNameB(SchemaEntityType i)
        {
            return i.Name;
        }

        internal string GetEnumTypeNameAlt(SchemaEnumType i)
        {
            return i.Name;
        }

        internal string GetEntityTypeNameC(SchemaEntityType i)
        {
            return i.Name;
        }

        internal string GetAssociationSetNameAlt(EntityContainerAssociationSet i)
        {
            return i.Name;
        }

        internal string GetAssociationNameAlt(EntityContainerAssociationSet i)
        {
            return i.AssociationName;
        }

        internal string GetEntitySetNameAlt(EntityContainerEntitySet i)
        {
            return i.Name;
        }

        /// <summary>
        /// Fills mva and muz like AssignPropertyAndNavigationKeys, but builds them through
        /// DictionaryBuilder.cgc with a separate cached selector and a distinct label string for
        /// each index.
        /// </summary>
        internal void AssignComplexIndexKeys(SchemaEntityType i)
        {
            if (ComplexPropertyNameIndex == null)
                ComplexPropertyNameIndex = Instance.GetComplexPropertyName;
            i.mva = DictionaryBuilder.cgc(i.Properties, ComplexPropertyNameIndex, "ComplexTypes_Index_Properties_Name");

            if (ComplexNavigationNameIndex == null)
                ComplexNavigationNameIndex = Instance.GetComplexNavigationPropertyName;
            i.muz = DictionaryBuilder.cgc(i.NavigationProperties, ComplexNavigationNameIndex, "ComplexTypes_Index_NavigationProperties_Name");
        }

        internal string GetComplexPropertyName(Property i)
        {
            return i.Name;
        }

        internal string GetComplexNavigationPropertyName(NavigationProperty i)
        {
            return i.Name;
        }

        /// <summary>
        /// The entity-type counterpart of AssignComplexIndexKeys; it differs only in its cached
        /// delegates and its "EntityTypes_" labels.
        /// </summary>
        internal void AssignEntityIndexKeys(SchemaEntityType i)
        {
            if (EntityPropertyNameIndex == null)
                EntityPropertyNameIndex = Instance.GetEntityPropertyName;
            i.mva = DictionaryBuilder.cgc(i.Properties, EntityPropertyNameIndex, "EntityTypes_Index_Properties_Name");

            if (EntityNavigationNameIndex == null)
                EntityNavigationNameIndex = Instance.GetEntityNavigationPropertyName;
            i.muz = DictionaryBuilder.cgc(i.NavigationProperties, EntityNavigationNameIndex, "EntityTypes_Index_NavigationProperties_Name");
        }

        internal string GetEntityPropertyName(Property i)
        {
            return i.Name;
        }

        internal string GetEntityNavigationPropertyName(NavigationProperty i)
        {
            return i.Name;
        }
    }

    /// <summary>
    /// Holds both schemas so that MapAssociationSet can be passed as a one-argument callback; both
    /// fields must be set before it runs.
    /// </summary>
    private sealed class AssociationSetContext
    {
        public Schema ConceptualSchema;
        public Schema StoreSchema;

        /// <summary>
        /// Initializes an AssociationSetMapping object with its conceptual and store sets.
        /// </summary>
        /// <param name="associationSetMapping">The AssociationSetMapping object.</param>
        internal void MapAssociationSet(AssociationSetMapping associationSetMapping)
        {
            // A fresh context is created for each mapping, so the end-property callback sees this
            // mapping's conceptual set.
            var context = new AssociationEndMappingContext();

            string storeEntitySetName = TypeResolver.GetNameAfterLast(associationSetMapping.TypeName, ".");
            // The set is first looked up by the name that TypeResolver.GetNameAfterLast derives from the
            // mapping's TypeName with "." as separator; only when that finds nothing is the full
            // TypeName tried against the second index.
            context.ConceptualAssociationSet = TypeResolver.GetValueOrDefault(ConceptualSchema.DefaultEntityContainer.AssociationSetLookup, storeEntitySetName);

            if (context.ConceptualAssociationSet == null)
                context.ConceptualAssociationSet = TypeResolver.GetValueOrDefault(ConceptualSchema.DefaultEntityContainer.AssociationSetIndex, associationSetMapping.TypeName);

            // When neither lookup finds the set, the mapping is left untouched, and StoreEntitySet
            // stays unset as well.
            if (context.ConceptualAssociationSet != null)
            {
                // The mapping and the conceptual set are linked in both directions, so either can
                // reach the other later.
                associationSetMapping.ConceptualAssociationSet = context.ConceptualAssociationSet;
                context.ConceptualAssociationSet.AssociationSetMapping = associationSetMapping;

                // set AssociationEndMapping.ConceptualAssociationSetEnd
                associationSetMapping.EndProperties.ForEach(context.MapEndProperty);

                // The store entity set is resolved by StoreEntitySetName in the store schema's
                // default container, and only after the conceptual side has matched.
                EntityContainerEntitySet storeEntitySet = StoreSchema.DefaultEntityContainer.EntitySetLookup[associationSetMapping.StoreEntitySetName];
                associationSetMapping.StoreEntitySet = storeEntitySet;
            }
        }
    }

    /// <summary>
    /// Carries the conceptual association set into MapEndProperty, which runs once for each end
    /// property of the mapping.
    /// </summary>
    private sealed class AssociationEndMappingContext
    {
        public EntityContainerAssociationSet ConceptualAssociationSet;

        internal void MapEndProperty(EndPropertyMapping endPropertyMapping)
        {
            var context = new RoleMatchContext();
            context.EndMapping = endPropertyMapping;

            // Enumerable.Single throws InvalidOperationException if no end, or more than one end,
            // has a Role equal to the end mapping's Name, so each end mapping must name exactly
            // one role of the set.
            EntityContainerAssociationSetEnd associationSetEnd = ConceptualAssociationSet.Ends.Single(context.MatchesRole);
            context.EndMapping.ConceptualAssociationSetEnd = associationSetEnd;
            // The end mapping and the set end are linked in both directions, mirroring the
            // set-level link made by MapAssociationSet.
            associationSetEnd.AssociationEndMapping = context.EndMapping;
        }
    }

    /// <summary>
    /// Captures one end mapping so MatchesRole can serve as the predicate for Single; the
    /// comparison is ordinal, case-sensitive string equality of Role and Name.
    /// </summary>
    private sealed class RoleMatchContext
    {
        public EndPropertyMapping EndMapping;

        internal bool MatchesRole(EntityContainerAssociationSetEnd i)
        {
            return i.Role == EndMapping.Name;
        }
    }

    /// <summary>
    /// Both fields must be set before its methods are used as callbacks over a fragment's property
    /// mappings; each scalar or condition call appends exactly one accessor to
    /// MappingFragment.ScalarAccessors.
    /// </summary>
    private sealed class FragmentAccessorBuilder
    {
        public EntityTypeMapping EntityTypeMapping;
        public MappingFragment MappingFragment;

        /// <summary>
        /// Add scalar to mapping fragment.
        /// </summary>
        /// <param name="i">The current ScalarPropertyMapping.</param>
        internal void AddScalarAccessor(ScalarPropertyMapping i)
        {
            // Type stays null when the mapping has no entity type; otherwise it is looked up by
            // the scalar mapping's Name.
            Type t = null;
            if (EntityTypeMapping.EntityType != null)
                t = MappingBuilder.GetPropertyType(EntityTypeMapping.EntityType, i.Name);

            // The computed, concurrency and identity flags come from the conceptual property with
            // the same name; IsIdentity is true only when StoreGeneratedPattern is exactly
            // "Identity", and mvd receives IsConcurrency.
            var namespaceType = MappingBuilder.FindProperty(EntityTypeMapping.EntityType, i.Name);

            MappingFragment.ScalarAccessors.Add(new ScalarAccessorMapping
            {
                IsStorageMapped = true,
                Type = t,
                AccessorPath = i.Name,
                ColumnName = i.ColumnName,
                IsComputed = namespaceType.IsComputed,
                mvd = namespaceType.IsConcurrency,
                IsIdentity = namespaceType.StoreGeneratedPattern == "Identity"
            });
        }

        /// <summary>
        /// Add complex to mapping fragment.
        /// </summary>
        /// <param name="i">The current ComplexPropertyMapping.</param>
        internal void AddComplexAccessor(ComplexPropertyMapping i)
        {
            // Starts with an empty prefix and passes the fragment and the complex mapping to
            // PrefixComplexPropertyNames.
            MappingBuilder.PrefixComplexPropertyNames(MappingFragment, i, "");
        }

        /// <summary>
        /// Add condition property to mapping fragment.
        /// </summary>
        /// <param name="i">The current ConditionPropertyMapping.</param>
        internal void AddConditionAccessor(ConditionPropertyMapping i)
        {
            // A condition has no entity property, so the column name doubles as the accessor path,
            // and the condition's Value is recorded as a string-typed ConstantValue. For example,
            // column "Discriminator" with Value "Order" gives AccessorPath "Discriminator" and
            // ConstantValue "Order".
            MappingFragment.ScalarAccessors.Add(new ScalarAccessorMapping
            {
                IsStorageMapped = true,
                Type = typeof(string),
                AccessorPath = i.ColumnName,
                ConstantValue = i.Value,
                ColumnName = i.ColumnName
            });
        }
    }

    private sealed partial class AssociationEndFilter
    {
        /// <summary>
        /// Groups one association set mapping with four predicates over RelationshipEnd, so they
        /// can be handed around as a single object.
        /// </summary>
        public AssociationSetMapping AssociationSet;
        public Func<RelationshipEnd, bool> FirstEndFilter;
        public Func<RelationshipEnd, bool> SecondEndFilter;
        public Func<RelationshipEnd, bool> FirstEndRoleFilter;
        public Func<RelationshipEnd, bool> FourthEndPredicate;
    }
}
