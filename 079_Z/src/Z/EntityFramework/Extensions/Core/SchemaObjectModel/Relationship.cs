/*
 * Models one Association element. Name, the End child elements and an optional
 * ReferentialConstraint come from XML, while AssociationSet and EntityTypes are XmlIgnore links
 * set only in memory. Each End becomes a RelationshipEnd in document order, and its Role text has
 * the same form as the role names held by constraint sides and navigation properties.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    public class Relationship
    {
        /// <summary>
        /// Only EntityTypes starts as an empty list, so entity types can be added without a null
        /// check; the other members start as null.
        /// </summary>
        public Relationship()
        {
            EntityTypes = new List<SchemaEntityType>();
        }

        private EntityContainerAssociationSet _associationSet;

        [XmlIgnore]
        public EntityContainerAssociationSet AssociationSet
        {
            get { return _associationSet; }
            set { _associationSet = value; }
        }

        private List<SchemaEntityType> _entityTypes;

        [XmlIgnore]
        public List<SchemaEntityType> EntityTypes
        {
            get { return _entityTypes; }
            set { _entityTypes = value; }
        }

        private string _name;

        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private List<RelationshipEnd> _ends;

        /// <summary>
        /// Repeated End elements map straight into this list, with no wrapping element around them.
        /// </summary>
        [XmlElement("End")]
        public List<RelationshipEnd> Ends
        {
            get { return _ends; }
            set { _ends = value; }
        }

        private ReferentialConstraint _referentialConstraint;

        [XmlElement("ReferentialConstraint")]
        public ReferentialConstraint ReferentialConstraint
        {
            get { return _referentialConstraint; }
            set { _referentialConstraint = value; }
        }
    }
}
