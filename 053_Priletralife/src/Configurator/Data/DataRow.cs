using Raldero.Infrastructure.Extensions;
using Priletra.life.Configurator.Editors;
using Priletra.life.Configurator.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Priletra.life.Configurator.Data
{
    /// <summary>
    /// One row of the in-memory table, holding one ToolValue per column.
    /// </summary>
    public class DataRow
    {
        private Dictionary<DataColumn, ToolValue> valuePairs = new();

        protected internal DataRow(DataTable table)
        {
            Table = table;
            // Only columns that exist now get values; columns added afterwards are missing here
            // and the indexers throw KeyNotFoundException for them.
            InitializeValues();
        }

        public DataTable Table { get; }

        private void InitializeValues()
        {
            foreach (var column in Table.Columns)
            {
                valuePairs[column] = new ToolValue(column.DefaultValue);
            }
        }

        #region Gettable property by column and tool instances and names

        /// <summary>
        ///  Gets or sets the value of a column by its name
        /// </summary>
        /// <param name="ColumnName">Column Name</param>
        /// <returns></returns>
        public ToolValue this[string ColumnName]
        {
            get
            {
                var c = Table.Columns.Single(x => x.ColumnName == ColumnName);
                return valuePairs[c];
            }
            set
            {
                var c = Table.Columns.Single(x => x.ColumnName == ColumnName);
                valuePairs[c] = value;
            }
        }

        /// <summary>
        ///  Gets or sets the value of a column by its name
        /// </summary>
        /// <param name="Column">Column</param>
        /// <returns></returns>
        public ToolValue this[DataColumn Column]
        {
            get
            {
                // Matches by name, not by reference, so an equal-named column of another table
                // also works.
                var c = Table.Columns.Single(x => x.ColumnName == Column.ColumnName);
                return valuePairs[c];
            }
            set
            {
                var c = Table.Columns.Single(x => x.ColumnName == Column.ColumnName);
                valuePairs[c] = value;
            }
        }

        /// <summary>
        ///  Gets or sets the value of a column by its tool
        /// </summary>
        /// <param name="Tool">Tool</param>
        /// <returns></returns>
        public ToolValue this[ToolBase Tool]
        {
            get
            {
                // Throws unless exactly one column of the table is bound to this tool.
                var c = Table.Columns.Single(x => x.Tool == Tool);
                return valuePairs[c];
            }
            set
            {
                var c = Table.Columns.Single(x => x.Tool == Tool);
                valuePairs[c] = value;
            }
        }

        /// <summary>
        ///  Gets or sets the value of a column by its tool
        /// </summary>
        /// <param name="Tool">Tool</param>
        /// <returns></returns>
        public ToolValue this[ISupportsCustomPageReference Tool]
        {
            get { return this[Tool as ToolBase]; }
            set { this[Tool as ToolBase] = value; }
        }

        #endregion

        public PropertyDescriptorCollection GetProperties()
        {
            return new PropertyDescriptorCollection(Table.Columns.Select(x => new ColumnPropertyDescriptor(x)).ToArray());
        }

        public void CopyFrom(DataRow data)
        {
            foreach (var c in Table.Columns)
            {
                // Deep-clones every value except "ID", which is cleared so the copy stays without
                // the source's key.
                if (c.ColumnName != "ID") this[c] = data[c].DeepClone();
                else this[c] = null;
            }
        }
    }
}
