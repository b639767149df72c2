/*
 * Represents one NavigationProperty element. XmlSerializer fills its four string attributes. The
 * object links are XmlIgnore, so they stay null after deserialization, or false for IsForeignKey,
 * until they are assigned. FromRole and ToRole hold role names as text, in the same form as
 * RelationshipEnd.Role, and Relationship holds the association name as text. The matching objects
 * are kept separately in FromRoleEnd, ToRoleEnd and Association.
 */
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    public class NavigationProperty
    {
        /// <summary>
        /// Back-link to the owning entity type; it is not serialized, so a round trip through XML
        /// loses it.
        /// </summary>
        private SchemaEntityType _parentEntity;

        [XmlIgnore]
        public SchemaEntityType ParentEntity
        {
            get { return _parentEntity; }
            set { _parentEntity = value; }
        }

        private Relationship _association;

        [XmlIgnore]
        public Relationship Association
        {
            get { return _association; }
            set { _association = value; }
        }

        private RelationshipEnd _fromRoleEnd;

        [XmlIgnore]
        public RelationshipEnd FromRoleEnd
        {
            get { return _fromRoleEnd; }
            set { _fromRoleEnd = value; }
        }

        private RelationshipEnd _toRoleEnd;

        [XmlIgnore]
        public RelationshipEnd ToRoleEnd
        {
            get { return _toRoleEnd; }
            set { _toRoleEnd = value; }
        }

        /// <summary>
        /// Kept only in memory: XmlSerializer never reads it, so it is false after deserialization
        /// until set.
        /// </summary>
        private bool _isForeignKey;

        [XmlIgnore]
        public bool IsForeignKey
        {
            get { return _isForeignKey; }
            set { _isForeignKey = value; }
        }

        private string _fromRole;

        [XmlAttribute("FromRole")]
        public string FromRole
        {
            get { return _fromRole; }
            set { _fromRole = value; }
        }

        private string _name;

        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Association name as text, held apart from the Association object; nothing here keeps the
        /// two in step.
        /// </summary>
        private string _relationship;

        [XmlAttribute("Relationship")]
        public string Relationship
        {
            get { return _relationship; }
            set { _relationship = value; }
        }

        private string _toRole;

        [XmlAttribute("ToRole")]
        public string ToRole
        {
            get { return _toRole; }
            set { _toRole = value; }
        }
    }
}
