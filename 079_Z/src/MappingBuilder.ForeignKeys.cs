/*
 * Builds storage-side scalar accessor entries for both ends of an association set. The
 * Add*EndScalarAccessor methods append an accessor to one end's own list. The Map*EndForeignKey
 * methods read both ends' multiplicities, skip many-to-many, look for a navigation property on the
 * opposite end's entity type, and append an accessor to the mapping fragment of that entity type,
 * or of its root base type when it has no type mapping. The second-end variant first removes an
 * existing matching accessor; the first-end variant only appends. Role predicates are cached in
 * fields on first use, so later calls reuse the same delegates.
 */
using System.Linq;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

internal partial class MappingBuilder
{
    private sealed partial class AssociationEndFilter
    {
        internal void AddFirstEndScalarAccessor(ScalarPropertyMapping i)
        {
            // The context object carries the mapping into predicate methods that are passed to
            // LINQ as delegates.
            var context = new ScalarEndContext();
            context.PropertyMapping = i;

            var properties = AssociationSet.EndProperties[0].ConceptualAssociationSetEnd.EntitySet.EntityType.Properties;
            // The type falls back to the first property passing DelegateCache.PropertyKeyFilter
            // (created once, then reused) when no property passes IsPrimaryKeyNameMatch; otherwise
            // IsPrimaryKeyNameMatchAlt picks it. First throws if nothing passes. Entity set
            // "Orders" and mapping "Id" give the path "Orders.Id".
            AssociationSet.EndProperties[0].ScalarAccessors.Add(new ScalarAccessorMapping()
            {
                IsStorageMapped = true,
                Type = (!properties.Any(context.IsPrimaryKeyNameMatch) ? properties.First(DelegateCache.PropertyKeyFilter ?? (DelegateCache.PropertyKeyFilter = DelegateCache.Instance.IsPrimaryKeyProperty)) :
                                                                          properties.First(context.IsPrimaryKeyNameMatchAlt)).Type,
                AccessorPath = AssociationSet.EndProperties[0].ConceptualAssociationSetEnd.EntitySet.Name + "." + context.PropertyMapping.Name,
                ColumnName = context.PropertyMapping.ColumnName
            });
        }

