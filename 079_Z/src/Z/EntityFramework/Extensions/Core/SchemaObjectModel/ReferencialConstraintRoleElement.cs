/*
 * Describes one side, Principal or Dependent, of a ReferentialConstraint: Role names a
 * relationship end as text, and EntityType is an in-memory link left null by XmlSerializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    public class ReferencialConstraintRoleElement
    {
        private SchemaEntityType _entityType;
        
        [XmlIgnore]
        public SchemaEntityType EntityType
        {
            get { return _entityType; }
            set { _entityType = value; }
        }

        private string _role;
        
        [XmlAttribute("Role")]
        public string Role
        {
            get { return _role; }
            set { _role = value; }
        }

        private List<PropertyRefElement> _propertyRefs;
        
        /// <summary>
        /// With XmlElement on a list, PropertyRef elements sit directly under this element with no
        /// wrapper, one list item each in document order.
        /// </summary>
        [XmlElement("PropertyRef")]
        public List<PropertyRefElement> PropertyRefs
        {
            get { return _propertyRefs; }
            set { _propertyRefs = value; }
        }
    }
}
