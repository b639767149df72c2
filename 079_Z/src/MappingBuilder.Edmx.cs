using System;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Xml.Linq;
using Z.EntityFramework.Extensions;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;
using DbModel = Z.EntityFramework.Extensions.Core.Infrastructure.DbModel;
using EntityContainer = Z.EntityFramework.Extensions.Core.SchemaObjectModel.EntityContainer;

internal partial class MappingBuilder
{
	/// <summary>
	/// Merges each of the three XML inputs into one document and deserializes the results into a
	/// model. Entity sets from later containers are folded into the first one. Conceptual and store
	/// schemas are then processed and mappings are built between them. If an input is empty or
	/// holds only separators, its document stays null and the Normalize call below throws.
	/// </summary>
	public static DbModel LoadEdmxModel(string conceptualXml, string storeXml, string mappingXml, string separator)
	{
		XDocument conceptualDocument = null;
		XDocument storeDocument = null;
		XDocument mappingDocument = null;
		DbModel model = new DbModel();

		// RemoveEmptyEntries drops the empty pieces left by leading, trailing or doubled
		// separators. For example, "<A><x/></A>||<A><y/></A>" with separator "|" yields two pieces
		// that merge into <A><x/><y/></A>.
		string[] parts = conceptualXml.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
		for (int index = 0; index < parts.Length; index++)
		{
			string part = parts[index];
			if (conceptualDocument == null)
			{
				conceptualDocument = XDocument.Parse(part.Trim());
			}
			else
			{
				// Only the child elements of each later piece are moved into the first root, so
				// attributes on later roots, including their namespace declarations, are not
				// carried over.
				conceptualDocument.Root.Add(XDocument.Parse(part.Trim()).Root.Elements());
			}
		}

		// Store XML uses the same merge rule as the conceptual XML: the first piece becomes the
		// document and later roots contribute only their children.
		parts = storeXml.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
		for (int index = 0; index < parts.Length; index++)
		{
			string part = parts[index];
			if (storeDocument == null)
			{
				storeDocument = XDocument.Parse(part.Trim());
			}
			else
			{
				storeDocument.Root.Add(XDocument.Parse(part.Trim()).Root.Elements());
			}
		}

		parts = mappingXml.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
		for (int index = 0; index < parts.Length; index++)
		{
			string part = parts[index];
			if (mappingDocument == null)
			{
				mappingDocument = XDocument.Parse(part.Trim());
			}
			else
			{
				mappingDocument.Root.Add(XDocument.Parse(part.Trim()).Root.Elements());
			}
		}

		// Each merged root is normalized and then turned back into text, because the deserializer
		// below takes a string rather than an element.
		XElement conceptualElement = XElementNormalizer.Normalize(conceptualDocument.Root);
		XElement storeElement = XElementNormalizer.Normalize(storeDocument.Root);
		XElement mappingElement = XElementNormalizer.Normalize(mappingDocument.Root);
		string conceptualText = conceptualElement.ToString();
		string storeText = storeElement.ToString();
		string mappingText = mappingElement.ToString();

		model.ConceptualModel = XmlDeserializer.Deserialize<Schema>(conceptualText);
		model.StoreModel = XmlDeserializer.Deserialize<Schema>(storeText);
		model.MappingModel = XmlDeserializer.Deserialize<SchemaMapping>(mappingText);

		// Index 0 assumes every deserialized model holds at least one container or container
		// mapping; otherwise this throws.
		model.ConceptualModel.DefaultEntityContainer = model.ConceptualModel.EntityContainers[0];
		model.StoreModel.DefaultEntityContainer = model.StoreModel.EntityContainers[0];
		model.MappingModel.EntityContainerMapping = model.MappingModel.EntityContainerMappings[0];

		// Skip(1) adds the entity sets of every further container to the default one, so later
		// lookups need only search a single container. Association sets of those containers are
		// not merged here.
		model.ConceptualModel.DefaultEntityContainer.EntitySets.AddRange(model.ConceptualModel.EntityContainers.Skip(1).SelectMany<EntityContainer, EntityContainerEntitySet>(DelegateCache.Instance.GetEntitySets));
		model.StoreModel.DefaultEntityContainer.EntitySets.AddRange(model.StoreModel.EntityContainers.Skip(1).SelectMany<EntityContainer, EntityContainerEntitySet>(DelegateCache.Instance.GetEntitySetsAlt));
		model.MappingModel.EntityContainerMapping.EntitySetMappings.AddRange(model.MappingModel.EntityContainerMappings.Skip(1).SelectMany<EntityContainerMapping, EntitySetMapping>(DelegateCache.Instance.GetEntitySetMappings));

		// The store schema is processed with true and the conceptual schema with false.
		// BuildMappings runs last because it links mappings to both processed schemas.
		ProcessSchema(model.ConceptualModel, false);
		ProcessSchema(model.StoreModel, true);
		BuildMappings(model.MappingModel, model.ConceptualModel, model.StoreModel);
		return model;
	}

