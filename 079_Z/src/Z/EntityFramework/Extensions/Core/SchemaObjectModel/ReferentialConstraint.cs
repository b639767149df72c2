/*
 * Pairs the Principal and Dependent child elements of a ReferentialConstraint element. Each side
 * is a ReferencialConstraintRoleElement, and either side stays null if its element is absent from
 * the XML.
 */
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    public class ReferentialConstraint
    {
        private ReferencialConstraintRoleElement _principal;

        [XmlElement("Principal")]
        public ReferencialConstraintRoleElement Principal
        {
            get { return _principal; }
            set { _principal = value; }
        }

        private ReferencialConstraintRoleElement _dependent;

        [XmlElement("Dependent")]
        public ReferencialConstraintRoleElement Dependent
        {
            get { return _dependent; }
            set { _dependent = value; }
        }
    }
}
