using System.Collections.Generic;
using System.Xml.Serialization;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

namespace Z.EntityFramework.Extensions.Core.Mapping
{
    /// <summary>
    /// Represents the mapping of a complex property.  A Complex property references
    /// its own type, which holds scalar properties and other complex properties.
    /// </summary>
    public class ComplexPropertyMapping
    {
        /// <summary>
        /// ComplexEntityType is XmlIgnore and stays null after deserialization. TypeName is only a
        /// string, and changing it does not update ComplexEntityType.
        /// </summary>
        private SchemaEntityType _complexEntityType;
        private string _name;
        private string _typeName;
        /// <summary>
        /// ScalarProperty children are read directly under the ComplexProperty element in document
        /// order.
        /// </summary>
        private List<ScalarPropertyMapping> _scalarProperties;
        /// <summary>
        /// The type nests itself, so a complex property can hold complex properties to any depth,
        /// and code walking it must recurse through every level.
        /// </summary>
        private List<ComplexPropertyMapping> _complexProperties;

        /// <summary>
        /// Gets or sets an instance of the schema entity type of the complex
        /// type being mapped.
        /// </summary>
        [XmlIgnore]
        public SchemaEntityType ComplexEntityType
        {
            get { return _complexEntityType; }
            set { _complexEntityType = value; }
        }

        /// <summary>
        /// Gets or sets The name of the conceptual complex property with which
        /// the column is associated.
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the name of the complex entity type being mapped.
        /// </summary>
        [XmlAttribute(AttributeName = "TypeName")]
        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        /// <summary>
        /// Gets or sets a list of mappings for the scalar properties of
        /// the complex entity type being mapped.
        /// </summary>
        [XmlElement(ElementName = "ScalarProperty")]
        public List<ScalarPropertyMapping> ScalarProperties
        {
            get { return _scalarProperties; }
            set { _scalarProperties = value; }
        }

        /// <summary>
        /// Gets or sets a list of mappings for the complex properties of
        /// the complex entity type being mapped.
        /// </summary>
        [XmlElement(ElementName = "ComplexProperty")]
        public List<ComplexPropertyMapping> ComplexProperties
        {
            get { return _complexProperties; }
            set { _complexProperties = value; }
        }
    }
}
