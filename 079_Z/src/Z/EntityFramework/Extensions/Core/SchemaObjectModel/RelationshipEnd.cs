/*
 * Describes one End of an association. Role, Type and Multiplicity are read as plain strings, and
 * there may be an optional OnDelete child element. AssociationSetEnd and EntityType are XmlIgnore
 * links to the matching container end and entity type, so both are null after deserialization
 * until set. ParentRelationship is a back-reference to a Relationship.
 */
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    public class RelationshipEnd
    {
        private EntityContainerAssociationSetEnd _associationSetEnd;

        [XmlIgnore]
        public EntityContainerAssociationSetEnd AssociationSetEnd
        {
            get { return _associationSetEnd; }
            set { _associationSetEnd = value; }
        }

        private SchemaEntityType _entityType;

        [XmlIgnore]
        public SchemaEntityType EntityType
        {
            get { return _entityType; }
            set { _entityType = value; }
        }

        private Relationship _parentRelationship;

        public Relationship ParentRelationship
        {
            get { return _parentRelationship; }
            set { _parentRelationship = value; }
        }

        /// <summary>
        /// Kept exactly as written in the XML; nothing here parses or validates it.
        /// </summary>
        private string _multiplicity;

        [XmlAttribute("Multiplicity")]
        public string Multiplicity
        {
            get { return _multiplicity; }
            set { _multiplicity = value; }
        }

        private string _role;

        [XmlAttribute("Role")]
        public string Role
        {
            get { return _role; }
            set { _role = value; }
        }

        /// <summary>
        /// Names the entity type as text; the object it refers to is held separately in EntityType.
        /// </summary>
        private string _type;

        [XmlAttribute("Type")]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Stays null when the End element has no OnDelete child.
        /// </summary>
        private OnOperation _onDelete;

        [XmlElement("OnDelete")]
        public OnOperation OnDelete
        {
            get { return _onDelete; }
            set { _onDelete = value; }
        }
    }
}
