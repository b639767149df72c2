/*
 * Copies each result set of an open data reader into a data set as a new table, in the order the
 * reader returns them. ReadAllResults fills the table for the current set, then calls NextResult
 * before adding the next table.
 */
using System;
using System.Data;
using System.Data.Common;

internal class DataSetLoader
{
    public static void ReadAllResults(DbDataReader reader, DataSet dataSet)
    {
        var firstTable = new DataTable();
        dataSet.Tables.Add(firstTable);
        // The first result set is current without calling NextResult.
        ReadResultSet(reader, firstTable);

        while (reader.NextResult())
        {
            var nextTable = new DataTable();
            dataSet.Tables.Add(nextTable);
            ReadResultSet(reader, nextTable);
        }
    }

    public static void ReadResultSet(DbDataReader reader, DataTable table)
    {
        Type columnType = default;
        var fieldCount = reader.FieldCount;
        for (var index = 0; index < fieldCount; index++)
        {
            var columnName = reader.GetName(index);
            columnType = reader.GetFieldType(index);
            table.Columns.Add(new DataColumn(columnName, columnType));
        }

        while (reader.Read())
        {
            // The row array is sized to this result set's field count.
            var values = new object[fieldCount];
            reader.GetValues(values);
            table.Rows.Add(values);
        }
    }
}
