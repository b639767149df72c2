/*
 * Holds one Function element read by XmlSerializer, keeping only its Name and StoreFunctionName
 * attributes as strings; XmlSerializer skips any other attributes or child elements of that
 * element.
 */
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    public class Function
    {
        private string _name;
        private string _storeFunctionName;
        
        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        [XmlAttribute("StoreFunctionName")]
        public string StoreFunctionName
        {
            get { return _storeFunctionName; }
            set { _storeFunctionName = value; }
        }
    }
}
