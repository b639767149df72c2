/*
 * Describes one query sent as an UpdateQuery element with ID, Mode and Query attributes. Mode
 * separates standard queries from registry queries, and StdQueries lists the numbered standard
 * query kinds, including two negative values.
 */
using System;
using System.Xml.Serialization;

namespace Raldero.Update
{
    [Serializable]
    [XmlRoot(ElementName = "UpdateQuery")]
    public class UpdateQuery
    {
        [XmlAttribute(AttributeName = "ID")]
        public int ID { get; set; }
        [XmlAttribute(AttributeName = "Mode")]
        public QueryModus Modus { get; set; }
        [XmlAttribute(AttributeName = "Query")]
        public string Query { get; set; }

        /// <summary>
        /// XmlSerializer writes an enum attribute as its member name, so renaming a member changes
        /// the XML text.
        /// </summary>
        public enum QueryModus
        {
            StdQuery = 0,
            RegQuery = 1,
        }
        /// <summary>
        /// The explicit values keep each member's number fixed even if members are reordered.
        /// </summary>
        public enum StdQueries
        {
            ComputerNameIntern = -2,
            SID = -1,
            SetAppVersion = 0,
            ComputerName = 1,
            ComputerDomain = 2,
            Platform = 3,
            WindowsName = 4,
            WindowsVersion = 5,
            Culture = 6,
            PhysicalMemory = 7,
            FreePhysicalMemory = 8,
            VirtualMemory = 9,
            FreeVirtualMemory = 10,
            DotNetVersions = 11,
            UpdateMode = 12
        }
    }
}
