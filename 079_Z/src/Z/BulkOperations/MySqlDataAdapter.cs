/*
 * Copies everything a DbDataReader returns into DataTables without a provider adapter, one table
 * per result set, with columns typed from the reader's field types.
 */
using System.Data.Common;

// ReSharper disable once CheckNamespace
namespace Z.BulkOperations
{
    public class MySqlDataAdapter
    {
        public static void Fill(DbDataReader reader, System.Data.DataSet ds)
        {
            // The do-while adds a table before NextResult is checked, so even a single empty
            // result yields one table.
            do
            {
                var dt = new System.Data.DataTable();
                ds.Tables.Add(dt);

                Fill(reader, dt);
            } while (reader.NextResult());
        }

        public static void Fill(DbDataReader reader, System.Data.DataTable dt)
        {
            int fieldCount = reader.FieldCount;

            for(int i = 0; i < fieldCount; i++)
            {
                var colType = reader.GetFieldType(i);
                var colName = reader.GetName(i);

                dt.Columns.Add(new System.Data.DataColumn(colName, colType));
            }

            var values = new object[fieldCount];

            while (reader.Read())
            {
                // The buffer is reused for every row, and DataRowCollection.Add copies the values
                // into each new row.
                reader.GetValues(values);
                dt.Rows.Add(values);
            }
        }
    }
}
