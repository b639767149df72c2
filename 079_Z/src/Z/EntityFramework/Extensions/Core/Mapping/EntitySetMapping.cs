using System.Collections.Generic;
using System.Xml.Serialization;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

namespace Z.EntityFramework.Extensions.Core.Mapping
{
    /// <summary>
    /// Represents a mapping element between a conceptual entity set in a conceptual model
    /// and a storage table.
    /// This class maps directly to the EntitySetMapping element in CS Mapping section of an EDM document.
    /// </summary>
    public class EntitySetMapping
    {
        /// <summary>
        /// _coTypesToMap backs EntityTypes.
        /// </summary>
        private List<SchemaEntityType> _coTypesToMap;
        /// <summary>
        /// _typesMapped backs IsMarked, which starts false and is never read from XML.
        /// </summary>
        private bool _typesMapped;
        /// <summary>
        /// ConceptualSet is XmlIgnore and stays null after deserialization until it is assigned.
        /// Changing Name does not update ConceptualSet.
        /// </summary>
        private EntityContainerEntitySet _conceptualSet;
        private string _name;
        private List<EntityTypeMapping> _entityTypeMappings; 

        /// <summary>
        /// EntityTypes is XmlIgnore, so it is given an empty list here to keep it non-null.
        /// EntityTypeMappings gets no start value.
        /// </summary>
        public EntitySetMapping()
        {
            this._coTypesToMap = new List<SchemaEntityType>();
        }

        /// <summary>
        /// Gets or sets the list of entity types of this set.
        /// </summary>
        [XmlIgnore]
        internal List<SchemaEntityType> EntityTypes
        {
            get { return _coTypesToMap; }
            set { _coTypesToMap = value; }
        }

        /// <summary>
        /// Gets or sets whether this set has been marked.
        /// </summary>
        [XmlIgnore]
        internal bool IsMarked
        {
            get { return _typesMapped; }
            set { _typesMapped = value; }
        }

        /// <summary>
        /// The conceptual set to be mapped.
        /// </summary>
        [XmlIgnore]
        public EntityContainerEntitySet ConceptualSet
        {
            get { return _conceptualSet; }
            set { _conceptualSet = value; }
        }

        /// <summary>
        /// Gets or sets the name of the conceptual set being mapped to.
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the EntityTypeMappings, which map between the conceptual
        /// layer entity set and the tables in the store schema.
        /// </summary>
        [XmlElement(ElementName = "EntityTypeMapping")]
        public List<EntityTypeMapping> EntityTypeMappings
        {
            get { return _entityTypeMappings; }
            set { _entityTypeMappings = value; }
        }
    }
}
