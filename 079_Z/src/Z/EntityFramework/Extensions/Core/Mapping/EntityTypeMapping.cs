using System.Xml.Serialization;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

namespace Z.EntityFramework.Extensions.Core.Mapping
{
    /// <summary>
    /// Maps a conceptual entity type onto a storage table.
    /// </summary>
    public class EntityTypeMapping
    {
    	 /// <summary>
    	 /// EntityType is XmlIgnore and stays null after deserialization. TypeName is read
    	 /// separately, and changing one never updates the other.
    	 /// </summary>
    	 private SchemaEntityType _conceptualEntityType;
        private string _typeName;
        /// <summary>
        /// Only one MappingFragment is held, and it stays null when the element is absent.
        /// </summary>
        private MappingFragment _mappingFragment;
        /// <summary>
        /// This stays null when the entity type has no ModificationFunctionMapping element.
        /// </summary>
        private ModificationFunctionMapping _modificationFunctionMapping;

        /// <summary>
        /// The conceptual model entity type being mapped from.
        /// </summary>
        [XmlIgnore]
        public SchemaEntityType EntityType
        {
            get { return _conceptualEntityType; }
            set { _conceptualEntityType = value; }
        }

        /// <summary>
        /// Gets or sets the name of the entity type being mapped from.
        /// </summary>
        [XmlAttribute(AttributeName = "TypeName")]
        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        /// <summary>
        /// Gets or sets the MappingFragment.  A mapping fragment maps an entity
        /// to a table.
        /// </summary>
        [XmlElement(ElementName = "MappingFragment")]
        public MappingFragment MappingFragment
        {
            get { return _mappingFragment; }
            set { _mappingFragment = value; }
        }

        /// <summary>
        /// Gets or sets the stored procedure mapping used for INSERT, UPDATE,
        /// and DELETE operations.
        /// </summary>
        [XmlElement(ElementName = "ModificationFunctionMapping")]
        public ModificationFunctionMapping ModificationFunctionMapping
        {
            get { return _modificationFunctionMapping; }
            set { _modificationFunctionMapping = value; }
        }
    }
}
