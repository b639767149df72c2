/*
 * Small table holding observable columns and rows. NewRow builds a row whose values start from the
 * column defaults. AsDataTable copies the column names, types and each row's database values into
 * a System.Data table.
 */
using System;
using System.Data;

namespace Priletra.life.Configurator.Data
{
    public class DataTable
    {
        public DataTable() : this(null) { }

        public DataTable(string TableName)
        {
            _tableName = TableName;
            Columns = new DataColumnCollection();
            Rows = new DataRowCollection();
        }

        public DataColumnCollection Columns { get; }
        public DataRowCollection Rows { get; }

        private string _tableName;

        /// <summary>
        /// The new row is not added to Rows; the caller has to add it.
        /// </summary>
        public DataRow NewRow() => new DataRow(this);

        public System.Data.DataTable AsDataTable()
        {
            var rc = new System.Data.DataTable();
            rc.TableName = _tableName;

            foreach (var c in this.Columns)
            {
                rc.Columns.Add(c.ColumnName, c.DataType);
            }

            foreach (var r in this.Rows)
            {
                var newRow = rc.NewRow();

                foreach (System.Data.DataColumn c in rc.Columns)
                {
                    // A missing ToolValue or a null database value becomes DBNull, so the
                    // System.Data row accepts it.
                    object value = r[c.ColumnName]?.DataBaseValue ?? DBNull.Value;
                    newRow[c] = value;
                }

                rc.Rows.Add(newRow);
            }

            return rc;
        }
    }
}
