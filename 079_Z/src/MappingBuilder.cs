/*
 * Resolves the cross-links between a conceptual schema, a store schema and the mapping that joins
 * them, then looks up properties along a type's base chain and starts a DbModel build.
 * BuildMappings runs seven passes in a fixed order. Each pass changes the SchemaMapping and the
 * two Schema objects in place, so later passes see what earlier ones set. Most passes walk one
 * list and hand each item to a method on a small context object or on DelegateCache.Instance.
 * GetPropertyType and FindProperty search a type's own properties first, then each base type in
 * turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Z.EntityFramework.Extensions.Core.Infrastructure;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

internal partial class MappingBuilder
{
    internal static void BuildMappings(SchemaMapping schemaMapping, Schema schema, Schema schemaContainer)
    {
        // The passes share no state of their own; each receives the same three arguments, and the
        // order here is the order in which they change those objects.
        SetEntityContainerSchemas(schemaMapping, schema, schemaContainer);
        SetAssociationSetSchemas(schemaMapping, schema, schemaContainer);
        ProcessEntitySetMappings(schemaMapping, schema, schemaContainer);
        ProcessAssociationSetMappings(schemaMapping, schema, schemaContainer);
        CopyBaseScalarAccessors(schemaMapping, schema, schemaContainer);
        CollectEntitySetRelationships(schemaMapping, schema, schemaContainer);
        ApplyFunctionMappings(schemaMapping, schema, schemaContainer);
    }

    internal static void SetEntityContainerSchemas(SchemaMapping schemaMapping, Schema schema, Schema schemaContainer)
    {
        // The context carries both schemas, so a one-argument method can be passed to List.ForEach
        // and is called once per entity set mapping, in list order.
        EntityContainerContext context = new EntityContainerContext();
        context.ConceptualSchema = schema;
        context.StoreSchema = schemaContainer;
        schemaMapping.EntityContainerMapping.EntitySetMappings.ForEach(context.MapEntitySet);
    }

    internal static void SetAssociationSetSchemas(SchemaMapping schemaMapping, Schema schema, Schema schemaContainer)
    {
        // Same pattern as the entity set pass, but each association set mapping is handed to
        // MapAssociationSet.
        AssociationSetContext context = new AssociationSetContext();
        context.ConceptualSchema = schema;
        context.StoreSchema = schemaContainer;
        schemaMapping.EntityContainerMapping.AssociationSetMappings.ForEach(context.MapAssociationSet);
    }

    internal static void ProcessEntitySetMappings(SchemaMapping schemaMapping, Schema schema, Schema schemaContainer)
    {
        schemaMapping.EntityContainerMapping.EntitySetMappings.ForEach(DelegateCache.Instance.ResolveInheritanceMarkers);
    }

    internal static void ProcessAssociationSetMappings(SchemaMapping schemaMapping, Schema schema, Schema schemaContainer)
    {
        schemaMapping.EntityContainerMapping.AssociationSetMappings.ForEach(DelegateCache.Instance.ApplyAssociationSetMapping);
    }

    internal static void CopyBaseScalarAccessors(SchemaMapping schemaMapping, Schema schema, Schema schemaContainer)
    {
        // The filtered root types are collected into a list first, so IsRootEntityType runs over
        // every type before any mapping is applied.
        schema.EntityTypes.Where(DelegateCache.Instance.IsRootEntityType).ToList().ForEach(DelegateCache.Instance.ApplyGenericEntitySetMapping);

        // Walks every ancestor, not just the direct base. An accessor is added only when
        // MatchesColumn finds no accessor already in the derived fragment that matches it. The
        // type's own accessors therefore win, and nearer ancestors win over farther ones. Example:
        // for C : B : A, where A and B both map Id and C maps only Name, C gains B's Id and A's Id
        // is skipped.
        foreach (SchemaEntityType entityType in schema.EntityTypes.Where(DelegateCache.Instance.IsTphEntityType))
        {
            for (SchemaEntityType baseType = entityType.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                // Ancestors without a mapping add nothing, but the walk still goes on to their own
                // bases.
                if (baseType.EntityTypeMapping != null)
                {
                    foreach (ScalarAccessorMapping accessor in baseType.EntityTypeMapping.MappingFragment.ScalarAccessors)
                    {
                        // A new filter is built per accessor so the Exists predicate is bound to
                        // that one accessor. The derived type's EntityTypeMapping must be non-null
                        // here, or this loop throws.
                        ColumnNameFilter filter = new ColumnNameFilter();
                        filter.Accessor = accessor;
                        if (!entityType.EntityTypeMapping.MappingFragment.ScalarAccessors.Exists(filter.MatchesColumn))
                        {
                            entityType.EntityTypeMapping.MappingFragment.ScalarAccessors.Add(filter.Accessor);
                        }
                    }
                }
            }
        }
    }

    internal static void CollectEntitySetRelationships(SchemaMapping schemaMapping, Schema schema, Schema schemaContainer)
    {
        // Only sets of the schema's current entity container are visited.
        foreach (EntityContainerEntitySet entitySet in schema.CurrentEntityContainer.EntitySets)
        {
            List<Relationship> relationships = new List<Relationship>();
            foreach (EntityContainerAssociationSetEnd associationSetEnd in entitySet.AssociationSetEnds)
            {
                Relationship relationship = associationSetEnd.AssociationEnd.ParentRelationship;
                if (relationship != null)
                {
                    // Ends of the same type are kept at once, without climbing the hierarchy.
                    if (relationship.Ends[0].Type == relationship.Ends[1].Type)
                    {
                        relationships.Add(relationship);
                    }
                    else
                    {
                        // Otherwise both ends are climbed to their root types, and the
                        // relationship is kept only when the roots are the same object. Example:
                        // Manager : Employee with an Employee end gives roots Employee and
                        // Employee, so it is kept; an Order end and a Customer end are dropped.
                        SchemaEntityType firstRoot = relationship.Ends[0].EntityType;
                        SchemaEntityType secondRoot = relationship.Ends[1].EntityType;
                        while (firstRoot.BaseType != null)
                        {
                            firstRoot = firstRoot.BaseType;
                        }
                        while (secondRoot.BaseType != null)
                        {
                            secondRoot = secondRoot.BaseType;
                        }
                        if (firstRoot == secondRoot)
                        {
                            relationships.Add(relationship);
                        }
                    }
                }
            }
            // A set with no qualifying relationship keeps whatever Relationships held before.
            // Distinct removes a relationship reached through more than one of the set's ends,
            // using Relationship's equality.
            if (relationships.Count > 0)
            {
                entitySet.Relationships = relationships.Distinct<Relationship>().ToList<Relationship>();
            }
        }
    }

    internal static void ApplyComplexPropertyMapping(Schema schema, ComplexPropertyMapping complexPropertyMapping)
    {
        ComplexPropertyAdder adder = new ComplexPropertyAdder();
        adder.Schema = schema;
        // An empty or null TypeName falls back to the mapping's Name. Otherwise the key is what
        // TypeResolver.CutFromEnd returns for TypeName and ".".
        string text = string.IsNullOrEmpty(complexPropertyMapping.TypeName) ? complexPropertyMapping.Name : TypeResolver.CutFromEnd(complexPropertyMapping.TypeName, ".");
        SchemaEntityType complexEntityType = adder.Schema.ComplexTypes[text];
        complexPropertyMapping.ComplexEntityType = complexEntityType;
        complexPropertyMapping.ComplexProperties.ForEach(adder.AddComplexProperty);
    }

    internal static void PrefixComplexPropertyNames(MappingFragment mappingFragment, ComplexPropertyMapping complexPropertyMapping, string prefix)
    {
        ComplexAccessorBuilder builder = new ComplexAccessorBuilder();
        builder.ComplexMapping = complexPropertyMapping;
        builder.Fragment = mappingFragment;
        builder.AccessorPrefix = prefix;
        // Prefixes build up level by level: an incoming "" with Name "Address" gives "Address.",
        // and an incoming "Customer." gives "Customer.Address.".
        builder.AccessorPrefix = builder.AccessorPrefix + builder.ComplexMapping.Name + ".";
        builder.ComplexMapping.ScalarProperties.ForEach(builder.AddScalarAccessor);
        builder.ComplexMapping.ComplexProperties.ForEach(builder.AddComplexAccessors);
    }

    internal static void ApplyFunctionMappings(SchemaMapping schemaMapping, Schema schema, Schema schemaContainer)
    {
        foreach (SchemaEntityType current in schema.EntityTypes)
        {
            if (current.FunctionMapping != null)
            {
                if (current.FunctionMapping.InsertFunction != null)
                {
                    FunctionNameFilter insertFilter = new FunctionNameFilter();
                    // Only the part after the last '.' is matched, so "dbo.InsertOrder" becomes
                    // "InsertOrder", and a name without dots is used whole. List.Find returns null
                    // when no store function matches, so Insert can end up null.
                    string[] array = current.FunctionMapping.InsertFunction.FunctionName.Split(new char[]
                    {
                        '.'
                    });
                    insertFilter.Name = array.Last<string>();
                    Function function = schemaContainer.Functions.Find(insertFilter.MatchesFunctionName);
                    current.FunctionMapping.Insert = function;
                }
                if (current.FunctionMapping.UpdateFunction != null)
                {
                    // Update uses its own filter class and predicate, but the name is split the
                    // same way.
                    StoredProcedureNameFilter updateFilter = new StoredProcedureNameFilter();
                    string[] array2 = current.FunctionMapping.UpdateFunction.FunctionName.Split(new char[]
                    {
                        '.'
                    });
                    updateFilter.Name = array2.Last<string>();
                    Function function2 = schemaContainer.Functions.Find(updateFilter.MatchesStoredProcedureName);
                    current.FunctionMapping.Update = function2;
                }
                if (current.FunctionMapping.DeleteFunction != null)
                {
                    // Delete likewise has its own filter type; the result is null when no match is
                    // found.
                    DeleteFunctionContext deleteFilter = new DeleteFunctionContext();
                    string[] array3 = current.FunctionMapping.DeleteFunction.FunctionName.Split(new char[]
                    {
                        '.'
                    });
                    deleteFilter.Name = array3.Last<string>();
                    Function function3 = schemaContainer.Functions.Find(deleteFilter.MatchesLookupName);
                    current.FunctionMapping.Delete = function3;
                }
            }
        }
    }

    /// <summary>
    /// An enum property yields its EnumType.Type rather than Property.Type. When the name is
    /// missing on the type, the search recurses into the base type. The search throws only after
    /// the root type also lacks it.
    /// </summary>
    internal static Type GetPropertyType(SchemaEntityType entityType, string propertyName)
    {
        Property property = TypeResolver.TryGetValueReturnDefault<string, Property>(entityType.Properties, propertyName);
        Type result;
        if (property != null)
        {
            if (property.IsEnum)
            {
                result = property.EnumType.Type;
            }
            else
            {
                result = property.Type;
            }
        }
        else if (entityType.BaseType != null)
        {
            result = GetPropertyType(entityType.BaseType, propertyName);
        }
        else
        {
            throw new Exception("Could not found the property.");
        }
        return result;
    }

    /// <summary>
    /// Same base-chain search as GetPropertyType, but it returns the Property itself. An unknown
    /// name throws once the root is reached.
    /// </summary>
    internal static Property FindProperty(SchemaEntityType entityType, string propertyName)
    {
        Property property = TypeResolver.TryGetValueReturnDefault<string, Property>(entityType.Properties, propertyName);
        Property result;
        if (property != null)
        {
            result = property;
        }
        else if (entityType.BaseType != null)
        {
            result = FindProperty(entityType.BaseType, propertyName);
        }
        else
        {
            throw new Exception("Could not found the property.");
        }
        return result;
    }

    internal static void BuildDbModel(DbModel dbModel, SchemaMapping schemaMapping, Schema schema, Schema schemaContainer)
    {
        // A new MappingTarget replaces any existing one before the two passes run.
        dbModel.MappingTarget = new MappingTarget();
        MapEntitySets(dbModel, schemaMapping, schema, schemaContainer);
        RegisterAssociationSets(dbModel, schemaMapping, schema, schemaContainer);
    }
}
