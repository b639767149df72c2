/*
 * Holds the Action attribute of a RelationshipEnd's OnDelete element as raw, unchecked text.
 */
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    public class OnOperation
    {
        private string _action;
        
        [XmlAttribute("Action")]
        public string Action
        {
            get { return _action; }
            set { _action = value; }
        }
    }
}
