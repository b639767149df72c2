using Priletra.life.Configurator.Models;
using Priletra.life.Configurator.Tools;
using System;

namespace Priletra.life.Configurator.Data
{
    /// <summary>
    /// Column definition of the in-memory table; the tool, when set, decides value type and display
    /// behaviour.
    /// </summary>
    public class DataColumn
    {
        #region Konstruktoren

        public DataColumn(string columnName, Type dataType)
        {
            ColumnName = columnName;
            DataType = dataType;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        ///  Gets the name of the column.
        /// </summary>
        public string ColumnName { get; }

        /// <summary>
        ///  Gets the caption for this column
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        ///  Gets the data type for this column
        /// </summary>
        public Type DataType { get; }

        /// <summary>
        ///  Gets or sets the default value for new rows
        /// </summary>
        public object DefaultValue { get; set; }

        /// <summary>
        ///  Gets or sets the tool for this column
        /// </summary>
        public ToolBase Tool { get; set; }

        #endregion

        #region Methoden und Überschreibungen

        /// <inheritdoc/>
        public override string ToString()
        {
            return $"{ColumnName} ({DataType})";
        }

        #endregion
    }
}
