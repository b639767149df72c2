using System.Collections.Generic;
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.Mapping
{
    /// <summary>
    /// Represents the mapping between a conceptual model and a store schema.
    /// </summary>
    public class EntityContainerMapping
    {
        /// <summary>
        /// Both container names are plain strings, and nothing here checks that the named
        /// containers exist.
        /// </summary>
        private string _storageEntityContainer;
        private string _cdmEntityContainer;
        /// <summary>
        /// EntitySetMapping and AssociationSetMapping children land in separate lists in document
        /// order. How they were interleaved in the XML is not kept.
        /// </summary>
        private List<EntitySetMapping> _entitySetMappings;
        private List<AssociationSetMapping> _associationSetMappings;

        /// <summary>
        /// Gets or sets the name of the store entity container.
        /// </summary>
        [XmlAttribute(AttributeName = "StorageEntityContainer")]
        public string StorageEntityContainer
        {
            get { return _storageEntityContainer; }
            set { _storageEntityContainer = value; }
        }

        /// <summary>
        /// Gets or sets the name of the conceptual model entity container.
        /// </summary>
        [XmlAttribute(AttributeName = "CdmEntityContainer")]
        public string CdmEntityContainer
        {
            get { return _cdmEntityContainer; }
            set { _cdmEntityContainer = value; }
        }

        /// <summary>
        /// Gets or sets the entity set mappings, mapping the conceptual entity sets
        /// into storage tables.
        /// </summary>
        [XmlElement(ElementName = "EntitySetMapping")]
        public List<EntitySetMapping> EntitySetMappings
        {
            get { return _entitySetMappings; }
            set { _entitySetMappings = value; }
        }

        /// <summary>
        /// Gets or sets the association set mappings, mapping the conceptual JOINs
        /// into storage tables.
        /// </summary>
        [XmlElement(ElementName = "AssociationSetMapping")]
        public List<AssociationSetMapping> AssociationSetMappings
        {
            get { return _associationSetMappings; }
            set { _associationSetMappings = value; }
        }
    }
}
