using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    /// <summary>
    /// Represents an EnumType element in a conceptual schema.
    /// </summary>
    public class SchemaEnumType
    {
        /// <summary>
        /// Type is XmlIgnore, so it is never read from XML and stays null until assigned after
        /// deserialization.
        /// </summary>
        private Type _type;
        private string _name;
        /// <summary>
        /// IsFlags defaults to false when the attribute is absent.
        /// </summary>
        private bool _isFlags;
        /// <summary>
        /// This is only the primitive type's name and is separate from Type; setting one never
        /// updates the other.
        /// </summary>
        private string _underlyingTypeName;
        /// <summary>
        /// Member elements sit directly under EnumType with no wrapping element, and they keep
        /// document order.
        /// </summary>
        private List<SchemaEnumMember> _members;

        /// <summary>
        /// Gets or sets the type code which corresponds to the enum.
        /// </summary>
        [XmlIgnore]
        public Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Gets or sets the name of this enumerated type.
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets whether the enumeration should be considered
        /// as bit flags. True is treated as bit flags, false is not.
        /// </summary>
        [XmlAttribute(AttributeName = "IsFlags")]
        public bool IsFlags
        {
            get { return _isFlags; }
            set { _isFlags = value; }
        }

        /// <summary>
        /// Gets or sets the underlying type of the enum.  This is the name
        /// of the primitive type.
        /// </summary>
        [XmlAttribute(AttributeName = "UnderlyingType")]
        public string UnderlyingTypeName
        {
            get { return _underlyingTypeName; }
            set { _underlyingTypeName = value; }
        }

        /// <summary>
        /// Gets or sets a list of enumerated constants which are the
        /// members of this list.
        /// </summary>
        [XmlElement(ElementName = "Member")]
        public List<SchemaEnumMember> Members
        {
            get { return _members; }
            set { _members = value; }
        }
    }
}
