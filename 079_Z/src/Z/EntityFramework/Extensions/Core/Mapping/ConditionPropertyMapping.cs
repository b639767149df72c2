using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.Mapping
{
    /// <summary>
    /// Maps a conceptual entity type conditionally, when a particular column
    /// (ColumnName) holds a particular value (Value).
    /// </summary>
    public class ConditionPropertyMapping
    {
	   	/// <summary>
	   	/// The condition value stays a string and is not converted to the column's type here.
	   	/// </summary>
	   	private string _value;
        /// <summary>
        /// _tableName backs ColumnName and holds the ColumnName attribute.
        /// </summary>
        private string _tableName;

        /// <summary>
        /// gets or sets value of the conditional mapping
        /// </summary>
        [XmlAttribute(AttributeName = "Value")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// gets or sets the column name of the conditional mapping
        /// </summary>
        [XmlAttribute(AttributeName = "ColumnName")]
        public string ColumnName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }
   }
}