        internal void MapFirstEndForeignKey(ScalarPropertyMapping i)
        {
            var context = new ForeignKeyContext();
            context.ScalarMapping = i;
            context.Relationship = AssociationSet.ConceptualAssociationSet.Association;
            // Single throws unless exactly one association end carries the role name of end 0. The
            // same holds for end 1 on the next line.
            context.TargetEnd = AssociationSet.ConceptualAssociationSet.Association.Ends.Single(FirstEndFilter ?? (FirstEndFilter = MatchesFirstEndRole));
            RelationshipEnd otherRelationshipEnd = AssociationSet.ConceptualAssociationSet.Association.Ends.Single(SecondEndFilter ?? (SecondEndFilter = MatchesSecondEndRole));

            string targetMultiplicity = context.TargetEnd.Multiplicity;
            string otherMultiplicity = otherRelationshipEnd.Multiplicity;

            // A many-to-many pair produces no accessor at all.
            if (targetMultiplicity == "*" && otherMultiplicity == "*")
                return;

            // SingleOrDefault returns null when nothing matches but throws when two or more
            // navigation properties match.
            NavigationProperty navigationProperty = otherRelationshipEnd.EntityType.NavigationProperties.SingleOrDefault(context.MatchesNavigationTarget);
            SchemaEntityType otherEntity = otherRelationshipEnd.EntityType;
            // Walks up to the root of the inheritance chain; the loop ends at the first type whose
            // BaseType is null.
            while (otherEntity.BaseType != null)
                otherEntity = otherEntity.BaseType;

            // The other end's own type is used when it has a type mapping; otherwise its root type
            // receives the accessor.
            SchemaEntityType mappedEntity = otherRelationshipEnd.EntityType != null && otherRelationshipEnd.EntityType.EntityTypeMapping != null ? otherRelationshipEnd.EntityType : otherEntity;

            // With no navigation property, the key is recorded as an independent association.
            if (navigationProperty == null)
            {
                // Only the four pairs with "*" on exactly one side and "0..1" or "1" on the other
                // continue. For example "1" with "1", or "0..1" with "1", return without adding
                // anything.
                if (!(targetMultiplicity == "0..1" && otherMultiplicity == "*" || targetMultiplicity == "*" && otherMultiplicity == "0..1" || targetMultiplicity == "1" && otherMultiplicity == "*" || targetMultiplicity == "*" && otherMultiplicity == "1"))
                    return;

                // When the target end is the single side and the other end is "*", the property
                // type comes from the target end's root type. For "*" with "0..1" or "*" with "1",
                // the other end's root type is kept.
                if (targetMultiplicity == "0..1" && otherMultiplicity == "*" || targetMultiplicity == "1" && otherMultiplicity == "*")
                {
                    otherEntity = context.TargetEnd.EntityType;
                    while (otherEntity.BaseType != null)
                        otherEntity = otherEntity.BaseType;
                }

                // The path is the bare mapping name, and the association set name plus end 0's
                // name tie the accessor back to this set.
                mappedEntity.EntityTypeMapping.MappingFragment.ScalarAccessors.Add(new ScalarAccessorMapping()
                {
                    UseIsNullColumn = true,
                    IsStorageMapped = true,
                    Type = otherEntity.Properties.First(context.MatchesPropertyName).Type,
                    AccessorPath = context.ScalarMapping.Name,
                    IsIndependentAssociation = true,
                    AssociationSetName = AssociationSet.Name,
                    AssociationEndName = AssociationSet.EndProperties[0].Name,
                    ColumnName = context.ScalarMapping.ColumnName,
                    IsExternalKey = true
                });
            }
            else
            {
                // This set includes "1" with "0..1" where the independent branch had "1" with "*".
                // Any pair outside it falls through to the code after this block.
                if (targetMultiplicity == "0..1" && otherMultiplicity == "*" || targetMultiplicity == "*" && otherMultiplicity == "0..1" || targetMultiplicity == "1" && otherMultiplicity == "0..1" || targetMultiplicity == "*" && otherMultiplicity == "1")
                {
                    if (targetMultiplicity == "0..1" && otherMultiplicity == "*" || targetMultiplicity == "1" && otherMultiplicity == "*")
                    {
                        otherEntity = context.TargetEnd.EntityType;
                        while (otherEntity.BaseType != null)
                            otherEntity = otherEntity.BaseType;
                    }

                    // The path is prefixed with the navigation property. Navigation "Customer" and
                    // mapping "CustomerId" give "Customer.CustomerId".
                    mappedEntity.EntityTypeMapping.MappingFragment.ScalarAccessors.Add(new ScalarAccessorMapping()
                    {
                        UseIsNullColumn = true,
                        IsStorageMapped = true,
                        Type = otherEntity.Properties.First(context.MatchesPropertyNameAlt).Type,
                        AccessorPath = navigationProperty.Name + "." + context.ScalarMapping.Name,
                        ColumnName = context.ScalarMapping.ColumnName,
                        IsExternalKey = true
                    });
                    // Returning here stops the fall-through code below from adding a second
                    // accessor.
                    return;
                }

                // Reached for pairs such as "1" with "1" or "0..1" with "0..1". The other end's
                // root type is searched first.
                var property = otherEntity.Properties.FirstOrDefault(context.MatchesPropertyNameAlt2);
                if (property == null)
                {
                    // The target end's root type is the second place searched. First throws if it
                    // has no matching property either.
                    otherEntity = context.TargetEnd.EntityType;
                    while (otherEntity.BaseType != null)
                        otherEntity = otherEntity.BaseType;

                    property = otherEntity.Properties.First(context.MatchesPropertyNameAlt3);
                }

                // Unlike the other two branches, this entry leaves IsExternalKey and
                // IsIndependentAssociation at their defaults.
                mappedEntity.EntityTypeMapping.MappingFragment.ScalarAccessors.Add(new ScalarAccessorMapping()
                {
                    UseIsNullColumn = true,
                    IsStorageMapped = true,
                    Type = property.Type,
                    AccessorPath = navigationProperty.Name + "." + context.ScalarMapping.Name,
                    ColumnName = context.ScalarMapping.ColumnName
                });
            }
        }

