/*
 * Models one end of an association set mapping, the element that AssociationSetMapping lists as
 * EndProperty. Only Name and the ScalarProperty elements take part in XML serialization. The
 * resolved association set end and the scalar accessors are marked to be ignored, so code must
 * fill them in after loading.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

namespace Z.EntityFramework.Extensions.Core.Mapping
{
    public class EndPropertyMapping
    {
        private EntityContainerAssociationSetEnd _conceptualAssociationSetEnd;
        private List<ScalarAccessorMapping> _scalarAccessors;
        private string _name;
        private List<ScalarPropertyMapping> _scalarProperties;
        
        /// <summary>
        /// Only ScalarAccessors is created here, so it is non-null on every new instance, including
        /// one built through this parameterless constructor during deserialization.
        /// ScalarProperties stays null until it is assigned.
        /// </summary>
        public EndPropertyMapping()
        {
            this.ScalarAccessors = new List<ScalarAccessorMapping>();
        }

        [XmlIgnore]
        public EntityContainerAssociationSetEnd ConceptualAssociationSetEnd
        {
            get { return _conceptualAssociationSetEnd; }
            set { _conceptualAssociationSetEnd = value; }
        }

        [XmlIgnore]
        public List<ScalarAccessorMapping> ScalarAccessors
        {
            get { return _scalarAccessors; }
            set { _scalarAccessors = value; }
        }

        [XmlAttribute(AttributeName = "Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlElement(ElementName = "ScalarProperty")]
        public List<ScalarPropertyMapping> ScalarProperties
        {
            get { return _scalarProperties; }
            set { _scalarProperties = value; }
        }
    }
}
