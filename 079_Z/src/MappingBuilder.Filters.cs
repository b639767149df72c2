/*
 * Small helper objects used while MappingBuilder builds entity mappings from a schema. Each one
 * holds its inputs in public fields and exposes instance methods that are passed as delegates, for
 * example to List.Exists and ForEach. The caller must fill the fields before the delegate runs,
 * because every call reads them again. Filters compare properties, accessors and functions by name
 * or column. GenericSetVisitor and ComplexAccessorBuilder append ScalarAccessorMapping entries to
 * a mapping fragment. EntityTypePropertyResolver and EntityTypeInitializer attach properties to
 * their entity and resolve complex or enum types through the schema dictionaries, throwing when
 * neither type is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

internal partial class MappingBuilder
{
    private sealed partial class AssociationEndFilter
    {
        /// <summary>
        /// Reads index 1, the second end property, so AssociationSet.EndProperties needs at least
        /// two entries. The role match uses C# string ==, which is ordinal and case-sensitive.
        /// </summary>
        internal bool MatchesSecondEndRole2(RelationshipEnd i)
        {
            return i.Role == AssociationSet.EndProperties[1].Name;
        }
    }

    private sealed class ScalarEndContext
    {
        public ScalarPropertyMapping PropertyMapping;

        /// <summary>
        /// True only for primary-key properties whose Name exactly equals the mapping's Name.
        /// Because &amp;&amp; short-circuits, PropertyMapping is read only for key properties, but
        /// it must be set before any key property is tested.
        /// </summary>
        internal bool IsPrimaryKeyNameMatch(Property i)
        {
            return i.IsPrimaryKey && i.Name == PropertyMapping.Name;
        }

        /// <summary>
        /// Same test as IsPrimaryKeyNameMatch, so either method group can be passed.
        /// </summary>
        internal bool IsPrimaryKeyNameMatchAlt(Property i)
        {
            return i.IsPrimaryKey && i.Name == PropertyMapping.Name;
        }
    }

    private sealed class ForeignKeyContext
    {
        public Relationship Relationship;
        public RelationshipEnd TargetEnd;
        public ScalarPropertyMapping ScalarMapping;

        /// <summary>
        /// The leading "." makes this a whole-segment match. With relationship name
        /// "OrderCustomer", "Model.OrderCustomer" matches, but "Model.BigOrderCustomer" does not.
        /// ToRole must also equal TargetEnd.Role. EndsWith here uses invariant-culture comparison,
        /// not ordinal comparison.
        /// </summary>
        internal bool MatchesNavigationTarget(NavigationProperty i)
        {
            return i.Relationship.EndsWith("." + Relationship.Name, StringComparison.InvariantCulture) && i.ToRole == TargetEnd.Role;
        }

        internal bool MatchesPropertyName(Property i)
        {
            return i.IsPrimaryKey && i.Name == ScalarMapping.Name;
        }

        /// <summary>
        /// Same primary-key and name test as MatchesPropertyName.
        /// </summary>
        internal bool MatchesPropertyNameAlt(Property i)
        {
            return i.IsPrimaryKey && i.Name == ScalarMapping.Name;
        }

        internal bool MatchesPropertyNameAlt2(Property i)
        {
            return i.IsPrimaryKey && i.Name == ScalarMapping.Name;
        }

        internal bool MatchesPropertyNameAlt3(Property i)
        {
            return i.IsPrimaryKey && i.Name == ScalarMapping.Name;
        }
    }

    private sealed class ScalarNameFilter
    {
        public ScalarPropertyMapping ScalarMapping;

        internal bool MatchesScalarName(Property i)
        {
            return i.IsPrimaryKey && i.Name == ScalarMapping.Name;
        }

        internal bool MatchesScalarNameAlt(Property i)
        {
            return i.IsPrimaryKey && i.Name == ScalarMapping.Name;
        }
    }

    private sealed class ForeignKeyEndContext
    {
        public Relationship Relationship;
        public RelationshipEnd RelationshipEnd;
        public ScalarPropertyMapping ScalarMapping;

        internal bool MatchesRelationshipTarget(NavigationProperty i)
        {
            // Same suffix-plus-role test as ForeignKeyContext.MatchesNavigationTarget, using
            // RelationshipEnd as the target end.
            return i.Relationship.EndsWith("." + Relationship.Name, StringComparison.InvariantCulture) && i.ToRole == RelationshipEnd.Role;
        }

        internal bool MatchesColumnName(ScalarAccessorMapping i)
        {
            // Uses string ==, so two accessors with null column names also count as a match.
            return i.ColumnName == ScalarMapping.ColumnName;
        }

        internal bool MatchesColumnNameAlt(ScalarAccessorMapping i)
        {
            return i.ColumnName == ScalarMapping.ColumnName;
        }

        internal bool MatchesPropertyNameOne(Property i)
        {
            return i.IsPrimaryKey && i.Name == ScalarMapping.Name;
        }

        internal bool MatchesColumnNameAlt2(ScalarAccessorMapping i)
        {
            return i.ColumnName == ScalarMapping.ColumnName;
        }

        internal bool MatchesColumnNameAlt3(ScalarAccessorMapping i)
        {
            return i.ColumnName == ScalarMapping.ColumnName;
        }

        internal bool MatchesPropertyNameTwo(Property i)
        {
            return i.IsPrimaryKey && i.Name == ScalarMapping.Name;
        }

        internal bool MatchesPropertyNameThree(Property i)
        {
            return i.IsPrimaryKey && i.Name == ScalarMapping.Name;
        }

        internal bool MatchesPropertyNameFour(Property i)
        {
            return i.IsPrimaryKey && i.Name == ScalarMapping.Name;
        }

        internal bool MatchesColumnNameAlt4(ScalarAccessorMapping i)
        {
            return i.ColumnName == ScalarMapping.ColumnName;
        }

        internal bool MatchesColumnNameAlt5(ScalarAccessorMapping i)
        {
            return i.ColumnName == ScalarMapping.ColumnName;
        }
    }

    private sealed class GenericSetVisitor
    {
        public SchemaEntityType EntityType;

        /// <summary>
        /// A new AccessorPathFilter is bound to i on each call. The method returns true when no
        /// accessor already in the entity's fragment has the same AccessorPath. Checking this
        /// before AddAccessor keeps paths unique in the fragment.
        /// </summary>
        internal bool IsAccessorPathNew(ScalarAccessorMapping i)
        {
            var filter = new AccessorPathFilter();
            filter.Accessor = i;
            return !EntityType.EntityTypeMapping.MappingFragment.ScalarAccessors.Exists(filter.MatchesAccessorPath);
        }

        internal void AddAccessor(ScalarAccessorMapping i)
        {
            // Adds a new mapping rather than i itself, copying five values and always setting
            // IsStorageMapped to true. Later edits to i's fields therefore do not change the added
            // entry.
            EntityType.EntityTypeMapping.MappingFragment.ScalarAccessors.Add(
                new ScalarAccessorMapping
                {
                    IsStorageMapped = true,
                    Type = i.Type,
                    AccessorPath = i.AccessorPath,
                    ColumnName = i.ColumnName,
                    IsComputed = i.IsComputed
                });
        }
    }

    private sealed class AccessorPathFilter
    {
        public ScalarAccessorMapping Accessor;

        internal bool MatchesAccessorPath(ScalarAccessorMapping i)
        {
            return i.AccessorPath == Accessor.AccessorPath;
        }
    }

    private sealed class ColumnNameFilter
    {
        public ScalarAccessorMapping Accessor;

        internal bool MatchesColumn(ScalarAccessorMapping i)
        {
            return i.ColumnName == Accessor.ColumnName;
        }
    }

    private sealed class ComplexPropertyAdder
    {
        public Schema Schema;

        internal void AddComplexProperty(ComplexPropertyMapping i)
        {
            // Forwards each complex mapping, together with the shared Schema, to the static
            // ApplyComplexPropertyMapping.
            MappingBuilder.ApplyComplexPropertyMapping(Schema, i);
        }
    }

    private sealed class ComplexAccessorBuilder
    {
        public ComplexPropertyMapping ComplexMapping;
        public MappingFragment Fragment;
        public string AccessorPrefix;

        internal void AddScalarAccessor(ScalarPropertyMapping i)
        {
            // The scalar mapping's name is looked up on the complex entity type, so the name must
            // exist in its PropertyDictionary.
            var property = ComplexMapping.ComplexEntityType.PropertyDictionary[i.Name];
            // For enum properties, the CLR type comes from the enum type; other properties use
            // their own Type.
            Type type = property.IsEnum ? property.EnumType.Type : property.Type;

            // The path is a plain concatenation, so any separator must already be in the prefix.
            // For example, prefix "Address." and name "City" give "Address.City".
            Fragment.ScalarAccessors.Add(new ScalarAccessorMapping()
            {
                IsStorageMapped = true,
                Type = type,
                AccessorPath = AccessorPrefix + i.Name,
                ColumnName = i.ColumnName,
            });
        }

        internal void AddComplexAccessors(ComplexPropertyMapping i)
        {
            // Nested complex mappings go through PrefixComplexPropertyNames with the same fragment
            // and prefix.
            MappingBuilder.PrefixComplexPropertyNames(Fragment, i, AccessorPrefix);
        }
    }

    private sealed class FunctionNameFilter
    {
        public string Name;

        internal bool MatchesFunctionName(Function i)
        {
            // Ordinal, case-sensitive equality on the function name.
            return i.Name == Name;
        }
    }

    private sealed class StoredProcedureNameFilter
    {
        public string Name;

        internal bool MatchesStoredProcedureName(Function i)
        {
            return i.Name == Name;
        }
    }

    private sealed class DeleteFunctionContext
    {
        public string Name;

        internal bool MatchesLookupName(Function i)
        {
            return i.Name == Name;
        }
    }

    private sealed class MappingState
    {
        /// <summary>
        /// Only its keys are consulted here, by the IsNotMapped checks.
        /// </summary>
        public Dictionary<EntityContainerEntitySet, EntityContainerEntitySet> EntitySetMap;
        public List<EntityContainerEntitySet> AllowedSets;
        public List<EntityContainerEntitySet> RemovableSets;
        public Func<EntityContainerEntitySet, bool> EntitySetPredicate;
        public Func<Relationship, bool> RelationshipPredicate;
        public Func<EntityContainerEntitySet, bool> EntitySetPredicateAlt;
        public Func<Relationship, bool> RelationshipPredicateAlt;
        public Func<EntityContainerEntitySet, bool> EntitySetPredicateAlt2;
        public Action<EntityContainerEntitySet> EntitySetAction;
        public Func<Relationship, bool> RelationshipPredicateAlt2;

        /// <summary>
        /// True for entity sets that are not keys of EntitySetMap.
        /// </summary>
        internal bool IsNotMapped(EntityContainerEntitySet i)
        {
            return !EntitySetMap.ContainsKey(i);
        }

        /// <summary>
        /// Returns true only when neither the principal's nor the dependent's entity set is in
        /// AllowedSets, that is, when the relationship touches no allowed set. Each List.Contains
        /// call is a linear scan.
        /// </summary>
        internal bool ConnectsAllowedSets(Relationship i)
        {
            return !AllowedSets.Contains(i.ReferentialConstraint.Principal.EntityType.EntitySet)
                && !AllowedSets.Contains(i.ReferentialConstraint.Dependent.EntityType.EntitySet);
        }

        internal bool IsNotMappedAlt(EntityContainerEntitySet i)
        {
            return !EntitySetMap.ContainsKey(i);
        }

        internal bool ConnectsAllowedSetsAlt(Relationship i)
        {
            return !AllowedSets.Contains(i.ReferentialConstraint.Principal.EntityType.EntitySet)
                && !AllowedSets.Contains(i.ReferentialConstraint.Dependent.EntityType.EntitySet);
        }

        internal bool IsNotMappedAlt2(EntityContainerEntitySet i)
        {
            return !EntitySetMap.ContainsKey(i);
        }

        /// <summary>
        /// List.Remove drops only the first occurrence and does nothing if i is absent.
        /// </summary>
        internal void RemoveFromRemovable(EntityContainerEntitySet i)
        {
            RemovableSets.Remove(i);
        }

        internal bool ConnectsAllowedSetsAlt2(Relationship i)
        {
            return !AllowedSets.Contains(i.ReferentialConstraint.Principal.EntityType.EntitySet)
                && !AllowedSets.Contains(i.ReferentialConstraint.Dependent.EntityType.EntitySet);
        }
    }

    private sealed class EntityTypePropertyResolver
    {
        public Schema Schema;
        public Action<Property> PropertyAction;

        /// <summary>
        /// The order is fixed. Parents are bound first. Then properties matching
        /// IsNonQualifiedTypeName go to ResolveScalarType. Then those matching IsQualifiedTypeName
        /// go to ResolvePropertyType. ToList materialises each filtered set before ForEach runs, so
        /// the handlers work on a fixed snapshot. The static delegates are created on first use and
        /// reused on every later call.
        /// </summary>
        internal void ResolvePropertyTypes(SchemaEntityType i)
        {
            // A fresh binder per entity ensures that SetParentEntity assigns this entity and not a
            // previous one.
            var binder = new PropertyParentBinder();
            binder.Entity = i;
            binder.Entity.Properties.ForEach(binder.SetParentEntity);

            binder.Entity.Properties
                .Where(DelegateCache.PropertyFilter ?? (DelegateCache.PropertyFilter = DelegateCache.Instance.IsNonQualifiedTypeName))
                .ToList()
                .ForEach(DelegateCache.PropertyProcessor ?? (DelegateCache.PropertyProcessor = DelegateCache.Instance.ResolveScalarType));

            binder.Entity.Properties
                .Where(DelegateCache.PropertyFilterAlt ?? (DelegateCache.PropertyFilterAlt = DelegateCache.Instance.IsQualifiedTypeName))
                .ToList()
                .ForEach(PropertyAction ?? (PropertyAction = ResolvePropertyType));
        }

        /// <summary>
        /// Both dictionaries are queried first, then complex is checked before enum. If a name
        /// appears in both dictionaries, the property is treated as complex.
        /// </summary>
        internal void ResolvePropertyType(Property i)
        {
            var typeName = TypeResolver.GetNameAfterLast(i.TypeName, ".");
            var complexType = TypeResolver.GetValueOrDefault<string, SchemaEntityType>(Schema.ComplexTypeDictionary, typeName);
            var enumType = TypeResolver.GetValueOrDefault<string, SchemaEnumType>(Schema.EnumTypeDictionary, typeName);

            if (complexType != null)
            {
                i.IsComplex = true;
                i.ComplexType = complexType;
                return;
            }

            if (enumType != null)
            {
                i.IsEnum = true;
                i.EnumType = enumType;
                return;
            }

            // Reached only when the name is in neither dictionary. The message includes the
            // property name and its full TypeName to help with diagnosis.
            throw new Exception($"Cannot find Entity Type or Enum Type for column {i.Name} with Type: {i.TypeName}");
        }
    }

    private sealed class PropertyParentBinder
    {
        public SchemaEntityType Entity;

        internal void SetParentEntity(Property i)
        {
            // Sets the back-reference from the property to its owning entity.
            i.ParentEntity = Entity;
        }
    }

    private sealed partial class EntityTypeInitializer
    {
        public Schema Model;
        public Action<Property> PropertyAction;
        public Action<NavigationProperty> NavigationAction;

        /// <summary>
        /// Parents are set before the IsComputed and IsConcurrency passes and before key handling.
        /// Key refs are first resolved with ResolveKeyProperty and then marked with MarkPrimaryKey;
        /// this is skipped entirely when Key is null. Scalar and qualified type resolution follow,
        /// then navigation binding, then the base type.
        /// </summary>
        internal void InitializeEntityType(SchemaEntityType i)
        {
            var binder = new EntityTypeBinder();
            binder.EntityType = i;
            binder.EntityType.Properties.ForEach(binder.SetPropertyParent);

            binder.EntityType.Properties.ForEach(DelegateCache.PropertyProcessorAlt ?? (DelegateCache.PropertyProcessorAlt = DelegateCache.Instance.ComputeIsComputed));
            binder.EntityType.Properties.ForEach(DelegateCache.PropertyProcessorB ?? (DelegateCache.PropertyProcessorB = DelegateCache.Instance.ComputeIsConcurrency));
            binder.EntityType.NavigationProperties.ForEach(binder.SetNavigationParent);

            // An entity type without a Key skips both key passes, so none of its properties are
            // marked as primary key here.
            if (binder.EntityType.Key != null)
            {
                binder.EntityType.Key.PropertyRefs.ForEach(binder.ResolveKeyProperty);
                binder.EntityType.Key.PropertyRefs.ForEach(DelegateCache.PropertyRefProcessor ?? (DelegateCache.PropertyRefProcessor = DelegateCache.Instance.MarkPrimaryKey));
            }

            binder.EntityType.Properties
                .Where(DelegateCache.PropertyFilterB ?? (DelegateCache.PropertyFilterB = DelegateCache.Instance.IsNonQualifiedTypeNameAlt))
                .ToList()
                .ForEach(DelegateCache.PropertyProcessorC ?? (DelegateCache.PropertyProcessorC = DelegateCache.Instance.ResolveScalarTypeAlt));

            binder.EntityType.Properties
                .Where(DelegateCache.PropertyFilterC ?? (DelegateCache.PropertyFilterC = DelegateCache.Instance.IsQualifiedTypeNameAlt))
                .ToList()
                .ForEach(PropertyAction ?? (PropertyAction = ResolveKeyPropertyType));

            binder.EntityType.NavigationProperties.ForEach(NavigationAction ?? (NavigationAction = BindNavigationProperty));

            // The base type is looked up in Model.EntityTypeDictionary, using the result of
            // GetNameAfterLast for BaseTypeName with "." as the separator.
            if (!string.IsNullOrEmpty(binder.EntityType.BaseTypeName))
            {
                var baseTypeName = TypeResolver.GetNameAfterLast(binder.EntityType.BaseTypeName, ".");
                var baseType = Model.EntityTypeDictionary[baseTypeName];
                binder.EntityType.BaseType = baseType;
            }
        }

        /// <summary>
        /// Same resolution as EntityTypePropertyResolver.ResolvePropertyType, but it reads the
        /// dictionaries of Model. Complex takes precedence over enum, and an unknown type throws.
        /// </summary>
        internal void ResolveKeyPropertyType(Property i)
        {
            var typeName = TypeResolver.GetNameAfterLast(i.TypeName, ".");
            var complexType = TypeResolver.GetValueOrDefault<string, SchemaEntityType>(Model.ComplexTypeDictionary, typeName);
            var enumType = TypeResolver.GetValueOrDefault<string, SchemaEnumType>(Model.EnumTypeDictionary, typeName);

            if (complexType != null)
            {
                i.IsComplex = true;
                i.ComplexType = complexType;
                return;
            }

            if (enumType != null)
            {
                i.IsEnum = true;
                i.EnumType = enumType;
                return;
            }

            throw new Exception($"Cannot find Entity Type or Enum Type for column {i.Name} with Type: {i.TypeName}");
        }
    }
}
