using System;
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    /// <summary>
    /// Represents an EnumType Member in a conceptual schema.
    /// </summary>
    public class SchemaEnumMember
    {
	    /// <summary>
	    /// Both fields stay null when the Name or Value attribute is absent from the Member
	    /// element.
	    /// </summary>
	    private string _name;
        /// <summary>
        /// Value is kept as text here and is not checked against the underlying type.
        /// </summary>
        private string _value;

        /// <summary>
        /// Gets or sets the name of the Member.
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the Value of the member.  This is a string that will
        /// be parsed as the Type of the underlying enumeration.
        /// </summary>
        [XmlAttribute(AttributeName = "Value")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