        internal bool MatchesFirstEndRole(RelationshipEnd i)
        {
            // An end matches when its role equals the name of the association set's first end
            // property.
            return i.Role == AssociationSet.EndProperties[0].Name;
        }

        internal bool MatchesSecondEndRole(RelationshipEnd i)
        {
            // Same test against the second end property.
            return i.Role == AssociationSet.EndProperties[1].Name;
        }

        /// <summary>
        /// Mirrors AddFirstEndScalarAccessor for end 1, using different predicates and
        /// DelegateCache.PropertyKeyFilterAlt as the fallback.
        /// </summary>
        internal void AddSecondEndScalarAccessor(ScalarPropertyMapping i)
        {
            var context = new ScalarNameFilter();
            context.ScalarMapping = i;

            var properties = AssociationSet.EndProperties[1].ConceptualAssociationSetEnd.EntitySet.EntityType.Properties;
            AssociationSet.EndProperties[1].ScalarAccessors.Add(new ScalarAccessorMapping()
            {
                IsStorageMapped = true,
                Type = (!properties.Any(context.MatchesScalarName) ? properties.First(DelegateCache.PropertyKeyFilterAlt ?? (DelegateCache.PropertyKeyFilterAlt = DelegateCache.Instance.IsKeyProperty)) :
                                                                     properties.First(context.MatchesScalarNameAlt)).Type,
                AccessorPath = AssociationSet.EndProperties[1].ConceptualAssociationSetEnd.EntitySet.Name + "." + context.ScalarMapping.Name,
                ColumnName = context.ScalarMapping.ColumnName
            });
        }

