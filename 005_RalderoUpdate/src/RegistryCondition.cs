/*
 * Hold requirement references for update entries. RequirementID writes only its ID as an attribute
 * of a Requirement element, and RequirementEntry is excluded from XML entirely.
 */
using System;

namespace Raldero.Update
{
    public class RequirementEntry
    {
        [System.Xml.Serialization.XmlIgnore]
        public int ID;
        [System.Xml.Serialization.XmlIgnore]
        public string Product;
    }
    [System.Xml.Serialization.XmlRoot(ElementName = "Requirement")]
    public class RequirementID
    {
        [System.Xml.Serialization.XmlAttribute(AttributeName = "ID")]
        public int ID;
        [System.Xml.Serialization.XmlIgnore]
        public int Version;
    }
}
