/*
 * Root of a schema document as read by XmlSerializer. It keeps the Namespace, Alias, Provider and
 * ProviderManifestToken attributes, and collects each kind of repeated child element into its own
 * list in document order: EntityType, Association, ComplexType, EnumType, EntityContainer and
 * Function. The name-keyed dictionaries and DefaultEntityContainer are internal and XmlIgnore, so
 * the serializer never touches them, and they stay null until assigned. Complex types reuse
 * SchemaEntityType, so ComplexTypesByName and EntityTypesByName hold the same value type and are
 * told apart only by which map an item is in.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    public class Schema
    {
        /// <summary>
        /// Null until assigned; a Dictionary throws when Add is given a name already present, so
        /// two associations sharing a name cannot both be added this way.
        /// </summary>
        private Dictionary<string, Relationship> _relationshipsByName;

        [XmlIgnore]
        internal Dictionary<string, Relationship> RelationshipsByName
        {
            get { return _relationshipsByName; }
            set { _relationshipsByName = value; }
        }

        private Dictionary<string, SchemaEntityType> _entityTypesByName;

        [XmlIgnore]
        internal Dictionary<string, SchemaEntityType> EntityTypesByName
        {
            get { return _entityTypesByName; }
            set { _entityTypesByName = value; }
        }

        /// <summary>
        /// Keeps complex types in their own map even though they share the SchemaEntityType class,
        /// so a complex type name is not found by an entity type lookup.
        /// </summary>
        private Dictionary<string, SchemaEntityType> _complexTypesByName;

        [XmlIgnore]
        internal Dictionary<string, SchemaEntityType> ComplexTypesByName
        {
            get { return _complexTypesByName; }
            set { _complexTypesByName = value; }
        }

        private Dictionary<string, SchemaEnumType> _enumTypesByName;

        [XmlIgnore]
        internal Dictionary<string, SchemaEnumType> EnumTypesByName
        {
            get { return _enumTypesByName; }
            set { _enumTypesByName = value; }
        }

        /// <summary>
        /// A single container held apart from the EntityContainers list; it stays null until
        /// assigned.
        /// </summary>
        private EntityContainer _defaultEntityContainer;

        [XmlIgnore]
        internal EntityContainer DefaultEntityContainer
        {
            get { return _defaultEntityContainer; }
            set { _defaultEntityContainer = value; }
        }

        /// <summary>
        /// Read as-is; it is null when the attribute is absent.
        /// </summary>
        private string _alias;

        [XmlAttribute("Alias")]
        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        private string _namespace;

        [XmlAttribute("Namespace")]
        public string Namespace
        {
            get { return _namespace; }
            set { _namespace = value; }
        }

        /// <summary>
        /// Each EntityType child element becomes one list item, in order and with no wrapping
        /// element; XmlSerializer goes by the property, so the differing backing field name has no
        /// effect.
        /// </summary>
        private List<SchemaEntityType> _entityTypeLists;

        [XmlElement("EntityType")]
        public List<SchemaEntityType> EntityTypes
        {
            get { return _entityTypeLists; }
            set { _entityTypeLists = value; }
        }

        private List<Relationship> _associations;

        [XmlElement("Association")]
        public List<Relationship> Associations
        {
            get { return _associations; }
            set { _associations = value; }
        }

        private List<SchemaEntityType> _complexTypes;

        [XmlElement("ComplexType")]
        public List<SchemaEntityType> ComplexTypes
        {
            get { return _complexTypes; }
            set { _complexTypes = value; }
        }

        private List<SchemaEnumType> _enumTypes;

        [XmlElement("EnumType")]
        public List<SchemaEnumType> EnumTypes
        {
            get { return _enumTypes; }
            set { _enumTypes = value; }
        }

        private List<EntityContainer> _entityContainers;

        [XmlElement("EntityContainer")]
        public List<EntityContainer> EntityContainers
        {
            get { return _entityContainers; }
            set { _entityContainers = value; }
        }

        /// <summary>
        /// Provider and ProviderManifestToken are kept as raw text and are null when their
        /// attributes are absent.
        /// </summary>
        private string _provider;

        [XmlAttribute("Provider")]
        public string Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        private string _providerManifestToken;

        [XmlAttribute("ProviderManifestToken")]
        public string ProviderManifestToken
        {
            get { return _providerManifestToken; }
            set { _providerManifestToken = value; }
        }

        /// <summary>
        /// Function elements are collected like the other lists, each keeping only the two
        /// attributes that Function maps.
        /// </summary>
        private List<Function> _functions;

        [XmlElement("Function")]
        public List<Function> Functions
        {
            get { return _functions; }
            set { _functions = value; }
        }
    }
}