        /// <summary>
        /// Mirrors MapFirstEndForeignKey with end 1 as the target and end 0 as the other end. Each
        /// branch here replaces an existing accessor instead of only appending.
        /// </summary>
        internal void MapSecondEndForeignKey(ScalarPropertyMapping i)
        {
            var context = new ForeignKeyEndContext();
            context.ScalarMapping = i;
            context.Relationship = AssociationSet.ConceptualAssociationSet.Association;
            // The other end is resolved by end 0's role through a separately cached delegate; the
            // target end on the next line uses end 1's role.
            RelationshipEnd otherRelationshipEnd = AssociationSet.ConceptualAssociationSet.Association.Ends.Single(FirstEndRoleFilter ?? (FirstEndRoleFilter = MatchesSourceEndRole));
            context.RelationshipEnd = AssociationSet.ConceptualAssociationSet.Association.Ends.Single(FourthEndPredicate ?? (FourthEndPredicate = MatchesSecondEndRole2));

            string targetMultiplicity = context.RelationshipEnd.Multiplicity;
            string otherMultiplicity = otherRelationshipEnd.Multiplicity;

            if (targetMultiplicity == "*" && otherMultiplicity == "*")
                return;

            NavigationProperty navigationProperty = otherRelationshipEnd.EntityType.NavigationProperties.SingleOrDefault(context.MatchesRelationshipTarget);
            SchemaEntityType otherEntity = otherRelationshipEnd.EntityType;
            while (otherEntity.BaseType != null)
                otherEntity = otherEntity.BaseType;

            SchemaEntityType mappedEntity = otherRelationshipEnd.EntityType != null && otherRelationshipEnd.EntityType.EntityTypeMapping != null ? otherRelationshipEnd.EntityType : otherEntity;
            // The list is fetched once, and every branch below reads and changes this same list.
            var scalarAccessors = mappedEntity.EntityTypeMapping.MappingFragment.ScalarAccessors;

            if (navigationProperty == null)
            {
                if (!(targetMultiplicity == "0..1" && otherMultiplicity == "*" || targetMultiplicity == "*" && otherMultiplicity == "0..1" || targetMultiplicity == "1" && otherMultiplicity == "*" || targetMultiplicity == "*" && otherMultiplicity == "1"))
                    return;

                if (targetMultiplicity == "0..1" && otherMultiplicity == "*" || targetMultiplicity == "1" && otherMultiplicity == "*")
                {
                    otherEntity = context.RelationshipEnd.EntityType;
                    while (otherEntity.BaseType != null)
                        otherEntity = otherEntity.BaseType;
                }

                // If any entry passes MatchesColumnName, one entry chosen by MatchesColumnNameAlt
                // is removed. Only the first such entry goes, even if several match, and First
                // throws if the second predicate finds none.
                if (scalarAccessors.Any(context.MatchesColumnName))
                    scalarAccessors.Remove(scalarAccessors.First(context.MatchesColumnNameAlt));

                scalarAccessors.Add(new ScalarAccessorMapping()
                {
                    UseIsNullColumn = true,
                    IsStorageMapped = true,
                    Type = otherEntity.Properties.First(context.MatchesPropertyNameOne).Type,
                    AccessorPath = context.ScalarMapping.Name,
                    IsIndependentAssociation = true,
                    AssociationSetName = AssociationSet.Name,
                    AssociationEndName = AssociationSet.EndProperties[1].Name,
                    ColumnName = context.ScalarMapping.ColumnName,
                    IsExternalKey = true
                });
            }
            else
            {
                if (targetMultiplicity == "0..1" && otherMultiplicity == "*" || targetMultiplicity == "*" && otherMultiplicity == "0..1" || targetMultiplicity == "1" && otherMultiplicity == "0..1" || targetMultiplicity == "*" && otherMultiplicity == "1")
                {
                    if (targetMultiplicity == "0..1" && otherMultiplicity == "*" || targetMultiplicity == "1" && otherMultiplicity == "*")
                    {
                        otherEntity = context.RelationshipEnd.EntityType;
                        while (otherEntity.BaseType != null)
                            otherEntity = otherEntity.BaseType;
                    }

                    // Same remove-then-add step for the navigation branch, using its own pair of
                    // predicates.
                    if (scalarAccessors.Any(context.MatchesColumnNameAlt2))
                        scalarAccessors.Remove(scalarAccessors.First(context.MatchesColumnNameAlt3));

                    scalarAccessors.Add(new ScalarAccessorMapping()
                    {
                        UseIsNullColumn = true,
                        IsStorageMapped = true,
                        Type = otherEntity.Properties.First(context.MatchesPropertyNameTwo).Type,
                        AccessorPath = navigationProperty.Name + "." + context.ScalarMapping.Name,
                        ColumnName = context.ScalarMapping.ColumnName,
                        IsExternalKey = true
                    });
                    // Prevents the fall-through code from removing or adding another entry.
                    return;
                }

                var property = otherEntity.Properties.FirstOrDefault(context.MatchesPropertyNameThree);
                if (property == null)
                {
                    // Falls back to the target end's root type when the other end's root type has
                    // no property passing MatchesPropertyNameThree.
                    otherEntity = context.RelationshipEnd.EntityType;
                    while (otherEntity.BaseType != null)
                        otherEntity = otherEntity.BaseType;

                    property = otherEntity.Properties.First(context.MatchesPropertyNameFour);
                }

                // A final remove-then-add before the plain navigation accessor, which again leaves
                // IsExternalKey unset.
                if (scalarAccessors.Any(context.MatchesColumnNameAlt4))
                    scalarAccessors.Remove(scalarAccessors.First(context.MatchesColumnNameAlt5));

                scalarAccessors.Add(new ScalarAccessorMapping()
                {
                    UseIsNullColumn = true,
                    IsStorageMapped = true,
                    Type = property.Type,
                    AccessorPath = navigationProperty.Name + "." + context.ScalarMapping.Name,
                    ColumnName = context.ScalarMapping.ColumnName
                });
            }
        }

        internal bool MatchesSourceEndRole(RelationshipEnd i)
        {
            // Performs the same test as MatchesFirstEndRole but is stored in its own cache field,
            // FirstEndRoleFilter.
            return i.Role == AssociationSet.EndProperties[0].Name;
        }
    }
}
