/*
 * Names one property by its Name attribute. The matching Property object is XmlIgnore, so it stays
 * null after deserialization until it is assigned.
 */
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    public class PropertyRefElement
    {
        private Property _property;
        
        [XmlIgnore]
        public Property Property
        {
            get { return _property; }
            set { _property = value; }
        }

        private string _name;
        
        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