	/// <summary>
	/// Builds name-keyed lookup dictionaries on the schema and its default container. ToDictionary
	/// throws on a duplicate or null key. In that case the catch block rebuilds every index through
	/// DictionaryBuilder.cgc, passing a label for each index.
	/// </summary>
	internal static void PopulateSchemaIndexes(Schema schema)
	{
		try
		{
			Dictionary<string, Relationship> dictionary = schema.Associations.ToDictionary<Relationship, string>(DelegateCache.Instance.GetRelationshipName);
			schema.RelationshipsByName = dictionary;
			Dictionary<string, SchemaEntityType> dictionary2 = schema.ComplexTypes.ToDictionary<SchemaEntityType, string>(DelegateCache.Instance.GetEntityTypeName);
			schema.ComplexTypesByName = dictionary2;
			Dictionary<string, SchemaEnumType> dictionary3 = schema.EnumTypes.ToDictionary<SchemaEnumType, string>(DelegateCache.Instance.GetEnumTypeName);
			schema.EnumTypesByName = dictionary3;
			Dictionary<string, SchemaEntityType> dictionary4 = schema.EntityTypes.ToDictionary<SchemaEntityType, string>(DelegateCache.Instance.GetEntityTypeNameAlt);
			schema.EntityTypesByName = dictionary4;
			// The same association sets are indexed twice, once by their set name and once by
			// their association name, into two separate lookups.
			Dictionary<string, EntityContainerAssociationSet> dictionary5 = schema.DefaultEntityContainer.AssociationSets.ToDictionary<EntityContainerAssociationSet, string>(DelegateCache.Instance.GetAssociationSetName);
			schema.DefaultEntityContainer.AssociationSetLookup = dictionary5;
			Dictionary<string, EntityContainerAssociationSet> dictionary6 = schema.DefaultEntityContainer.AssociationSets.ToDictionary<EntityContainerAssociationSet, string>(DelegateCache.Instance.GetAssociationName);
			schema.DefaultEntityContainer.AssociationSetIndex = dictionary6;
			Dictionary<string, EntityContainerEntitySet> dictionary7 = schema.DefaultEntityContainer.EntitySets.ToDictionary<EntityContainerEntitySet, string>(DelegateCache.Instance.GetEntitySetName);
			schema.DefaultEntityContainer.EntitySetLookup = dictionary7;
			// Per-type keys are assigned only after the type dictionaries are in place.
			schema.ComplexTypes.ForEach(DelegateCache.Instance.AssignPropertyAndNavigationKeys);
			schema.EntityTypes.ForEach(DelegateCache.Instance.AssignPropertyAndNavigationKeysAlt);
		}
		catch
		{
			// This branch reassigns all indexes, including any that the try block had already set
			// before it failed.
			schema.RelationshipsByName = DictionaryBuilder.cgc<Relationship, string>(schema.Associations, DelegateCache.Instance.GetRelationshipNameAlt, "Index_Associations_Name");
			schema.ComplexTypesByName = DictionaryBuilder.cgc<SchemaEntityType, string>(schema.ComplexTypes, DelegateCache.Instance.GetEntityTypeNameB, "Index_ComplexTypes_Name");
			schema.EnumTypesByName = DictionaryBuilder.cgc<SchemaEnumType, string>(schema.EnumTypes, DelegateCache.Instance.GetEnumTypeNameAlt, "Index_EnumTypes_Name");
			schema.EntityTypesByName = DictionaryBuilder.cgc<SchemaEntityType, string>(schema.EntityTypes, DelegateCache.Instance.GetEntityTypeNameC, "Index_EntityTypes_Name");
			schema.DefaultEntityContainer.AssociationSetLookup = DictionaryBuilder.cgc<EntityContainerAssociationSet, string>(schema.DefaultEntityContainer.AssociationSets, DelegateCache.Instance.GetAssociationSetNameAlt, "Index_AssociationSets_Name");
			schema.DefaultEntityContainer.AssociationSetIndex = DictionaryBuilder.cgc<EntityContainerAssociationSet, string>(schema.DefaultEntityContainer.AssociationSets, DelegateCache.Instance.GetAssociationNameAlt, "Index_AssociationSets_AssociationName");
			schema.DefaultEntityContainer.EntitySetLookup = DictionaryBuilder.cgc<EntityContainerEntitySet, string>(schema.DefaultEntityContainer.EntitySets, DelegateCache.Instance.GetEntitySetNameAlt, "Index_EntitySets_Name");
			schema.ComplexTypes.ForEach(DelegateCache.Instance.AssignComplexIndexKeys);
			schema.EntityTypes.ForEach(DelegateCache.Instance.AssignEntityIndexKeys);
		}
	}

	/// <summary>
	/// Chooses between two model builders based on how the context's metadata was produced, with
	/// one fallback path.
	/// </summary>
	public static DbModel BuildDbModel(DbContext context)
	{
		MetadataWorkspace workspace = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;
		// A store-space container named "CodeFirstDatabase" marks the context as code-first,
		// unless ForceDatabaseFirst overrides the check.
		bool isCodeFirst = !EntityFrameworkManager.ForceDatabaseFirst && workspace.TryGetEntityContainer("CodeFirstDatabase", true, DataSpace.SSpace, out _);
		DbModel dbModel = null;
		try
		{
			dbModel = isCodeFirst ? CreateDbModel(context) : CreateMultiModel(context);
		}
		catch (NotSupportedException ex)
		{
			// The fallback to CreateMultiModel applies only on the code-first path, and only when
			// the exception text matches the message below exactly. Any other
			// NotSupportedException propagates unchanged.
			bool rethrow = true;
			if (isCodeFirst)
			{
				if (ex.Message == "Creating a DbModelBuilder or writing the EDMX from a DbContext created using Database First or Model First is not supported. EDMX can only be obtained from a Code First DbContext created without using an existing DbCompiledModel.")
				{
					try
					{
						dbModel = CreateMultiModel(context);
						rethrow = false;
					}
					catch
					{
					}
				}
			}
			if (rethrow)
			{
				// A bare throw rethrows the caught exception and keeps its original stack trace.
				throw;
			}
		}
		return dbModel;
	}

	private sealed partial class EntityContainerContext
	{
		public Schema ConceptualSchema;
		public Schema StoreSchema;
		public Action<ComplexPropertyMapping> ComplexPropertyAction;
	}
}
