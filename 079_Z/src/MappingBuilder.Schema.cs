/*
 * Builds a DbModel from EDMX XML. The document comes from a configurable factory or is generated
 * from the context, and it is split into conceptual, storage and mapping sections, each
 * deserialized and then resolved in place before mappings are built. ProcessSchema runs a fixed
 * sequence of passes. Each pass creates a short-lived binder or resolver, points it at the schema
 * and visits one collection. RegisterAssociationSets sorts the conceptual associations by
 * multiplicity and records their association sets in the model registry. Filter and processor
 * delegates are created once, stored in static DelegateCache fields and reused by every later
 * call.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Xml.Linq;

using System.Linq.Expressions;
using Z.EntityFramework.Extensions;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.Infrastructure;

internal partial class MappingBuilder
{
    /// <summary>
    /// Each multiplicity group is materialized once with ToList and then walked in two passes. The
    /// first pass sets a flag and adds the set to one registry list; the second sets another flag
    /// and adds it to a second list. A set that matches several filters is added to each matching
    /// list. Only storeModel and mapping are not read here.
    /// </summary>
    public static void RegisterAssociationSets(DbModel model, SchemaMapping mapping, Schema conceptualModel, Schema storeModel)
    {
        var manyToManySource = conceptualModel.Associations;
        // The null-coalescing assignment builds the delegate on the first call and stores it, so
        // later calls reuse that instance instead of allocating a new one.
        var manyToManyFilter = DelegateCache.RelationshipFilterD ?? (DelegateCache.RelationshipFilterD = new Func<Relationship, bool>(DelegateCache.Instance.IsManyToMany));
        // ToList fixes the matches so both loops below see the same relationships, even though the
        // filter runs only once.
        var manyToMany = manyToManySource.Where(manyToManyFilter).ToList();
        foreach (var relationship in manyToMany)
        {
            relationship.AssociationSet.IsGenerated = true;
            model.Registry.GeneratedAssociationSets.Add(relationship.AssociationSet);
        }

        foreach (var relationship in manyToMany)
        {
            relationship.AssociationSet.IsMappingLoaded = true;
            model.Registry.MappedAssociationSets.Add(relationship.AssociationSet);
        }

        var manyToZeroOrOneSource = conceptualModel.Associations;
        var manyToZeroOrOneFilter = DelegateCache.RelationshipFilterE ?? (DelegateCache.RelationshipFilterE = new Func<Relationship, bool>(DelegateCache.Instance.IsManyToZeroOrOne));
        var manyToZeroOrOne = manyToZeroOrOneSource.Where(manyToZeroOrOneFilter).ToList();
        foreach (var relationship in manyToZeroOrOne)
        {
            relationship.AssociationSet.IsMarked = true;
            model.Registry.MarkedAssociationSets.Add(relationship.AssociationSet);
        }

        foreach (var relationship in manyToZeroOrOne)
        {
            relationship.AssociationSet.IsEndsResolved = true;
            model.Registry.ResolvedAssociationSets.Add(relationship.AssociationSet);
        }

        var oneToZeroOrOneSource = conceptualModel.Associations;
        var oneToZeroOrOneFilter = DelegateCache.RelationshipFilterF ?? (DelegateCache.RelationshipFilterF = new Func<Relationship, bool>(DelegateCache.Instance.IsOneToZeroOrOne));
        var oneToZeroOrOne = oneToZeroOrOneSource.Where(oneToZeroOrOneFilter).ToList();
        foreach (var relationship in oneToZeroOrOne)
        {
            relationship.AssociationSet.IsMarked = true;
            model.Registry.MarkedAssociationSets.Add(relationship.AssociationSet);
        }

        foreach (var relationship in oneToZeroOrOne)
        {
            relationship.AssociationSet.IsEndsResolved = true;
            model.Registry.ResolvedAssociationSets.Add(relationship.AssociationSet);
        }

        var oneToOneSource = conceptualModel.Associations;
        var oneToOneFilter = DelegateCache.RelationshipFilterG ?? (DelegateCache.RelationshipFilterG = new Func<Relationship, bool>(DelegateCache.Instance.IsOneToOne));
        // A one-to-one association only registers an entity set, and only when a referential
        // constraint names which end is dependent.
        foreach (var relationship in oneToOneSource.Where(oneToOneFilter).ToList())
        {
            if (relationship.ReferentialConstraint != null)
            {
                // The end whose role equals the constraint's dependent role is chosen; otherwise
                // the second end is taken. For example, with ends A and B and dependent role B,
                // Ends[0] is A, so Ends[1] (B) is picked and its entity set is recorded.
                var dependentEnd = relationship.Ends[0].Role == relationship.ReferentialConstraint.Dependent.Role
                    ? relationship.Ends[0]
                    : relationship.Ends[1];
                model.Registry.DependentEntitySets.Add(dependentEnd.EntityType.EntitySet);
            }
        }

        var oneToManySource = conceptualModel.Associations;
        var oneToManyFilter = DelegateCache.RelationshipFilterH ?? (DelegateCache.RelationshipFilterH = new Func<Relationship, bool>(DelegateCache.Instance.IsOneToMany));
        var oneToMany = oneToManySource.Where(oneToManyFilter).ToList();
        foreach (var relationship in oneToMany)
        {
            relationship.AssociationSet.IsMarked = true;
            model.Registry.MarkedAssociationSets.Add(relationship.AssociationSet);
        }

        foreach (var relationship in oneToMany)
        {
            relationship.AssociationSet.IsValidated = true;
            model.Registry.ResolvedAssociationSets.Add(relationship.AssociationSet);
        }

        var zeroOrOneSource = conceptualModel.Associations;
        var zeroOrOneFilter = DelegateCache.RelationshipFilterI ?? (DelegateCache.RelationshipFilterI = new Func<Relationship, bool>(DelegateCache.Instance.IsZeroOrOneToZeroOrOne));
        foreach (var relationship in zeroOrOneSource.Where(zeroOrOneFilter).ToList())
        {
            relationship.AssociationSet.IsEndsResolved = true;
            model.Registry.ResolvedAssociationSets.Add(relationship.AssociationSet);
        }
    }

    /// <summary>
    /// Runs every resolution pass over one schema in a fixed order: indexes first, then complex,
    /// entity and enum types, then associations, association sets and finally entity sets.
    /// isStoreModel is passed to every pass, but only ProcessAssociations and ProcessEntitySets
    /// read it.
    /// </summary>
    internal static void ProcessSchema(Schema schema, bool isStoreModel = false)
    {
        PopulateSchemaIndexes(schema);
        ResolveComplexTypes(schema, isStoreModel);
        ResolveEntityTypes(schema, isStoreModel);
        ResolveEnumTypes(schema, isStoreModel);
        ProcessAssociations(schema, isStoreModel);
        ProcessAssociationSets(schema, isStoreModel);
        ProcessEntitySets(schema, isStoreModel);
    }

    internal static void ResolveComplexTypes(Schema schema, bool isStoreModel = false)
    {
        var resolver = new EntityTypePropertyResolver();
        resolver.Schema = schema;
        resolver.Schema.ComplexTypes.ForEach(resolver.ResolvePropertyTypes);
    }

    internal static void ResolveEntityTypes(Schema schema, bool isStoreModel = false)
    {
        var initializer = new EntityTypeInitializer();
        initializer.Model = schema;
        initializer.Model.EntityTypes.ForEach(initializer.InitializeEntityType);
    }

    internal static void ResolveEnumTypes(Schema schema, bool isStoreModel = false)
    {
        var enumTypes = schema.EnumTypes;
        var processor = DelegateCache.EnumTypeProcessor ?? (DelegateCache.EnumTypeProcessor = new Action<SchemaEnumType>(DelegateCache.Instance.ResolveEnumUnderlyingType));
        enumTypes.ForEach(processor);
    }

    internal static void ProcessAssociations(Schema schema, bool isStoreModel = false)
    {
        var binder = new AssociationBinder();
        binder.Model = schema;
        // For the store schema this flag is set to true; for the conceptual schema it stays false.
        binder.IsValidationPending = isStoreModel;
        binder.Model.Associations.ForEach(binder.ResolveRelationshipEnds);
    }

    internal static void ProcessEntitySets(Schema schema, bool isStoreModel = false)
    {
        var binder = new EntitySetBinder();
        binder.Model = schema;
        binder.Model.DefaultEntityContainer.EntitySets.ForEach(binder.BindEntitySet);
        // Only the store schema gets the extra DefaultTableName pass over its entity sets, after
        // every set has been bound.
        if (isStoreModel)
        {
            var entitySets = binder.Model.DefaultEntityContainer.EntitySets;
            var processor = DelegateCache.EntitySetProcessorB ?? (DelegateCache.EntitySetProcessorB = new Action<EntityContainerEntitySet>(DelegateCache.Instance.DefaultTableName));
            entitySets.ForEach(processor);
        }
    }

    internal static void ProcessAssociationSets(Schema schema, bool isStoreModel = false)
    {
        var binder = new AssociationSetBinder();
        binder.Model = schema;
        binder.Model.DefaultEntityContainer.AssociationSets.ForEach(binder.BindAssociationSet);
    }

    /// <summary>
    /// Picks the EDMX source, optionally appends its text to a static buffer, and then parses it.
    /// </summary>
    internal static DbModel CreateDbModel(DbContext context)
    {
        XDocument document = null;

        // A registered factory takes precedence. If it is missing or returns null, the document is
        // generated from the context instead.
        if (EntityFrameworkManager.ModelEdmxFactory != null)
        {
            document = EntityFrameworkManager.ModelEdmxFactory(context);
        }

        if (document == null)
        {
            document = BulkMappingExtensions.ToEdmxDocument(context);
        }

        // When storing is on, each call appends the document's text to TmpModelEdmx, so the buffer
        // grows with every model created. Initializing it to an empty string first keeps the
        // concatenation from starting at null.
        if (EntityFrameworkManager.TmpStoredModelEdmx)
        {
            if (EntityFrameworkManager.TmpModelEdmx == null)
            {
                EntityFrameworkManager.TmpModelEdmx = "";
            }

            EntityFrameworkManager.TmpModelEdmx += document.ToString();
        }

        return ParseDbModel(document);
    }

    /// <summary>
    /// Each of the three Runtime sections must exist and contain at least one child element;
    /// otherwise Element returns null or ElementAt(0) throws. Only the first child of each section
    /// is used.
    /// </summary>
    public static DbModel ParseDbModel(XDocument document)
    {
        var model = new DbModel();

        string conceptualXml;
        string storageXml;
        string mappingXml;

        var root = XElementNormalizer.Normalize(document.Root);
        conceptualXml = root.Element("Runtime").Element("ConceptualModels").Elements().ElementAt(0)
            .ToString();
        storageXml = root.Element("Runtime").Element("StorageModels").Elements().ElementAt(0)
            .ToString();
        mappingXml = root.Element("Runtime").Element("Mappings").Elements().ElementAt(0)
            .ToString();

        model.ConceptualModel = XmlDeserializer.Deserialize<Schema>(conceptualXml);
        model.StoreModel = XmlDeserializer.Deserialize<Schema>(storageXml);
        model.MappingModel = XmlDeserializer.Deserialize<SchemaMapping>(mappingXml);

        // Only the first entity container and the first container mapping become the defaults that
        // later passes read; any further ones are not used as defaults.
        model.ConceptualModel.DefaultEntityContainer = model.ConceptualModel.EntityContainers[0];
        model.StoreModel.DefaultEntityContainer = model.StoreModel.EntityContainers[0];
        model.MappingModel.EntityContainerMapping = model.MappingModel.EntityContainerMappings[0];

        // The conceptual schema is processed before the store schema, and BuildMappings runs only
        // after both are resolved, so it works on fully processed schemas.
        ProcessSchema(model.ConceptualModel);
        ProcessSchema(model.StoreModel, true);

        BuildMappings(model.MappingModel, model.ConceptualModel, model.StoreModel);

        return model;
    }

    /// <summary>
    /// Gathers the conceptual, storage and mapping text for every model name of the context and
    /// hands them to LoadEdmxModel.
    /// </summary>
    internal static DbModel CreateMultiModel(DbContext context)
    {
        var separator = "---zzz_multi_model_split_zzz---";

        var modelNames = DbContextModelExtensions.GetModelNames(context);

        // With no model names, the context's single model file name is used, so the concatenations
        // always have at least one entry.
        if (modelNames.Count == 0)
        {
            modelNames.Add(DbContextModelExtensions.GetModelFileName(context));
        }

        // The same separator string is passed to all three concatenations and to LoadEdmxModel, so
        // the three concatenated texts are joined in a consistent way.
        var conceptualModels = DbContextModelExtensions.ConcatConceptualModels(context, modelNames, separator);
        var storageModels = DbContextModelExtensions.ConcatStorageModels(context, modelNames, separator);
        var mappingModels = DbContextModelExtensions.ConcatMappingModels(context, modelNames, separator);

        return LoadEdmxModel(conceptualModels, storageModels, mappingModels, separator);
    }
}
